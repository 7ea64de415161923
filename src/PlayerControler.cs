/*
 * Moves the player by relative drag with the mouse or the first touch, and toggles firing. A press
 * records the pointer's world point and the player's position. Each drag frame adds the pointer's
 * movement to that target, and the player lerps toward it only while the target lies inside the
 * camera view minus a margin. Ins is the shared instance other scripts use to read isPlay and
 * status; Ultimate spends one stored charge and runs Super, which raises status and fire rate for
 * five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControler : MonoBehaviour
{
    public static PlayerControler Ins;
    public bool isPlay;
    public Vector3 OldPos;

    public GameObject bullet;
    public GameObject pet1;
    public GameObject pet2;
    public int id;
    public float speed;
    public Boundary boundary;
    public GameObject Explosion;

    public int petSelect;
    public int status=1;

    public Vector2 oldPos;
    public Vector2 newPos;
    public Vector2 distance;
    public Vector3 playerPos;

    public int ScorePlayer;
    float _maxX, _maxY;
    public float speedPlayer = 30;

    public Vector2 PlayerPos;
    public Transform top, bottom, left, right;

    private void Awake()
    {
        Ins = this;
        // Awake runs before the first OnEnable, so the start position is captured before OnEnable
        // resets the player to it on every enable.
        OldPos = this.transform.position;
    }
    private void OnEnable()
    {
        transform.position = OldPos;
        ScorePlayer = 0;
        // These are the half-extents of the orthographic view in world units: size 5 with aspect
        // 0.5625 gives _maxY 5 and _maxX 2.8125.
        _maxY = Camera.main.orthographicSize;
        _maxX = _maxY * Camera.main.aspect;
        isPlay = true;
        id = 1;
        status = 1;
        GamePlayCanvas.Ins.LvBull.text = status.ToString();
    }

    private void Start()
    {
       
    }

    void Update()
    {
            if (Input.GetMouseButtonDown(0))
            {
                oldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                PlayerPos = transform.position;

            }
            if (Input.GetMouseButton(0))
            {
                Vector2 _newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 distance = _newPos - oldPos;
                // PlayerPos keeps accumulating even when it is out of bounds, so the player holds
                // still until the drag brings the target back inside.
                PlayerPos = PlayerPos + distance;
                
                // Mouse bounds: x must lie strictly inside ±_maxX, and y between -_maxY + 1 and
                // _maxY - 0.5; with _maxY 5 the y range is -4 to 4.5.
                if ((PlayerPos.x < _maxX) && (PlayerPos.x > -_maxX) && PlayerPos.y < (_maxY - 0.5f) && PlayerPos.y > (-_maxY + 1f))
                {
                    transform.position = Vector2.Lerp(transform.position, PlayerPos, Time.deltaTime * speed);
                }
                oldPos = _newPos;
            }


            //touch
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    oldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    PlayerPos = transform.position;

                }
            }
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Vector2 _newPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    Vector2 distance = _newPos - oldPos;
                    PlayerPos = PlayerPos + distance;
          
                    // Touch uses a lower margin of 0.5 instead of 1, so with _maxY 5 the y range
                    // is -4.5 to 4.5.
                    if ((PlayerPos.x < _maxX) && (PlayerPos.x > -_maxX) && PlayerPos.y < (_maxY - 0.5f) && PlayerPos.y > (-_maxY + 0.5f))
                    {
                        transform.position = Vector2.Lerp(transform.position, PlayerPos, Time.deltaTime * speed);
                    }
                    oldPos = _newPos;
                }
            }

       
    }

    
    
    public void Fire()
    {
        bullet.SetActive(true);
        pet1.GetComponent<Pet_Script>().enabled = true;
        pet2.GetComponent<Pet_Script>().enabled = true;
    }

    public void NoFire()
    {
        bullet.SetActive(false);
        pet1.GetComponent<Pet_Script>().enabled = false;
        pet2.GetComponent<Pet_Script>().enabled = false;
    }
    public void Ultimate()
    {
        SoundController.Instance.PlaySoundEffect(Sounds.ulti);
        // ulti is checked before the decrement, so using the last charge (1 left) disables the
        // button at once.
        if (healthBar.Instance.ulti <= 1)
        {
            GameObject.Find("Ultimate").GetComponent<Button>().enabled = false;
        }
        healthBar.Instance.ulti -= 1;
        healthBar.Instance.textUlti.text = healthBar.Instance.ulti.ToString();
        PlayerPrefs.SetInt("Itemulti", healthBar.Instance.ulti);
        StartCoroutine(Super());
    }

    IEnumerator Super()
    {
        PlayerControler.Ins.status = 5;
        Bullet_Player.Ins.fireRate = 0.1f;
        // WaitForSeconds runs on scaled time, so pausing at timeScale 0 stretches the boost.
        // Afterwards status drops to 4 and the rate to 0.25, not to whatever values they held
        // before.
        yield return new WaitForSeconds(5);
        PlayerControler.Ins.status = 4;
        Bullet_Player.Ins.fireRate = 0.25f;
     
    }
}
