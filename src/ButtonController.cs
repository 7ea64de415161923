/*
 * Hooks BtnEvent to clicks of the Button on this object at Start; button picks one TypeItem kind.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class ButtonController : MonoBehaviour
{    
    public enum TypeItem
    {
        BtnShop,
        BtnUpgrade,
        BtnExit
    };
    public TypeItem button;
    void Start ()
       {
        GetComponent<Button>().onClick.AddListener(BtnEvent);
    }
    public void BtnEvent()
    {       
    }
	
	void Update ()
	{
		
	}
}
