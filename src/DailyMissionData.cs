/*
 * Holds one mission as set in the Unity inspector: the category to achieve, a target count for
 * each of three difficulties, and the reward. The serialized fields keep the designed values. The
 * factory fills missionID and difficulty at run time when it draws or loads the day's missions.
 * The sprite lookup reads that run-time difficulty.
 */
using UnityEngine;

[System.Serializable]
public class DailyMissionData {

	[SerializeField]
	DailyMission.REQUIRE_CATEGORY _requireCategory;

	[SerializeField]
	int _requireEasy;
	[SerializeField]
	int _requireNormal;
	[SerializeField]
	int _requireDifficult;

	[SerializeField]
	DailyMission.REWARD_CATEGORY _rewardCategory;
	[SerializeField]
	int _rewardNum;

	[SerializeField]
	public Sprite[] requireSprite;

	[System.NonSerialized]
	public int missionID;

	/// <summary>
	/// Not serialized, so this value is not saved with the inspector data. The factory's draw only
	/// picks entries whose difficulty still holds this value.
	/// </summary>
	[System.NonSerialized]
	public DailyMission.DIFFICULTY difficulty = DailyMission.DIFFICULTY.DIFFICLUTY_NONE;

	public DailyMission.REQUIRE_CATEGORY requireCategory{
		get{ 
			return _requireCategory;
		}
		set{
			_requireCategory = value;
		}
	}

	public int requireEasy{
		get { return _requireEasy;}
		set {_requireEasy = value;}
	}

	public int requireNarmal{
		get { return _requireNormal;}
		set {_requireNormal = value;}
	}

	public int requireDifficult{
		get { return _requireDifficult;}
		set {_requireDifficult = value;}
	}

	public DailyMission.REWARD_CATEGORY rewardCategory{
		get{ return _rewardCategory;}
		set{ _rewardCategory = value;}
	}

	public int rewardNum{
		get { return _rewardNum; }
		set { _rewardNum = value; }
	}

	public Sprite GetRequireSprite(){
		// requireSprite is indexed by the integer value of the difficulty enum, so it needs an
		// element for every value this field can hold when the method is called.
		return requireSprite [(int)(difficulty)];
	}

	public string GetItemName(){
		switch (rewardCategory) {
		case DailyMission.REWARD_CATEGORY.REWARD_FISH:
			return "おさかな";
		default:
			break;
		}
		// Every reward category other than fish gives null here.
		return null;
	}

	public PresentData ConvertPresentData(){
		PresentData data = new PresentData ();

		switch (rewardCategory) {
		case DailyMission.REWARD_CATEGORY.REWARD_FISH:
			data.category = PresentData.CATEGORY.PRESENT_FISH;
			break;
		default:
			// A reward with no matching present category returns null instead of a half-filled
			// PresentData.
			return null;
		}

		data.presentNum = rewardNum;
		data.reason = PresentData.REASON.REASON_DAILY_BONUS;
		data.presentDate = System.DateTime.Today;
		return data;
	}

}
