/*
 * Drives one level-select button: its GameObject name is parsed as the level number, which decides
 * whether it shows stars and whether a click loads that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelitem : MonoBehaviour {
    static public GameObject Ins;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject box;
    private int MaxLevel;
    public int num;
    // Use this for initialization
    void Awake()
    {
        
    }
	void Start () {
        GetComponent <Button>().onClick.AddListener(itemlevelclick);
        num = LevelControler.index;
        // MaxLevel defaults to 0 here but to 1 on click, so with nothing saved no stars show while
        // level 1 still opens.
        MaxLevel = PlayerPrefs.GetInt("MaxLevel");
        // Convert.ToInt32 throws if the object's name is not an integer.
        int level = System.Convert.ToInt32(name);
        // Each button shows the stars of its own level, only when that level is unlocked.
        if (level<= MaxLevel)
        {
            int Score = PlayerPrefs.GetInt("ScoreLevel" + level.ToString());
            // Scores below 100 match no branch, so the stars keep their scene state.
            if (Score>=1000)
            {
                // Only star3 is turned on here; star1 and star2 keep the state they already had.
                star3.SetActive(true);
            }else
            if (Score >=300 && Score < 1000)
            {
                star2.SetActive(true);
                star1.SetActive(false);
            }else
            if (Score >= 100 && Score < 300)
            {
                star1.SetActive(true);
                star2.SetActive(false);
            }
            
        }

    }
    void itemlevelclick()
    {
        print("click");
        MaxLevel = PlayerPrefs.GetInt("MaxLevel", 1);
        // Clicking a level above MaxLevel does nothing.
        if (System.Convert.ToInt32(name) <= MaxLevel)
        {
            // Time scale is reset to 1, then the chosen level and mode flags are written to
            // PlayerPrefs before the scene "Lever1" loads.
            Time.timeScale = 1;
            SoundController.Instance.PlaySoundEffect(Sounds.button);
            PlayerPrefs.SetInt("statusDan", 1);
            PlayerPrefs.SetInt("Mode", 0);
            PlayerPrefs.SetInt("levelgame", System.Convert.ToInt32(name));
            Application.LoadLevel("Lever1");
        }
       
    }
}
