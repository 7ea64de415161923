/*
 * Spawns enemy formations row by row from ManagerController.Instance.listInt, where each inner
 * list is a row and each value indexes a prefab in listQuaiPrefab. Once ManagerController exists,
 * normal mode sums the entries into tong, measures the enemy sprite for grid spacing and calls
 * spawnEnemy2. Endless mode first goes through ReadNewRound and Sinhquai to pick a level and scale
 * health. Update then starts each row through SpawnAllEnemy, and repeated SpawnEnemy calls place
 * one enemy per tick, sharing the row and column index fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class SpawnEnemyPath : MonoBehaviour
{
    public static SpawnEnemyPath Ins;
    public GameObject enemy;
    public List<GameObject> listobj;
    public int levelgame = 1;
    private float width;
    private float height;
    private int spawnpathenemy;
    public static int Level = 1;
    private float tocdoenemy;
    /// <summary>
    /// Counts rounds loaded through ReadMap on levels not divisible by 5; Sinhquai resets it to 0
    /// when it accepts a multiple of 5.
    /// </summary>
    public int check;
    public int HealthEnemyEndless;
    public int HealthBossEndless;
    private int wait;
    public int LvEndless;
    public int X;
    public int _indexTurnEnemy;
    public int _indexValue;
    /// <summary>
    /// Nonzero while a row is in progress; Update only starts the next row when it is 0.
    /// </summary>
    public int dem;
    public int NumMaxIndex;
    /// <summary>
    /// Entries summed over all rows at round start; Update cancels SpawnEnemy once it is 0 or less.
    /// </summary>
    public int tong;
    public int soTurn;
    public int _value;
    void Awake()
    {
        Ins = this;
    }

    void OnEnable()
    {
        LvEndless = 1;
        StartCoroutine(WaitManagerController());
    }

    IEnumerator WaitManagerController()
    {
        yield return new WaitUntil(() => ManagerController.Instance);
        HealthBossEndless = 2000;
        HealthEnemyEndless = 50;
        X = 1;
        if (ManagerController.Instance.Endless)
        {
            ReadNewRound(0);
        }
        else
        {
            _indexTurnEnemy = 0;
            _indexValue = 0;
            NumMaxIndex = 0;
            dem = 0;
            tong = 0;
            foreach (List<int> _listint in ManagerController.Instance.listInt)
            {
                tong += _listint.Count;
            }

            width = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            height = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.y + 0.2f;
            spawnEnemy2();
        }
    }

    IEnumerator Sinhquai()
    {
        yield return new WaitForSeconds(wait);
        healthBar.Instance.level.text = LvEndless.ToString();
        _indexTurnEnemy = 0;
        _indexValue = 0;
        NumMaxIndex = 0;
        dem = 0;
        tong = 0;
        levelgame = UnityEngine.Random.Range(1, 41);
        // Levels roll 1 to 40, since Range's int overload excludes the max. After two ReadMap
        // rounds only a multiple of 5 is accepted, which resets check. A rejected roll calls
        // ReadNewRound(0), which restarts this coroutine at once without changing stats, so
        // another level is rolled.
        if (levelgame % 5 == 0)
        {
            if (check < 2)
            {
                ReadNewRound(0);
            }
            else if (check >= 2)
            {
                ReadMap();
                check = 0;
            }
        }
        else if (check < 2)
        {
            ReadMap();
            check++;
        }
        else if (check >= 2)
        {
            ReadNewRound(0);
        }
    }

    public void ReadNewRound(int time)
    {
        wait = time;
        if (wait != 0)
        {
            LvEndless += 1;
            // X doubles each round, so enemy health runs 100, 200, 400, 800 up to 1600 at level 6,
            // then grows by 100 per level (1700 at level 7).
            X = X * 2;
            // Boss health starts at 2000 and gains 4000 per level up to 30000 at level 8, then is
            // set to 40000.
            if (LvEndless <= 8)
            {
                HealthBossEndless += 4000;
            }
            else
            {
                HealthBossEndless = 40000;
            }

            if (LvEndless <= 6)
            {
                HealthEnemyEndless = 50 * X;
            }
            else
            {
                HealthEnemyEndless += 100;
            }
        }

        StartCoroutine(Sinhquai());
    }

    public void ReadMap()
    {
        ManagerController.Instance.CreatLevelDataEndless(levelgame);
        PlayNewRound();
    }

    public void PlayNewRound()
    {
        foreach (List<int> _listint in ManagerController.Instance.listInt)
        {
            tong += _listint.Count;
        }

        width = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        height = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.y + 0.2f;
        spawnEnemy2();
    }

    public void spawnEnemy2()
    {
        if (ManagerController.Instance.Endless == false)
        {
            tocdoenemy = 6f;
        }
        else
        {
            // The endless speed value rises 0.5 per level up to 6: level 1 gives 6 - 0.5*5 = 3.5,
            // and level 5 gives 5.5.
            if (LvEndless < 6)
            {
                int tam = 6 - LvEndless;
                tocdoenemy = 6f - 0.5f * tam;
            }
            else
            {
                tocdoenemy = 6f;
            }
        }

        InvokeRepeating("SpawnEnemy", 0.5f, 0.3f);
    }

    private void Update()
    {
        if (dem == 0 && _indexTurnEnemy < ManagerController.Instance.listInt.Count)
        {
            SpawnAllEnemy();
        }
        else if (tong <= 0)
        {
            CancelInvoke("SpawnEnemy");
        }
    }

    public void SpawnAllEnemy()
    {
        if (_indexTurnEnemy < ManagerController.Instance.listInt.Count)
        {
            NumMaxIndex = ManagerController.Instance.listInt[_indexTurnEnemy].Count;
            dem = NumMaxIndex;
            InvokeRepeating("SpawnEnemy", 0.5f, 1f);
        }
        else
        {
            CancelInvoke("SpawnEnemy");
        }
    }

    public void SpawnEnemy()
    {
        soTurn = ManagerController.Instance.listInt.Count;
        // Spawns at the current indices and advances the column; once the column passes the row
        // end, the else branch moves to the next row and clears dem for Update.
        if (_indexValue < NumMaxIndex && _indexTurnEnemy <= soTurn)
        {
            SpwanEnemy();
            _indexValue++;
        }
        else
        {
            _indexValue = 0;
            _indexTurnEnemy++;
            dem = 0;
        }

        if (_indexValue == NumMaxIndex)
        {
            CancelInvoke("SpawnEnemy");
        }
    }


    public void SpwanEnemy()
    {
        _value = ManagerController.Instance.listInt[_indexTurnEnemy][_indexValue];
        // These prefab indices use path 3 and their own speed value, and they stop player fire. In
        // endless mode the speed is 6 + 0.5*(6 - level), so level 1 gives 8.5 and level 6 gives 6.
        if (_value == 13 || _value == 14 || _value == 15 || _value == 16 || _value == 17
            || _value == 18 || _value == 19 || _value == 20)
        {
            spawnpathenemy = 3;
            if (ManagerController.Instance.Endless == false)
            {
                tocdoenemy = 4f;
            }
            else
            {
                if (LvEndless < 7)
                {
                    int tam = 6 - LvEndless;
                    tocdoenemy = 6f + 0.5f * tam;
                }
                else
                {
                    tocdoenemy = 6f;
                }
            }

            PlayerControler.Ins.NoFire();
        }
        else
        {
            // Because the previous spawn stored its own path, a match moves to the next path, and
            // path 8 jumps to a random path from 0 to 6. Consecutive enemies usually step 0, 1, 2
            // up to 8 this way.
            if (spawnpathenemy == PlayerPrefs.GetInt("path"))
            {
                if (spawnpathenemy != 8)
                {
                    spawnpathenemy++;
                }
                else
                {
                    spawnpathenemy = UnityEngine.Random.Range(0, 7);
                }
            }
        }

        GameObject enemyShip = ObjectPoolExtensions.Spawn(ManagerController.Instance.listQuaiPrefab[_value]);
        EnemyPath(enemyShip, new Vector3(-1.5f, 2.75f, 0), spawnpathenemy, tocdoenemy);
    }

    private void EnemyPath(GameObject obj, Vector3 vitri, int pathIndex, float duration)
    {
        // Grid slot is column _indexValue and row _indexTurnEnemy, offset from (-1.5, 2.75). With
        // width 0.5 and height 0.6, column 3 of row 2 lands at (0, 1.55).
        obj.GetComponent<EnemyShip>()
            .DiChuyen(new Vector3(_indexValue * width, -_indexTurnEnemy * height) + vitri, pathIndex, duration);
        listobj.Add(obj);
        PlayerPrefs.SetInt("path", pathIndex);
    }
}
