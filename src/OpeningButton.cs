/*
 * Opening-screen buttons: one asks the OpeningManager found in Start to end sprite 0, and the
 * other sets the tutorial state to the run-game step.
 */
using UnityEngine;

public class OpeningButton : MonoBehaviour 
{
	private OpeningManager openingManager;

	private void Start()
	{
		openingManager = FindObjectOfType<OpeningManager> ();
	}

	//オープニング用
	public void NextButtonFirst()
	{
		openingManager.SpriteEnd (0);
	}

	public void TutorialRunStart()
	{
		GameManager.instance.SetTutorialState (GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME);
	}
}
