/*
 * Switches between UI screens by activating only the entry of a screen list at the given index,
 * stores the play mode in PlayerPrefs before opening gameplay, and handles the ad-removal
 * purchase. Purchase and restore callbacks both disable the ad-removal button, set the ad-removal
 * flag and hide the banner when the product id is "remove_ads". The singleton reference is set in
 * Awake, and Start subscribes to the purchase events before it asks for a restore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour
{
    public static CanvasController Ins;
    public List<GameObject> Scenes;
    public GameObject GamePlay;
    public Button BtnRemoveAds;
    private void Awake()
    {
        Ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Both handlers are attached before RestorePurchases at the end of Start, so restored
        // items reported by that call are handled here.
        UnityIap.Instance.OnRestoreComplete += (list) =>
        {
            foreach(var id in list)
            {
                if (id == "remove_ads")
                {
                    BtnRemoveAds.interactable = false;
                    API.IsRemoveAds = true;
                    API.HideBanner();
                }
            }
        };
        UnityIap.Instance.OnPurchasingComplete += (id) =>
        {
            if (id == "remove_ads")
            {
                BtnRemoveAds.interactable = false;
                API.IsRemoveAds = true;
                API.HideBanner();
            }
        };
        // Covers a flag that is already set before any purchase or restore callback fires.
        if (API.IsRemoveAds)
        {
            BtnRemoveAds.interactable = false;
        }
        UnityIap.Instance.RestorePurchases();
    }
    public void ChangeScenes(int scene)
    {
        // Example: ChangeScenes(2) activates Scenes[2] and deactivates every other entry; an index
        // outside the list deactivates them all.
        for(int i = 0; i < Scenes.Count; i++)
        {
            if (i == scene)
            {
                Scenes[i].SetActive(true);
            }
            else
            {
                Scenes[i].SetActive(false);
            }
        }
    }
    public void GoHome()
    {
        ChangeScenes(0);
    }
    public void GoMain()
    {
        ChangeScenes(1);
    }
    public void GoMapLv()
    {
        ChangeScenes(2);
    }
    public void GoShop()
    {
        ChangeScenes(3);
    }
    public void GoBXH()
    {
        GPS.Ins.ShowLearderboarchUI();
    }
    public void GoGamePlay()
    {
        // Both gameplay entries open screen index 4 and differ only in the Mode value written
        // first.
        PlayerPrefs.SetInt("Mode", 0);
        ChangeScenes(4);
    }
    public void GoGamePlayEndless()
    {
        PlayerPrefs.SetInt("Mode", 1);
        ChangeScenes(4);
    }
    public void OnButtonRemoveAdsClicked()
    {
        UnityIap.Instance.BuyNonConsumable("remove_ads");
    }
}
