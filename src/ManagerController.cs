using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The play screen's manager: reads the level's waves, holds the enemy prefabs and flight paths,
/// drops the loot of dead enemies and shows the win popup.
/// </summary>
public class ManagerController : MonoBehaviour
{
    public static ManagerController Instance;
    public Transform Trans;
    public bool Endless;
    public int levelgame;
    public List<List<int>> listInt;
    public List<GameObject> listQuaiPrefab;
    public List<Transform> Paths;
    public List<Vector3[]> VPath;
    public GameObject thanhmauBoss;
    public Image HealthBoss;
    public GameObject ExplosionDan;
    public GameObject StarDiem;
    public List<GameObject> listVatPham;
    public int ChanceVatPham = 10;
    public GameObject popUpWin;
    public float cur_Health;
    public bool isShowWin;
    public bool isShowGameOver;

    void Awake()
    {
        Instance = this;
        // Each path object's children are its points, in order.
        VPath = new List<Vector3[]>();
        foreach (Transform path in Paths)
        {
            List<Vector3> points = new List<Vector3>();
            foreach (Transform point in path)
            {
                points.Add(point.position);
            }
            VPath.Add(points.ToArray());
        }
    }

    void OnEnable()
    {
        isShowWin = false;
        isShowGameOver = false;
        popUpWin.SetActive(false);
        Endless = PlayerPrefs.GetInt("Mode") == 1;
        levelgame = PlayerPrefs.GetInt("levelgame", 1);
        // Endless rounds are read by SpawnEnemyPath through CreatLevelDataEndless.
        listInt = new List<List<int>>();
        if (!Endless)
        {
            CreatLevelDataEndless(levelgame);
        }
    }

    /// <summary>
    /// Reads Resources "level" + n: waves separated by '-', enemy indices by ','.
    /// </summary>
    public void CreatLevelDataEndless(int n)
    {
        listInt = new List<List<int>>();
        TextAsset textAsset = Resources.Load("level" + n) as TextAsset;
        foreach (string wave in textAsset.text.Trim().Split('-'))
        {
            List<int> numbers = new List<int>();
            foreach (string value in wave.Split(','))
            {
                numbers.Add(Convert.ToInt32(value));
            }
            listInt.Add(numbers);
        }
    }

    /// <summary>
    /// Shows the win popup and saves the progress: the next level unlocked, the level's score,
    /// the high score when beaten, and the score added to Money.
    /// </summary>
    public void ShowWin()
    {
        popUpWin.SetActive(true);
        int score = PlayerControler.Ins.ScorePlayer;
        if (PlayerPrefs.GetInt("MaxLevel", 1) <= levelgame)
        {
            PlayerPrefs.SetInt("MaxLevel", levelgame + 1);
        }
        if (score > PlayerPrefs.GetInt("ScoreLevel" + levelgame))
        {
            PlayerPrefs.SetInt("ScoreLevel" + levelgame, score);
        }
        if (score > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", score);
        }
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + score);
    }

    /// <summary>
    /// A dead enemy's loot at its place: a score star and, one time in ten, a pick-up; a boss
    /// (kind 0) always drops a pick-up.
    /// </summary>
    public void SpawnItemVatPham(Transform where, int kind)
    {
        StarDiem.Spawn(where.position, Quaternion.identity);
        if (kind == 0 || Random.Range(0, 100) < ChanceVatPham)
        {
            listVatPham[Random.Range(0, listVatPham.Count)].Spawn(where.position, Quaternion.identity);
        }
    }
}
