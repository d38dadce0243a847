/*
 * Trade panel that exchanges the purchasable currency for items. Start pairs each child of content
 * with productName at the same index, fetches its TradeData from ItemTrader and writes the give
 * and require amounts into that child's texts. CheckDonyatsuTrade either remembers the trade and
 * opens the confirmation panel or, when currency is short, opens the purchase panel. ExecuteTrade
 * then performs the remembered trade.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradeItemPanel : MonoBehaviour
{

    [SerializeField]
    protected string[] productName;

    [SerializeField]
    private Transform content;

    [SerializeField]
    private Vector3 SetContentTopPos;

    // 0: 交換品, 1: 必要どにゃつぼう
    private Text[] DonyatsubouText;

    public GameObject checkTradePanel;

    public GameObject purchasePanel;
    

    protected TradeData[] data;

    protected TradeData nowTradeData;

    protected PanelManager panelManager;

    // Use this for initialization
    void Start()
    {
        panelManager = FindObjectOfType<PanelManager>();

        
        Transform[] children = new Transform[content.childCount];

        data = new TradeData[content.childCount];

        // productName needs at least as many entries as content has children. Each child must have
        // the Text/TradeCountText and Text/RequireDonyaText paths.
        for (int i = 0; i < content.childCount; i++)
        {
            data[i] = ItemTrader.Instance.SearchTradeItem(productName[i]);

            children[i] = content.GetChild(i);

            Text tradeCountText = children[i].FindChild("Text/TradeCountText").GetComponent<Text>();
            Text requireDonyaText = children[i].FindChild("Text/RequireDonyaText").GetComponent<Text>();

            tradeCountText.text = "× " + data[i].giveItemNum;
            requireDonyaText.text = "× " + data[i].requireNum;
        }
    }

    void OnEnable()
    {
        RectMask2D scrollView = GetComponentInChildren<RectMask2D>();
        Transform scrollViewTransform = scrollView.transform;

        // Resets the first child under the RectMask2D to SetContentTopPos on each enable, so the
        // list starts from the same position every time.
        scrollViewTransform.GetChild(0).localPosition = SetContentTopPos;
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void CheckDonyatsuTrade(string productName)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].itemName == productName)
            {
                // Inclusive: holding exactly requireNum is enough, so 10 held against 10 required
                // opens the confirmation. The loop does not stop at a match, so every entry with
                // this itemName is handled.
                if (PurchasableCurrencyManager.instance.currencyCount >= data[i].requireNum)
                {
                    nowTradeData = data[i];

                    SetActiveCheckTrade(data[i].requireNum, data[i].giveItemNum);
                }
                else
                {
                    Debug.Log("どにゃつぼうが足りません!!");
                    // 購入ポップアップを表示
                    panelManager.MakeNoticePanel(purchasePanel);
                }

            }
        }
    }

    /// <summary>
    /// Virtual, so a subclass can fill the confirmation panel differently.
    /// </summary>
    protected virtual void SetActiveCheckTrade(int requireNum, int giveNum)
    {
        panelManager.MakeNoticePanel(checkTradePanel);

        // texts[0] and texts[1] are the first two Text components under the newly opened panel, in
        // hierarchy order, so that panel's layout decides which shows the give amount and which
        // shows the requirement.
        Text[] texts = panelManager.nowOpenPanel.GetComponentsInChildren<Text>();

        //テキストの変更
        texts[0].text = "× " + giveNum;
        texts[1].text = requireNum.ToString();
    }

    /// <summary>
    /// nowTradeData is set only by a CheckDonyatsuTrade call with enough currency, so one must come
    /// first. The trade itself is requested by item name.
    /// </summary>
    public void ExecuteTrade()
    {
        Debug.Log("どにゃつぼう" + nowTradeData.requireNum + "個と消費します");
        Debug.Log("魚" + nowTradeData.giveItemNum + "個と獲得しました");

        ItemTrader.Instance.TradeItem(nowTradeData.itemName);

    }

}
