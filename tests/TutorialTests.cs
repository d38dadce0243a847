using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests
{
	readonly string data = Host.NewDataPath();

	[Fact]
	public void J34_TheOpeningPicturesAdvanceAndTheLastStartsTheTutorialRun()
	{
		Scenes.Launch(data);
		Object.Instantiate(Scenes.AudioManagerPrefab());
		OpeningManager opening = Scenes.Opening(3);
		StandIn.Frame();
		Assert.NotNull(GameObject.Find("Opening0"));
		Assert.Null(GameObject.Find("Opening1"));

		GameObject.Find("NextButton").GetComponent<OpeningButton>().NextButtonFirst();
		Assert.Null(GameObject.Find("Opening0"));
		Assert.NotNull(GameObject.Find("Opening1"));
		opening.SpriteEnd(1);
		Assert.Null(GameObject.Find("TutorialRunStartButton"));
		opening.SpriteEnd(2);

		GameObject button = GameObject.Find("TutorialRunStartButton");
		button.GetComponent<OpeningButton>().TutorialRunStart();
		button.GetComponent<MoveSceneButton>().MoveScene();
		Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME, GameManager.instance.tutorialState);
		Assert.True(StandIn.RunUntil(() => SceneManager.GetActiveScene().name == "TutorialRun"));
	}
}
