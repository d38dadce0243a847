/*
 * Runs the panel where fish are traded for currency items, on top of TradeItemPanel. On Start it
 * looks up a TradeData entry through ItemTrader for each name in productName. It then enables each
 * product's button only when FishManager's fish count covers that entry's requireNum.
 * CheckFishTrade takes a product name: if there are enough fish it stores the matching entry as
 * nowTradeData and opens the trade confirmation panel with its amounts, and if not it opens the
 * purchase panel. Each time the panel is enabled, the movie counter shows remaining plays over the
 * maximum.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


//通貨を購入するパネルに付いているコンポーネント
public class BuyCurrencyPanel : TradeItemPanel {

    /// <summary>
    /// Prefab that CreateGetDonyatsuPanel opens as a notice panel on PanelManager's stack.
    /// </summary>
    [SerializeField, Space(10)]
    GameObject GetDonyatsuPanelPrefab;

    [SerializeField]
    Text movieCountText;

    [SerializeField]
    Button ShowMovieButton;

    /// <summary>
    /// Matched by index with productName: Start reads entry i for every i below productName.Length,
    /// so this array needs at least that many entries.
    /// </summary>
    [SerializeField]
    GameObject[] productObject;


    void Start()
    {
        panelManager = GameObject.FindObjectOfType<PanelManager>();

        //商品の背景をInit
        Transform[] backGroundTransforms = new Transform[productName.Length];
        // data is sized to productName, so data[i], productName[i] and productObject[i] all
        // describe the same product.
        this.data = new TradeData[productName.Length];

        for (int i = 0; i < productName.Length; i++)
        {
            //アイテムデータを作成
            data[i] = ItemTrader.Instance.SearchTradeItem(productName[i]);
            backGroundTransforms[i] = productObject[i].transform;
        }

        // Button state is set once, from the fish count at Start. For example, with 30 fish and
        // requireNum 50 that product's button stays off.
        for (int i = 0; i < data.Length; i++)
        {
            //背景がアクティブの場合、足りないのでボタン押して行けないように
            if (FishManager.Instance.fishCount >= data[i].requireNum)
            {
                productObject[i].GetComponentInChildren<Button>().interactable = true;
            }
            else
            {
                productObject[i].GetComponentInChildren<Button>().interactable = false;
            }
        }

    }

    public void UpdateMovieCountText()
    {
        int max = AdvertisementMovieManager.instance.maxCanPlayMovie;
        // Remaining plays shown over the maximum: with max 5 and 2 plays made, the text reads "3 /
        // 5" and the button stays as it is; at "0 / 5" it is made non-interactable.
        int count = max - AdvertisementMovieManager.instance.countPlayMovie;
        movieCountText.text = count + " / " + max;
        if(count == 0)
        {
            ShowMovieButton.interactable = false;

        }
    }

    void OnEnable()
    {
        // Runs on every enable, so the counter reflects plays made while the panel was hidden.
        UpdateMovieCountText();
    }

    public void CreateGetDonyatsuPanel()
    {
        PanelManager manager = GameObject.FindObjectOfType<PanelManager>();
        manager.MakeNoticePanel(GetDonyatsuPanelPrefab);
    }

    protected override void SetActiveCheckTrade(int requireNum, int giveNum)
    {
        panelManager.MakeNoticePanel(checkTradePanel);
        // MakeNoticePanel has just made the confirmation panel nowOpenPanel. Its first Text gets
        // the amount given and its second the amount required, so the prefab's Text order decides
        // which label shows which number.
        Text[] panelnums = panelManager.nowOpenPanel.GetComponentsInChildren<Text>();
        panelnums[0].text = "× " + giveNum.ToString();
        panelnums[1].text = "× " + requireNum.ToString();
    }

    //どれを交換しようとしていて、交換するものは何かを判別して
    public void CheckFishTrade(string productName)
    {
        for(int i = 0; i < data.Length; i++)
        {
            // Every entry is compared, so a name matching more than one entry opens a panel for
            // each match.
            if (data[i].itemName == productName)
            {
                if (FishManager.Instance.fishCount >= data[i].requireNum)
                {
                    // nowTradeData is set before the confirmation panel opens, so it holds the
                    // entry that panel shows.
                    this.nowTradeData = data[i];
                    SetActiveCheckTrade(data[i].requireNum, data[i].giveItemNum);
                }
                else
                {
                    Debug.Log("おさかなが足りません!!");
                    // Too few fish: the purchase panel opens instead of a trade confirmation.
                    panelManager.MakeNoticePanel(purchasePanel);
                }
            }
        }
    }
}
