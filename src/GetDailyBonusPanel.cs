/*
 * Reports a mission just cleared, using the slot before the current one. If that slot was flagged
 * cleared this session, the panel fills its images and texts and hands the reward to PresentStock.
 * Because the panel destroys itself when disabled, the reward is added at most once per panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetDailyBonusPanel : MonoBehaviour {
	[SerializeField]
	Image iconImage;
	[SerializeField]
	Image itemImage;
	[SerializeField]
	Text itemCountText;
	[SerializeField]
	Text explainText;

	[SerializeField]
	Sprite[] iconSprite;
	[SerializeField]
	Sprite[] itemSprite;

	void OnEnable(){
		DailyMissionManager mission = DailyMissionManager.instance;

		int clearedMissionNum = mission.nowMissionNum - 1;

		// While slot 0 is still current, nothing has been cleared, so the panel keeps its scene
		// defaults.
		if (clearedMissionNum < 0) {
			return;
		}

		if (mission.isClearNow [clearedMissionNum]) {
			DailyMissionData dat = mission.GetTodayMission (clearedMissionNum);

			SetUpImage (clearedMissionNum, dat);
			SetUpText (dat);

			PresentData presentDat = dat.ConvertPresentData ();
			PresentStock.instance.AddPresent (presentDat);
		}
	}

	void OnDisable(){
		Destroy (gameObject);
	}

	void SetUpImage(int missionNum, DailyMissionData dat){
		iconImage.sprite = iconSprite [missionNum];
		// itemSprite is indexed by the integer value of the reward category enum.
		itemImage.sprite = itemSprite [(int)dat.rewardCategory];
	}

	void SetUpText(DailyMissionData dat){
		itemCountText.text = "×" + dat.rewardNum;

		string itemName = dat.GetItemName ();
		explainText.text = "ゲットした　" + itemName + "　はプレゼントカゴに入ります。";
	}
}
