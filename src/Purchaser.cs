/*
 * Wraps Unity IAP for currency packs. Initialize registers each pack as a consumable under its
 * pack name, with the store id chosen by the running platform, and hands this object to
 * UnityPurchasing as its listener. Once OnInitialized stores the controller, Buy starts a
 * purchase. Success and failure reach the two callbacks with the product id, which is the pack
 * name.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 課金（Unity IAP）の窓口
/// 商品は通貨パックの名前で登録し、ストアごとの商品IDはプラットフォームで選ぶ
/// </summary>
public class Purchaser : IStoreListener
{
    IPurchasableCurrencyAssets currencyAssets;
    IStoreController storeController = null;

    /// <summary>
    /// 購入成功時に商品名（パック名）を渡して呼ばれる
    /// </summary>
    public Action<string> callbackOnPurchaseSucceeded;

    /// <summary>
    /// 購入失敗時に商品名（パック名）を渡して呼ばれる
    /// </summary>
    public Action<string> callbackOnPurchaseFailed;

    public Purchaser(IPurchasableCurrencyAssets currencyAssets)
    {
        this.currencyAssets = currencyAssets;
    }

    /// <summary>
    /// 商品を登録してストアを初期化する
    /// </summary>
    public void Initialize()
    {
        bool isIOS = Application.platform == RuntimePlatform.IPhonePlayer;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (PurchasableCurrencyPack pack in currencyAssets.purchasableCurrencyPack)
        {
            IDs ids = new IDs();
            // Only the current platform's id is added: on iPhone the Apple id under
            // AppleAppStore.Name, on every other platform the Google Play id.
            ids.Add(isIOS ? pack.productIdOnAppleStore : pack.productIdOnGooglePlay, isIOS ? AppleAppStore.Name : GooglePlay.Name);
            builder.AddProduct(pack.name, ProductType.Consumable, ids);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 商品を購入する。結果はコールバックで返る
    /// </summary>
    public void Buy(string packName)
    {
        // Before OnInitialized runs, or after initialization fails, storeController is null, so
        // Buy reports failure instead of starting a purchase.
        Product product = storeController == null ? null : storeController.products.WithID(packName);
        if (product == null || !product.availableToPurchase)
        {
            Debug.LogError(packName + "は購入できません");
            OnFailed(packName);
            return;
        }
        storeController.InitiatePurchase(product);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("課金の初期化に失敗しました : " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (callbackOnPurchaseSucceeded != null)
        {
            callbackOnPurchaseSucceeded(e.purchasedProduct.definition.id);
        }
        // Returning Complete tells Unity IAP the consumable has been delivered, and the success
        // callback runs before that.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.LogError(product.definition.id + " : " + reason);
        OnFailed(product.definition.id);
    }

    void OnFailed(string packName)
    {
        if (callbackOnPurchaseFailed != null)
        {
            callbackOnPurchaseFailed(packName);
        }
    }
}
