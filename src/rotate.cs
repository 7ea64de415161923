using UnityEngine;

public class rotate : MonoBehaviour {
    int speed = 10;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 10 degrees per second about Z, independent of frame rate.
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
