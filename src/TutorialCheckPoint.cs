/*
 * Trigger marker for tutorial sections: when a Player-tagged collider enters it, it passes its
 * Inspector-set state to the scene's TutorialRunGameManager and then destroys itself.
 */
using UnityEngine;

public class TutorialCheckPoint : MonoBehaviour {
	public enum CHECK_POINT_STATE
	{
		NO1_JUMP_TEXT_ACTIVE = 0,
		NO2_FISH_TUTORIAL_START = 1,
		NO3_GET_FISH_TEXT,
		NO3_TEXT_CHANGE_OKE_POINT,
		NO4_TEXT_CHANGE_KAWARABAN_POINT,
		MAKE_KAWARABAN,
		NO5_TEXT_CHANGE_WATER_JUMP,
		NO6_START_WATER_JUMP,
		WATER_CLIER,
		NO7_TEXT_CHANGE_RUN_END,
		NO0_1_SECOND_AIR_JUMP,
		NO10_TUTRIAL_END,
		CLIER_ENEMY
	}

	private TutorialRunGameManager tutorialRunGameManager;

	public CHECK_POINT_STATE state;

	// Use this for initialization
	void Start () {
		tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager> ();
	}


	void  OnTriggerEnter2D(Collider2D  coll) {
		if (coll.tag == "Player") {
			// The manager switches on this value to pick which text, counter or section mode
			// changes.
			tutorialRunGameManager.TutorialTextActive (state);
			Destroy (gameObject);
		}
	}
}
