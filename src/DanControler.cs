/*
 * Controls a player bullet. Each time the bullet is enabled, it loads fighter and wing upgrade
 * data from PlayerPrefs as JSON, creating and saving defaults when none are stored. It then sets
 * scoreDan from the bullet's type plus a bonus taken from the selected fighter's or wing's level.
 * Every frame the bullet moves along its own up axis. A Dan5 bullet that touches an enemy ship
 * spawns four ChildDan copies that spread out diagonally.
 */
using System.Collections.Generic;
using UnityEngine;

public class DanControler : MonoBehaviour
{
    public enum TypeDan
    {
        Dan1 = 0,
        Dan2 = 1,
        Dan3 = 2,
        Dan4 = 3,
        Dan5 = 4
    }
    private Transform _trans;
    public TypeDan _typeDan;
    public float speed = 5f;
    public static DanControler Instance;
    public GameObject ChildDan;
    
    /// <summary>
    /// Recomputed on every enable from the bullet type and the upgrade levels just read, so a level
    /// change takes effect for the next bullet fired.
    /// </summary>
    public int scoreDan;
    /// <summary>
    /// When SelectedFighter is not 0, 1 or 2, this keeps whatever value it held before.
    /// </summary>
    public int bonuspow;


    public ListFighter LstFighterInfor;
    public ListWings LstWingsInfor;


    /// <summary>
    /// PlayerPrefs key under which the wing list is stored as JSON.
    /// </summary>
    public string KeyWings = "WingsInfor";
    private int IdPet;
    private void Awake()
    {
        // Set in Awake, so Instance is the bullet created last; a pooled bullet enabled again
        // does not take it back.
        Instance = this;
        _trans = transform;
    }

    private void OnEnable()
    {
        // Both reads must run before the switch below, which indexes into LstFighterInfor and
        // LstWingsInfor.
        ReadDataFighter();
        ReadDataWings();
        IdPet = PlayerPrefs.GetInt("SelectedWing");
        
        _trans.SetParent(ManagerController.Instance.Trans);
        // Each fighter slot scales its level by its own factor: 5, 10 or 15. For example, fighter
        // 1 at level 3 gives bonuspow 30, so a Dan1 bullet scores 20 + 30 = 50.
        if (PlayerPrefs.GetInt("SelectedFighter") == 0)
        {
            
            bonuspow =  5*LstFighterInfor.List[0].Level;
        }
        else if (PlayerPrefs.GetInt("SelectedFighter") == 1)
        {
            
            bonuspow =  10*LstFighterInfor.List[1].Level;
        }
        else if (PlayerPrefs.GetInt("SelectedFighter") == 2)
        {
           
            bonuspow =  15*LstFighterInfor.List[2].Level;
        }
        
        switch (_typeDan)
        {
            case TypeDan.Dan1:
                scoreDan =20 + bonuspow;
                break;
            case TypeDan.Dan2:
                scoreDan =5 + bonuspow;
                break;
            case TypeDan.Dan3:
                scoreDan = 20 + bonuspow;
                break;
            case TypeDan.Dan4:
                // Dan4 ignores bonuspow and uses the selected wing's level times (IdPet + 1): wing
                // 2 at level 4 gives 10 + 3 * 4 = 22. An IdPet outside 0 to 3 leaves scoreDan
                // unchanged.
                if (IdPet == 0)
                {
                    scoreDan = 10+LstWingsInfor.List[IdPet].Level;
                }else if (IdPet == 1)
                {
                    scoreDan = 10+2*LstWingsInfor.List[IdPet].Level;
                }else if (IdPet == 2)
                {
                    scoreDan = 10+3*LstWingsInfor.List[IdPet].Level;
                }else if (IdPet == 3)
                {
                    scoreDan = 10+4*LstWingsInfor.List[IdPet].Level;
                }
                break;
            case TypeDan.Dan5:
                // Dan5 uses a multiplier of 4 whatever wing is selected.
                scoreDan = 10+4*LstWingsInfor.List[IdPet].Level;
                
                break;
            default:
                break;
        }
    }
    public void ReadDataFighter()
    {
        string json = PlayerPrefs.GetString("FightersInfor");
        // GetString returns an empty string when the key is missing. The defaults are three
        // fighters at level 1 with only the first open, and they are saved at once so the next
        // read takes the JSON branch.
        if (json == string.Empty)
        {
            for (int i = 0; i < 3; i++)
            {
                LstFighterInfor.List.Add(new InfoFighter() {Level = 1, Open = false});
            }
            LstFighterInfor.List[0].Open = true;
            SaveDataFighter();
        }
        else
        {
            // Replaces the whole list object with the deserialized one.
            LstFighterInfor = JsonUtility.FromJson<ListFighter>(json);
        }
    }

    public void SaveDataFighter()
    {
        string jsonStr = JsonUtility.ToJson(LstFighterInfor);
        Debug.Log("Data: " + jsonStr);
        PlayerPrefs.SetString("FightersInfor", jsonStr);
        
    }
     public void ReadDataWings()
    {
        string json = PlayerPrefs.GetString(KeyWings);
        if (json == string.Empty)
        {
            // Wings default to five entries, against three for fighters.
            for (int i = 0; i < 5; i++)
            {
                LstWingsInfor.List.Add(new InfoWing() {Level = 1, Open = false});
            }
            LstWingsInfor.List[0].Open = true;
            SaveDataWings();
        }
        else
        {
            LstWingsInfor = JsonUtility.FromJson<ListWings>(json);
        }
    }

    public void SaveDataWings()
    {
        string jsonStr = JsonUtility.ToJson(LstWingsInfor);
        Debug.Log("Data: " + jsonStr);
        PlayerPrefs.SetString(KeyWings, jsonStr);
        
    }
    private void Update()
    {
        // Translate works in local space here, so the heading comes from the bullet's rotation;
        // this is how rotated spawns fly off at an angle.
        _trans.Translate( Vector2.up*speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (_typeDan == TypeDan.Dan5)
        {
            if (other.tag == "enemyShip")
            {
                // The angle starts at 45 and steps by 90, giving four children at 45, 135, 225 and
                // 315 degrees.
                float angel = 45f;
                for (int i = 0; i < 4; i++)
                {
                    ChildDan.Spawn(transform.position, Quaternion.Euler(new Vector3(0f , 0f ,angel)));
                    angel += 90;
                }
            }
        }
    }
}
