/*
 * Shows the current daily mission: a per-slot icon, the required-item sprite, a fill gauge and a
 * progress text such as 120／500m. Start acts only once the tutorial has ended. If the manager has
 * no current mission, because it is not ready or every slot is cleared, the widgets' parent is
 * hidden and the all-clear image shown. SetUpImage must run before SetUpText, because its
 * GetProgressMission call fills the nowValue and requireNum fields that the text reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionImage : MonoBehaviour {

	[SerializeField]
	Image iconImage;
	[SerializeField]
	Image requireImage;
	[SerializeField]
	Image allClaerImage;
	[SerializeField]
	Image gaugeImage;
	[SerializeField]
	Text progressText;

	[SerializeField]
	Sprite[] iconSprite;
	[SerializeField]
	Sprite missionAllClearSprite;

	DailyMissionManager dailyMissionManager;

	long nowValue;
	long requireNum;

	void Start(){
		dailyMissionManager = DailyMissionManager.instance;

		// Before the tutorial ends, nothing is changed, and the widgets stay as placed in the
		// scene.
		if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) {
			DailyMissionData todayMissionData = dailyMissionManager.GetNowMission ();

			if (todayMissionData != null) {
				SetUpImage (todayMissionData);
				SetUpText (todayMissionData);
			} else {
				// Hiding the icon's parent hides the mission widgets as one group.
				Transform parentTransform = iconImage.transform.parent;
				parentTransform.gameObject.SetActive (false);

				allClaerImage.gameObject.SetActive (true);

				progressText.text = string.Empty;
			}
		}
	}

	void SetUpImage(DailyMissionData dat){
		// The icon is chosen by slot position, not by mission entry, so iconSprite needs one
		// sprite per slot.
		iconImage.sprite = iconSprite [dailyMissionManager.nowMissionNum];
		requireImage.sprite = dat.GetRequireSprite ();

		gaugeImage.fillAmount = GetProgressMission (dat);
	}

	void SetUpText(DailyMissionData dat){
		switch (dat.requireCategory) {
		case DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE:
			// Both numbers were stored by GetProgressMission, which SetUpImage called just before.
			progressText.text = nowValue + "／" + requireNum + "m";
			break;
		case DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH:
			progressText.text = nowValue + "／" + requireNum + "ひき";
			break;
		case DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE:
			progressText.text = nowValue + "／" + requireNum + "点";
			break;
		default:
			Debug.LogError ("ミッション情報が保存されていません");
			break;
		}
	}

	float GetProgressMission(DailyMissionData dat){
		switch (dat.requireCategory) {
		case DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE:
			nowValue = dailyMissionManager.runDistance;
			break;
		case DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH:
			nowValue = dailyMissionManager.getFish;
			break;
		case DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE:
			nowValue = dailyMissionManager.getScore;
			break;
		default:
			Debug.LogError ("ミッション情報が保存されていません");
			break;
		}

		switch (dat.difficulty) {
		case DailyMission.DIFFICULTY.DIFFICULTY_EASY:
			requireNum = dat.requireEasy;
			break;
		case DailyMission.DIFFICULTY.DIFFICULTY_NORMAL:
			requireNum = dat.requireNarmal;
			break;
		case DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT:
			requireNum = dat.requireDifficult;
			break;
		default:
			break;
		}

		// The float cast avoids integer division. For example, 120 against a 500 target gives
		// 0.24, where integer division would give 0.
		return nowValue / (float)requireNum;
	}
}
