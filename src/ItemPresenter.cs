/*
 * Delivers configured presents into the player's present stock. A single surviving instance finds
 * the PresentDataTable in Start, then Update waits until the currency manager exists with a
 * non-negative count. Each PresentData then goes through the category, received, platform, user ID
 * and deadline checks, and those that pass are stocked and marked received under their name in the
 * save data. After one delivery pass both the table and this object are destroyed.
 */
using UnityEngine;

public class ItemPresenter : MonoBehaviour {

    /// <summary>
    /// プレゼントデータテーブル参照用クラス
    /// </summary>
    private PresentDataTable presentDataTable;

    /// <summary>
    /// シングルトン
    /// </summary>
    private static ItemPresenter instance = null;
    /// <summary>
    /// インスタンスのゲッター
    /// </summary>
    public static ItemPresenter Instance
    {
        get
        {
            return instance;
        }
    }

    void Start()
    {
        // The first instance takes the static slot and survives scene loads. A later copy disables
        // itself and is destroyed. With no PresentDataTable in the scene, the first instance is
        // destroyed as well.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            presentDataTable = FindObjectOfType<PresentDataTable>();
            if (presentDataTable == null)
            {
                Debug.Log("プレゼントはありません");
                // Destroy はフレームの終わりなので、このフレームの Update も止める
                enabled = false;
                Destroy(gameObject);
            }
        }
        else
        {
            enabled = false;
            Destroy(gameObject);
        }
    }
	
    /// <summary>
    /// プレゼント処理
    /// </summary>
    // Update is called once per frame
	void Update () {
        // プレゼントの準備ができているか確認
        if (IsOKToPresent() == false)
        {
            // Not ready yet: this logs and returns, and the check runs again next frame.
            Debug.Log("プレゼントの準備ができてません");
            return;
        }

	    // presentCount is the table's array length. An empty table skips delivery but still
	    // destroys both objects below.
	    if (presentDataTable.presentCount > 0)
        {
            PresentData []presentDataArray = presentDataTable.presentDataTable;

            foreach(PresentData data in presentDataArray)
            {
                Present(data);
            }

        }
        // Runs after the first ready frame whether or not anything was delivered. From then on,
        // the stock and the save data hold the results.
        Destroy(presentDataTable.gameObject);
        Destroy(gameObject);
	}

    /// <summary>
    /// プレゼントの準備ができてそうか確認する
    /// 条件 : どにゃつぼうの準備ができてそう
    /// </summary>
    /// <returns>できてればtrue</returns>
    private bool IsOKToPresent()
    {
        // どにゃつぼうの準備ができてない
        if (PurchasableCurrencyManager.instance == null)
            return false;

        // isInitialの不正
        if (PurchasableCurrencyManager.instance.currencyCount < 0)
            return false;

        return true;
    }

    /// <summary>
    /// プレゼント処理
    /// </summary>
    private void Present(PresentData presentData)
    {
        // 受け取り済み、受け取り不可の時はreturnする
        if (IsResceivable(presentData) == false)
            return;

        // プレゼントストックにストック（どのカテゴリーも、受け取った日付で）
        presentData.presentDate = System.DateTime.Now;
        // presentDate is not serialized, so it gets a value here; GetPresentDateText later formats
        // it.
        PresentStock.instance.AddPresent(presentData);

        // プレゼントを受け取り済みとして保存する
        SaveManager.Instance.SetInt(presentData.presentName, 1, false);
        // Stores 1, and IsPresentReceived treats any value other than the -1 default as received.
        // PlayerPrefs.Save writes the preferences immediately instead of waiting for the
        // application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// プレゼント受け取りOKチェック
    /// 
    /// 受け取り判定に以下のものがある
    /// ・カテゴリーが設定されていない
    /// ・受け取り済み
    /// ・プラットフォーム対象外
    /// ・ユーザーID対象外
    /// ・期限切れ
    /// 
    /// </summary>
    /// <param name="presentData">比較するプレゼントデータ</param>
    /// <returns>受け取り可能ならtrue</returns>
    private bool IsResceivable(PresentData presentData)
    {
        // プレゼントにカテゴリーが設定されていない時
        if (presentData.category == PresentData.CATEGORY.PRESENT_NO_CATEGORY)
            return false;

        // 受け取り済みだった時
        if (IsPresentReceived(presentData))
            return false;

        // プラットホームが合ってなかった時
        if (IsPlatformMatch(presentData) == false)
            return false;

        // ユーザーIDG合ってなかった時
        if (IsUserIDMatch(presentData) == false)
            return false;

        // 期限切れだった時
        if (IsInTimeForPresent(presentData) == false)
            return false;

        // Reached only when every check passes. Each check returns at the first failure, so a
        // present already received is never tested for platform, user ID or deadline.
        return true;
    }

    /// <summary>
    /// プレゼントを受け取ったかチェックする処理
    /// </summary>
    /// <param name="presentData">確認するプレゼントデータ</param>
    /// <returns>判定結果</returns>
    private bool IsPresentReceived(PresentData presentData)
    {

        // 受け取り済みならtrue
        if (SaveManager.Instance.GetInt(presentData.presentName, -1, false) != -1)
        {
            // -1 is the default returned when no value is stored for the name. Two presents with
            // the same name share one flag, so the second is never given.
            Debug.Log("すでに" + presentData.presentName + "は受け取っています");
            return true;
        }

        return false;
    }


    /// <summary>
    /// ユーザーIDが対象に含まれているかチェックする処理
    /// リストが空の時は全ユーザーが対象
    /// </summary>
    /// <param name="presentData">プレゼントデータ</param>
    /// <returns>判定結果</returns>
    private bool IsUserIDMatch(PresentData presentData)
    {


        // An empty list targets every user. Otherwise GameManager's userID must equal one entry:
        // with the list {5, 12}, user 12 matches on the second entry and user 7 matches none.
        if (presentData.presentUserIDList.Length == 0)
            return true;


        foreach (uint id in presentData.presentUserIDList)
        {
            Debug.Log("このプレゼントは、ID : " + id + "のユーザーが対象です");

            // 対象のIDなら
            if (GameManager.instance.userID == id)
            {
                Debug.Log("IDが一致しました");
                return true;
            }
        }

        Debug.Log("IDが一致しませんでした");
        return false;
    }

    /// <summary>
    /// 期限切れがチェックする処理
    /// 期限は年月日の優先度で判断する
    /// 
    /// 判定方式 : 
    /// 例：プレゼント　2015/8/8 iPhone : 2015/8/9 Android : 2015/8/10
    /// 
    /// iPhoneユーザー 8/8登録 適応期間 8/8 ～ 8/31
    /// Androidユーザー 8/9登録 適応期間 8/9 ～ 8/31
    /// その他ユーザー 8/10登録 適応期間 8/10 ～ 8/31
    /// 
    /// 2015/8/8時点にゲームを起動しているプレイヤーのみ、月末までプレゼントを受け取れる
    /// 
    /// 
    /// 判定方式 :
    /// 例：プレゼント　2015/8/8 iPhone : 2015/8/9 Android : 2015/8/10
    /// 
    /// iPhoneユーザー 8/8登録 適応期間 8/8 ～ 8/29
    /// Androidユーザー 8/9登録 適応期間 8/9 ～ 8/30
    /// その他ユーザー 8/10登録 適応期間 8/10 ～ 8/31
    /// 
    /// 
    /// 
    /// </summary>
    /// <param name="presentData">プレゼントデータ</param>
    /// <returns>期限内ならtrue</returns>
    private bool IsInTimeForPresent(PresentData presentData)
    {
        System.DateTime date;
        // Starts as DateTime's default. Each listed condition either replaces it with a start-up
        // date or returns early.
        date = new System.DateTime();

        switch (presentData.condition)
        {
            case PresentData.PRESENTCONDITION.FIRST_APPLICATION_START_UP_TIME:
                    date = GameManager.instance.firstStartUpDate;
                    Debug.Log("初回起動日は" + date.Year + "年" + date.Month + "月" + date.Day + "日です");
                break;
            case PresentData.PRESENTCONDITION.LATEST_APPLICATION_START_UP_TIME:
                    date = GameManager.instance.latestStartUpDate;
                    Debug.Log("今回の起動日は" + date.Year + "年" + date.Month + "月" + date.Day + "日です");
                break;

            // 制限なしならOKを返す
            case PresentData.PRESENTCONDITION.NO_LIMIT:
                return true;
        }

        Debug.Log("期限日は" + presentData.limitYear + "年" + presentData.limitMonth + "月" + presentData.limitDay + "日です");


        // 期限に数値データが無い不整合の場合はダメを返す
        if (presentData.limitYear <= 0 || presentData.limitMonth <= 0 || presentData.limitDay <= 0)
        {
            Debug.Log("データが正しくありません");
            return false;
        }



        // 年が過ぎていたらダメ
        string resultString = "期限が過ぎています";
        // Only Year, Month and Day are compared, so time of day never matters, and the deadline
        // day itself still passes. Example with limit year Y, month 8, day 31: day 31 of month 8
        // passes, month 9 of Y fails at the month check, any date in Y+1 fails here, and month 12
        // of Y-1 passes because no rule fires.
        if (date.Year > presentData.limitYear)
        {
            Debug.Log(resultString);
            return false;
        }
        // 月が過ぎていたら
        if (date.Year == presentData.limitYear && date.Month > presentData.limitMonth)
        {
            Debug.Log(resultString);
            return false;
        }
        // 日が過ぎていたら
        if (date.Year == presentData.limitYear && date.Month == presentData.limitMonth && date.Day > presentData.limitDay)
        {
            Debug.Log(resultString);
            return false;
        }


        // プレゼントの期限内
        Debug.Log("期限内です");
        return true;
    }

    /// <summary>
    /// プレゼントの対象プラットフォームチェック
    /// </summary>
    /// <param name="presentData">プレゼントデータ</param>
    /// <returns>対象が合ってたらtrue</returns>
    private bool IsPlatformMatch(PresentData presentData)
    {
        // Starts false, so NO_PLATFORM and any unlisted value are rejected. The Android and iPhone
        // targets compare against Application.platform, so in the Editor only PLATFORM_ALL passes.
        bool canReceive = false;

        string debugString = string.Empty;

        switch (presentData.platform)
        {
            case PresentData.TARGETPLATFORM.PLATFORM_ANDROID:
                canReceive = Application.platform == RuntimePlatform.Android;
                debugString = "このプレゼントはAndroidユーザー対象です : ";

                debugString += canReceive ? "対象プラットフォームです" : "このプラットフォームは対象外です";
                break;

            case PresentData.TARGETPLATFORM.PLATFORM_IPHONE:
                canReceive = Application.platform == RuntimePlatform.IPhonePlayer;
                debugString = "このプレゼントはiPhoneユーザー対象です : ";

                debugString += canReceive ? "対象プラットフォームです" : "このプラットフォームは対象外です";
                break;

            case PresentData.TARGETPLATFORM.PLATFORM_ALL:
                canReceive = true;
                debugString = "このプレゼントは全てのプラットフォーム対象です";
                break;

            case PresentData.TARGETPLATFORM.NO_PLATFORM:
                debugString = "対象のプラットフォームを設定してください";
                break;


        }

        Debug.Log(debugString);
        return canReceive;
    }
}
