/*
 * Describes one run item set in the inspector (kind, key, price, sprites) and tracks its runtime
 * stock and selection; BackItem undoes a selection in one of two ways.
 */
using UnityEngine;

public class ItemData : MonoBehaviour
{
	//アイテムの種類
	public enum ITEM_KIND//enum(列列挙型 ＝ include <>見えるけど違う）
	{
		//ダブルジャンプの高さ
		ITEM_EXTEND_JUMP_POWER,

		//ダブルジャンプ　回数
		ITEM_MAX_JUMP_NUM_UP,

		//滑空
		ITEM_GLIDE_ACTION_ON,

		//ファンタズムダッシュ
		ITEM_UNDER_DASH_ACTION_ON,

		//ファンタズムダッシュ中に取得出来るアイテム　アイテム同士の重複判定あり＝アイテムを持っている時は取れない
		ITEM_DRAW_COLLIDER_UP,
		// ここから下はスキルではないアイテム
		ITEM_YES = ITEM_DRAW_COLLIDER_UP,

		//空気読みアイテム　アイテム同士の重複判定あり＝アイテムを持っている時は取れない
		ITEM_NONE_OVERLAP,

		//取得魚増加アイテム（アイテム同士の重複判定あり＝アイテムを持っている時は取れない）
		ITEM_GET_FISH_NUM_UP = ITEM_NONE_OVERLAP,

		//ファンタズム状態で生存するアイテム
		//最初の１回のファンタズム中に取得可能
		//使用していたら普段は当たり判定が出ない
		ITEM_GUTS_ONE,

		/// <summary>
		/// Aliases share values: ITEM_YES is 4, ITEM_NONE_OVERLAP and ITEM_GET_FISH_NUM_UP are 5,
		/// ITEM_GUTS_ONE is 6, and ITEM_ALL and ITEM_MAX are 7.
		/// </summary>
		ITEM_ALL,
		ITEM_MAX = ITEM_ALL
	}

	int count;
	bool isUse;
	/// <summary>
	/// Marks a selection taken from owned stock; BackItem uses it to choose between returning stock
	/// and refunding the price.
	/// </summary>
	public bool isConsume;

	[SerializeField]
	ITEM_KIND kind;

	[SerializeField]
	string key;

	[SerializeField]
	int price;

	[SerializeField]
	Sprite sprite;

	//　選択用
	[SerializeField]
	Sprite choiceSprite;

	//　重複出来ない理由を記してあるスプライト
	[SerializeField]
	Sprite explanationSprite;

	public int Count
	{
		get
		{
			return count;
		}
		set
		{
			count = value;
		}
	}

	public bool IsUse
	{
		get
		{
			return isUse;
		}
		set
		{
			isUse = value;
		}
	}

	public ITEM_KIND Kind
	{
		get
		{
			return kind;
		}
	}

	public string Key
	{
		get
		{
			return key;
		}
	}

	public int Price
	{
		get
		{
			return price;
		}
	}

	public Sprite Sprite
	{
		get
		{
			return sprite;
		}
    }

	public Sprite ChoiceSprite
	{
		get
		{
			return choiceSprite;
		}
	}

	public Sprite ExplanationSprite
	{
		get
		{
			return explanationSprite;
		}
	}

    public void BackItem() {

        // Does nothing unless the item is in use; e.g. an unconsumed item with Price 100 lowers a
        // total of 300 to 200.
        if (isUse) {
            IsUse = false;

            if (isConsume) {
                Count++;
                isConsume = false;
            } else {
                RunReadyManager.Instance.totalItemPrice -= Price;
            }
        }
    }
}
