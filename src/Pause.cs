/*
 * Opens the pause popup on Escape or a button call and closes it on resume, but only while neither
 * the game-over screen nor the win screen is up. Pausing stops camera shake, clears
 * PlayerControler.isPlay, freezes time with timeScale 0 and calls API.ShowFull; resuming restores
 * timeScale 1 and isPlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {
    public bool checktrue;
    public Text ShowLevel;
    public GameObject popUpPause;
    // Use this for initialization
    void Start () {
        popUpPause.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseScreen();
        }
    }

    public void PauseScreen()
    {
        if (ManagerController.Instance.isShowGameOver == false &&ManagerController.Instance.isShowWin == false)
        {
            CameraShake.Ins.shake = 0;
            checktrue = true;
            ShowLevel.text = "Level: " + PlayerPrefs.GetInt("levelgame");
            popUpPause.SetActive(true);
            PlayerControler.Ins.isPlay = false;
            // At timeScale 0, deltaTime-driven movement and WaitForSeconds waits halt until
            // btnResume sets the scale back to 1.
            Time.timeScale = 0;
            API.ShowFull();
        }
    }
    public void btnResume()
    {
        if (ManagerController.Instance.isShowGameOver == false && ManagerController.Instance.isShowWin == false)
        {
            SoundController.Instance.PlaySoundEffect(Sounds.button);
            checktrue = false;
            Time.timeScale = 1;
            PlayerControler.Ins.isPlay = true;
            popUpPause.SetActive(false);
        }
    }

}
