/*
 * Handles the player's health bar and collisions. On enable it loads fighter data saved as JSON in
 * PlayerPrefs and picks the animation and max health from SelectedFighter. It also reads the
 * shield and ultimate counts into the UI, then waits for ManagerController to fill cur_Health.
 * Contacts with enemy ships and enemy bullets subtract from the shared
 * ManagerController.Instance.cur_Health; at 0 the player is hidden and ShowGameOver follows 3
 * seconds later. A boss contact ends the run at once. Hits and the shield each switch the collider
 * off for 5 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class healthBar : MonoBehaviour {
    public static healthBar Instance;
    public Animator animator;
	public GameObject Bar;
	public Text mangText;
	public Text level;
	public Text ScorePlayer;
	public Text ScorePlayerLost;
	public Text highScore;
	public float calhealth;
	public GameObject ExplosionEnemy;
	public GameObject popUpLost;
	public GameObject ExplosionPlayer;
	public GameObject ExplosionStar;
	public GameObject ExplosionItem;
	public GameObject ExplosionDinhDan;
	public GameObject ExplosionLost;
	public GameObject player;
	public Text textProtect;
	public Text textUlti;
	public int protect;
	public int ulti;
	private float speed = 3f;
    public float max_Health = 100;
    public Color ColorDefault;
    /// <summary>
    /// PlayerPrefs key holding the JSON form of LstFighterInfor.
    /// </summary>
    public string Key = "FightersInfor";
    public int ScoreValueStar = 5;
    public ListFighter LstFighterInfor;
    /// <summary>
    /// When true, the damage checks below ignore enemies, bullets and the boss.
    /// </summary>
    public bool statusBaoVe;
    public GameObject Baoveobj;
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void OnEnable () {
        ReadDataFighter();
        // Coroutines are stopped in OnDisable, so a hit or shield window cut short would leave the
        // collider off; this turns it back on.
        GetComponent<CircleCollider2D>().enabled = true;
        ShowDiem();
        if (PlayerPrefs.GetInt("SelectedFighter", 0) == 0)
        {
            animator.Play("player1");
            // Each fighter has its own base and step: fighter 1 at level 3 gets 150 + 10*3 = 180.
            // Any value other than 0 or 1 uses fighter 2.
            max_Health = 100 + (5*LstFighterInfor.List[0].Level);
        }
        else if (PlayerPrefs.GetInt("SelectedFighter", 0) == 1)
        {
            animator.Play("player2");
            max_Health = 150 + (10*LstFighterInfor.List[1].Level);
        }
        else
        {
            animator.Play("player");
            max_Health = 200 + (15*LstFighterInfor.List[2].Level);
        }

        protect = PlayerPrefs.GetInt("Itemprotect");
		ulti = PlayerPrefs.GetInt("Itemulti");
		textUlti.text = ulti.ToString ();
		textProtect.text = protect.ToString ();
		// A count of 0 or less disables the button so the item cannot be used.
		if (protect <= 0)
			GameObject.Find("Protect").GetComponent<Button>().enabled = false;
		else
			GameObject.Find("Protect").GetComponent<Button>().enabled = true;

		if (ulti <= 0)
			GameObject.Find("Ultimate").GetComponent<Button>().enabled = false;
		else
			GameObject.Find("Ultimate").GetComponent<Button>().enabled = true;
        Baoveobj.SetActive(false);
        StartCoroutine(WaitManagerController());
        GetComponent<SpriteRenderer>().color = ColorDefault;
    }

    IEnumerator WaitManagerController()
    {
        // cur_Health lives on ManagerController, so filling it must wait until that instance
        // exists.
        yield return new WaitUntil(() => ManagerController.Instance);
        level.text = ManagerController.Instance.levelgame.ToString();
        ManagerController.Instance.cur_Health = max_Health;
        calhealth = ManagerController.Instance.cur_Health / max_Health;
        setHealthBar(calhealth);
    }

    public void ReadDataFighter()
    {
        var json = PlayerPrefs.GetString(Key);
        // With no saved data, three fighters are created at level 1 with only the first open, and
        // they are saved at once so later reads find them.
        if (json == string.Empty)
        {
            for (int i = 0; i < 3; i++)
            {
                LstFighterInfor.List.Add(new InfoFighter {Level = 1, Open = false});
            }
            LstFighterInfor.List[0].Open = true;
            SaveDataFighter();
        }
        else
        {
            // Replaces the whole list object with the parsed data, so the list order must match
            // SelectedFighter 0, 1, 2.
            LstFighterInfor = JsonUtility.FromJson<ListFighter>(json);
        }
    }

    public void SaveDataFighter()
    {
        var data = JsonUtility.ToJson(LstFighterInfor);
        Debug.Log("Data: "+data);
        PlayerPrefs.SetString(Key, data);
    }


    public void ShowDiem()
    {
        ScorePlayer.text = PlayerControler.Ins.ScorePlayer.ToString();
        
    }

    void TruMau(Collider2D other)
    {
        // Damage is the bullet's scoreDanEnemy; at max 100, a 15-point hit from 100 leaves 85 and
        // a fill of 0.85.
        ManagerController.Instance.cur_Health -= other.GetComponent<DanEnemy>().scoreDanEnemy;
        calhealth = ManagerController.Instance.cur_Health / max_Health;
        setHealthBar(calhealth);
        // At 0 or below, the game-over flag is set, the loss explosion spawns and the player is
        // hidden; the popup follows 3 seconds later through Invoke.
        if (ManagerController.Instance.cur_Health <= 0)
        {
            ManagerController.Instance.isShowGameOver = true;
            ObjectPoolExtensions.Spawn(ExplosionLost);
            player.SetActive(false);
            Invoke("ShowGameOver", 3);
        }
    }

    /// <summary>
    /// Same as TruMau, but the amount is passed in, taken from the colliding ship's scoreEnemy.
    /// </summary>
    void TruMauEnem(int scoreEnemy)
    {
        ManagerController.Instance.cur_Health -=scoreEnemy;
        calhealth = ManagerController.Instance.cur_Health / max_Health;
        setHealthBar(calhealth);
        if (ManagerController.Instance.cur_Health <= 0)
        {
            ManagerController.Instance.isShowGameOver = true;
            ObjectPoolExtensions.Spawn(ExplosionLost);
            player.SetActive(false);
            Invoke("ShowGameOver", 3);
        }
        else
        {
        }
    }
    
    public void ShowGameOver()
    {
        // Normal mode only shows the stored HighScore. Endless mode shows the run score, raises
        // HighScoreEndless when it is beaten and posts the score to the leaderboard.
        if (ManagerController.Instance.Endless == false)
        {
            highScore.text = (PlayerPrefs.GetInt("HighScore")).ToString();
        }
        else
        {
            ScorePlayerLost.text = PlayerControler.Ins.ScorePlayer.ToString();
            if (PlayerControler.Ins.ScorePlayer > PlayerPrefs.GetInt("HighScoreEndless", 0))
            {
                PlayerPrefs.SetInt("HighScoreEndless", PlayerControler.Ins.ScorePlayer);
            }

            highScore.text = PlayerPrefs.GetInt("HighScoreEndless").ToString();
            GPS.Ins.PostToLeaderboard(PlayerControler.Ins.ScorePlayer, "YOUR_LEADERBOARD_ID");
        }

        popUpLost.SetActive(true);
        API.ShowFull();
    }

    public void setHealthBar(float myHealth)
	{
		// myHealth is a fraction where 1 is full; Image keeps fillAmount within 0 to 1.
		Bar.GetComponent<Image>().fillAmount = myHealth;
	}

	public void setHealthBarDefault()
	{
		// Image limits fillAmount to 0 to 1, so 100 shows a full bar.
		Bar.GetComponent<Image>().fillAmount = 100f;
	}
        
    private void OnTriggerEnter2D(Collider2D other)
    {
        // All three checks run on every contact; each tests its own tag, so a collider matches at
        // most one of them.
        PlayerChamEnemy(other);
        PlayerChamBoss(other);
        PlayerChamDanEnemy(other);
    }
    //  Player_Hit
    IEnumerator Wait()
    {
        if (PlayerPrefs.GetInt("SelectedFighter", 0) == 0)
        {
            animator.Play("player_hit1");
        }
        else if (PlayerPrefs.GetInt("SelectedFighter", 0) == 1)
        {
            animator.Play("player_hit2");
        }
        else
        {
            animator.Play("player_hit");
        }
        // With the collider off, no trigger contact reaches this object for 5 seconds, giving a
        // window free of further hits.
        GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSeconds(5);
        if (PlayerPrefs.GetInt("SelectedFighter", 0) == 0)
        {
            animator.Play("player1");
        }
        else if (PlayerPrefs.GetInt("SelectedFighter", 0) == 1)
        {
            animator.Play("player2");
        }
        else
        {
            animator.Play("player");
        }
        GetComponent<CircleCollider2D>().enabled = true;
        
    }

   
   
    public void PlayerChamVatPham(Collider2D coll)
    {
        // Rocket items are matched by name and shield items by tag, and both are collected only
        // while no win is showing. Stars are collected at any time.
        if (!ManagerController.Instance.isShowWin)
        {
            if (coll.gameObject.name.Contains("TangRocket"))            
            {
                ObjectPoolExtensions.Spawn(ExplosionItem,transform.position,transform.rotation);
                ObjectPoolExtensions.Recycle(coll.gameObject);
            }

            if (coll.gameObject.tag == "MangBaove")
            {
                ObjectPoolExtensions.Spawn(ExplosionItem,transform.position,transform.rotation);
                ObjectPoolExtensions.Recycle(coll.gameObject);
            }
        }

        if (coll.gameObject.tag == "StarDiem")
        {
            SoundController.Instance.PlaySoundEffect(Sounds.star);
            // Each star adds ScoreValueStar (5 by default) and refreshes the score text.
            PlayerControler.Ins.ScorePlayer += ScoreValueStar;
            ObjectPoolExtensions.Spawn(EffectManager.Ins.eatpearl, transform.position, transform.rotation);
            ShowDiem();
            ObjectPoolExtensions.Recycle(coll.gameObject);
        }
    }



    public void PlayerChamQua(Collider2D coll)
    {
        if (coll.gameObject.tag == "ItemBullet")
        {
            SoundController.Instance.PlaySoundEffect(Sounds.eat);
            ObjectPoolExtensions.Spawn(EffectManager.Ins.eatitem, transform.position, transform.rotation);
            // IDs 0 to 2 pick a weapon type: the same type raises status up to 4, while a
            // different type switches id and keeps status. ID 3 raises status only from 2 or less,
            // so it can reach 3.
            if (coll.gameObject.GetComponent<itemDanControl>().ID == 0)
            {
                if (PlayerControler.Ins.id == 0 && PlayerControler.Ins.status < 4)
                {

                    PlayerControler.Ins.status += 1;
                }
                else
                    PlayerControler.Ins.id = 0;
            }
            else if (coll.gameObject.GetComponent<itemDanControl>().ID == 1)
            {
                if (PlayerControler.Ins.id == 1 && PlayerControler.Ins.status < 4)
                {
                    PlayerControler.Ins.status += 1;
                }
                else
                    PlayerControler.Ins.id = 1;
            }

            else if (coll.gameObject.GetComponent<itemDanControl>().ID == 2)
            {
                if (PlayerControler.Ins.id == 2 && PlayerControler.Ins.status < 4)
                {
                    PlayerControler.Ins.status += 1;
                }
                else
                    PlayerControler.Ins.id = 2;
            }

            if (coll.gameObject.GetComponent<itemDanControl>().ID == 3 && PlayerControler.Ins.status <= 2)
            {
                PlayerControler.Ins.status += 1;
            }

            GamePlayCanvas.Ins.LvBull.text = PlayerControler.Ins.status.ToString();
            Destroy(coll.gameObject);
        }
    }

    void PlayerChamDanEnemy(Collider2D other)
    {
        if (!ManagerController.Instance.isShowWin)
        {
            if (other.gameObject.tag == "DanEnemy"&& !statusBaoVe)
            {
                ObjectPoolExtensions.Spawn(ExplosionDinhDan, transform.position, transform.rotation);
                TruMau(other);
                ObjectPoolExtensions.Recycle(other.gameObject);
                CameraShake.Ins.shake = 0.05f;
                StartCoroutine(Wait());
            }
        }
    }

    void PlayerChamBoss(Collider2D other)
    {
        // A boss contact skips the health check and the 3-second delay: the bar empties, the popup
        // opens and the player is destroyed. isShowWin is not checked here.
        if (other.gameObject.tag == "Boss_1" && !statusBaoVe)
        {
            CameraShake.Ins.shake = 0.05f;
            setHealthBar(0);
            ScorePlayerLost.text = PlayerControler.Ins.ScorePlayer.ToString();
            highScore.text = PlayerPrefs.GetInt("HighScore").ToString();
            ManagerController.Instance.isShowGameOver = true;
            ObjectPoolExtensions.Spawn(ExplosionLost);
            popUpLost.SetActive(true);
            Destroy(player.gameObject);
            ObjectPoolExtensions.Spawn(ExplosionPlayer, transform.position, transform.rotation);
            Time.timeScale = 1f;
        }
    }

    void PlayerChamEnemy(Collider2D other)
    {
        if (!ManagerController.Instance.isShowWin)
        {
            if (other.gameObject.tag == "enemyShip" && !statusBaoVe)
            {
                CameraShake.Ins.shake = 0.05f;
                // After the damage, the ship is killed as well, so one ship hits only once.
                TruMauEnem(other.GetComponent<EnemyShip>().scoreEnemy);
                ObjectPoolExtensions.Spawn(ExplosionPlayer, transform.position, transform.rotation);
                other.GetComponent<EnemyShip>().EnemyDie();
            }
        }
    }

    
    public void Showprotected()
    {
        // The last charge disables the button before the count drops: protect 1 becomes 0 and the
        // button goes off.
        if (protect <= 1)
            GameObject.Find("Protect").GetComponent<Button>().enabled = false;

        protect--;
        textProtect.text = (protect).ToString();
        PlayerPrefs.SetInt("Itemprotect", protect);
        StartCoroutine(ShowKhien());
    }

    IEnumerator ShowKhien()
    {
        Baoveobj.SetActive(true);
        // Shield time uses the same collider switch as a hit, so contacts are ignored for 5
        // seconds.
        GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSeconds(5f);
        Baoveobj.SetActive(false);
        GetComponent<CircleCollider2D>().enabled = true;
    }

    void ActivePlayer()
    {
        gameObject.SetActive(true);
        gameObject.transform.position = new Vector3(0, -2, 0);
    }

    private void OnDisable()
    {
        // Stops the hit and shield timers on disable; OnEnable restores the collider they may have
        // left off.
        StopAllCoroutines();
    }
}

/// <summary>
/// JsonUtility cannot serialize a bare List at top level, so the fighter list is wrapped in this
/// class.
/// </summary>
[Serializable]
public class ListFighter
{
    
    public List<InfoFighter> List = new List<InfoFighter>();
}

[Serializable]
public class InfoFighter
{
    /// <summary>
    /// Level feeds the max health formula in OnEnable; Open is true only for the first fighter in
    /// the default data.
    /// </summary>
    public int Level;
    public int Score;
    public bool Open;
}

[Serializable]
public class ListWings
{
    public List<InfoWing> List = new List<InfoWing>();
}

[Serializable]
public class InfoWing
{
    public int Level;
    public bool Open;
}
