/*
 * Scrolls the Image's material texture along with a ScrollRect. Each ScrollBG call adds only the
 * vertical change since the previous call; a move from 0.2 to 0.5 shifts the offset by 0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollLevel : MonoBehaviour {

    public Vector2 _oldPos;
    public Vector2 delta;
    public Image IMG;
    void Start () {

    }
	
	void Update () {
  

    }
    public void ScrollBG (ScrollRect scroll)
    {

        delta = scroll.normalizedPosition - _oldPos;
        delta.x = 0;
        IMG.material.mainTextureOffset += delta;
        _oldPos = scroll.normalizedPosition;

    }
}
