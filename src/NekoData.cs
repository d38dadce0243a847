/*
 * Holds inspector-set data for one cat and exposes it through read-only properties. The only
 * runtime state is canUse, which is not serialized, starts false and is set by NekoDataManager
 * from save data.
 */
using UnityEngine;

public class NekoData : MonoBehaviour
{
    // 猫の名前
    [SerializeField]
    private string _name;

    // 猫のID
    [SerializeField]
    private NekoId id;

    // 鳴き声
    [SerializeField]
    private string mewSoundFile;

    // 猫の持っているステータス
    [SerializeField]
    private Neko nekoStatus;

    // 猫を使用していいか
    private bool canUse = false;

    //タイトルの猫AssetBundle名
    [SerializeField]
    private string assetBundleName;
    //色
    [SerializeField]
    [Space(10)]
    private string imageColorString;

    //吹き出しのポジション
    [SerializeField]
    private Vector2 hukidashiPosition;

    //アニメーションモデルのAssetBundle名
    [SerializeField]
    private string animationAssetBundleName;

    //ギャラリーに使うプロフィール画像
    [SerializeField]
    private Sprite nekoGalleryProfileSprite;


    // ID
    public enum NekoId
    {
        /// <summary>
        /// Values count up from 0. NekoDataManager turns the integer into the save key Neko[n], so
        /// inserting or reordering members would change which saved unlock flag each cat reads.
        /// </summary>
        ID_TAMANOJOU,   // 玉之丞（たまのじょう）
        ID_MIKOGAMI,    // 御子神キイチ（みこがみきいち）
        ID_LU_AND_CY,   // ル・アンド・シィ（るあんどしぃ）
        ID_TORA,        // トラ吉（ときち）
        ID_MONAKA,      // モナカ（もなか）
        ID_ALL,         // 全猫統合
        /// <summary>
        /// An alias with the same value as ID_ALL, not a separate member.
        /// </summary>
        ID_MAX = ID_ALL,
    }
    
    //猫名
    public string Name 
    {
        get {return _name;}
    }

    // ID
    public NekoId Id
    {
        get { return id; }
    }

    // ステータス
    public Neko NekoStatus
    {
        get { return nekoStatus; }
    }

    //鳴き声
    public string MewSoundFile
    {
        get { return mewSoundFile; }
    }

    // 使用可能かどうか
    public bool CanUse
    {
        get { return canUse; }
        // Written by NekoDataManager.SetUp and UpdateNekoData.
        set { canUse = value; }
    }

    public string AssetBundleName
    {
        get { return assetBundleName; }
    }

    public string ImageColorString
    {
        get { return imageColorString; }
    }

    public Vector2 HukidashiPosition
    {
        get{ return hukidashiPosition; }
    }
    public string AnimationAssetBundleName
    {
        get { return animationAssetBundleName; }
    }

    public Sprite NekoGalleryProfileSprite
    {
        get { return nekoGalleryProfileSprite; }
    }
}
