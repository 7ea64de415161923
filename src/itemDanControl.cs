/*
 * Weapon pickup whose ID is read by healthBar.PlayerChamQua. It falls under light gravity, homes
 * to the player after touching a "magnet" trigger and destroys itself on contact with the Player
 * tag.
 */
using UnityEngine;

public class itemDanControl : MonoBehaviour {
    public int ID;

    public bool duoi;
    public Rigidbody2D rigd;
    public float speed = 10f;
    // Use this for initialization
    void Start () {
        speed = 4f;
        duoi = false;
	}
    private void OnEnable()
    {
        // Reset on each enable, so a re-enabled object starts out falling, not homing; 4 overrides
        // the field's default of 10.
        speed = 4f;
        rigd = GetComponent<Rigidbody2D>();
        duoi = false;
        rigd.gravityScale = 0.2f;
    }
    // Update is called once per frame
    void Update () {
        if (duoi)
        {
            float KCdichuyen = speed * Time.deltaTime;

            rigd.velocity = new Vector2(0, 0);

            rigd.gravityScale = 0f;
            if (PlayerControler.Ins.gameObject.activeSelf)
                transform.position = Vector2.MoveTowards(transform.position, PlayerControler.Ins.gameObject.transform.position, KCdichuyen);

        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
        }
        else if (other.tag == "magnet")
        {
            duoi = true;
        }
    }
}
