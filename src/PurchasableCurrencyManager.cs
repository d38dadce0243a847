/*
 * Keeps the purchasable currency count in a singleton that survives scene loads. Awake loads the
 * count from SaveManager, creates a Purchaser over the CurrencyAssets packs, subscribes to its
 * success and failure events and maps each pack name to its pack. Buy forwards a known pack name
 * to the Purchaser, and the success callback adds that pack's amount through AddCurrency, which,
 * like SetCurrency, clamps at zero and saves.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 購入可能な通貨を管理するクラス
/// ゲーム内の通貨の加算と現在の個数の管理
/// </summary>
public class PurchasableCurrencyManager : MonoBehaviour
{
    const string PURCHASABLE_CURRENCY_KEY = "PurchasableCurrencyKey";

    /// <summary>
    /// Stays null on a duplicate that destroys itself, so members should be reached through
    /// instance.
    /// </summary>
    Purchaser purchaser = null;
    Dictionary<string, PurchasableCurrencyPack> currencyPackDic;

    private static PurchasableCurrencyManager _instance = null;
    public static PurchasableCurrencyManager instance { get { return _instance; } }

    public int currencyCount { get; private set; }      //現在の通貨の所持数

    public static string DONYATSUBOU_KEY { get { return PURCHASABLE_CURRENCY_KEY; } }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            currencyCount = SaveManager.Instance.GetInt(PURCHASABLE_CURRENCY_KEY, 0, false);

            Debug.Log( currencyCount + "こ持っています");
            //通貨にはあらかじめ用意した製品データベースを渡す
            CurrencyAssets currencyAssets = new CurrencyAssets();
            purchaser = new Purchaser(currencyAssets);
            purchaser.Initialize();

            purchaser.callbackOnPurchaseSucceeded += new System.Action<string>(CallbackOnPurchaseSucceeded);
            purchaser.callbackOnPurchaseFailed += new System.Action<string>(CallbackOnPurchaseFailed);

            currencyPackDic = new Dictionary<string, PurchasableCurrencyPack>();
            foreach (PurchasableCurrencyPack pack in currencyAssets.purchasableCurrencyPack)
            {
                // Dictionary.Add throws on a repeated key, so pack names in CurrencyAssets must be
                // unique.
                currencyPackDic.Add(pack.name, pack);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 現地通貨で通貨を購入する
    /// 購入成功時の通貨加算はコールバックで行う
    /// </summary>
    public void Buy(string packName)
    {
        //packが存在した場合
        PurchasableCurrencyPack pack = null;
        // Names without a pack are ignored without any message.
        if (currencyPackDic.TryGetValue(packName, out pack))
        {
            purchaser.Buy(pack.name);
        }
    }

    /// <summary>
    /// 購入成功時コールバック
    /// </summary>
    private void CallbackOnPurchaseSucceeded(string productName)
    {
        //購入した商品が何かを判別し、適切な処理を行う
        PurchasableCurrencyPack pack = null;
        // The product name reported by the Purchaser is matched against pack names; an unknown
        // name adds nothing, while handlers added through AddCallbackOnPurchaseSucceded still
        // receive it.
        if (currencyPackDic.TryGetValue(productName, out pack))
        {
            AddCurrency(pack.currencyCount);

            Debug.Log(productName + "を購入しました");
        }
    }

    /// <summary>
    /// 購入失敗時コールバック
    /// </summary>
    private void CallbackOnPurchaseFailed(string productName)
    {
        Debug.LogError(productName + "の購入に失敗しました");
    }

    /// <summary>
    /// 通貨を加算する
    /// </summary>
    /// <param name="addCount">加算する通貨の個数</param>
    public void AddCurrency(int addCount)
    {
        currencyCount += addCount;
        // Example: 10 plus -15 gives -5, stored as 0.
        currencyCount = currencyCount < 0 ? 0 : currencyCount;//０以下は出来ない

        SaveManager.Instance.SetInt(PURCHASABLE_CURRENCY_KEY, currencyCount, false);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 独自通貨をセットする
    /// </summary>
    /// <param name="setCount">セットする通貨の個数</param>
    public void SetCurrency(int setCount)
    {
        // Replaces the count instead of adding to it; a negative value is stored as 0.
        currencyCount = setCount;

        currencyCount = currencyCount < 0 ? 0 : currencyCount;//０以下は出来ない

        SaveManager.Instance.SetInt(PURCHASABLE_CURRENCY_KEY, currencyCount, false);

		PlayerPrefs.Save();
	}

    /// <summary>
    /// 購入成功時に発動するコールバック関数を追加する
    /// </summary>
    public void AddCallbackOnPurchaseSucceded(System.Action<string> callback)
    {
        // Handlers are added to the Purchaser's event directly, so they run alongside the built-in
        // ones.
        purchaser.callbackOnPurchaseSucceeded += callback;
    }

    /// <summary>
    /// 購入失敗時に発動するコールバック関数を追加する
    /// </summary>
    public void AddCallbackOnPurchaseFailed(System.Action<string> callback)
    {
        purchaser.callbackOnPurchaseFailed += callback;
    }

    /// <summary>
    /// ドーニャツブー足りるか判定
    /// </summary>
    public bool isDonyatubouEnough(int cost)
    {
        // A cost equal to the count is enough; nothing is deducted here.
        if (cost <= currencyCount)
        {
            return true;
        }
        return false;
    }
}
