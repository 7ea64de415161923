/*
 * A pet that fires pooled shots on a timer, with the pattern, projectile and rate chosen by
 * SelectedWing (0 to 3). On enable it plays the matching animation and loads per-wing data from
 * PlayerPrefs as JSON, creating and saving a default list the first time. Each wing's Level then
 * shortens that wing's fire interval. Boundary is a serializable box of limits that
 * PlayerControler also holds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class Boundary
{
    public float xMin, xMax, yMin, yMax;
}
public class Pet_Script : MonoBehaviour
{
    public int IdPet;
    public float speed;
    public Boundary boundary;
    public GameObject shot;
    public GameObject shot1;
    public GameObject shot2;
    public GameObject shot3;
    public Transform shotSpawn1;
    public Transform shotSpawn2;
    public Transform shotSpawn3;
    public float fireRate = 0.5f;
    private float nextFire;
    public Vector2 oldPos;
    public Vector2 newPos;
    public Vector2 distance;
    public Vector3 playerPos;
    public Vector2 PlayerPos;

    public Animator animator;
    public ListWings LstWingsInfor;
    public string KeyWings = "WingsInfor";
    private void OnEnable()
    {
        IdPet = PlayerPrefs.GetInt("SelectedWing", 0);
        if (IdPet == 0)
        {
        
            animator.Play("pet");
        }
        else if (IdPet == 1)
        {
           
            animator.Play("pet1");
        }
        else if (IdPet == 2)
        {
       
            animator.Play("pet2");
        }
        else if (IdPet == 3)
        {

            animator.Play("pet3");
        }
        ReadDataWings();
    }
    public void ReadDataWings()
    {
        string data = PlayerPrefs.GetString(KeyWings);
        // First run: five wings are created at Level 1 with only wing 0 open, then saved, so later
        // enables take the JSON branch.
        if (data == string.Empty)
        {
            for (int i = 0; i < 5; i++)
            {
                LstWingsInfor.List.Add(new InfoWing() { Level = 1, Open = false });
            }
            LstWingsInfor.List[0].Open = true;
            SaveDataWings();
        }
        else
        {
            // Replaces the whole list object with the deserialized one.
            LstWingsInfor = JsonUtility.FromJson<ListWings>(data);
        }

    }

    public void SaveDataWings()
    {
        string data = JsonUtility.ToJson(LstWingsInfor);
        Debug.Log("Data: " + data);
        PlayerPrefs.SetString(KeyWings, data);

    }
    void Update()
    {
        if (Time.time > nextFire)
        {
            // The next fire time uses the rate in force before the branch below updates fireRate,
            // so a new rate takes effect from the following shot. The timer also keeps advancing
            // while the win screen blocks firing.
            nextFire = Time.time + fireRate;

           
            if (ManagerController.Instance.isShowWin==false)
            {
                if (IdPet == 0)
                {
                    // The interval is 0.2 s less 0.01 s per level: Level 1 gives 0.19 s and Level
                    // 5 gives 0.15 s. Two shots go out 0.1 units to either side of the spawn
                    // point.
                    fireRate = 0.2f-(0.01f*LstWingsInfor.List[IdPet].Level);
                    ObjectPoolExtensions.Spawn(shot, shotSpawn1.position + new Vector3(0.1f, 0), shotSpawn1.rotation);
                    ObjectPoolExtensions.Spawn(shot, shotSpawn1.position + new Vector3(-0.1f, 0), shotSpawn1.rotation);
                    
                }
                else if (IdPet == 1)
                {
					fireRate = 0.3f-(0.01f*LstWingsInfor.List[IdPet].Level);
                    // A three-way spread fires one shot each at +15 degrees, straight ahead and
                    // -15 degrees, every 0.3 s less 0.01 s per level.
                    ObjectPoolExtensions.Spawn(shot1, shotSpawn1.position + new Vector3(0.1f, 0), Quaternion.Euler(new Vector3(0, 0, 15)));
                    ObjectPoolExtensions.Spawn(shot1, shotSpawn1.position , shotSpawn1.rotation);
                    ObjectPoolExtensions.Spawn(shot1, shotSpawn1.position + new Vector3(-0.1f, 0), Quaternion.Euler(new Vector3(0, 0, -15)));

                }
                else if (IdPet == 2)
                { 
					fireRate = 0.3f -(0.01f*LstWingsInfor.List[IdPet].Level);

                    ObjectPoolExtensions.Spawn(shot2, shotSpawn1.position , shotSpawn1.rotation);
                  

                }
                else if (IdPet == 3)
                {
					fireRate = 0.4f -(0.01f*LstWingsInfor.List[IdPet].Level);
                    ObjectPoolExtensions.Spawn(shot3, shotSpawn1.position, shotSpawn1.rotation);
                }
            }
        }
    }
}
