using UnityEngine;

public class laserGreenShot : MonoBehaviour {

    // Use this for initialization
    void OnEnable ()
    {
     
        Invoke("Destroyobj", 0.3f);
	}
	
    void Destroyobj()
    {
        ObjectPoolExtensions.Recycle(this.gameObject);
    }
}
