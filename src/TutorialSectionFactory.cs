/*
 * Tutorial section factory that picks the next stage section from the factoryState field alone.
 * The run manager and the checkpoint handling write factoryState as the player progresses.
 * MakeSection maps the mode to an index into sectionNameList and asks GameManager to load the
 * scene with that name. Start also publishes the list length as the manager's StageSectionMax.
 */
using UnityEngine;

public class TutorialSectionFactory : SectionFactory {
	public enum TUTORIAL_SECTION_MODE
	{
		FIRST,
		GET_FISH_TUTORAL,
		END_GET_FISH_TUTORIAL,
		JUMP_OKE_TUTORIAL,
		END_JUMP_OKE_TUTORIAL,
		JUMP_KAWARABAN_TUTORIAL,
		END_JUMP_KAWARABAN,
		JUMP_WATER_TUTORIAL,
		END_JUMP_WATER,
	}

	public TUTORIAL_SECTION_MODE factoryState;

	// Use this for initialization
	int SectionPlusNum;
	protected override void Start () {
		stageManager = FindObjectOfType<StageManager>();
		// This relies on TutorialRunGameManager.Awake having set the instance, since Unity runs
		// Awake on scene objects before Start.
		TutorialRunGameManager.instance.StageSectionMax = sectionNameList.Length;
	}

	/// <summary>
	/// 次のステージ決める
	/// </summary>

	private int NextSectionDecide () {
		// Each mode maps to its enum position; for example, JUMP_OKE_TUTORIAL gives 3, so
		// sectionNameList needs nine names in mode order.
		int nextSectionNum = 0;

		switch (factoryState) {

		case TUTORIAL_SECTION_MODE.FIRST:
			nextSectionNum = 0;
			break;
		case TUTORIAL_SECTION_MODE.GET_FISH_TUTORAL:
			nextSectionNum = 1;
			break;
		case TUTORIAL_SECTION_MODE.END_GET_FISH_TUTORIAL:
			nextSectionNum = 2;
			break;
		case TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL:
			nextSectionNum = 3;
			break;
		case TUTORIAL_SECTION_MODE.END_JUMP_OKE_TUTORIAL:
			nextSectionNum = 4;
			break;
		case TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL:
			nextSectionNum = 5;
			break;
		case TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN:
			nextSectionNum = 6;
			break;
		case TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL:
			nextSectionNum = 7;
			break;
		case TUTORIAL_SECTION_MODE.END_JUMP_WATER:
			nextSectionNum = 8;
			break;

		}

		return nextSectionNum;

	}

	/// <summary>
	/// ステージ製造用
	/// </summary>
	protected override void MakeSection()
	{
		int nextSectionNum = NextSectionDecide();
		Debug.Log ("ステージ" + sectionNameList[nextSectionNum] + "を読み込みます");
		// The chosen section is loaded through GameManager's additive async scene loader.
		GameManager.instance.LoadSceneAddAsync(sectionNameList[nextSectionNum]);
	}

}
