using UnityEngine;
using DG.Tweening;
public class PopUpWinDoMove : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Tweens the scale from its editor value to 1 over one second.
        transform.DOScale(1, 1);
    }
}
