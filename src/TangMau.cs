/*
 * Health pickup that falls under light gravity and homes to the player after a "magnet" contact.
 * On an "Eat" contact it heals the player and then returns to the pool.
 */
using UnityEngine;

public class TangMau : MonoBehaviour {
    
    public bool duoi;
    public Rigidbody2D rigd;
    public float speed = 10f;

    private void OnTriggerEnter2D(Collider2D other)
    {    
      if(other.gameObject.tag == "Eat")
        {
            // Adds 20, capped at max_Health, then refreshes the bar with the fraction; at 90 of
            // 100, min(110, 100) gives 100 and a fill of 1.
            ManagerController.Instance.cur_Health = System.Math.Min(ManagerController.Instance.cur_Health + 20, healthBar.Instance.max_Health);
            healthBar.Instance.calhealth = ManagerController.Instance.cur_Health / healthBar.Instance.max_Health;
            healthBar.Instance.setHealthBar(healthBar.Instance.calhealth);
            ObjectPoolExtensions.Recycle(this.gameObject);

            ObjectPoolExtensions.Spawn(EffectManager.Ins.hoimau, other.transform.position, other.transform.rotation);
        }
        else if (other.tag == "magnet")
        {
            duoi = true;
        }
    }

    // Use this for initialization
    void OnEnable()
    {
        // Reset on every pool reuse; this 4 overrides the field's 10, and isKinematic is cleared
        // because homing sets it.
        speed = 4f;
        transform.SetParent(ManagerController.Instance.Trans);
        rigd = GetComponent<Rigidbody2D>();
        rigd.isKinematic = false;
        rigd.gravityScale = 0.2f;
        duoi = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (duoi)
        {
            float KCdichuyen = speed * Time.deltaTime;
            // Kinematic with zero velocity and no gravity, so only MoveTowards moves it.
            rigd.isKinematic = true;
            rigd.velocity = new Vector2(0, 0);

            rigd.gravityScale = 0f;
            if (PlayerControler.Ins.gameObject.activeSelf)
                transform.position = Vector2.MoveTowards(transform.position, PlayerControler.Ins.gameObject.transform.position, KCdichuyen);
        }
    }
}
