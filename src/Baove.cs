/*
 * Removes enemy bullets it touches: on a trigger hit tagged DanEnemy it spawns an explosion at its
 * own position and recycles the bullet.
 */
using UnityEngine;
using PathologicalGames;

public class Baove : MonoBehaviour 
{
    public GameObject explosion_Dan;
    void OnTriggerEnter2D(Collider2D other)
	{
	 if (other.gameObject.tag=="DanEnemy") 
        { 
            explosion_Dan.Spawn(transform.position, Quaternion.identity);
        other.gameObject.Recycle();
		}
	}
}
