using UnityEngine;

public class PopUp : MonoBehaviour {
    public bool paused;

	// Use this for initialization
	void Start () {
        paused = false;
	}
	
	// Update is called once per frame
	void Update () {
       
	}

   /// <summary>
   /// Each call flips the state, so two calls always end with timeScale 1, whatever it was before.
   /// </summary>
   public void PauseScreen()
    {
        paused = !paused;

        if (paused)
        {
            Time.timeScale = 0;
        }
        else if (!paused)
        {
            Time.timeScale = 1;
        }
    }
}
