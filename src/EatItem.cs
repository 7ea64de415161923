/*
 * Passes each 2D trigger entry's collider to two handlers on the healthBar singleton.
 */
using UnityEngine;

public class EatItem : MonoBehaviour {
    public Transform target;
    public float speed;
    public bool duoi;

    void OnTriggerEnter2D(Collider2D coll){
        healthBar.Instance.PlayerChamQua (coll);
        healthBar.Instance.PlayerChamVatPham (coll);
    }
}
