using UnityEngine;

public class explosion_popup : MonoBehaviour {



	// Use this for initialization
	void Start () {
        // Not pooled. Start runs once, so the object is destroyed 2 seconds after it first becomes
        // active.
        Destroy(this.gameObject, 2f);
	}

}
