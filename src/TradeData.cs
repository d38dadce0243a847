/*
 * 交換所データを管理するコンポーネント
 */
using UnityEngine;

/// <summary>
/// One exchange offer set in the inspector: requireNum of the require category on the left is
/// traded for giveItemNum of the item category on the right. The counts and the name are read-only,
/// while the two categories are public fields.
/// </summary>
public class TradeData : MonoBehaviour
{
    // 左辺のカテゴリ
    public enum RequireCategory
    {
        Require_Fish,        // 魚
        Require_Donyatsubou, // 謎の部品
        /// <summary>
        /// Default for require, meaning no category has been chosen.
        /// </summary>
        Require_NoCategory,
    }

    // 右辺のカテゴリ
    public enum ItemCategory
    {
        Item_Heart,         // ハート
        Item_Fish,          // 魚
        Item_Neko,          // ネコ
        Item_Item,          // アイテム
        Item_Donyatsubou,   // 謎の部品
        /// <summary>
        /// Default for item, meaning nothing is given.
        /// </summary>
        Item_NoCategory,    // 何もなし
    }

    [SerializeField]
    int _requireNum;        // 左辺の必要数

    [SerializeField]
    int _giveItemNum;       // 右辺の渡し数

    [SerializeField]
    public RequireCategory require = RequireCategory.Require_NoCategory;      // 左辺のカテゴリ

    [SerializeField]
    public ItemCategory item = ItemCategory.Item_NoCategory;          // 右辺のカテゴリ
    
    [SerializeField]
    string _itemName = string.Empty;    // アイテムの名前

    // アイテムの名前
    public string itemName
    {
        get { return _itemName; }
    }

    // 左辺の必要数
    public int requireNum
    {
        get
        {
            return _requireNum;
        }
    }

    // 右辺の渡し数
    public int giveItemNum
    {
        get
        {
            return _giveItemNum;
        }
    }

}
