using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBar : MonoBehaviour {
    public float cur_health;

    public GameObject healthaBar;

    public float max_health = 100f;

	// Use this for initialization
	void Start () {
        cur_health = max_health;

        // Loses 10 each second from the first second on. From 100 it reaches 0 after ten ticks and
        // keeps going below zero.
        InvokeRepeating("PlayHealth", 1, 1);

    }

    void PlayHealth()
    {
        cur_health -= 10f;
    }
	// Update is called once per frame
	void Update () {
      
    }
}
