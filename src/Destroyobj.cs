/*
 * Acts as a boundary trigger that recycles any collider leaving its area.
 */
using UnityEngine;

public class Destroyobj : MonoBehaviour
{
    

    /// <summary>
    /// Every tag branch, including the fallback, makes the same Recycle call.
    /// </summary>
    private void  OnTriggerExit2D(Collider2D other)
    {
        
        if (other.tag == "DanEnemy")
        {
            other.Recycle();
        }else if (other.tag == "DanPlayer")
        {
            other.Recycle();
        }else if (other.tag == "Rocket")
        {
            other.Recycle();
        }else if (other.tag == "StarDiem")
        {
            other.Recycle();
        }else if (other.tag == "enemyShip")
        {
            other.Recycle();
        }
        else
        {
            other.Recycle();
            
        }
    }
}
