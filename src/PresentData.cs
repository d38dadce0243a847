/*
 * Describes one present as a component configured in the Inspector. The receive conditions are a
 * start-up date condition, a target platform, recipient user IDs and a year/month/day deadline. It
 * also carries a unique name that doubles as its save key, and its content: category, equipment
 * key, amount and reason. Category, equipment key, reason, reason text, amount and presentDate can
 * be changed from code; the rest are read-only. The Get...Text methods build the displayed
 * category-with-amount, reason and received-date strings.
 */
using UnityEngine;
using System;

public class PresentData : MonoBehaviour
{

    /// <summary>
    /// 内部データの作成クラス
    /// </summary>
    public PresentData()
    {

    }

    #region プレゼント受け取りチェックに必要なデータ

    /// <summary>
    /// プレゼント受け取りに必要な条件enum
    /// 起動日 : オンラインからプレゼントを配るとき、iPhoneとAndroidでの時間差を設けるために必要
    /// </summary>
    public enum PRESENTCONDITION
    {
        FIRST_APPLICATION_START_UP_TIME,            // 初回起動日を参照
        LATEST_APPLICATION_START_UP_TIME,           // 今回の起動日を参照
        NO_LIMIT,                                   // 起動日 = 制限なし
    }

    /// <summary>
    /// プレゼント対象プラットフォームenum
    /// </summary>
    public enum TARGETPLATFORM
    {
        PLATFORM_ANDROID,                           // Android対象
        PLATFORM_IPHONE,                            // iPhone対象
        PLATFORM_ALL,                               // すべてのプラットフォームが対象
        NO_PLATFORM,                                // 有効なプラットフォームが無い
    }

    /// <summary>
    /// プレゼント受け取り条件 + 1つ
    /// </summary>
    [SerializeField]
    private PresentData.PRESENTCONDITION _condition = PresentData.PRESENTCONDITION.NO_LIMIT;
    /// <summary>
    /// Defaults to NO_LIMIT, for which ItemPresenter skips the deadline check.
    /// </summary>
    public PresentData.PRESENTCONDITION condition
    {
        get { return _condition; }
    }

    /// <summary>
    /// プレゼント対象プラットフォーム + 1つ
    /// </summary>
    [SerializeField]
    private PresentData.TARGETPLATFORM _platform = PresentData.TARGETPLATFORM.NO_PLATFORM;
    /// <summary>
    /// Defaults to NO_PLATFORM, which ItemPresenter always rejects, so a present must set a
    /// platform to be delivered.
    /// </summary>
    public PresentData.TARGETPLATFORM platform
    {
        get { return _platform; }
    }

    /// <summary>
    /// プレゼントの名前（セーブキーにも使うので名前は重複できないので注意)
    /// </summary>
    [SerializeField]
    private string _presentName = string.Empty;

    /// <summary>
    /// 外部アクセス用
    /// </summary>
    public string presentName
    {
        get { return _presentName; }
    }

    /// <summary>
    /// プレゼント対象ユーザーのIDのリスト
    /// </summary>
    [SerializeField]
    private uint[] _presentUserIDList;
    /// <summary>
    /// Left empty, the present targets every user.
    /// </summary>
    public uint[] presentUserIDList
    {
        get { return _presentUserIDList; }
    }

    /// <summary>
    /// プレゼント受け取り条件 + 2つ
    /// プレゼント受け取り期限（言い換えるとプレゼント渡す日）
    /// </summary>
    [SerializeField]
    private int _limitYear;
    /// <summary>
    /// The three limit fields form an inclusive deadline that is compared year, then month, then
    /// day. Any of them at 0 or below makes a dated present unreceivable; NO_LIMIT ignores them.
    /// </summary>
    public int limitYear
    {
        get { return _limitYear; }
    }
    [SerializeField]
    private int _limitMonth;
    public int limitMonth
    {
        get { return _limitMonth; }
    }
    [SerializeField]
    private int _limitDay;
    public int limitDay
    {
        get { return _limitDay; }
    }

    #endregion プレゼント受け取りに必要なデータ


    #region プレゼントの内容データ
    /// <summary>
    /// プレゼントのカテゴリー
    /// </summary>
    public enum CATEGORY
    {
        PRESENT_DONYATSU,               //どにゃつぼう
        PRESENT_FISH,                   //おさかな
        PRESENT_ITEM_GAIN_FISH,         //お魚アップアイテム
        PRESENT_ITEM_BARRIER,           //バリアアイテム
        PRESENT_ITEM_JUMP_POWER_UP,     //ジャンプ力アップアイテム
        PRESENT_ITEM_EXTEND_GET,        //幸運アイテム
        PRESENT_ITEM_TRIPLE_JUMP,       //3段ジャンプ
        PRESENT_ITEM_GLIDE,             //滑空アイテム
        PRESENT_ITEM_UNDER_DASH,        //急降下アイテム
        PRESENT_HEART,                  //ハート
        PRESENT_EQUIPMENT,              //「」
        /// <summary>
        /// Has no entry in categoryString, and ItemPresenter rejects it before delivery.
        /// </summary>
        PRESENT_NO_CATEGORY,
    }
    /// <summary>
    /// プレゼントする内容の大元
    /// </summary>
    [SerializeField]
    private CATEGORY _category = CATEGORY.PRESENT_NO_CATEGORY;
    public CATEGORY category
    {
        get { return _category; }
        set { _category = value; }
    }

    /// <summary>
    /// 装備アイテムのdictionaryのキー + 1つ 
    /// PRESENT_EQUIPとして使われる時の「」アイテムのキーを格納する
    /// Assets/MasterDatas/EquipmentDataList.sqlの一番下にキーが記載されている
    /// </summary>
    [SerializeField]
    private string _equipDictionaryKey = "tama101";
    /// <summary>
    /// Read through GetEquipmentName, which GetPresentCategoryText calls only for
    /// PRESENT_EQUIPMENT.
    /// </summary>
    public string equipDictionaryKey
    {
        get { return _equipDictionaryKey; }
        set { _equipDictionaryKey = value; }
    }

    /// <summary>
    /// プレゼントの渡した理由enum
    /// </summary>
    public enum REASON
    {
        REASON_LOGIN_BONUS,
        REASON_MOVIE_PLAY,
        REASON_FIRST_PLAY,
        REASON_APOLOGY,
        REASON_DAILY_BONUS,
        REASON_ELSE,                // それ以外 : 文章を手入力する
    }

    /// <summary>
    /// 渡した理由 + 1つ
    /// </summary>
    [SerializeField]
    private PresentData.REASON _reason = PresentData.REASON.REASON_ELSE;
    public PresentData.REASON reason
    {
        get { return _reason; }
        set { _reason = value; }
    }

    /// <summary>
    /// プレゼントを渡した理由をカスタマイズする用の文章
    /// ここに書かれた文章が
    /// 運営からのお詫びチケット×0000
    /// やネコ会社からのプレゼント
    /// などに置き換わる
    /// </summary>
    [SerializeField]
    private string _elseReasonText = string.Empty;
    public string elseReasonText
    {
        get { return _elseReasonText; }
        set { _elseReasonText = value; }
    }

    /// <summary>
    /// Indexed by the CATEGORY value, so the order must match the enum. Its 11 entries cover
    /// PRESENT_DONYATSU through PRESENT_EQUIPMENT.
    /// </summary>
    private string[] categoryString = {
        "どにゃつぼう",
        "おさかな",
        "お魚アップ",
        "バリア",
        "ジャンプ力アップ",
        "幸運",
        "三段ジャンプ",
        "滑空",
        "急降下",
        "ハート",
        "「」"
    };

    /// <summary>
    /// One entry per REASON value, in enum order. For REASON_ELSE, GetPresentReasonText returns
    /// elseReasonText instead of reading this array.
    /// </summary>
    private string[] reasonString = {
        "ログインボーナス",
        "動画再生ボーナス",
        "初回ボーナス",
        "運営からのお詫び",
        "日替わりミッションボーナス",
        string.Empty
    };


    #endregion プレゼントの内容データ


    #region プレゼントの数量データ

    [SerializeField]
    private int _presentNum;
    /// <summary>
    /// プレゼントする数量
    /// </summary>
    public int presentNum
    {
        get
        {
            return _presentNum;
        }

        set
        {
            _presentNum = value;
        }
    }

    #endregion プレゼントの数量データ



    #region プレゼントを渡した時の日にちデータ

    /// <summary>
    /// プレゼントを渡した日時
    /// </summary>
    private DateTime _presentDate;
    /// <summary>
    /// Not serialized, so it holds DateTime's default until ItemPresenter sets it to the receive
    /// time.
    /// </summary>
    public DateTime presentDate
    {
        get { return _presentDate; }
        set { _presentDate = value; }
    }

    #endregion プレゼントを渡した時の日にちデータ


    public string GetPresentCategoryText()
    {
        // Builds the label, "×", then the amount: PRESENT_FISH with presentNum 50 gives "おさかな×50".
        // Equipment presents use the equipment name looked up by equipDictionaryKey instead.
        if(_category == CATEGORY.PRESENT_EQUIPMENT)
            return GetEquipmentName() + "×" + presentNum;
        else
            return categoryString[(int)_category] + "×" + presentNum;
    }

    public string GetEquipmentName()
    {
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(_equipDictionaryKey);

        return data.EquipName;
    }

    public string GetPresentReasonText()
    {
        // リストにのっていないときに発生するテキスト 
        // テキスト編集可能
        if (this.reason == REASON.REASON_ELSE)
            return elseReasonText;

        return reasonString[(int)_reason];
    }

    public string GetPresentDateText()
    {
        // データ保存形式 : 年/月/日
        int year = _presentDate.Year;
        int month = _presentDate.Month;
        int day = _presentDate.Day;
        // No zero padding: year Y, month 8, day 9 gives "Y/8/9". An unset presentDate gives
        // "1/1/1".
        return year + "/" + month + "/" + day;
    }
}
