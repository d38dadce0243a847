/*
 * Holds the inspector settings of one selectable equipment item: name, NekoData id, local key,
 * rarity, animator overrides for the main, sub, twin and run-scene uses, and several sprites.
 * Every property is read-only except Count, a runtime value.
 */
using UnityEngine;

//プレイヤーが選ぶ装備アイテム用
public class EquipmentData : MonoBehaviour
{
	//プレイヤーが選ぶ装備アイテム用
	//現在のスキル種別バージョン合わせて検討
	public enum SkillKind
	{
		SKILL_EXTEND_JUMP_POWER,
		SKILL_MAX_JUMP_NUM_UP,
		SKILL_GLIDE_ACTION_ON,
		SKILL_UNDER_DASH_ACTION_ON,
		/// <summary>
		/// Members take implicit values 0 to 5, so inserting a skill above SKILL_ALL also moves
		/// SKILL_ALL's value.
		/// </summary>
		SKILL_EXTENT_DRAW_COLLIDER,

		//　Gachaで表示する情報のため、ALL以下にスキルの追加は禁止。ALLより下にスキルを追加すると強制終了する可能性があります。
		SKILL_ALL,//装備スキル事態がなくなるもの、値はデータベース用
	}

	/// <summary>
	/// Not marked SerializeField, so Unity neither saves it nor shows it in the inspector.
	/// </summary>
	int count;

	//装備アイテムリスト用
	[SerializeField] string equipName;
	[SerializeField] NekoData.NekoId id;
	/// <summary>
	/// CapsuleDataTable parses this with int.Parse, so it must be an integer string.
	/// </summary>
	[SerializeField] string localKey;

	// Save＆Load用
	public NEquipment.RARITY rarity;

	//ネコ
	[SerializeField]
	AnimatorOverrideController animator;

	//ネコのサブプレイヤー用アニメーター
	[SerializeField]
	AnimatorOverrideController animatorSub;

	//ツインでネコのサブプレイヤー用アニメーター
	[SerializeField]
	AnimatorOverrideController twinAnimator;

	//ただのフィールド移動時のアニメーター(RunScene)
	[SerializeField]
	AnimatorOverrideController mainSceneAnimator;

	//スプライト
	[SerializeField]
	Sprite sprite;

	// 選択用相棒画像
	[SerializeField]
	Sprite choiceSprite;

	// ランの時に表示する相棒画像
	[SerializeField]
	Sprite runSprite;

	// 座りの時に表示する相棒画像
	[SerializeField]
	Sprite sitSprite;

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

	public string EquipName
	{
		get
		{
			return equipName;
		}
	}

	public NekoData.NekoId Id
	{
		get
		{
			return id;
		}
	}

	public string LocalKey
	{
		get
		{
			return localKey;
		}
	}

	public AnimatorOverrideController Animator
	{
		get
		{
			return animator;
		}
	}

	public AnimatorOverrideController AnimatorSub
	{
		get
		{
			return animatorSub;
		}
	}

	public AnimatorOverrideController TwinAnimator
	{
		get
		{
			return twinAnimator;
		}
	}

	public AnimatorOverrideController MainSceneAnimator
	{
		get
		{
			return mainSceneAnimator;
		}
	}

	public Sprite Sprite
	{
		get
		{
			return sprite;
		}
	}

	public Sprite ChoiseSprite
	{
		get
		{
			return choiceSprite;
		}
	}

	public Sprite RunSprite
	{
		get
		{
			return runSprite;
		}
	}

	public Sprite SitSprite
	{
		get
		{
			return sitSprite;
		}
	}
}
