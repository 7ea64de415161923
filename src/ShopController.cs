/*
 * Runs a shop screen with two tabs, one for three fighters and one for five wings, where the
 * player buys, upgrades and equips items with coins kept under the "Money" preference. On enable
 * it loads per-item cost tables from text resources, restores or seeds each item's open flag and
 * level from JSON in PlayerPrefs, then selects the saved equipped fighter and wing. Selecting an
 * item sets IdFighter or IdWings, and every later button handler and refresh reads that index, so
 * a selection must come before buying, upgrading or equipping. Each purchase saves the changed
 * list back to PlayerPrefs and redraws the buttons, level text and level markers.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour {
	public static ShopController Ins;
	public List<Sprite> IconFighter;
	public List<Sprite> IconWings;
    public List<Image> ItemFighter;
	public List<Image> ItemWings;
	public List<Sprite> ViewImageFighter;
	public List<Sprite> ViewImageWings;

	/// <summary>
	/// Cost table per fighter: row i holds the comma-separated values of resource "upgrade"+i. A
	/// locked fighter at level L is bought for entry L-1, and an open one pays entry L for its next
	/// upgrade.
	/// </summary>
	public List<List<int>> ListCostFighter;
	/// <summary>
	/// Holds the last row built by CreatLevelUp; each row is a new list, so rows already added to
	/// ListCostFighter are not overwritten.
	/// </summary>
	public List<int> ListMoney;


	/// <summary>
	/// Same layout as ListCostFighter, with five rows read from resources "Wing0" to "Wing4".
	/// </summary>
	public List<List<int>> ListCostWings;
	public List<int> ListMoneyWing;


	/// <summary>
	/// Open flag and level per fighter, indexed by fighter id; ReadDataFighter fills or replaces it
	/// and SaveDataFighter writes it as JSON under Key.
	/// </summary>
	public ListFighter LstFighterInfor;
	public ListWings LstWingsInfor;

	/// <summary>
	/// Level markers: the first Level entries are shown for the selected item and the rest are
	/// hidden.
	/// </summary>
	public List<GameObject> LstDamageFighter;
	public List<GameObject> LstDamageWing;

	public const string Key = "FightersInfor";
	public const string KeyWings = "WingsInfor";

    [Header ("FIGHTER")]
    public GameObject TabFighters;
	public GameObject BtnFighterIcon;
	public int IdFighter;
	public Button BtnBuy;
	public Button EquipFighter;

	[Header ("WINGS")]
	public GameObject TabWings;
	public GameObject BtnWingsIcon;
	public int IdWings;
	public Button BtnBuyWings;
	public Button EquipWings;

	public Text Coin;
	public Text LvFighter;
    public Text LvWing;
    public Image ViewImage;
	public Image ViewWings;
	public Sprite Select;




	void Awake () {
		// Stores this instance in the static Ins; a later instance that wakes overwrites it.
		Ins = this;

	}

    void OnEnable()
    {
		Coin.text = PlayerPrefs.GetInt ("Money").ToString ();
		// Cost tables are rebuilt on every enable, replacing the earlier lists.
		CreatLevelUp ();
        

        // The shop always opens on the fighter tab.
        TabFighters.SetActive(true);
        BtnFighterIcon.SetActive(true);
        TabWings.SetActive(false);
        BtnWingsIcon.SetActive(false);

        ReadDataFighter();
		ReadDataWings ();

		// These run after the data loads because the refresh they trigger indexes both the cost
		// tables and the item lists; the saved ids default to 0, the item that seeding opens.
		SelectFighter (PlayerPrefs.GetInt ("SelectedFighter", 0));
		SelectWings (PlayerPrefs.GetInt ("SelectedWing", 0));
    }

    public void CreatLevelUp()
	{

		ListCostFighter = new List<List<int>> ();


		TextAsset texasset;
		for (int i = 0; i < 3; i++) {
			ListMoney = new List<int> ();
			texasset = Resources.Load ("upgrade" + i) as TextAsset;
			string[] values = texasset.text.Split (new char[] {
				','
			});
            
			foreach (string value in values) {

				// Convert.ToInt32 throws on any entry that is not an integer, such as an empty
				// piece left by a trailing comma.
				ListMoney.Add (System.Convert.ToInt32(value));
			}

			ListCostFighter.Add (ListMoney);
		}
		ListCostWings = new List<List<int>> ();

		for (int i = 0; i < 5; i++) {
			ListMoneyWing = new List<int> ();
			texasset = Resources.Load ("Wing" + i) as TextAsset;
			string[] values = texasset.text.Split (new char[] {
				','
			});

			foreach (string value in values) {

				ListMoneyWing.Add (System.Convert.ToInt32(value));
			}

			ListCostWings.Add (ListMoneyWing);
		}

	}

    public void BtnFightersOnclick()
    {
		// Re-selecting the equipped fighter drops any fighter that was only being previewed, so
		// switching tabs shows the equipped item.
		SelectFighter (PlayerPrefs.GetInt ("SelectedFighter", 0));
		TabFighters.SetActive(true);
        BtnFighterIcon.SetActive(true);
        TabWings.SetActive(false);
        BtnWingsIcon.SetActive(false);
    }
	public void BtnWingsOnclick()
	{
		SelectWings (PlayerPrefs.GetInt ("SelectedWing", 0));
		TabFighters.SetActive(false);
		BtnFighterIcon.SetActive(false);
		TabWings.SetActive(true);
		BtnWingsIcon.SetActive(true);
	}

    public void ReadDataFighter()
	{
		string jsonString = PlayerPrefs.GetString (Key);

		// GetString returns an empty string for a missing key, so this branch seeds three fighters
		// at level 1, opens only the first, and saves at once so later reads take the JSON branch.
		if (jsonString == string.Empty) {
			for (int i = 0; i < 3; i++) {
				LstFighterInfor.List.Add (new InfoFighter () { Level = 1, Open = false });
			}
			LstFighterInfor.List [0].Open = true;
			SaveDataFighter ();
		} else {
			// Saved JSON replaces the whole list object, so the item count comes from the saved
			// data.
			LstFighterInfor = JsonUtility.FromJson<ListFighter> (jsonString);
		}

    }

    public void SaveDataFighter()
	{
		string JSonInfo = JsonUtility.ToJson (LstFighterInfor);
		Debug.Log ("Data: " + JSonInfo);
		PlayerPrefs.SetString (Key, JSonInfo);
	}

	/// <summary>
	/// Shows the preview for fighter id, puts the Select sprite on its slot and the normal icon on
	/// every other slot, then refreshes the panel; id must be a valid index into the view, icon and
	/// info lists.
	/// </summary>
	public void SelectFighter (int id)
    {
        IdFighter = id;
        ViewImage.sprite = ViewImageFighter [IdFighter];
		ViewImage.SetNativeSize ();
        for (int i = 0; i < ItemFighter.Count; i++)
        {
            if (i == IdFighter)
            {
                ItemFighter[i].sprite = Select;
            }
            else
            {
                ItemFighter[i].sprite = IconFighter[i];
            }
        }
        BuyOrUpFighter();
    }

	public void BuyOrUpFighter()
	{
		if (LstFighterInfor.List [IdFighter].Open) {
			
			// Level 10 is the cap. Example: an open fighter at level 3 shows UPGRADE with row
			// entry 3, while a locked fighter at level 1 shows BUY with entry 0.
			if (LstFighterInfor.List [IdFighter].Level >= 10) {
				BtnBuy.transform.GetChild(0).GetComponentInChildren<Text> ().text =  "MAXIMUM";
			} else {
				BtnBuy.transform.GetChild(0).GetComponentInChildren<Text> ().text =  "UPGRADE" + "\n" + ListCostFighter[IdFighter][LstFighterInfor.List [IdFighter].Level];
			}
		} else {
			BtnBuy.transform.GetChild(0).GetComponentInChildren<Text> ().text =  "BUY" + "\n" + ListCostFighter[IdFighter][LstFighterInfor.List [IdFighter].Level-1];
		}
		LvFighter.text = "Level " + LstFighterInfor.List [IdFighter].Level;

		if (PlayerPrefs.GetInt ("SelectedFighter", 0) == IdFighter) {
			EquipFighter.transform.GetChild(0).GetComponentInChildren<Text> ().text = "Equiped";
		} else {
			EquipFighter.transform.GetChild(0).GetComponentInChildren<Text> ().text = "Equip";
		}

		// Child 1 of each slot is its lock overlay, hidden once the item at the same index is
		// open.
		for (int i = 0; i < ItemFighter.Count; i++) {
			if (LstFighterInfor.List [i].Open) {
				ItemFighter [i].transform.GetChild (1).gameObject.SetActive (false);
			} else {
				ItemFighter [i].transform.GetChild (1).gameObject.SetActive (true);
			}
		}
		// Example: at level 4, markers 0 to 3 are active and the rest inactive.
		for (int i = 0; i < LstDamageFighter.Count; i++) {
			if (i < LstFighterInfor.List [IdFighter].Level) {
				LstDamageFighter[i].SetActive (true);
			} else {
				LstDamageFighter[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Spends coins to unlock a locked fighter or raise an open one by one level; nothing changes
	/// if money is short or the level is already 10.
	/// </summary>
	public void BtnBuyOrUpFighter()
	{
		if (!LstFighterInfor.List [IdFighter].Open) {
			// Unlocking costs entry Level-1 and keeps the level, so a fighter bought at level 1
			// pays entry 0 and stays at level 1.
			if (PlayerPrefs.GetInt ("Money") >= ListCostFighter[IdFighter][LstFighterInfor.List [IdFighter].Level-1] ) {
				PlayerPrefs.SetInt ("Money", (PlayerPrefs.GetInt ("Money") - ListCostFighter [IdFighter] [LstFighterInfor.List [IdFighter].Level-1] ));
				Coin.text = PlayerPrefs.GetInt ("Money").ToString ();
				LstFighterInfor.List [IdFighter].Open = true;
				SaveDataFighter ();
				BuyOrUpFighter ();
			}

		} else {
            if (LstFighterInfor.List[IdFighter].Level < 10)
            {
                if (PlayerPrefs.GetInt("Money") >= ListCostFighter[IdFighter][LstFighterInfor.List[IdFighter].Level])
                {
                    PlayerPrefs.SetInt("Money", (PlayerPrefs.GetInt("Money") - ListCostFighter[IdFighter][LstFighterInfor.List[IdFighter].Level]));
                    Coin.text = PlayerPrefs.GetInt("Money").ToString();
                    LstFighterInfor.List[IdFighter].Level += 1;
                    // Stores a per-level score for the upgraded fighter: 5, 10 or 15 times the new
                    // level for fighters 0, 1 and 2; fighter 1 reaching level 4 stores 40 under
                    // ScoreDan1.
                    if (IdFighter == 0)
                    {
                        PlayerPrefs.SetInt("ScoreDan0", 5* LstFighterInfor.List[IdFighter].Level);

                    }else
                    if (IdFighter == 1)
                    {
                        PlayerPrefs.SetInt("ScoreDan1", 10 * LstFighterInfor.List[IdFighter].Level);

                    }else
                    if (IdFighter == 2)
                    {
                        PlayerPrefs.SetInt("ScoreDan2", 15 * LstFighterInfor.List[IdFighter].Level);

                    }
                    // Saving comes after the level change and before the refresh, so the stored
                    // JSON and the redrawn panel agree.
                    SaveDataFighter();
                    BuyOrUpFighter();
                }
            }
		}
	}

	public void BtnEquipFighter()
	{
		// Only open fighters can be equipped; the saved id is what OnEnable and the tab button
		// select next time.
		if (LstFighterInfor.List [IdFighter].Open) {
			PlayerPrefs.SetInt ("SelectedFighter", IdFighter);
			EquipFighter.transform.GetChild(0).GetComponentInChildren<Text> ().text = "Equiped";
		}
	}

	/// <summary>
	/// Info Wings
	/// </summary>
	public void ReadDataWings()
	{
		// Same seeding as ReadDataFighter, but for five wings under KeyWings; only wing 0 starts
		// open.
		string jsonString = PlayerPrefs.GetString (KeyWings);

		if (jsonString == string.Empty) {
			for (int i = 0; i < 5; i++) {
				LstWingsInfor.List.Add (new InfoWing () { Level = 1, Open = false });
			}
			LstWingsInfor.List [0].Open = true;
			SaveDataWings ();
		} else {
			LstWingsInfor = JsonUtility.FromJson<ListWings> (jsonString);
		}

	}

	public void SaveDataWings()
	{
		string JSonInfo = JsonUtility.ToJson (LstWingsInfor);
		Debug.Log ("Data: " + JSonInfo);
		PlayerPrefs.SetString (KeyWings, JSonInfo);
	}
    
	/// <summary>
	/// Mirrors SelectFighter for wings, then refreshes the wing panel.
	/// </summary>
	public void SelectWings (int id)
	{
		IdWings = id;
		ViewWings.sprite = ViewImageWings [IdWings];
		ViewWings.SetNativeSize ();
		for (int i = 0; i < ItemWings.Count; i++)
		{
			if (i == IdWings)
			{
				ItemWings[i].sprite = Select;
			}
			else
			{
				ItemWings[i].sprite = IconWings[i];
			}
		}
		BuyOrUpWings();
	}

	public void BuyOrUpWings()
	{
		if (LstWingsInfor.List [IdWings].Open) {
			// Same price rule as fighters, capped at level 10: entry Level for the next upgrade,
			// entry Level-1 to buy.
			if (LstWingsInfor.List [IdWings].Level >= 10) {
				BtnBuyWings.transform.GetChild(0).GetComponentInChildren<Text> ().text =  "MAXIMUM";
			} else {
				BtnBuyWings.transform.GetChild(0).GetComponentInChildren<Text> ().text =  "UPGRADE" + "\n" + ListCostWings[IdWings][LstWingsInfor.List [IdWings].Level];
			}
		} else {
			BtnBuyWings.transform.GetChild(0).GetComponentInChildren<Text> ().text =  "BUY" + "\n" + ListCostWings[IdWings][LstWingsInfor.List [IdWings].Level-1];
		}
		LvWing.text = "Level " + LstWingsInfor.List [IdWings].Level;

		if (PlayerPrefs.GetInt ("SelectedWing", 0) == IdWings) {
			EquipWings.transform.GetChild(0).GetComponentInChildren<Text> ().text = "Equiped";
		} else {
			EquipWings.transform.GetChild(0).GetComponentInChildren<Text> ().text = "Equip";
		}

		for (int i = 0; i < ItemWings.Count; i++) {
			if (LstWingsInfor.List [i].Open) {
				ItemWings [i].transform.GetChild (1).gameObject.SetActive (false);
			} else {
				ItemWings [i].transform.GetChild (1).gameObject.SetActive (true);
			}
		}
		for (int i = 0; i < LstDamageWing.Count; i++) {
			if (i < LstWingsInfor.List [IdWings].Level) {
				LstDamageWing[i].SetActive (true);
			} else {
				LstDamageWing[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same purchase flow as the fighter button, except that a wing upgrade stores no score.
	/// </summary>
	public void BtnBuyOrUpWings()
	{
		if (!LstWingsInfor.List [IdWings].Open) {
			if (PlayerPrefs.GetInt ("Money") >= ListCostWings[IdWings][LstWingsInfor.List [IdWings].Level-1] ) {
				PlayerPrefs.SetInt ("Money", (PlayerPrefs.GetInt ("Money") - ListCostWings [IdWings] [LstWingsInfor.List [IdWings].Level-1] ));
				Coin.text = PlayerPrefs.GetInt ("Money").ToString ();
				LstWingsInfor.List [IdWings].Open = true;
				SaveDataWings ();
				BuyOrUpWings ();
			}

		} else {
			if (LstWingsInfor.List [IdWings].Level < 10) {
				if (PlayerPrefs.GetInt ("Money") >= ListCostWings[IdWings][LstWingsInfor.List [IdWings].Level] ) {
					PlayerPrefs.SetInt ("Money", (PlayerPrefs.GetInt ("Money") - ListCostWings [IdWings] [LstWingsInfor.List [IdWings].Level] ));
					Coin.text = PlayerPrefs.GetInt ("Money").ToString ();
					LstWingsInfor.List [IdWings].Level += 1;
					SaveDataWings ();
					BuyOrUpWings ();
				}
			}
		}
	}

	public void BtnEquipWings()
	{
		// Only an open wing can become the saved SelectedWing.
		if (LstWingsInfor.List [IdWings].Open) {
			PlayerPrefs.SetInt ("SelectedWing", IdWings);
			EquipWings.transform.GetChild(0).GetComponentInChildren<Text> ().text = "Equiped";
		}
	}
}
