/*
 * Labels each child of this object as a level button numbered from 1 upward in hierarchy order,
 * setting its name and the Text on its fifth child. It then picks a sprite from the stored
 * progress: levels above MaxLevel (default 1) are locked, levels 5 and 10 get the boss sprite, and
 * the rest get the open sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelControler : MonoBehaviour {
    public static int index=1;
    public Sprite lvOn;
    public Sprite lvPlay;
    public Sprite lvLock;
    public Sprite lvBoss;

    void Awake()
    {
       
    }

    void Start () {
        // The counter is static, so it starts again each time a map is opened.
        index = 1;
        SetNameLevel();
    }

    void SetNameLevel()
    {
        foreach(Transform item in transform)
        {
            item.name = "" + index;
            item.GetChild(4).GetComponent<Text>().text = "" + index;
            if (index > PlayerPrefs.GetInt("MaxLevel",1))
            {
                item.GetComponent<Image>().sprite = lvLock;
                item.GetComponent<Image>().SetNativeSize();
            }
            else if(index <= PlayerPrefs.GetInt("MaxLevel", 1))
            {
                // The level stored as levelgame keeps the sprite and size it already has. index
                // must still advance before continue, because the increment at the end of the loop
                // is skipped.
                if(index == PlayerPrefs.GetInt("levelgame"))
                {
                    index += 1;
                    continue;
                }
                else if(index == 5 || index == 10)
                {
                    item.GetComponent<Image>().sprite = lvBoss;
                }
                else
                {
                    item.GetComponent<Image>().sprite = lvOn;
                    
                }
                item.GetComponent<Image>().SetNativeSize();
            }
            index += 1;
        }
    }


}
