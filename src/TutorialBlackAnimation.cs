using UnityEngine;

/// <summary>
/// Receives animation events. A TutorialRunGameManager must be in the scene before they fire.
/// </summary>
public class TutorialBlackAnimation : AnimationFunction
{
	TutorialRunGameManager tutorialRunGameManager;

	// Use this for initialization
	void Start ()
	{
		tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	// 黒くなったら現在のセクションを作り直す
	public void MakeNowSection()
	{
		// Runs while the screen is fully black, so the section rebuild is hidden.
		tutorialRunGameManager.MakeNowSection ();
	}

	// 黒いのが終わったら
	public void EndBlackAnimation()
	{
		tutorialRunGameManager.EndBlackImage ();
	}
}
