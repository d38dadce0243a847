using UnityEngine;

/// <summary>The "Opening" scene: the opening pictures and the button that starts the tutorial run.</summary>
public static partial class Scenes
{
	public static OpeningManager Opening(int pictures)
	{
		new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
		GameObject[] sprites = new GameObject[pictures];
		for (int i = 0; i < pictures; i++) sprites[i] = new GameObject("Opening" + i, typeof(UnityEngine.UI.Image));
		GameObject button = new GameObject("TutorialRunStartButton");
		button.SetActive(false);
		AddTo<OpeningButton>(button);
		AddTo<MoveSceneButton>(button, "moveSceenName", "TutorialRun", "fadeTime", 0.6f);
		button.SetActive(true);
		new GameObject("NextButton", typeof(OpeningButton));
		return Add<OpeningManager>(new GameObject("OpeningManager"), "openingSprites", sprites, "tutorialRunStartButton", button);
	}
}
