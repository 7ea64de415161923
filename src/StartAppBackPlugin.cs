/*
 * Loads a StartApp ad on start; on each Escape release it quits the app unless the StartApp
 * wrapper handles the back press.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{

    void Start()
    {
        StartAppWrapper.loadAd();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(this.gameObject.name))
            {
                exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }
}
