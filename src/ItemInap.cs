/*
 * Sits beside an IAPButton and a Button and listens for completed purchases. For the "remove_ads"
 * product it disables both once the flag is set, either in PlayerPrefs or in backup data loaded
 * later.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ItemInap : MonoBehaviour
{
    public IAPButton btnInapp;
    public int CoinValue;
    public bool IsRemoveAds;

    void Awake()
    {

        btnInapp = GetComponent<IAPButton>();
        btnInapp.onPurchaseComplete.AddListener(PurchaseComplete);
        if (btnInapp.productId == "remove_ads")
        {
            // A stored 1 means ads were already removed, so the button starts disabled.
            IsRemoveAds = PlayerPrefs.GetInt("remove_ads") == 1 ? true : false;
            btnInapp.enabled = !IsRemoveAds;
            GetComponent<Button>().interactable = !IsRemoveAds;

            GameBackupController.OnLoadDataComplete += () => {
                var flag = GameBackupController.Instance.Infor.GetIap("remove_ads");
                // Only a true remote flag is copied locally. A false one leaves the local state as
                // it was.
                if (flag)
                {
                    PlayerPrefs.SetInt("remove_ads", 1);
                    btnInapp.enabled = false;
                    GetComponent<Button>().interactable = false;
                }
            };
        }

    }

    public void PurchaseComplete(Product product)
    {
        // Only subscription products are handled. Other product types complete with no effect
        // here.
        if (product.definition.type == ProductType.Subscription)
        {
            PlayerPrefs.SetInt("remove_ads", 1);
            btnInapp.enabled = false;
            GetComponent<Button>().interactable = false;
            GameBackupController.Instance.Infor.SetIap("remove_ads", true);
            GameBackupController.Instance.CheckLoginFacebook();
        }

    }


}
