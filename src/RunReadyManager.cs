/*
 * Holds the run setup on the Main scene. isUse and hasSkill are indexed by item kind, UI code sets
 * and reads item use through SetItemUse and GetItemUse, and SetEquipSkill marks the items the
 * equipped skills already give. The static reference keeps the most recently awoken object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ラン前の準備画面で、使うアイテムと装備のスキルを管理する（Mainシーンのオブジェクト）
/// 配列は (int)ItemData.ITEM_KIND で引く
/// </summary>
public class RunReadyManager : MonoBehaviour
{
	private static RunReadyManager instance = null;

	/// <summary>
	/// Awake より先に呼ばれた時はシーンから探す
	/// シーンを離れても参照は残すので、FreeRun の UseItemUI が選んだアイテムを読める
	/// </summary>
	public static RunReadyManager Instance
	{
		get{
			// If accessed before any Awake, the first RunReadyManager found in the scene is
			// cached; when none exists, null is returned.
			if (instance == null)
			{
				RunReadyManager found = FindObjectOfType<RunReadyManager> ();
				if (found != null) instance = found;
			}
			return instance;
		}
	}

	//アイテムを使うかどうか（装備のスキルで既に持っているものもtrue）
	public bool[] isUse = new bool[(int)ItemData.ITEM_KIND.ITEM_MAX];

	//今の装備のスキルで既に持っているアイテムかどうか
	public bool[] hasSkill = new bool[(int)ItemData.ITEM_KIND.ITEM_MAX];

	//魚で払うアイテムの合計金額
	public int totalItemPrice;

	//アイテムを選んでいない時の説明画像
	public Sprite defaultItemExplanation;

	//アイテムの説明画像を出すImage
	[SerializeField]
	private Image explanationImage;

	private void Awake()
	{
		// 新しいシーンのものが常に最新になる
		instance = this;
	}

	public void SetItemUse(int itemID, bool use)
	{
		isUse[itemID] = use;
	}

	public bool GetItemUse(int itemID)
	{
		return isUse[itemID];
	}

	//アイテムの説明画像を変更
	public void SetExplanationSprite(Sprite sprite)
	{
		if (explanationImage != null)
		{
			explanationImage.sprite = sprite;
		}
	}

	/// <summary>
	/// 今の装備のスキルで既に持っているアイテムを調べる
	/// スキルは ITEM_YES より下のアイテムと同じ番号（ジャンプ力、三段ジャンプ、滑空、急降下）
	/// </summary>
	public void SetEquipSkill()
	{
		// Flags are cleared first, so a skill from earlier equipment does not stay marked after a
		// change.
		for (int i = 0; i < hasSkill.Length; i++)
		{
			hasSkill[i] = false;
		}

		Component[] skills = EquipmentDataManager.Instance.GetEquipmentSkill(PlayerDataManager.Instance.equipKey);
		// With no skills for the equip key, every flag stays false.
		if (skills == null) return;

		foreach (Component skill in skills)
		{
			// SetSkillFlagOn は猫のパラメーターを書き換えるので、型で見分ける
			if (skill is JumpPowerUp) hasSkill[(int)ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER] = true;
			if (skill is TripleJump) hasSkill[(int)ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP] = true;
			if (skill is Glide) hasSkill[(int)ItemData.ITEM_KIND.ITEM_GLIDE_ACTION_ON] = true;
			if (skill is UnderDash) hasSkill[(int)ItemData.ITEM_KIND.ITEM_UNDER_DASH_ACTION_ON] = true;
		}
	}
}
