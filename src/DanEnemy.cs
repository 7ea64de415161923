/*
 * Controls an enemy bullet. On enable, it sets its score from the campaign level band, or, in
 * endless mode, sets both score and speed from the endless level. Each frame it moves down at the
 * matching speed. Once the win screen is showing, it spawns an explosion and recycles itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanEnemy : MonoBehaviour
{
    public static DanEnemy Ins;
    public int scoreDanEnemy;
    private Transform _trans;
    public float speed = 2f;
    public float SpeedEndless = 2f;
    public int healthDanEnemy;

    private void Awake()
    {
        Ins = this;
        _trans = transform;
    }

    private void OnEnable()
    {
        _trans.SetParent(ManagerController.Instance.Trans);
        if (!ManagerController.Instance.Endless)
        {
            // The level bands give these scores: up to 5 gives 20, 6–10 gives 30, 11–15 gives 35,
            // 16–20 gives 40, 21–25 gives 50 and 26–30 gives 60. Above 30, scoreDanEnemy keeps its
            // previous value.
            if (PlayerPrefs.GetInt("levelgame") <= 5)
            {
                scoreDanEnemy = 20;
            }
            else
            {
                if (PlayerPrefs.GetInt("levelgame") <= 10 && PlayerPrefs.GetInt("levelgame") > 5)
                {
                    scoreDanEnemy = 30;
                }
                else
                {
                    if (PlayerPrefs.GetInt("levelgame") <= 15 && PlayerPrefs.GetInt("levelgame") > 10)
                    {
                        scoreDanEnemy = 35;
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("levelgame") <= 20 && PlayerPrefs.GetInt("levelgame") > 15)
                        {
                            scoreDanEnemy = 40;
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("levelgame") <= 25 && PlayerPrefs.GetInt("levelgame") > 20)
                            {
                                scoreDanEnemy = 50;
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("levelgame") <= 30 && PlayerPrefs.GetInt("levelgame") > 25)
                                {
                                    scoreDanEnemy = 60;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // For example, LvEndless 5 gives a score of 75 and a speed of 2 + 0.4 * 5 = 4. Level 7
            // gives a speed of 4.8, and level 8 or higher is set to 4.5.
            scoreDanEnemy = 15 * SpawnEnemyPath.Ins.LvEndless;
            if (SpawnEnemyPath.Ins.LvEndless <= 7)
            {
                SpeedEndless =2f + 0.4f*SpawnEnemyPath.Ins.LvEndless;
            }
            else
            {
                SpeedEndless = 4.5f;
            }
        }
        
    }

    void Update()
    {
        if (!ManagerController.Instance.Endless)
        {
            _trans.Translate(Vector3.down * speed * Time.deltaTime);
        }
        else
        {
            _trans.Translate(Vector3.down * SpeedEndless * Time.deltaTime);
        }
        // This check runs every frame after moving, so every enemy bullet still on screen clears
        // out on the frame the win state appears.
        if (ManagerController.Instance.isShowWin)
        {
            healthBar.Instance.ExplosionDinhDan.Spawn(_trans.position, _trans.rotation);
            gameObject.Recycle();
            
        }
    }

    /// <summary>
    /// Decrements health while it is positive and recycles on the call that finds it at zero or
    /// below, so a health of N takes N + 1 calls.
    /// </summary>
    void DestroyDanEnemy()
    {
        if (healthDanEnemy > 0)
        {
            healthDanEnemy--;
        }
        else if (healthDanEnemy <= 0)
        {
            gameObject.Recycle();
        }
    }
}
