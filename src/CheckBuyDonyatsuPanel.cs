/*
 * Confirmation panel for buying the currency. SetUpPanel shows the count and yen price and keeps
 * the purchase key, which Buy later passes to PurchasableCurrencyManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class CheckBuyDonyatsuPanel : MonoBehaviour
{

    [SerializeField]
    Text DonyatsuCountText;

    [SerializeField]
    Text RequireYenText;

    private string PurchaseKey = string.Empty;

    public void SetUpPanel(int donyatsuCount, int requireYen, string purchaseKey)
    {
        this.PurchaseKey = purchaseKey;
        DonyatsuCountText.text = donyatsuCount.ToString();
        RequireYenText.text =  "￥" + requireYen.ToString();
    }

    public void Buy()
    {
        PurchasableCurrencyManager.instance.Buy(PurchaseKey);
    }
}
