/*
 * Connects the shop to Unity IAP. On the first Start, it registers every id in idItem as a
 * consumable and initializes the store, keeping the controller in static fields. BuyItem plays a
 * click and requests the product at the given index. If the store is not ready or the product is
 * unavailable, the menu shows a buy error. When the store confirms a purchase, ProcessPurchase
 * grants the matching reward through DataScript, AdmobManager or CharSelectionControler.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class UnityIAP : MonoBehaviour, IStoreListener
{
    public string[] idItem;
    public GameObject removeAdsButton;

    /// <summary>
    /// Static, so the store connection outlives this component, and later Start calls skip
    /// initializing.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        if (DataScript.Instance.IsBuyRemoveAds())
        {
            removeAdsButton.SetActive(false);
        }
        
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Every id is registered as Consumable.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < idItem.Length; i++)
        {
            builder.AddProduct(idItem[i], ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyItem(int index)
    {
        SoundManager.Instance.MakeClickSound();

        // index picks an entry of idItem and must be within the array.
        BuyProductID(idItem[index]);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // The store must know the product and mark it purchasable; otherwise the menu shows
            // the buy error.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // buy the item
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                MenuControler.instance.ShowBuyCoinErr();
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            MenuControler.instance.ShowBuyCoinErr();
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// What each product grants depends on its position in idItem: 0 removes ads, 1 doubles coins,
    /// 2 unlocks everything, and 3 to 7 add 2000, 5000, 10000, 20000 and 50000 coins. The ids are
    /// compared in that order, so an unmatched id reads all eight entries.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //Remove Ads
        if (String.Equals(args.purchasedProduct.definition.id, idItem[0], StringComparison.Ordinal))
        {
            DataScript.Instance.RemoveAds();
            AdmobManager.Instance.isRemoveAds = true;
            AdmobManager.Instance.HideBanner();
        }
        //Double Coins
        else if (String.Equals(args.purchasedProduct.definition.id, idItem[1], StringComparison.Ordinal))
        {
            DataScript.Instance.BuyDoubleCoin();
        }
        //Unlock All
        else if (String.Equals(args.purchasedProduct.definition.id, idItem[2], StringComparison.Ordinal))
        {
            // Unlocking everything also removes ads and raises health to the maximum.
            CharSelectionControler.instance.UnlockAllChar();
            //Remove Ads
            DataScript.Instance.RemoveAds();
            AdmobManager.Instance.isRemoveAds = true;
            AdmobManager.Instance.HideBanner();
            //Improve Health
            DataScript.Instance.UpgradeAllHealth();
        }
        //2000 coins
        else if (String.Equals(args.purchasedProduct.definition.id, idItem[3], StringComparison.Ordinal))
        {
            DataScript.Instance.AddCoin(2000);
        }
        //5000 coins
        else if (String.Equals(args.purchasedProduct.definition.id, idItem[4], StringComparison.Ordinal))
        {
            DataScript.Instance.AddCoin(5000);
        }
        //10000 coins
        else if (String.Equals(args.purchasedProduct.definition.id, idItem[5], StringComparison.Ordinal))
        {
            DataScript.Instance.AddCoin(10000);
        }
        //20000 coins
        else if (String.Equals(args.purchasedProduct.definition.id, idItem[6], StringComparison.Ordinal))
        {
            DataScript.Instance.AddCoin(20000);
        }
        //50000 coins
        else if (String.Equals(args.purchasedProduct.definition.id, idItem[7], StringComparison.Ordinal))
        {
            DataScript.Instance.AddCoin(50000);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every product, recognized or not, so the store treats each
        // purchase as delivered.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
