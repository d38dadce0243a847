/*
 * Opens a purchase confirmation panel through PanelManager, passing the donut count, yen price and
 * purchase key serialized on this button.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour 
{
    [SerializeField]
    private string purchaseKey;

    [SerializeField]
    private int donyatsuCount;

    [SerializeField]
    private int requireYen;

    //フィッシュパネル(YNパネル)生成処理
    public void PushButton()
    {
        var panelManager = FindObjectOfType<PanelManager>();

        panelManager.MakeCheckDonyatsuPanel(donyatsuCount, requireYen, purchaseKey);
    }
}
