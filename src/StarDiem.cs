/*
 * Collectible that pops upward when spawned from the pool. After touching a "magnet" trigger, it
 * drops its physics and moves toward the player at speed units per second.
 */
using UnityEngine;

public class StarDiem : MonoBehaviour {

    public float speed;
    public Vector3 _Starroi;
    public bool duoi;
    private GameObject player;
    private Rigidbody2D _rigd;

    void Awake()
    {
        _rigd = GetComponent<Rigidbody2D>();
    }
    // Use this for initialization
    void Start () {
        player = PlayerControler.Ins.gameObject;
        
        duoi = false;
    }

    private void OnEnable()
    {
        _rigd = GetComponent<Rigidbody2D>();
        transform.SetParent(ManagerController.Instance.Trans);
      
            _rigd.gravityScale = 0.4f;
            
        // Range's int overload gives a force from 80 to 99, so each pop height differs slightly.
        _rigd.AddForce(new Vector2(0, Random.Range(80, 100)));



        duoi = false;
    }
    // Update is called once per frame
    void Update () {
        if (duoi) {
            float KCdichuyen = speed * Time.deltaTime;

            // Velocity and gravity are zeroed each frame so physics does not pull against
            // MoveTowards.
            _rigd.velocity = new Vector2(0,0);

            _rigd.gravityScale = 0f;
            if (PlayerControler.Ins.gameObject.activeSelf)
                transform.position = Vector2.MoveTowards(transform.position, PlayerControler.Ins.gameObject.transform.position, KCdichuyen);
        }
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "magnet")
        {
            duoi = true;
        }
    }
}
