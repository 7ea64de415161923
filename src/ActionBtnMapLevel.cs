/*
 * Drives the menu screen between the home scene and play. On each enable it reloads the upgrade
 * price table and shows the stored money, the upgrade level and the chosen fighter and pet
 * animations; while active it spins decorative rings and answers button clicks. Nearly all state
 * lives in PlayerPrefs: Money, index (the next price slot), PU (upgrades bought, -1 for none),
 * ScoreDan, SelectedFighter and SelectedWing. SetPower spends Money on the price at
 * listMoney[index], then advances index and PU together and refreshes the display, so CreatLevelUp
 * must have filled listMoney first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class ActionBtnMapLevel : MonoBehaviour {
    public GameObject PopupShop;
    public GameObject PopupUpgrade;
    public Button BtnPow;
    public Button StartEndless;
    public int giatri;
	public int index;
    private int Cost;

	public float pow;
    public int scoredan;
    public GameObject GroupMain;
    /// <summary>
    /// True while the endless-mode panel is open; ActionBtnBackClick reads it to choose between
    /// closing that panel and loading the Home scene.
    /// </summary>
    public bool Endless;
	public List<GameObject> Power1;

    public Transform Circle1;
    public Transform Circle2;
    public Transform Circle3;
    public Transform Circle4;
    public Transform CirclePet1;
    public Transform CirclePet2;

    public Text LvPower;

    public Animator animator;

	public Text money;

    public Animator Animatorpet1;
    public Animator Animatorpet2;

    public List<Sprite> Fighters;
	int MaxMoney;
	public Text TextCost;
	public List<int> listMoney ;
    void Awake()
    {
        // Once: a listener added on every OnEnable would charge a click once per opening.
        BtnPow.onClick.AddListener(SetPower);
    }
    void OnEnable()
    {
        Endless = false;

        // Must run before TextCost reads listMoney below, because it rebuilds the list from
        // scratch.
        CreatLevelUp();

        money.text = "" + PlayerPrefs.GetInt("Money");
        // Restores normal time in case the game was left frozen at timeScale 0, as Pause does.
        Time.timeScale = 1;
		if (PlayerPrefs.GetInt ("SelectedFighter", 0) == 1) {
            
			this.animator.Play ("playerCanvas1");
		
		}else if (PlayerPrefs.GetInt ("SelectedFighter", 0) == 0) {
			this.animator.Play ("playerCanvas");
		} else if (PlayerPrefs.GetInt("SelectedFighter", 0) == 2)
        {
            this.animator.Play("playerCanvas2");
        }

		PowerUp ();

		index = PlayerPrefs.GetInt ("index");
		TextCost.text = listMoney [index].ToString ();


        // PU counts from -1 (nothing bought), so the shown level is PU + 1: a missing key shows 0
        // and PU 9 shows 10.
        LvPower.text = (PlayerPrefs.GetInt("PU", -1) + 1).ToString();

        if (PlayerPrefs.GetInt("SelectedWing", 0) == 0)
        {
            Animatorpet1.Play("PetUI");
            Animatorpet2.Play("PetUI");
        }
        else if(PlayerPrefs.GetInt("SelectedWing", 0)==1)
        {
            Animatorpet1.Play("PetUI1");
            Animatorpet2.Play("PetUI1");
        }
        else if (PlayerPrefs.GetInt("SelectedWing", 0) == 2)
        {
            Animatorpet1.Play("PetUI2");
            Animatorpet2.Play("PetUI2");
        }
        else if (PlayerPrefs.GetInt("SelectedWing", 0) == 3)
        {
            Animatorpet1.Play("PetUI3");
            Animatorpet2.Play("PetUI3");
        }
    }
	void Start()
	{
	}

    void Update()
    {
        // The rotation is scaled by deltaTime, so each ring turns at a fixed number of degrees per
        // second, for example 20 for Circle1; negative values turn the other way.
        Circle1.Rotate(0, 0, Time.deltaTime * 20);
        Circle2.Rotate(0, 0, -Time.deltaTime * 40);
        Circle3.Rotate(0, 0, Time.deltaTime * 30);
        Circle4.Rotate(0, 0, -Time.deltaTime * 60);
        CirclePet1.Rotate(0, 0, Time.deltaTime * 40);
        CirclePet2.Rotate(0, 0, -Time.deltaTime * 40);
    }

    public void ActionBtnBackClick()
    {
		SoundController.Instance.PlaySoundEffect(Sounds.button);
        if (Endless)
        {
            GroupMain.SetActive(true);
            StartEndless.gameObject.SetActive(false);
            PopupShop.SetActive(false);
            Endless = false;
        }
        else
        {
            Application.LoadLevel("Home");
        }
    }

    public void BtnShopClick()
    {
        this.PopupShop.SetActive(true);
    }

    public void BtnUpgradeClick()
    {
      

        PopupUpgrade.SetActive(true);

    }

    public void BtnCampageClick()
    {
        SoundController.Instance.PlaySoundEffect(Sounds.button);
        Application.LoadLevel("MapLevel");
    }

    public void BtnEndlessClick()
    {
        SoundController.Instance.PlaySoundEffect(Sounds.button);
        // Hides the main menu and shows the shop with a start button; setting Endless lets the
        // back button undo exactly these three changes.
        GroupMain.SetActive(false);
        StartEndless.gameObject.SetActive(true);
        PopupShop.SetActive(true);
        Endless = true;
    }

    public void BtnStartEndlessClick()
    {
        // Mode 1 is stored so the level scene can read it after the load.
        PlayerPrefs.SetInt("Mode", 1);
        Application.LoadLevel("Lever1");
    }

    public void BtnExitClick()
    {
        PopupShop.SetActive(false);
        PopupUpgrade.SetActive(false);
    }

    public void SetPower()
    {
		// PU starts at -1 and rises by one per purchase, so purchases are allowed up to PU 9, ten
		// in all.
		if (PlayerPrefs.GetInt ("PU", -1) < 9)
		{
			index = PlayerPrefs.GetInt ("index");

			 MaxMoney = PlayerPrefs.GetInt ("Money");
			// Worked example: with Money 500, index 0 and listMoney[0] 200, ScoreDan gains 10,
			// Money becomes 300, index becomes 1 and the cost label shows listMoney[1]; PU goes
			// from -1 to 0 and the level label shows 1. With less money than the price nothing
			// changes.
			if (MaxMoney >= listMoney [index]) {
				scoredan = PlayerPrefs.GetInt ("ScoreDan");
				PlayerPrefs.SetInt ("ScoreDan", scoredan + 10);
				MaxMoney -= listMoney [index];
				TextCost.text = listMoney [index + 1].ToString ();

				PlayerPrefs.SetInt ("index", index + 1);

				GameObject.Find ("money").GetComponent<Text> ().text = MaxMoney.ToString ();
				PlayerPrefs.SetInt ("Money", MaxMoney);
				PlayerPrefs.SetInt ("PU", PlayerPrefs.GetInt ("PU", -1) + 1);
				PowerUp ();

				LvPower.text = (PlayerPrefs.GetInt("PU", -1) + 1).ToString();
                // After the purchase the animation follows PU: 0 to 3 plays playerCanvas1, 4 to 6
                // plays playerCanvas2, and 7 to 9 plays playerCanvas.
                if(PlayerPrefs.GetInt("PU", -1) < 4)
                {
                    animator.Play("playerCanvas1");
                }
                else if (PlayerPrefs.GetInt("PU", -1) > 6)
                {
                    animator.Play("playerCanvas");
                }
                else
                {
                    animator.Play("playerCanvas2");
                }
                

			} 
		}

    }

	public void PowerUp()
	{
		// Activates the first PU + 1 entries of Power1, so PU -1 activates none; entries are only
		// switched on here, never off.
		for (int i = 0; i <= PlayerPrefs.GetInt ("PU", -1); i++) {
			Power1 [i].SetActive (true);
		}
	}

    public void CreatLevelUp()
    {
		// Reads the Resources text asset "upgrade" as comma-separated integers. Every piece must
		// parse as a number, because Convert.ToInt32 throws on an empty or non-numeric piece.
		listMoney = new List<int>();
        var mapData = Resources.Load("upgrade") as TextAsset;
        var values = mapData.text.Split(',');
        foreach (var element in values)
        {
			this.listMoney.Add (System.Convert.ToInt32 (element));
        }
    }


}
