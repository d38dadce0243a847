/*
 * Pause, resume and retire buttons for the run game, all acting on the RunGameManager singleton.
 * Pausing stops scrolling and resets the start countdown, and resuming restarts that countdown.
 * Retiring destroys any score manager object before ending the game as RETIRE.
 */
using UnityEngine;

public class RunGameButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{		
	}

	//ポーズボタン
	public void StopRunGame()
	{
		RunGameManager.instance.StopScroll ();
		RunGameManager.instance.startCountController.Init ();
	}

	//ポーズを解除するボタン
	public void ReturnRunGame()
	{
		RunGameManager.instance.startCountController.StartCount ();
	}

	//リタイアボタン
	public void RetireButton()
	{
		if (RunGameManager.instance.scoreManager != null)
		{
			Destroy (RunGameManager.instance.scoreManager.gameObject);
		}
		RunGameManager.instance.GameOver (RunGameManager.STATE.RETIRE);
	}
}
