/*
 * Bridges Unity IAP and the game's catalog of real-money items. Init registers each catalog item
 * as a consumable product and starts Unity IAP. Its callback OnInitialized stores the store
 * controller and resolves the pending init promise with the items' store prices filled in.
 * Purchase and RestorePurchases rely on that stored state, and completed transactions reach
 * listeners through the static ProcessPurchaseEvent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using System;

public class IAPSystem : Singleton<IAPSystem>, IStoreListener
{
    public const string PRODUCT_ID_CONSUMABLE = "consumable";

    public delegate void ProcessPurchaseEventHandler(string iapItemID);
    /// <summary>
    /// Starts with an empty delegate, so it can be raised without a null check even when nobody has
    /// subscribed.
    /// </summary>
    public static event ProcessPurchaseEventHandler ProcessPurchaseEvent = delegate { };

    IStoreController iStoreController;
    IExtensionProvider iExtensionProvider;

    List<CatalogIAPItem> catalogIAPItems;

    /// <summary>
    /// Created by Init and settled once, by either OnInitialized or OnInitializeFailed.
    /// </summary>
    Promise<List<CatalogIAPItem>> initPromise;

    public bool IsInitialized
    {
        get
        {
            // True only after OnInitialized has stored both store objects.
            return iStoreController != null && iExtensionProvider != null;
        }
    }
    public bool IsRestorePurchasesAvailable
    {
        get
        {
            return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
        }
    }

    public Promise<List<CatalogIAPItem>> Init(List<CatalogIAPItem> catalogIAPItems)
    {
        this.catalogIAPItems = catalogIAPItems;

        initPromise = new Promise<List<CatalogIAPItem>>();

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // The same item id is used as the product id on both the Apple and Google stores.
        catalogIAPItems.ForEach(iapItem => builder.AddProduct(iapItem.id, ProductType.Consumable, new IDs
        {
            { iapItem.id, AppleAppStore.Name },
            { iapItem.id, GooglePlay.Name }
        }));

        UnityPurchasing.Initialize(this, builder);

        return initPromise;
    }

    public void OnInitialized(IStoreController iStoreController, IExtensionProvider iExtensionProvider)
    {
        Debug.Log("OnInitialized: PASS");

        this.iStoreController = iStoreController;
        this.iExtensionProvider = iExtensionProvider;

        // Resolves with the same catalog list that was passed to Init, now carrying store prices.
        initPromise.Resolve(CatalogIAPItemFromUnityProduct(this.catalogIAPItems, iStoreController.products.all.ToList()));
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        initPromise.Reject(new Exception(error.ToString()));
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.LogWarning("args.purchasedProduct.definition.id " + args.purchasedProduct.definition.id);
        ProcessPurchaseEvent(args.purchasedProduct.definition.id);
        // Complete tells Unity IAP the transaction is finished as soon as the listeners have been
        // notified.
        return PurchaseProcessingResult.Complete;
    }

    public void Purchase(string iapItemID)
    {
        // Requires a finished Init, because the controller is null before OnInitialized.
        iStoreController.InitiatePurchase(iapItemID);
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void RestorePurchases()
    {
        Debug.LogWarning("RestorePurchases!!!");
        // Uses the same platform check as IsRestorePurchasesAvailable; other platforms only log.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = iExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    private List<CatalogIAPItem> CatalogIAPItemFromUnityProduct(List<CatalogIAPItem> catalogIAPItems, List<Product> products)
    {
        products.ForEach((product) => {
            CatalogIAPItem catalogIAPItem = catalogIAPItems.FirstOrDefault(item => item.id == product.definition.id);
            // The localized price becomes an integer count of hundredths, so 0.99 becomes 99, and
            // the cast truncates any fraction below a hundredth.
            catalogIAPItem.storePrice = new Currency(CurrencyCode.RM, (int)(product.metadata.localizedPrice * 100));
        });

        return catalogIAPItems;
    }
}
