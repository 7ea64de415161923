using UnityEngine;

public class laserGreenShot : MonoBehaviour {

    // Runs on each spawn from the pool.
    void OnEnable ()
    {
     
        // Each shot lives 0.3 seconds before returning to the pool.
        Invoke("Destroyobj", 0.3f);
	}
	
    void Destroyobj()
    {
        ObjectPoolExtensions.Recycle(this.gameObject);
    }
}
