/*
 * Immutable record of one currency pack: the name used as a lookup key, the amount granted on
 * purchase, its price and one product ID per store, all fixed by the constructor.
 */
using UnityEngine;

public class PurchasableCurrencyPack
{
    public PurchasableCurrencyPack(string packName, int packCount, float packPrice, string productIdOnGooglePlay, string productIdOnAppleStore)
    {
        this.name = packName;
        this.currencyCount = packCount;
        this.price = packPrice;
        this.productIdOnGooglePlay = productIdOnGooglePlay;
        this.productIdOnAppleStore = productIdOnAppleStore;
    }

    public string name { get; private set; }                        //　商品の名前
    /// <summary>
    /// Added to the player's count by PurchasableCurrencyManager when a purchase of this pack
    /// succeeds.
    /// </summary>
    public int currencyCount { get; private set; }                  //　通貨の個数
    public float price { get; private set; }                        //　商品の値段
    public string productIdOnGooglePlay { get; private set; }       //　GooglePlayの商品ID
    public string productIdOnAppleStore { get; private set; }       //　AppStoreの商品ID
}
