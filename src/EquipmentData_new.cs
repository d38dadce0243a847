/*
 * A trimmed form of EquipmentData: four skills, rarity as a plain int, only the main and sub
 * animator overrides, and two sprites. Count is again the only settable property.
 */
using UnityEngine;

//プレイヤーが選ぶ装備アイテム用
public class EquipmentData_new : MonoBehaviour {
	//プレイヤーが選ぶ装備アイテム用
	//現在のスキル種別バージョン合わせて検討
	public enum SkillKind
	{
		SKILL_EXTEND_JUMP_POWER,
		SKILL_MAX_JUMP_NUM_UP,
		SKILL_GLIDE_ACTION_ON,
		/// <summary>
		/// SKILL_ALL is 4 here but 5 in EquipmentData.SkillKind, so values stored from one enum do
		/// not match the other.
		/// </summary>
		SKILL_UNDER_DASH_ACTION_ON,

		//　Gachaで表示する情報のため、ALL以下にスキルの追加は禁止。ALLより下にスキルを追加すると強制終了する可能性があります。
		SKILL_ALL,//装備スキル事態がなくなるもの、値はデータベース用

	}

	/// <summary>
	/// Runtime only; Unity does not serialize it.
	/// </summary>
	int count;

	//装備アイテムリスト用
	[SerializeField]
	string equipName;
	[SerializeField]
	NekoData.NekoId id;
	[SerializeField]
	string localKey;

	// Save＆Load用
	public int rarity;

	//ネコ
	[SerializeField]
	AnimatorOverrideController animator;

	//ネコのサブプレイヤー用アニメーター
	[SerializeField]
	AnimatorOverrideController animatorSub;

	//スプライト
	[SerializeField]
	Sprite sprite;

	// ランの時に表示する相棒画像
	[SerializeField]
	Sprite runSprite;

	public int Count {
		get {
			return count;
		}
		set {
			count = value;
		}
	}

	public string EquipName {
		get {
			return equipName;
		}
	}

	public NekoData.NekoId Id {
		get {
			return id;
		}
	}

	public string LocalKey {
		get {
			return localKey;
		}
	}

	public AnimatorOverrideController Animator {
		get {
			return animator;
		}
	}

	public AnimatorOverrideController AnimatorSub {
		get {
			return animatorSub;
		}
	}

	public Sprite Sprite {
		get {
			return sprite;
		}
	}

	public Sprite RunSprite {
		get {
			return runSprite;
		}
	}
}
