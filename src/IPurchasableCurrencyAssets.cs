/// <summary>
/// 課金通貨のパックの一覧を持つもの
/// </summary>
public interface IPurchasableCurrencyAssets
{
    PurchasableCurrencyPack[] purchasableCurrencyPack { get; }
}
