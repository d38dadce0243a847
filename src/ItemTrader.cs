/*
 * Keeps one scene-persistent trader that, in Start, indexes each TradeData child by its itemName.
 * TradeItem grants the entry's item through the matching manager and then charges its cost in fish
 * or currency. SearchTradeItem returns the entry, or logs and returns null. Any later copy
 * destroys itself, so only the first object's children are ever registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTrader : MonoBehaviour {

	private static ItemTrader instance = null;

	//アイテム交換のデータリスト
	private Dictionary<string,TradeData> tradeDataList;

    //交換成功した時の効果音
    public AudioClip tradeSe;

    /// <summary>
    /// Stays null until the first ItemTrader's Start runs, so code that reads it earlier in the
    /// same frame gets null.
    /// </summary>
    public static ItemTrader Instance
    {
        get
        {
            return instance;
        }
    }

	// Use this for initialization
	void Start () {


        // The first trader to start becomes the singleton and survives scene loads; a duplicate
        // brought in by a reloaded scene removes its whole GameObject.
        if (instance == null)
        {
			instance = this;

			//シーンをまたいで存在している
            DontDestroyOnLoad(this.gameObject);

			tradeDataList = new Dictionary<string, TradeData>();
            TradeData[] child_trade_data = GetComponentsInChildren<TradeData>();
            foreach (TradeData trade_data in child_trade_data)
            {
                // Dictionary.Add throws on a repeated itemName, so two children with the same name
                // stop registration at the second one.
                RegisterTradeItem(trade_data.itemName, trade_data);
            }

        }
        else
        {
            Destroy(this.gameObject);
        }

	}


	public TradeData SearchTradeItem ( string itemName) {

		//合致するデータが無かったら
		if (tradeDataList.Count == 0) {
			Debug.Log("アイテムが一つも登録されていません!!");
			return null;
		}

		//もし対象のデータが無かったら
		if (!tradeDataList.ContainsKey (itemName)) {
			Debug.Log("指定したアイテムは登録されていません!!");
			return null;
		}

		return tradeDataList [itemName];	
	}

    public void TradeItem(string itemName) {

        // Unlike SearchTradeItem, this indexer throws KeyNotFoundException for an unregistered
        // name.
        TradeData send_data = tradeDataList[itemName];


        //アイテムを与えるプロセス
        switch (send_data.item)
        {
            case TradeData.ItemCategory.Item_Fish:
                FishManager.Instance.AddFish(send_data.giveItemNum);
                break;

            case TradeData.ItemCategory.Item_Heart:
                Debug.Log("ハート回復");
                StaminaManager.instance.AddStamina(send_data.giveItemNum);
                break;

            // Item trades only log; they give nothing and still charge the cost below.
            case TradeData.ItemCategory.Item_Item:
                Debug.Log("アイテム増加");
                break;

            //itemNameの猫を解放する
            case TradeData.ItemCategory.Item_Neko:
                Debug.Log("ネコ解放");
                // Checks every id from 0 up to ID_MAX and saves each neko whose name equals
                // itemName as unlocked under a key like "Neko[3]" = 1; UpdateNekoData then reloads
                // the data.
                for (NekoData.NekoId id = 0; id < NekoData.NekoId.ID_MAX; id++)
                {
                    if (NekoDataManager.Instance.GetNekoData(id).Name == send_data.itemName)
                    {
                        SaveManager.Instance.SetInt("Neko" + "[" + (int)id + "]", 1);
                    }
                }
                NekoDataManager.Instance.UpdateNekoData();
                break;

            case TradeData.ItemCategory.Item_Donyatsubou:
                Debug.Log("どにゃつぼう増加");
				PurchasableCurrencyManager.instance.AddCurrency(send_data.giveItemNum);
                break;
        }


        //引き換えを要求するプロセス
        switch (send_data.require)
        {
            case TradeData.RequireCategory.Require_Donyatsubou:
				PurchasableCurrencyManager.instance.AddCurrency(-send_data.requireNum);
                break;
            case TradeData.RequireCategory.Require_Fish:
                FishManager.Instance.AddFish(-send_data.requireNum);
                break;
        }

    }

	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Only works after the first instance's Start has created tradeDataList.
    /// </summary>
    public void RegisterTradeItem (string itemName, TradeData tradeData ) {
		tradeDataList.Add (itemName, tradeData);
    }

}
