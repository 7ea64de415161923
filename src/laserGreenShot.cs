using UnityEngine;

public class laserGreenShot : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
     
        Invoke("Destroyobj", 0.3f);
	}
	
    void Destroyobj()
    {
        ObjectPoolExtensions.Recycle(this.gameObject);
    }
}
