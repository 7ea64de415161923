/*
 * Runs a boss enemy that builds and tracks its own health bar, fires timed bullet volleys and
 * loses health when player shots hit it. Start must run first: it sets health to the maximum,
 * instantiates the bar under the scene object MauBoss and starts two repeating volleys, one at one
 * second and every three seconds after, the other at 1.1 seconds and every three after. Update
 * keeps the bar beside the boss each frame. OnTriggerEnter2D sends hits tagged BulletPlayer or
 * Rocket to TruMauBoss, which lowers health and the bar fill and, at zero or below, pays the score
 * and destroys both boss and bar.
 */
using UnityEngine.UI;
using UnityEngine;
using PathologicalGames;

public class Boss_1 : MonoBehaviour
{
    /// <summary>
    /// Fill image inside the instantiated bar; its fillAmount holds the health fraction written by
    /// setHealthBar.
    /// </summary>
    private Image Barboss;
    private int enemybos;
    /// <summary>
    /// Read only by DanEnemyBoss, which acts on it only when it is not null.
    /// </summary>
    private GameObject obj;
    /// <summary>
    /// Added to the player's score once, when this boss's health reaches zero or below.
    /// </summary>
    public int ScoreValue;
	public int countDanEnemyboss=5;
	/// <summary>
	/// Starting health and the divisor for the bar fraction.
	/// </summary>
	public float max_HealthBoss = 100;
    private float health_Boss;
	private float health_Bar;
    /// <summary>
    /// Transform of the health bar instance; it is not a child of the boss, so death destroys it
    /// with its own call.
    /// </summary>
    private Transform mauboss;
    public GameObject enemyboss;
    /// <summary>
    /// Used by the volleys of levels 8, 18 and 28.
    /// </summary>
    public GameObject DanEnemy;
    /// <summary>
    /// Used by SpawnDanEnemy2, which fires on every level.
    /// </summary>
    public GameObject DanEnemy1;
    /// <summary>
    /// Used only by the volleys of levels 18 and 28.
    /// </summary>
    public GameObject DanEnemy2;
    void Start ()
	{
		health_Boss=max_HealthBoss;
        // Copies the bar prefab held by ManagerController; an object named MauBoss must exist in
        // the scene, or the SetParent line fails.
        mauboss = Instantiate(ManagerController.Instance.thanhmauBoss).transform;
        mauboss.SetParent(GameObject.Find("MauBoss").transform);
        // The two-argument Vector3 constructor leaves z at 0.
        mauboss.localScale = new Vector3(0.4f,1);
        mauboss.localPosition = transform.position;
        // Looks among the bar's direct children for healthBarBoss, which must carry an Image,
        // since setHealthBar writes to it on every hit.
        Barboss = mauboss.FindChild("healthBarBoss").GetComponent<Image>();
		// Delays are in seconds; both volleys share the three-second period and stay 0.1 seconds
		// apart.
		InvokeRepeating("SpawnDanEnemy",1f,3f);
        InvokeRepeating("SpawnDanEnemy2", 1.1f, 3f);
    }        
    void Update ()
	{
        // Sets the bar's world position each frame to one unit left of and 0.7 above the boss,
        // overriding the local position from Start; a boss at (2,3,0) puts the bar at (1,3.7,0).
        mauboss.position = transform.position + new Vector3(-1,.7f,0);
    }

    /// <summary>
    /// Reads PlayerPrefs key levelgame on every call, so only levels 8, 18 and 28 get this volley;
    /// any other level spawns nothing here.
    /// </summary>
    public void SpawnDanEnemy()
    {
        if(PlayerPrefs.GetInt("levelgame")==8)
        {
            DanEnemy.Spawn(transform.position, transform.rotation);
            // RotateTowards turns the boss's position vector toward the given vector by at most 3
            // radians and keeps its length, so unless the two are more than 3 radians apart the
            // bullet faces along that vector; the seven bullets thus face along the boss's own
            // rotation and along x of 1, -1, 2, -2, 4 and -4 with y and z at 1.
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(2, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-2, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(4, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-4, 1, 1), 3, 0.0f)));
        }
        if (PlayerPrefs.GetInt("levelgame") == 18)
        {
            // Random.Range with int bounds excludes the maximum, so index is 1 or 2, each about
            // half the time.
            int index = Random.Range(1, 3);
            if (index == 1)
            {
                // Twelve DanEnemy2 bullets in three groups of four, two of each group on the same
                // point, placed 1 or 1.5 units below the boss and 0.2 apart sideways; the groups
                // aim along (-1,1,1), (0,1,1) and (1,1,1).
                DanEnemy2.Spawn(transform.position+new Vector3(0.2f,-1,0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0f, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(-0.2f, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0f, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0.2f, -1.5f, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0, -1.5f, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(-0.2f, -1.5f, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0, -1.5f, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0.2f, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(-0.2f, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
                DanEnemy2.Spawn(transform.position + new Vector3(0, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
            }
            else
            {
                // The same seven-way spread as level 8.
                DanEnemy.Spawn(transform.position, transform.rotation);            
                DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));            
                DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));            
                DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(2, 1, 1), 3, 0.0f)));            
                DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-2, 1, 1), 3, 0.0f)));            
                DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(4, 1, 1), 3, 0.0f)));            
                DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-4, 1, 1), 3, 0.0f)));
            }
           
        }

        if (PlayerPrefs.GetInt("levelgame") == 28)
        {
            // Level 28 fires the level-8 spread plus two fans of three DanEnemy2 bullets, one fan
            // from a point one unit right of and one below the boss, the other from the matching
            // point on the left.
            DanEnemy.Spawn(transform.position, transform.rotation);
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(2, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-2, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(4, 1, 1), 3, 0.0f)));
            DanEnemy.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-4, 1, 1), 3, 0.0f)));

            DanEnemy2.Spawn(transform.position + new Vector3(1, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
            DanEnemy2.Spawn(transform.position + new Vector3(1, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0, 1, 1), 3, 0.0f)));
            DanEnemy2.Spawn(transform.position + new Vector3(1, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));

            DanEnemy2.Spawn(transform.position + new Vector3(-1, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
            DanEnemy2.Spawn(transform.position + new Vector3(-1, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(0, 1, 1), 3, 0.0f)));
            DanEnemy2.Spawn(transform.position + new Vector3(-1, -1, 0), Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
        }
    }

    /// <summary>
    /// Seven DanEnemy1 bullets, one along the boss's rotation and six aimed as traced above
    /// SpawnDanEnemy, spawned on every level.
    /// </summary>
    public void SpawnDanEnemy2()
    {
        DanEnemy1.Spawn(transform.position, transform.rotation);
        DanEnemy1.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(1, 1, 1), 3, 0.0f)));
        DanEnemy1.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-1, 1, 1), 3, 0.0f)));
        DanEnemy1.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(2, 1, 1), 3, 0.0f)));
        DanEnemy1.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-2, 1, 1), 3, 0.0f)));
        DanEnemy1.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(4, 1, 1), 3, 0.0f)));
        DanEnemy1.Spawn(transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, new Vector3(-4, 1, 1), 3, 0.0f)));
    }

    void DanEnemyBoss()
	{
		// Index is 0, 1 or 2, so the ship fires on about one call in three.
		int index=Random.Range(0,3);
		if(index==2&&obj!=null)
		{
	     // obj must carry an EnemyShip component.
	     obj.GetComponent<EnemyShip>().SpawnDanEnemy();
		}
	}

	void TruMauBoss(Collider2D other)
	{
		// Each hit costs the scoreDan of the bullet or rocket that hit. Example: with max
		// 100 and scoreDan 10, after three hits health is 70 and the bar shows 0.7. Destroy waits
		// for the frame's end, so a later hit in the frame of the death finds no health left.
		if(health_Boss<=0) return;
		// The hitting object must carry a DanControler; its scoreDan is the damage taken.
		health_Boss=health_Boss-other.GetComponent<DanControler>().scoreDan;
		// The fraction goes below 0 when a hit exceeds the remaining health: 5 left and scoreDan
		// 10 give -0.05.
		health_Bar=health_Boss/max_HealthBoss;
		setHealthBar(health_Bar); 
		if(health_Boss<=0)
		{
			// Score is paid before anything is destroyed; the bar needs its own Destroy because it
			// is parented under MauBoss, not under the boss.
			PlayerControler.Ins.ScorePlayer+=ScoreValue;
			healthBar.Instance.ShowDiem();
			Destroy(mauboss.gameObject);
			Destroy(gameObject);
		}
	}

	public void setHealthBar(float myHealth) 
	{
		// Takes the fraction computed in TruMauBoss, 1 at full health.
		Barboss.fillAmount=myHealth;
    }

	void OnTriggerEnter2D(Collider2D other)
	{
			// Both tags get the same handling: an explosion at the boss, the damage, then removal
			// of the shot; Destroy waits for the frame's end, so TruMauBoss can still read the
			// shot's DanControler.
			if(other.gameObject.tag=="BulletPlayer") 
			{
			ManagerController.Instance.ExplosionDan.Spawn(transform.position, transform.rotation);
			   TruMauBoss(other);
			   Destroy(other.gameObject);
			}
		    if(other.gameObject.tag=="Rocket") 
			{
			ManagerController.Instance.ExplosionDan.Spawn(transform.position, transform.rotation);
			TruMauBoss(other);
			Destroy(other.gameObject);
			}
	}
}
