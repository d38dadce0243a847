//通貨の情報を管理
public class CurrencyAssets : IPurchasableCurrencyAssets
{
    //　ここにアイテムのIDを書くと管理しやすい
    const string DONYATSU_10_ITEM_NAME = "donyatsubou_010";
    const string DONYATSU_33_ITEM_NAME = "donyatsubou_033";
    const string DONYATSU_96_ITEM_NAME = "donyatsubou_096";
    const string DONYATSU_240_ITEM_NAME = "donyatsubou_240";
    const string DONYATSU_640_ITEM_NAME = "donyatsubou_640";
    /// <summary>
    /// Each pack has three IDs: the name used as the dictionary key in PurchasableCurrencyManager,
    /// its Google Play product ID, and its App Store product ID, which carries a longer prefix.
    /// </summary>
    const string DONYATSU_10_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_010";
    const string DONYATSU_33_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_033";
    const string DONYATSU_96_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_096";
    const string DONYATSU_240_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_240";
    const string DONYATSU_640_ID_ON_GOOGLE_PLAY = "tamarun.donyatsubou_640";
    const string DONYATSU_10_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_010";
    const string DONYATSU_33_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_033";
    const string DONYATSU_96_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_096";
    const string DONYATSU_240_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_240";
    const string DONYATSU_640_ID_ON_APPLE_STORE = "com.cynonia.tamarun.donyatsubou_640";

    /// <summary>
    /// Constructor arguments are name, amount granted, price and the two store IDs; e.g. the 640
    /// pack grants 640 units for a price of 3800, against 10 units for 120. Names must be unique
    /// because PurchasableCurrencyManager adds them to a Dictionary with Add.
    /// </summary>
    private static PurchasableCurrencyPack[] currencyPacks = new PurchasableCurrencyPack[] {
        new PurchasableCurrencyPack(DONYATSU_10_ITEM_NAME, 10, 120f, DONYATSU_10_ID_ON_GOOGLE_PLAY, DONYATSU_10_ID_ON_APPLE_STORE),
        new PurchasableCurrencyPack(DONYATSU_33_ITEM_NAME, 33, 360f, DONYATSU_33_ID_ON_GOOGLE_PLAY, DONYATSU_33_ID_ON_APPLE_STORE),
        new PurchasableCurrencyPack(DONYATSU_96_ITEM_NAME, 96, 960f, DONYATSU_96_ID_ON_GOOGLE_PLAY, DONYATSU_96_ID_ON_APPLE_STORE),
        new PurchasableCurrencyPack(DONYATSU_240_ITEM_NAME, 240, 1900f, DONYATSU_240_ID_ON_GOOGLE_PLAY, DONYATSU_240_ID_ON_APPLE_STORE),
        new PurchasableCurrencyPack(DONYATSU_640_ITEM_NAME, 640, 3800f, DONYATSU_640_ID_ON_GOOGLE_PLAY, DONYATSU_640_ID_ON_APPLE_STORE),
    };

    /// <summary>
    /// Returns the shared static array itself, so replacing one of its elements affects every
    /// CurrencyAssets.
    /// </summary>
    public PurchasableCurrencyPack[] purchasableCurrencyPack { get { return currencyPacks; } }
}
