/*
 * Runs endless mode: it picks a random level number, loads that level's text resource into rows of
 * integers, and spawns enemies on repeating timers. ReadNewRound keeps retrying random picks so
 * that three levels that are not multiples of five come before one that is, then the cycle starts
 * again. Spawning walks the rows and columns of ManagerController.Instance.listInt, not this
 * class's own listInt, with _indexTurnEnemy as row and _indexValue as column. Update starts the
 * next row whenever dem is zero, and each enemy is placed on a grid by row and column and given a
 * path index and speed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EndlessController : MonoBehaviour
{
    public static EndlessController Ins;
    public GameObject enemy;
    public List<GameObject> listobj;
    private float width, height;
    public static int Level = 1;
    private int spawnpathenemy, tocdoenemy;
    public List<List<int>> listInt;
    public int check,levelgame = 1;
    public int _indexTurnEnemy, _indexValue, dem, NumMaxIndex, tong, soTurn;
    public int _value;
    void Awake()
    {
        Ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        ReadNewRound();
    }
    public void ReadNewRound()
    {
        // Range with int arguments excludes the maximum, so levels 1 to 40 are possible; 8 of them
        // are multiples of five, and each rejected pick is a recursive call.
        levelgame = UnityEngine.Random.Range(1,41);

        if (check < 3)
        {
            if (levelgame % 5 == 0)
            {
                ReadNewRound();
            }    
            else
            {
                check++;
                ReadMap();   
            }
        }    
        else if(levelgame % 5 == 0)
        {
            check = 0;
            ReadMap();
        }    
        else
        {
            ReadNewRound();
        }    
        
        
    }
    public void ReadMap()
    {
        listInt = new List<List<int>>();
        // Rows are separated by '-' and values by ',', e.g. "1,2-3" gives rows [1,2] and [3];
        // Convert.ToInt32 throws on a non-numeric piece.
        TextAsset textAsset = Resources.Load("level" + levelgame) as TextAsset;
        string[] lines = textAsset.text.Split(new char[] { '-' });
        for (int i = 0; i < lines.Length; i++)
        {
            string[] firstSplit = lines[i].Split(new char[] { ',' });
            List<int> numbers = new List<int>();
            for (int j = 0; j < firstSplit.Length; j++)
            {
                numbers.Add(Convert.ToInt32(firstSplit[j]));
            }
            listInt.Add(numbers);
        }
        PlayNewRound();
    }
    public void PlayNewRound()
    {
        for(int i = 0; i < listInt.Count; i++)
        {
            // Update cancels the SpawnEnemy timer only once tong is at or below zero.
            tong += listInt[i].Count;
        }    
        width = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        height = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.y + 0.2f;
        spawnEnemy2();

    }
    public void spawnEnemy2()
    {
        tocdoenemy = 6;
        InvokeRepeating("SpawnEnemy", 0.5f, 0.3f);
    }
    // Update is called once per frame
    void Update()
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
        soTurn = ManagerController.Instance.listInt.Count - 1;
        // Spawns one enemy per call while columns remain; the call after the last column moves to
        // the next row and sets dem to zero, which stops this timer and lets Update start the next
        // row. Example: a row of 3 spawns columns 0, 1, 2, then the fourth call advances.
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
        if (dem == 0)
        {
            CancelInvoke("SpawnEnemy");
        }
    }
    public void SpwanEnemy()
    {
        _value = ManagerController.Instance.listInt[_indexTurnEnemy][_indexValue];
        // These enemy values force path 3 and speed 4 and hide the player's bullet object.
        if (_value == 6 || _value == 7 || _value == 8 || _value == 9 || _value == 11 || _value == 12 || _value == 20 || _value == 21)
        {
            spawnpathenemy = 3;
            tocdoenemy = 4;
            PlayerControler.Ins.bullet.SetActive(false);
        }

        else if (spawnpathenemy == PlayerPrefs.GetInt("path"))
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

        GameObject tempEnemy = ManagerController.Instance.listQuaiPrefab[_value].Spawn();
        EnemyPath(tempEnemy, new Vector3(-1.5f, 2.75f, 0), spawnpathenemy, tocdoenemy);
    }
    private void EnemyPath(GameObject obj, Vector3 vitri, int pathIndex, float duration)
    {
        // Example: column 2, row 1 gives (2*width - 1.5, -height + 2.75, 0), with height taken as
        // the sprite height plus 0.2.
        obj.GetComponent<EnemyShip>().DiChuyen(new Vector3(_indexValue * width, -_indexTurnEnemy * height) + vitri, pathIndex, duration);
        listobj.Add(obj);
        // The saved path is what the next spawn compares against.
        PlayerPrefs.SetInt("path", pathIndex);
    }
}
