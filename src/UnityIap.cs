/*
 * Wraps Unity IAP: it registers the "remove_ads" non-consumable, starts initialization once and
 * routes all buy calls through BuyProductID. The store controller and extension provider are
 * static, so a later instance reuses an existing initialization instead of starting another.
 * _isRequesting blocks overlapping purchases. It is cleared on each local failure, in
 * ProcessPurchase and in OnPurchaseFailed. Results go out through OnPurchasingComplete with the
 * product id and OnRestoreComplete with the ids of products holding receipts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using Object = UnityEngine.Object;

public class UnityIap : MonoBehaviour, IStoreListener
{
    public static UnityIap Instance;
    public Action<String> OnPurchasingComplete;
    public Action<List<string>> OnRestoreComplete;
    private static IStoreController m_StoreController;
    

    private static IExtensionProvider
        m_StoreExtensionProvider;

    /// <summary>
    /// True from the start of BuyProductID until a store callback or a local failure; buy calls
    /// made meanwhile return at once.
    /// </summary>
    private bool _isRequesting = false;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The static controller outlives this instance, so initialization starts only while no
        // store has reported back.
        if (m_StoreController == null)
            InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder =
            ConfigurationBuilder.Instance(
                StandardPurchasingModule.Instance());
        builder.AddProduct("remove_ads", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// The three buy methods differ only in name; the product type comes from its registration, not
    /// from which method is called.
    /// </summary>
    public void BuyConsumable(string id)
    {
        BuyProductID(id);
    }

    public void BuyNonConsumable(string id)
    {
        BuyProductID(id);
    }

    public void BuySubscription(string id)
    {
        BuyProductID(id);
    }

    void BuyProductID(String productId)
    {
        if(_isRequesting) return;
        _isRequesting = true;
        print("productId: " + productId);
        if (IsInitialized())
        {
            Product product = m_StoreController.products.
                WithID(productId);

            // A product missing from the catalog or not purchasable fails locally and clears the
            // flag, since no store callback will follow.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'",
                    product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                _isRequesting = false;
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            _isRequesting = false;
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only Apple platforms get a restore here; others just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple =
                m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions(result =>
            {
                Debug.Log("RestorePurchases continuing: " + result +
                          ". If no further messages, no purchases available to restore.");

                // On success, every product that now has a receipt is reported by id through
                // OnRestoreComplete.
                if (result)
                {
                    OnRestoreComplete?.Invoke(m_StoreController.products.all.ToList().Where(s => s.hasReceipt)
                        .Select(s => s.definition.id).ToList());
                }
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " +
                      Application.platform);
        }
    }

    private bool IsInitialized()
    {
        // Both references arrive together in OnInitialized, so either being null means
        // initialization has not succeeded.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller,
        IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logged; both references stay null, so buys and restores keep failing until
        // InitializePurchasing succeeds.
        Debug.Log(
            "OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult
        ProcessPurchase(PurchaseEventArgs args)
    {
        if (OnPurchasingComplete != null)
            OnPurchasingComplete(args.purchasedProduct.definition.id);

        _isRequesting = false;
        // Complete tells Unity IAP the purchase is finished, so it is not delivered again on a
        // later launch.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product,
        PurchaseFailureReason failureReason)
    {
        Debug.Log(String.Format(
            "OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        _isRequesting = false;
    }
}
