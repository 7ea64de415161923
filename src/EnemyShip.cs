/*
 * Drives one pooled enemy or boss ship. It sets health from the saved campaign level or from
 * endless-mode values, moves along a waypoint path from ManagerController.VPath with DOTween,
 * fires bullet patterns on a timer, takes damage from player bullets and reports its death to the
 * spawner and game manager. OnEnable must run before DiChuyen, because health, movement and firing
 * all branch on index, which OnEnable copies from SpawnEnemyPath.Ins._value; index values 13 to 20
 * get the boss behaviour everywhere. DiChuyen schedules SpawnDanEnemy with InvokeRepeating, and
 * SpawnDanEnemy starts one pattern coroutine; hits flow through OnTriggerEnter2D into TruMau, and
 * every death ends in EnemyDie, which updates the shared counters and recycles the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System;

/// <summary>
/// Lives on a pooled object: Awake runs once per object, while OnEnable and the death path run on
/// every reuse, so any per-life value has to be reset in OnEnable rather than by a field
/// initialiser.
/// </summary>
public class EnemyShip : MonoBehaviour
{
    [Header("Config")]

    public Color vaChamColor;
    /// <summary>
    /// Bullet prefabs for all patterns; SpawnDanEnemy only ever picks entries 0, 1 and 2, so the
    /// list needs at least three items, and entry 2 is chosen on 3 volleys in 10.
    /// </summary>
    public List<GameObject> DanEnemy;
    public GameObject StarDiem;
    /// <summary>
    /// Spawned once when a regular enemy dies, and seven times at scattered offsets while a boss
    /// dies.
    /// </summary>
    public GameObject ExplosionEnemy;

    /// <summary>
    /// Amount EnemyDie adds to PlayerControler.Ins.ScorePlayer when this ship dies.
    /// </summary>
    public int ScoreValue;

    public bool checkDie;
    /// <summary>
    /// Enemy kind, copied from SpawnEnemyPath.Ins._value in OnEnable; 13 to 20 select boss health,
    /// boss movement, boss damage handling and the boss item drop, and SpawnDanEnemy maps each
    /// value to its own set of patterns.
    /// </summary>
    public int index;
    /// <summary>
    /// Index into DanEnemy for the current volley, set by SpawnDanEnemy and read again by
    /// dantoaBoss.
    /// </summary>
    public int danrandom;
    /// <summary>
    /// Set in OnEnable from the mode and level: 60 in endless mode, otherwise 10 to 60 by level
    /// band; above level 40 no band matches and the value from the object's previous life stays.
    /// </summary>
    public int scoreEnemy;

    /// <summary>
    /// The 100 default never survives activation: OnEnable overwrites it through SetHealthCampage
    /// or SetHealthEndless. TruMau divides by it to get the boss bar fraction.
    /// </summary>
    public float max_healthEnemy = 100f;
    
    /// <summary>
    /// Cached in Awake; since Awake runs only once per pooled object, these references carry across
    /// recycling.
    /// </summary>
    Transform _trans;
    /// <summary>
    /// Spawn origin shared by the pattern coroutines. SpawnDanEnemy sets it at the start of each
    /// volley; some patterns refresh it, while danwavetrai, danwavephai and dansoleBoss fire from
    /// the value captured at volley start even if the ship has moved since.
    /// </summary>
    Vector3 _pos;
    /// <summary>
    /// Bullet prefab for the current volley, set to DanEnemy[danrandom] by SpawnDanEnemy before any
    /// pattern coroutine starts.
    /// </summary>
    GameObject _danSpawn;
    SpriteRenderer _render;
    /// <summary>
    /// Current health, reset to max_healthEnemy on each enable. It can go below zero, because
    /// TruMau subtracts the whole bullet value and only acts on the result at the next hit.
    /// </summary>
    public float healthEnemy;
    /// <summary>
    /// The one boss health Image held by ManagerController, fetched again on every setHealthBar
    /// call.
    /// </summary>
    private Image Barboss;
    /// <summary>
    /// Latest healthEnemy / max_healthEnemy fraction sent to the boss bar.
    /// </summary>
    private float health_Bar;

    /// <summary>
    /// Unity calls Awake before the first OnEnable, so _trans and _render are ready by the time
    /// OnEnable uses them.
    /// </summary>
    private void Awake()
    {
        _trans = transform;
        _render = GetComponent<SpriteRenderer>();
    }
    private void OnEnable()
    {
        // Reparents under ManagerController.Instance.Trans on every enable, so a pooled object
        // rejoins that parent wherever the pool had stored it.
        _trans.SetParent(ManagerController.Instance.Trans);
        // A coroutine stops when its object is deactivated, so a hit flash cut short by recycling
        // would otherwise leave the tint on for the next life.
        _render.color = Color.white;
        // This has to come before the health calls below, which branch on index; it takes whatever
        // SpawnEnemyPath.Ins._value holds at the moment of activation.
        index = SpawnEnemyPath.Ins._value;
        // Endless mode reads its health values from SpawnEnemyPath; campaign mode works them out
        // from the saved level.
        if(ManagerController.Instance.Endless){
            SetHealthEndless();
        }else{
             SetHealthCampage();
        }
        // Example: saved level 12 fails the first two level tests and matches the 10 < level <= 15
        // band, giving 30. A missing "levelgame" key reads as 0 from PlayerPrefs.GetInt, which
        // falls into the level <= 5 band and gives 10.
        if (ManagerController.Instance.Endless)
        {
            scoreEnemy = 60;

        }
        else if (PlayerPrefs.GetInt("levelgame") <= 5)
        {
            scoreEnemy = 10;
        }
        else if (PlayerPrefs.GetInt("levelgame") > 5 && PlayerPrefs.GetInt("levelgame") <= 10)
        {
            scoreEnemy = 20;
        }
        else if (PlayerPrefs.GetInt("levelgame") > 10 && PlayerPrefs.GetInt("levelgame") <= 15)
        {
            scoreEnemy = 30;
        }
        else if (PlayerPrefs.GetInt("levelgame") > 15 && PlayerPrefs.GetInt("levelgame") <= 20)
        {
            scoreEnemy = 40;
        }
        else if (PlayerPrefs.GetInt("levelgame") > 20 && PlayerPrefs.GetInt("levelgame") <= 25)
        {
            scoreEnemy = 50;
        }
        else if (PlayerPrefs.GetInt("levelgame") > 25 && PlayerPrefs.GetInt("levelgame") <= 40)
        {
            scoreEnemy = 60;
        }
        checkDie = false;
    }

    /// <summary>
    /// Campaign health grows linearly with the saved level up to 35 and is flat above that. Worked:
    /// level 10 gives a boss 10 * 700 + 7000 = 14000 and a regular enemy 10 * 10 + 200 = 300; level
    /// 35 gives 31500 and 550; level 36 or higher gives 40000 and 600.
    /// </summary>
    public void SetHealthCampage()
    {
        int lv = PlayerPrefs.GetInt("levelgame");
        if (lv <= 35)
        {
            // Indices 13 to 20 are the boss kinds; the same eight-way test appears again in
            // SetHealthEndless, DiChuyen, TruMau and EnemyDie, so changing the boss range means
            // changing all of them.
            if (index == 13 || index == 14 || index == 15 || index == 16 || index == 17 || index == 18 || index == 19 || index == 20)
            {
                max_healthEnemy = lv * 700 + 7000;
            }
            else
            {
                max_healthEnemy = lv * 10 + 200;
            }
        }
        else
        {
            if (index == 13 || index == 14 || index == 15 || index == 16 || index == 17 || index == 18 || index == 19 || index == 20)
            {
                max_healthEnemy = 40000;

            }
            else
            {
                max_healthEnemy = 600;

            }
        }

        // Health starts full. TruMau counts down from here, and the boss bar divides by
        // max_healthEnemy, so both must be set together.
        healthEnemy = max_healthEnemy;
    }
    /// <summary>
    /// In endless mode both health values come straight from SpawnEnemyPath, so any scaling between
    /// rounds lives in those values, not in this class.
    /// </summary>
    public void SetHealthEndless(){
        if (index == 13 || index == 14 || index == 15 || index == 16 || index == 17 || index == 18 || index == 19 || index == 20)
        {
            max_healthEnemy = SpawnEnemyPath.Ins.HealthBossEndless;

        }
        else
        {
            max_healthEnemy = SpawnEnemyPath.Ins.HealthEnemyEndless; 

        }
        healthEnemy = max_healthEnemy;
    }

    /// <summary>
    /// Snaps the ship to the first waypoint of path pathindex and tweens it along the path over
    /// duration seconds. Bosses fire, take hits and show the boss bar only after the entry path
    /// finishes; regular enemies start their fire timer before they begin moving.
    /// </summary>
    public void DiChuyen(Vector3 enPost, int pathindex, float duration)
    {
        // Kills any tween still on this transform before the ship is repositioned, so two paths
        // never drive the ship at once.
        _trans.DOKill();
        // Element 0 of the chosen waypoint array is the path start, so the tween below begins
        // exactly where the ship is placed.
        _trans.position = ManagerController.Instance.VPath[pathindex][0];
        if (index == 13 || index == 14 || index == 15 || index == 16 || index == 17 || index == 18 || index == 19 || index == 20)
        {
            // Clears a fire timer left from an earlier DiChuyen call, so a boss cannot fire during
            // its entry path.
            CancelInvoke("SpawnDanEnemy");

            _trans.DOPath(ManagerController.Instance.VPath[pathindex], duration, PathType.CatmullRom, PathMode.Full3D, 1).OnComplete(() =>
            {
                // The collider is switched on only here and switched off in TruMau at death, so a
                // boss that has already died stays unhittable in its next life until its entry
                // path completes again.
                GetComponent<PolygonCollider2D>().enabled = true;
                ManagerController.Instance.thanhmauBoss.SetActive(true);
                // Resets the shared bar to full for this boss; TruMau lowers it on each hit.
                ManagerController.Instance.HealthBoss.fillAmount = 1;
                // The int overload of Random.Range excludes its upper bound, so the patrol path is
                // one of VPath[10] to VPath[15]. SetLoops(-1) repeats that 10-second lap until
                // DOKill in TruMau or EnemyDie stops it.
                _trans.DOPath(ManagerController.Instance.VPath[UnityEngine.Random.Range(10, 16)], 10f, PathType.CatmullRom, PathMode.Full3D, -1).SetLoops(-1);
                //fire vao tau
                PlayerControler.Ins.Fire();
                // The repeat interval is drawn once here and stays fixed for this boss's life,
                // with the first volley 1 second after arrival. Example: saved level 8 takes the 5
                // < level <= 10 branch, so volleys repeat every 1 to 2 seconds. Above level 40 no
                // branch matches and the boss never fires.
                if (PlayerPrefs.GetInt("levelgame") <= 5)
                {
                    // One argument is a float, so the float overload of Random.Range is used and
                    // the interval can be any value from 1.5 to 2.
                    InvokeRepeating("SpawnDanEnemy", 1, UnityEngine.Random.Range(1.5f, 2));
                }
                else if (PlayerPrefs.GetInt("levelgame") > 5 && PlayerPrefs.GetInt("levelgame") <= 10)
                {
                    InvokeRepeating("SpawnDanEnemy", 1, UnityEngine.Random.Range(1f, 2));
                }
                else if (PlayerPrefs.GetInt("levelgame") > 10 && PlayerPrefs.GetInt("levelgame") <= 20)
                {
                    InvokeRepeating("SpawnDanEnemy", 1, UnityEngine.Random.Range(1f, 1.5f));
                }
                else if (PlayerPrefs.GetInt("levelgame") > 20 && PlayerPrefs.GetInt("levelgame") <= 25)
                {
                    InvokeRepeating("SpawnDanEnemy", 1, UnityEngine.Random.Range(1f, 1.5f));
                }

                else if (PlayerPrefs.GetInt("levelgame") > 25 && PlayerPrefs.GetInt("levelgame") <= 30)
                {
                    InvokeRepeating("SpawnDanEnemy", 1, UnityEngine.Random.Range(1f, 1.5f));
                }
                else if (PlayerPrefs.GetInt("levelgame") > 30 && PlayerPrefs.GetInt("levelgame") <= 40)
                {
                    InvokeRepeating("SpawnDanEnemy", 1, UnityEngine.Random.Range(1f, 2.5f));
                }
                
            });

        }
        else
        {
            // Regular enemies fire while they move. The first volley comes after 1 to 2.5 seconds,
            // and later ones follow at an interval drawn once from the level band; for example,
            // level 22 repeats every 2 to 2.5 seconds. Above level 40 no timer starts.
            if (PlayerPrefs.GetInt("levelgame") <= 5)
            {
                InvokeRepeating("SpawnDanEnemy", UnityEngine.Random.Range(1f, 2.5f), UnityEngine.Random.Range(3f, 4.0f));
            }
            else if (PlayerPrefs.GetInt("levelgame") > 5 && PlayerPrefs.GetInt("levelgame") <= 10)
            {
                InvokeRepeating("SpawnDanEnemy", UnityEngine.Random.Range(1f, 2.5f), UnityEngine.Random.Range(3f, 3.5f));
            }
            else if (PlayerPrefs.GetInt("levelgame") > 10 && PlayerPrefs.GetInt("levelgame") <= 20)
            {
                InvokeRepeating("SpawnDanEnemy", UnityEngine.Random.Range(1f, 2.5f), UnityEngine.Random.Range(2.5f, 3));
            }
            else if (PlayerPrefs.GetInt("levelgame") > 20 && PlayerPrefs.GetInt("levelgame") <= 25)
            {
                InvokeRepeating("SpawnDanEnemy", UnityEngine.Random.Range(1f, 2.5f), UnityEngine.Random.Range(2, 2.5f));
            }

            else if (PlayerPrefs.GetInt("levelgame") > 25 && PlayerPrefs.GetInt("levelgame") <= 40)
            {
                InvokeRepeating("SpawnDanEnemy", UnityEngine.Random.Range(1f, 2.5f), UnityEngine.Random.Range(2, 4f));
            }

            // Regular enemies follow the path once. The completion callback is empty, so the ship
            // stays at the last waypoint with its fire timer still running.
            _trans.DOPath(ManagerController.Instance.VPath[pathindex], duration, PathType.CatmullRom, PathMode.Full3D, 1).OnComplete(() =>
            {
            });

        }
    }

    /// <summary>
    /// Fires one volley. It picks the bullet prefab, captures the ship position, then picks a
    /// pattern coroutine from index and a 0 to 9 roll. The early return is needed because the
    /// repeating invoke can still call this while the object is inactive, and StartCoroutine will
    /// not run on an inactive object.
    /// </summary>
    public void SpawnDanEnemy()
    {
        if (!gameObject.activeInHierarchy) return;
        SoundController.Instance.PlaySoundEffect(Sounds.Danenemy);
        // Roll 0 to 9: 0, 1 and 2 (3 in 10) choose DanEnemy[2]; the other rolls pick DanEnemy[0]
        // or DanEnemy[1] evenly, because the int range excludes 2.
        int numberRandom = UnityEngine.Random.Range(0, 10);
        if (numberRandom <= 2)
        {
            danrandom = 2;
        }
        else
        {
            danrandom = UnityEngine.Random.RandomRange(0, 2);
        }
        // Captured before any pattern starts; patterns that never re-read the position fire from
        // this point.
        _pos = _trans.position;
        _danSpawn = DanEnemy[danrandom]; // chọn ngẫu nhiên
        // A second 0 to 9 roll picks the pattern. The branches below are tested in order, so an
        // index listed twice, such as 12 or 9, always takes its first match.
        int index_bankiem = UnityEngine.Random.Range(0, 10);
        // enemy bắn
        if (index == 13 || index == 12)
        {
            // Index 13 and index 12: rolls 0 to 3 fire a full ring (40%), 4 to 6 dancheo (30%) and
            // 7 to 9 danchumEnemy (30%). Index 12 ends up here, not in the last branch that also
            // lists it.
            if (index_bankiem <= 3)
            {
                StartCoroutine(dantoaBoss());
            }
            else if (index_bankiem > 3 && index_bankiem <= 6)
            {
                StartCoroutine(dancheo());
            }
            else
            {
                StartCoroutine(danchumEnemy());
            }

        }
        else if (index == 15)
        {
            // Index 15: rolls 0 to 1 fire dancheo and 4 to 6 danchumBoss. Rolls 2, 3 and 7 to 9
            // match neither test and fall through to danthoiBoss, so that pattern fires on half of
            // the volleys.
            if (index_bankiem < 2)
            {
                StartCoroutine(dancheo());
            }
            else if (index_bankiem > 3 && index_bankiem <= 6)
            {
                StartCoroutine(danchumBoss());
            }

            else
            {
                StartCoroutine(danthoiBoss());
            }
        }
        else if (index == 16)
        {
            // Index 16: rolls 0 to 1 start both wave coroutines together, so the two sweeps cross;
            // 4 to 6 fire a full ring; 2, 3 and 7 to 9 (half the volleys) fire dansoleBoss.
            if (index_bankiem <= 1)
            {
                StartCoroutine(danwavephai());
                StartCoroutine(danwavetrai());
            }
            else if (index_bankiem > 3 && index_bankiem <= 6)
            {
                StartCoroutine(dantoaBoss());
            }

            else
            {
                StartCoroutine(dansoleBoss());
            }
        }
        else if (index == 18 || index == 19 || index == 20)
        {
            // Index 18 to 20: rolls 0 to 2 fire the double ring, 4 to 6 the five-shot burst, and 3
            // and 7 to 9 the spiral.
            if (index_bankiem <= 2)
            {
                StartCoroutine(dantoalienthanhBoss());
            }
            else if (index_bankiem > 3 && index_bankiem <= 6)
            {
                StartCoroutine(danlienthanhEnemy());
            }

            else
            {
                StartCoroutine(danxoanocBoss());

            }
        }
        else if (index == 14 || index == 17)
        {
            // Index 14 and 17: only roll 1 gives danhoathiBoss (10%), 2 to 3 give a full ring
            // (20%), and 0 plus 4 to 9 (70%) give the five-shot burst.
            if (index_bankiem == 1)
            {
                StartCoroutine(danhoathiBoss());
            }
            else if (index_bankiem >= 2 && index_bankiem < 4)
            {
                StartCoroutine(dantoaBoss());
            }

            else
            {
                StartCoroutine(danlienthanhEnemy());
            }
        }

        else if (index == 1 || index == 10)
        {
            // Index 1 and 10: roll 1 fires a full 18-bullet ring, 2 to 3 danthangEnemy, and every
            // other roll danchumEnemy.
            if (index_bankiem == 1)
            {
                StartCoroutine(dantoaEnemy());
            }
            else if (index_bankiem >= 2 && index_bankiem < 4)
            {
                StartCoroutine(danthangEnemy());
            }
            else
            {
                StartCoroutine(danchumEnemy());
            }
        }
        else if (index == 2 || index == 9)
        {
            // Index 2 and 9 use the same split as 1 and 10.
            if (index_bankiem == 1)
            {
                StartCoroutine(dantoaEnemy());
            }
            else if (index_bankiem >= 2 && index_bankiem < 4)
            {
                StartCoroutine(danthangEnemy());
            }
            else
            {
                StartCoroutine(danchumEnemy());
            }


        }
        else if (index == 3 || index == 8)
        {
            // Index 3 and 8 swap the last two choices: roll 1 fires a ring, 2 to 3 danchumEnemy,
            // and 0 and 4 to 9 danthangEnemy.
            if (index_bankiem == 1)
            {
                StartCoroutine(dantoaEnemy());
            }
            else if (index_bankiem >= 2 && index_bankiem < 4)
            {
                StartCoroutine(danchumEnemy());
            }
            else
            {
                StartCoroutine(danthangEnemy());
            }

        }
        else if (index == 0 || index == 4 || index == 5 || index == 6 || index == 7 || index == 9 || index == 11 || index == 12)
        {
            // Only 0, 4, 5, 6, 7 and 11 reach this branch, since 9 and 12 matched earlier. Here
            // roll 1 fires a ring, 2 to 4 danchumEnemy (30%), and 0 and 5 to 9 danthangEnemy
            // (60%). An index outside 0 to 20 plays the sound but fires nothing.
            if (index_bankiem == 1)
            {
                StartCoroutine(dantoaEnemy());
            }
            else if (index_bankiem >= 2 && index_bankiem <= 4)
            {
                StartCoroutine(danchumEnemy());
            }
            else
            {
                StartCoroutine(danthangEnemy());
            }
        }
    }

    /// <summary>
    /// Declared as IEnumerator so Unity runs it as a coroutine, which lets the hit flash wait 0.15
    /// seconds before going back to white. Both bullet tags spawn the impact effect 0.2 units above
    /// the bullet and call TruMau. Only BulletPlayer bullets go back to the pool, so
    /// BulletPlayerXuyen bullets keep flying and can hit more targets. Any other tag is ignored.
    /// </summary>
    IEnumerator OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "BulletPlayer")
        {
            ObjectPoolExtensions.Spawn(ManagerController.Instance.ExplosionDan, other.transform.position + new Vector3(0, 0.2f, 0), other.transform.rotation);
            ObjectPoolExtensions.Recycle(other);
            _render.color = vaChamColor;
            TruMau(other);
            yield return new WaitForSeconds(0.15f);
            _render.color = Color.white;
        }
        else if (other.gameObject.tag == "BulletPlayerXuyen")
        {
            ObjectPoolExtensions.Spawn(ManagerController.Instance.ExplosionDan, other.transform.position + new Vector3(0, 0.2f, 0), other.transform.rotation);
            _render.color = vaChamColor;
            TruMau(other);
            yield return new WaitForSeconds(0.15f);
            _render.color = Color.white;
        }

    }

    /// <summary>
    /// Health is checked before the subtraction, so the hit that takes health to zero or below does
    /// not kill; the next hit does. Example: 250 health and 100-damage bullets give 150, then 50,
    /// then -50, and the fourth hit starts the death.
    /// </summary>
    void TruMau(Collider2D other)
    {
        if (index == 13 || index == 14 || index == 15 || index == 16 || index == 17 || index == 18 || index == 19 || index == 20)
        {
            // The bar fraction is remaining over maximum: 7000 left of 14000 gives 0.5. A negative
            // result, left by the final damaging hit, is clamped to 0 by Image.fillAmount.
            if (healthEnemy > 0)
            {
                healthEnemy -= other.GetComponent<DanControler>().scoreDan;
                health_Bar = healthEnemy / max_healthEnemy;
                setHealthBar(health_Bar);
            }
            else
            {
                // Boss death stops the fire timer and every tween, then disables the collider, so
                // further bullets cannot start BossDie again during its 3.5-second sequence.
                CancelInvoke("SpawnDanEnemy");
                transform.DOKill();
                healthEnemy = 0;
                GetComponent<PolygonCollider2D>().enabled = false;
                StartCoroutine(BossDie());
            }
        }
        else
        {
            if (healthEnemy > 0)
            {
                healthEnemy -= other.GetComponent<DanControler>().scoreDan;
            }
            else
            {
                // A regular enemy explodes and goes straight through EnemyDie, which recycles it
                // in the same frame.
                ObjectPoolExtensions.Spawn(ExplosionEnemy, _trans.position, transform.rotation);
                healthEnemy = 0;
                EnemyDie();
            }
        }
    }
    /// <summary>
    /// Writes into the single boss bar owned by ManagerController, which every boss shares.
    /// </summary>
    public void setHealthBar(float myHealth)
    {
        Barboss = ManagerController.Instance.HealthBoss;
        Barboss.fillAmount = myHealth;
    }
    /// <summary>
    /// Shared death path for both kinds. It stops tweens and coroutines, including pending pattern
    /// volleys, decrements SpawnEnemyPath's dem and tong, drops an item, adds ScoreValue and
    /// refreshes the score display, then recycles the object. When both counters reach zero or
    /// below, this death closes the wave: endless mode calls ReadNewRound, and campaign mode shows
    /// the win screen.
    /// </summary>
    public void EnemyDie()
    {
        transform.DOKill();
        // When this is reached from BossDie it also stops BossDie itself, which does no harm
        // because EnemyDie is BossDie's last step.
        StopAllCoroutines();
        SoundController.Instance.PlaySoundEffect(Sounds.enemydie);
        SpawnEnemyPath.Ins.dem--;
        SpawnEnemyPath.Ins.tong--;
        if (index == 13 || index == 14 || index == 15 || index == 16 || index == 17 || index == 18 || index == 19 || index == 20)
        {
            // The second argument is 0 for bosses and 1 for regular enemies; SpawnItemVatPham
            // decides what each value drops.
            ManagerController.Instance.SpawnItemVatPham(transform, 0);
        }
        else
        {
            ManagerController.Instance.SpawnItemVatPham(transform, 1);
        }

        PlayerControler.Ins.ScorePlayer += ScoreValue;
        healthBar.Instance.ShowDiem();
        // Both counters must be at or below zero; a death that leaves either one positive only
        // recycles this ship.
        if (SpawnEnemyPath.Ins.tong <= 0 && SpawnEnemyPath.Ins.dem <= 0)
        {
            if (ManagerController.Instance.Endless)
            {
                if (index == 13 || index == 14 || index == 15 || index == 16 || index == 17 || index == 18 || index == 19 || index == 20)
                {
                    // ReadNewRound gets 3 after a boss and 0 after a regular enemy. A boss here
                    // also gets a second Bossdie effect, on top of the one BossDie already
                    // spawned.
                    SpawnEnemyPath.Ins.ReadNewRound(3);
                    ObjectPoolExtensions.Spawn(EffectManager.Ins.Bossdie, transform.position, transform.rotation);
                }
                else
                {
                    SpawnEnemyPath.Ins.ReadNewRound(0);
                }
            }
            else
            {
                // In campaign mode isShowWin is set before ShowWin; for a boss, BossDie has
                // already set it.
                ManagerController.Instance.isShowWin = true;
                ManagerController.Instance.ShowWin();
            }
        }
        // Regular enemies reach this point without the CancelInvoke from TruMau's boss branch, so
        // the fire timer is stopped here before the object goes back to the pool, and it does not
        // carry into the next life.
        CancelInvoke("SpawnDanEnemy");
        // Returns the object to the pool; its next activation runs OnEnable again and starts a new
        // life.
        ObjectPoolExtensions.Recycle(gameObject);
    }

    /// <summary>
    /// Plays seven explosions 0.5 seconds apart, each offset by up to 0.5 units in x and y, so the
    /// sequence lasts 3.5 seconds. During it the boss stays put and cannot be hit, because its
    /// tweens were killed and its collider disabled. It then hides the boss bar, spawns the Bossdie
    /// effect and finishes through EnemyDie.
    /// </summary>
    IEnumerator BossDie()
    {
        for (int i = 0; i < 7; i++)
        {
            ObjectPoolExtensions.Spawn(ExplosionEnemy, this.transform.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f)), this.transform.rotation);
            yield return new WaitForSeconds(0.5f);
        }
        ManagerController.Instance.thanhmauBoss.SetActive(false);
        ObjectPoolExtensions.Spawn(EffectManager.Ins.Bossdie, this.transform.position, this.transform.rotation);
        // Campaign mode only: marks the win before EnemyDie runs; endless mode leaves isShowWin
        // unchanged.
        if (!ManagerController.Instance.Endless)
        {
            ManagerController.Instance.isShowWin = true;
        }
        EnemyDie();
    }

    /// <summary>
    /// Fires 12 bullets at once in two mirrored groups: six left of the ship rotated +20 degrees
    /// and six right of it rotated -20 degrees. Each group forms two diagonal columns of three,
    /// from 0.2 to 0.6 above the ship. The closing wait only delays the end of the coroutine.
    /// </summary>
    IEnumerator dancheo()
    {
        _pos = _trans.position;
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.5f, 0.6f), Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.4f, 0.4f), Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.3f, 0.2f), Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-1.0f, 0.6f), Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.9f, 0.4f), Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.8f, 0.2f), Quaternion.Euler(0, 0, 20));

        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.5f, 0.6f), Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.4f, 0.4f), Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.3f, 0.2f), Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(1.0f, 0.6f), Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.9f, 0.4f), Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.8f, 0.2f), Quaternion.Euler(0, 0, -20));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Sweeps 13 bullets from +60 to -60 degrees in 10-degree steps, one every 0.05 seconds, about
    /// 0.65 seconds in all. Every bullet leaves from 0.1 above the _pos captured by SpawnDanEnemy,
    /// so the sweep stays where the ship was even if it moves. The middle shot uses the ship's own
    /// rotation instead of 0 degrees.
    /// </summary>
    IEnumerator danwavetrai()
    {
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 60));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 50));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 40));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 30));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 20));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 10));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), transform.rotation);
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -10));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -20));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -30));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -40));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -50));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -60));
        yield return new WaitForSeconds(0.05f);
    }

    /// <summary>
    /// Mirror of danwavetrai, sweeping from -60 to +60 degrees with the same 0.05-second spacing;
    /// index 16 starts both at once, so the two sweeps cross.
    /// </summary>
    IEnumerator danwavephai()
    {
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -60));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -50));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -40));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -30));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -20));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, -10));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), transform.rotation);
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 10));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 20));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 30));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 40));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 50));
        yield return new WaitForSeconds(0.05f);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, 0.1f), Quaternion.Euler(0, 0, 60));
        yield return new WaitForSeconds(0.05f);
    }

    /// <summary>
    /// Ring of 18 bullets 20 degrees apart, from 180 down to -160, all fired from the ship's
    /// current position; the 0-degree slot uses the ship's rotation.
    /// </summary>
    IEnumerator dantoaEnemy()
    {
        _pos = transform.position;
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 180));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 160));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 140));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 120));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 100));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -100));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -120));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -140));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -160));
        yield return new WaitForSeconds(0.1f);
    }
    // boss
    IEnumerator dantoaBoss()
    {
        // Ring of 36 bullets 10 degrees apart, from 180 down to -170. The DanEnemy[danrandom]
        // shots and the _danSpawn shots use the same prefab, and _trans.position equals _pos,
        // because this body runs synchronously inside SpawnDanEnemy right after both values are
        // set.
        _pos = _trans.position;
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 180));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 170));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 160));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 150));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 140));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 130));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 120));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 110));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, 100));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 90));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 70));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 50));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 30));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 10));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -10));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -30));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -50));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -70));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -90));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -100));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -110));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -120));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -130));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -140));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -150));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -160));
        ObjectPoolExtensions.Spawn(DanEnemy[danrandom], _trans.position, Quaternion.Euler(0, 0, -170));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Two 36-bullet rings 0.15 seconds apart, 72 bullets in all; _pos is read again before the
    /// second ring so it is centred on the ship's new position.
    /// </summary>
    IEnumerator dantoalienthanhBoss()
    {
        _pos = _trans.position;
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 180));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 170));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 160));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 150));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 140));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 130));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 120));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 110));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 100));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 90));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 70));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 50));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 30));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 10));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -10));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -30));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -50));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -70));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -90));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -100));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -110));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -120));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -130));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -140));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -150));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -160));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -170));
        yield return new WaitForSeconds(0.15f);
        _pos = _trans.position;
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 180));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 170));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 160));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 150));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 140));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 130));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 120));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 110));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 100));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 90));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 70));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 50));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 30));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 10));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -10));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -30));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -50));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -60));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -70));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -80));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -90));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -100));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -110));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -120));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -130));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -140));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -150));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -160));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -170));
        yield return new WaitForSeconds(0.15f);
    }

    /// <summary>
    /// Spiral of 74 single bullets: a lap from 180 down to -170, then shots at -180 and 180, then a
    /// second lap from 170 down to -180. Each shot reads _trans.position again, so the spiral
    /// follows the ship. A WaitForSeconds this short still suspends until a later frame, so the
    /// spiral fires at most one bullet per frame, roughly 1.2 seconds at 60 frames per second.
    /// </summary>
    IEnumerator danxoanocBoss()
    {
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 180));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 170));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 160));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 150));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 140));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 130));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 120));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 110));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 100));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 90));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 80));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 70));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 60));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 50));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 40));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 30));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 20));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 10));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, transform.rotation);
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -10));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -20));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -30));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -40));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -50));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -60));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -70));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -80));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -90));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -100));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -110));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -120));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -130));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -140));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -150));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -160));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -170));
        yield return new WaitForSeconds(0.000000000000001f);

        // -180 and 180 degrees are the same orientation, so these two shots leave in the same
        // direction on consecutive frames between the two laps.
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -180));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 180));
        yield return new WaitForSeconds(0.000000000000001f);

        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 170));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 160));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 150));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 140));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 130));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 120));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 110));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 100));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 90));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 80));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 70));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 60));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 50));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 40));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 30));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 20));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, 10));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, transform.rotation);
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -10));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -20));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -30));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -40));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -50));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -60));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -70));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -80));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -90));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -100));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -110));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -120));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -130));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -140));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -150));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -160));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -170));
        yield return new WaitForSeconds(0.000000000000001f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, Quaternion.Euler(0, 0, -180));
        yield return new WaitForSeconds(0.000000000000001f);
    }

    /// <summary>
    /// Five bullets in a V that opens upward: one at the ship, then pairs 0.1 and 0.2 units to the
    /// left and right and the same distance above it, all with the ship's rotation.
    /// </summary>
    IEnumerator danthangEnemy()
    {
        _pos = _trans.position;
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, (_trans.rotation));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.1f, 0.1f), (_trans.rotation));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.1f, 0.1f), (_trans.rotation));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.2f, 0.2f), (_trans.rotation));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.2f, 0.2f), (_trans.rotation));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Five shots along the ship's rotation, 0.2 seconds apart (0.8 seconds in all), each from the
    /// ship's current position; unlike the other patterns it ends without a trailing wait.
    /// </summary>
    IEnumerator danlienthanhEnemy()
    {
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, _trans.rotation);
        yield return new WaitForSeconds(0.2f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, _trans.rotation);
        yield return new WaitForSeconds(0.2f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, _trans.rotation);
        yield return new WaitForSeconds(0.2f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, _trans.rotation);
        yield return new WaitForSeconds(0.2f);
        ObjectPoolExtensions.Spawn(_danSpawn, _trans.position, _trans.rotation);
    }

    /// <summary>
    /// Three-way spread: the ship's rotation plus +40 and -40 degrees, all from one point.
    /// </summary>
    IEnumerator danchumEnemy()
    {
        _pos = _trans.position;
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, _trans.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -40));
        yield return new WaitForSeconds(0.1f);

    }

    /// <summary>
    /// Five-way spread in 20-degree steps: the ship's rotation, plus and minus 20, and plus and
    /// minus 40 degrees.
    /// </summary>
    IEnumerator danchumBoss()
    {
        _pos = this._trans.position;
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, _trans.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos, Quaternion.Euler(0, 0, -40));
        yield return new WaitForSeconds(0.1f);

    }

    /// <summary>
    /// Nine bullets in three staggered rows 0.5, 1.0 and 1.5 units below _pos; bullets on the left
    /// are tilted -5 degrees, those on the right +5, and the centre one 0. It uses _pos as captured
    /// by SpawnDanEnemy and does not refresh it.
    /// </summary>
    IEnumerator dansoleBoss()
    {
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.3f, -0.5f), Quaternion.Euler(0, 0, -5));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.3f, -0.5f), Quaternion.Euler(0, 0, 5));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.9f, -0.5f), Quaternion.Euler(0, 0, -5));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.9f, -0.5f), Quaternion.Euler(0, 0, 5));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.6f, -1.0f), Quaternion.Euler(0, 0, 5));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.6f, -1.0f), Quaternion.Euler(0, 0, -5));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, -1.0f), Quaternion.Euler(0, 0, 0));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.3f, -1.5f), Quaternion.Euler(0, 0, 5));
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.3f, -1.5f), Quaternion.Euler(0, 0, -5));

        yield return new WaitForSeconds(0.1f);

    }

    /// <summary>
    /// 24 bullets, all with the ship's rotation: a cluster of eight just below the ship, and two
    /// mirrored clusters of eight centred near x = -0.74 and x = +0.74, the right one made by
    /// negating the left one's x offsets.
    /// </summary>
    IEnumerator danthoiBoss()
    {
        _pos = _trans.position;

        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0, -0.5f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.1f, -0.7f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.2f, -0.9f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.2f, -0.9f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.1f, -1.1f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0f, -1.3f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.1f, -1.1f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.1f, -0.7f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.74f, -1.05f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.64f, -0.45f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.94f, -0.65f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.64f, -0.85f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.84f, -0.85f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.84f, -0.45f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.54f, -0.65f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(-0.74f, -0.25f), transform.rotation);

        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.74f, -1.05f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.64f, -0.45f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.94f, -0.65f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.64f, -0.85f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.84f, -0.85f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.84f, -0.45f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.54f, -0.65f), transform.rotation);
        ObjectPoolExtensions.Spawn(_danSpawn, _pos + new Vector3(0.74f, -0.25f), transform.rotation);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Eight rings of nine bullets 40 degrees apart, 72 bullets in all, each ring turned 10 degrees
    /// from the one before: 180, 170, 160, 150, then after a 0.3-second pause back through 150,
    /// 160, 170, 180. With gaps of 0.1 in the first half and 0.1 then 0.15 in the second, including
    /// the final wait, the coroutine runs for 1.15 seconds.
    /// </summary>
    IEnumerator danhoathiBoss()
    {
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 180));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 140));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 100));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 60));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -60));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -100));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -140));
        yield return new WaitForSeconds(0.1f);

        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 170));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 130));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 90));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 50));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 10));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -30));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -70));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -110));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -150));
        yield return new WaitForSeconds(0.1f);

        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 160));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 120));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 80));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 0));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -40));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -80));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -120));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -160));
        yield return new WaitForSeconds(0.1f);

        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 150));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 110));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 70));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 30));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -10));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -50));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -90));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -130));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -170));
        yield return new WaitForSeconds(0.3f);

        //lan 2
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 150));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 110));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 70));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 30));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -10));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -50));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -90));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -130));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -170));
        yield return new WaitForSeconds(0.1f);

        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 160));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 120));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 80));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 40));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 0));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -40));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -80));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -120));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -160));
        yield return new WaitForSeconds(0.15f);

        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 170));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 130));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 90));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 50));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 10));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -30));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -70));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -110));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -150));
        yield return new WaitForSeconds(0.15f);

        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 180));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 140));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 100));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 60));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, 20));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -20));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -60));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -100));
        ObjectPoolExtensions.Spawn(_danSpawn, transform.position, Quaternion.Euler(0, 0, -140));
        yield return new WaitForSeconds(0.15f);
    }



}
