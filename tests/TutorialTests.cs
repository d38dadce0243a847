/*
 * xUnit tests of the tutorial: the opening pictures, the tutorial run with its lessons, deaths and
 * restarts, and the main scene's notices up to the login bonus. StartTutorialRun builds the run in
 * the state the opening leaves it and stores the run manager and the first section in fields. The
 * helpers then use those fields: Pass fires a checkpoint's trigger on the cat, Next passes the
 * current section and checks the next lesson's name, and HitTub runs the cat into the current
 * section's tub. Black sends the black fade's animation events by hand. Pass, HitTub and Black
 * step a frame after acting, so the asserts that follow see the result. The main-scene test drives
 * the notices through PanelManager's open panel and the TutorialButton handlers.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using CheckPoint = TutorialCheckPoint.CHECK_POINT_STATE;
using Object = UnityEngine.Object;

public class TutorialTests
{
	readonly string data = Host.NewDataPath();

	[Fact]
	public void J34_TheOpeningPicturesAdvanceAndTheLastStartsTheTutorialRun()
	{
		Scenes.Launch(data);
		// This test skips the title download, so the AudioManager is instantiated directly.
		Object.Instantiate(Scenes.AudioManagerPrefab());
		// The opening is built with three pictures, numbered 0 to 2.
		OpeningManager opening = Scenes.Opening(3);
		StandIn.Frame();
		Assert.NotNull(GameObject.Find("Opening0"));
		Assert.Null(GameObject.Find("Opening1"));

		GameObject.Find("NextButton").GetComponent<OpeningButton>().NextButtonFirst();
		Assert.Null(GameObject.Find("Opening0"));
		Assert.NotNull(GameObject.Find("Opening1"));
		opening.SpriteEnd(1);
		// The run start button appears only after SpriteEnd for the last picture, index 2, and not
		// after index 1.
		Assert.Null(GameObject.Find("TutorialRunStartButton"));
		opening.SpriteEnd(2);

		GameObject button = GameObject.Find("TutorialRunStartButton");
		// Both handlers are called the way the button's click would call them. Together they must
		// set TUTORIAL_RUN_GAME and lead to the TutorialRun scene.
		button.GetComponent<OpeningButton>().TutorialRunStart();
		button.GetComponent<MoveSceneButton>().MoveScene();
		Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME, GameManager.instance.tutorialState);
		Assert.True(StandIn.RunUntil(() => SceneManager.GetActiveScene().name == "TutorialRun"));
	}

	/// <summary>
	/// Filled by StartTutorialRun. section tracks the section under the cat; Next replaces it, and
	/// the tests swap it for the restart clone after a death.
	/// </summary>
	TutorialRunGameManager run;
	StageSection section;

	/// <summary>"TutorialRun" as the opening leaves it: after the title's download (music, effect) and the Init data, in TUTORIAL_RUN_GAME.</summary>
	void StartTutorialRun()
	{
		Scenes.Launch(data);
		Scenes.Title(Scenes.BundleServerUrl, "music", "effect");
		// The test waits for both the sound change manager and the effect bundle before the Init
		// data is built.
		Assert.True(StandIn.RunUntil(() => SoundChangeManager.Instance != null && AssetBundleManager.instance.IsDownloaded("effect")));
		Scenes.InitData();
		Scenes.TutorialScenes();
		GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME);
		GameManager.instance.LoadScene("TutorialRun", 0.6f);
		Assert.True(StandIn.RunUntil(() => TutorialRunGameManager.instance != null));
		// One more frame passes after the run manager appears before StartSection is looked up.
		StandIn.Frame();
		run = TutorialRunGameManager.instance;
		section = GameObject.Find("StartSection").GetComponent<StageSection>();
	}

	/// <summary>The cat runs into a checkpoint of the sections on screen.</summary>
	void Pass(CheckPoint state)
	{
		// This takes the first loaded checkpoint in that state. If none is loaded, First throws.
		TutorialCheckPoint point = Object.FindObjectsOfType<TutorialCheckPoint>().First(p => p.state == state);
		RunTests.Contact(point.gameObject, "OnTriggerEnter2D", run.neko);
		StandIn.Frame();
	}

	/// <summary>The section under the cat passes; the factory brings the lesson's section.</summary>
	void Next(int lesson)
	{
		section = RunTests.PassSection(section);
		Assert.Equal(Scenes.TutorialSectionNames[lesson], section.name);
	}

	/// <summary>
	/// text is an index into run.tutorialText, for example 0 for the first lesson's text.
	/// </summary>
	bool Shown(int text) { return run.tutorialText[text].activeSelf; }

	/// <summary>An animation event of the black fade's clip.</summary>
	static void Black(string message)
	{
		// RequireReceiver makes an event with no handler an error instead of passing silently.
		GameObject.Find("TutorialUI/Black").SendMessage(message, SendMessageOptions.RequireReceiver);
		StandIn.Frame();
	}

	[Fact]
	public void J35_TheLessonsClearOnTheirCheckpointsADeathRepeatsTheLessonAndTheLastClearLoadsTheNextSceneRecordingNothing()
	{
		StartTutorialRun();
		RunTests.CountDown();
		Assert.Equal(TutorialRunGameManager.STATE.PLAY, run.runState);
		Assert.True(Shown(0));
		Pass(CheckPoint.NO1_JUMP_TEXT_ACTIVE);
		Assert.True(Shown(1));
		Pass(CheckPoint.NO2_FISH_TUTORIAL_START);
		Next(1);
		Pass(CheckPoint.NO3_GET_FISH_TEXT);
		Assert.True(Shown(2));
		// Each catch takes FishGroup's first child, and three catches bring the stamp and the
		// count of 3.
		for (int i = 0; i < 3; i++) RunTests.Catch(section.transform.Find("FishGroup").GetChild(0), run.neko);
		Assert.True(run.stamp.activeSelf);
		Assert.Equal("3", run.getFishText.text);
		// 241 frames after the third fish, the stamp and text 2 are gone and text 3 is shown.
		StandIn.Frames(241);
		Assert.False(run.stamp.activeSelf || Shown(2));
		Assert.True(Shown(3));

		Next(2);
		Pass(CheckPoint.NO3_TEXT_CHANGE_OKE_POINT);
		Assert.True(Shown(4) && !Shown(3));

		// the cat carried off the left of the screen runs back: the tutorial's cat has no over-run death
		run.neko.transform.position = new Vector3(-8f, 0f, 0f);
		StandIn.Frames(31);
		Assert.True(run.neko.isAlive && run.neko.transform.position.x > -8f);
		Assert.Equal(TutorialRunGameManager.STATE.PLAY, run.runState);

		HitTub();
		Next(3);
		Pass(CheckPoint.CLIER_ENEMY);
		Assert.True(run.stamp.activeSelf);

		// the last heart lost right after the tub lesson: black, then the kawaraban lesson with its text
		HitTub();
		Next(4);
		HitTub();
		// The test waits 30 frames, then sends MakeNowSection, EndBlackAnimation and NonActive in
		// that order, as the fade clip's events would.
		StandIn.Frames(30);
		Black("MakeNowSection");
		Black("EndBlackAnimation");
		Black("NonActive");
		Assert.True(Shown(5) && !Shown(4) && !run.stamp.activeSelf);
		// After a restart the section under the cat is the Restart3 clone, so section is reset
		// before Next.
		section = GameObject.Find("Restart3(Clone)").GetComponent<StageSection>();
		Next(5);
		Pass(CheckPoint.MAKE_KAWARABAN);
		// The kawaraban lesson shows the caution effect first, and the Kawaraban itself arrives
		// within the next 60 steps.
		Assert.NotNull(GameObject.Find("CoutionEffect(Clone)"));
		Assert.Null(Object.FindObjectOfType<Kawaraban>());
		Assert.True(StandIn.RunUntil(() => Object.FindObjectOfType<Kawaraban>() != null, 60));
		RunTests.Contact(Object.FindObjectOfType<Kawaraban>().gameObject, "OnTriggerEnter2D", run.neko);
		StandIn.Frame();
		// Touching the Kawaraban costs one heart, leaving 2, and removes it without leaving the
		// PLAY state.
		Assert.Equal(2, Neko.life);
		Assert.Null(Object.FindObjectOfType<Kawaraban>());
		Assert.Null(GameObject.Find("TutorialKawaraban(Clone)"));
		Assert.Equal(TutorialRunGameManager.STATE.PLAY, run.runState);
		Pass(CheckPoint.CLIER_ENEMY);
		Assert.True(run.stamp.activeSelf);
		Next(6);
		Pass(CheckPoint.NO5_TEXT_CHANGE_WATER_JUMP);
		Next(7);
		Pass(CheckPoint.NO6_START_WATER_JUMP);
		Assert.True(Shown(7) && !Shown(6));

		// the cat runs into the water: black, and the lesson again from a new section with a new cat
		Neko drowned = run.neko;
		// Shifting the section under the cat to the left sends the cat into the water.
		section.transform.position = new Vector3(-5f, 0f, 0f);
		StandIn.Frame();
		Assert.Equal(TutorialRunGameManager.STATE.RESTART, run.runState);
		// On the drowning the stage stops and the camera switches to returning.
		Assert.Equal(0f, run.stageManager.nowSpeed);
		Assert.Equal(RunGameCamera.CAMERA_STATE.CAMERA_RETURN, Camera.main.GetComponent<RunGameCamera>().state);
		StandIn.Frames(30);
		Black("MakeNowSection");
		Black("EndBlackAnimation");
		Black("NonActive");
		Assert.Equal(TutorialRunGameManager.STATE.PLAY, run.runState);
		// drowned == null uses Unity's check for destroyed objects: the old cat is destroyed and a
		// new, living cat runs.
		Assert.True(drowned == null && run.neko.isAlive);
		Assert.True(Shown(7));
		section = GameObject.Find("Restart3(Clone)").GetComponent<StageSection>();
		Next(7);
		Pass(CheckPoint.WATER_CLIER);
		Assert.True(run.stamp.activeSelf);
		Next(8);
		Pass(CheckPoint.NO7_TEXT_CHANGE_RUN_END);
		Assert.True(Shown(8));
		// The run-end checkpoint puts the run into CLEAR, and the clear logo and the load of Main
		// follow.
		Assert.Equal(TutorialRunGameManager.STATE.CLEAR, run.runState);
		Assert.True(StandIn.RunUntil(() => GameObject.Find("TutorialUI/ClearLogo").GetComponent<Animator>().GetBool("IsClear"), 130));
		Assert.True(StandIn.RunUntil(() => SceneManager.GetActiveScene().name == "Main" && !FadeManager.instance.isFading));
		Assert.Equal(GameManager.TUTORIAL_STATE.MAIN_PRESENT, GameManager.instance.tutorialState);
		Assert.Null(Object.FindObjectOfType<TutorialRunGameManager>());
		// Nothing is recorded: there is no score manager, and the high score, play count and fish
		// count all stay 0.
		Assert.Null(ScoreManager.instance);
		Assert.Equal(0, PlayerDataManager.Instance.hiScore);
		Assert.Equal(0, PlayerDataManager.Instance.GetplayCount());
		Assert.Equal(0, FishManager.Instance.fishCount);
		Assert.Empty(StandIn.errors);
	}

	/// <summary>The cat runs into the tub of the section under it, once the last hit's invincibility is over.</summary>
	void HitTub()
	{
		// The test waits up to 200 steps for IsKawarabanHit to clear, so that the hit is not
		// absorbed by the previous one.
		Assert.True(StandIn.RunUntil(() => !run.neko.IsKawarabanHit, 200));
		RunTests.Contact(section.transform.Find("Oke").gameObject, "OnTriggerEnter2D", run.neko);
		StandIn.Frame();
	}

	[Fact]
	public void TutorialRun_TheLastHeartLostAfterAClearedLessonFadesToBlackAndGoesOnToTheNextLesson()
	{
		StartTutorialRun();
		RunTests.CountDown();
		Pass(CheckPoint.NO2_FISH_TUTORIAL_START);
		Next(1);
		for (int i = 0; i < 3; i++) RunTests.Catch(section.transform.Find("FishGroup").GetChild(0), run.neko);
		Next(2);
		Pass(CheckPoint.NO3_TEXT_CHANGE_OKE_POINT);
		Next(3);
		HitTub();
		// One heart is lost, leaving 2, and the tub is removed from its section.
		Assert.Equal(2, Neko.life);
		Assert.Null(section.transform.Find("Oke"));
		Pass(CheckPoint.CLIER_ENEMY);
		Next(4);
		HitTub();
		// Here the kawaraban text comes from its own checkpoint, so text 5 replaces text 4.
		Pass(CheckPoint.NO4_TEXT_CHANGE_KAWARABAN_POINT);
		Assert.True(Shown(5) && !Shown(4));
		Next(5);
		Pass(CheckPoint.CLIER_ENEMY);
		Assert.Equal(TutorialSectionFactory.TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN, run.tutorialSectionFactory.factoryState);
		// This third hit takes the last heart (3, 2, 1, 0), which starts the restart from the
		// factory's END_JUMP_KAWARABAN mode.
		HitTub();
		Assert.Equal(TutorialRunGameManager.STATE.RESTART, run.runState);

		StandIn.Frames(30);
		Black("MakeNowSection");
		Black("EndBlackAnimation");
		// After only MakeNowSection and EndBlackAnimation, the hearts are back to 3 and the
		// water-jump text, 7, is shown.
		Assert.Equal(3, Neko.life);
		Assert.True(Shown(7));
		section = GameObject.Find("Restart3(Clone)").GetComponent<StageSection>();
		Next(7);
		Assert.Empty(StandIn.errors);
	}

	static bool Arrive(string scene)
	{
		// A scene counts as arrived at only when it is active and the fade has also finished.
		return StandIn.RunUntil(() => SceneManager.GetActiveScene().name == scene && !FadeManager.instance.isFading);
	}

	static GameObject Notice() { return Object.FindObjectOfType<PanelManager>().nowOpenPanel; }

	/// <summary>A main-scene button's TutorialButton, or the one on the notice on top.</summary>
	static TutorialButton Button(string name = null)
	{
		// With no name, the method returns the TutorialButton inside the open notice; with a name,
		// the button at Canvas/name.
		return name == null ? Notice().GetComponentInChildren<TutorialButton>() : GameObject.Find("Canvas/" + name).GetComponent<TutorialButton>();
	}

	[Fact]
	public void J36_TheMainScenesNoticesAndSkipsThenTheEndStocksThePresentSavesTheEndAndGoesToLoginBonus()
	{
		Scenes.Launch(data);
		Object.Instantiate(Scenes.AudioManagerPrefab());
		Object.Instantiate(Scenes.SoundChangeManagerPrefab());
		Scenes.InitData();
		Scenes.TutorialScenes();
		GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.MAIN_PRESENT);
		GameManager.instance.LoadScene("Main", 1f);
		Assert.True(Arrive("Main"));
		Assert.True(StandIn.RunUntil(() => Notice().name == "tutorialPresentPanel(Clone)", 60));
		// Exactly one present is stocked, a fish dated today, and hasPresentNum is not yet saved.
		PresentData present = Assert.Single(PresentStock.instance.GetPresentList());
		Assert.Equal(PresentData.CATEGORY.PRESENT_FISH, present.category);
		Assert.Equal(DateTime.Today, present.presentDate);
		Assert.False(PlayerPrefs.HasKey("hasPresentNum"));

		Button("LeftTopButton").TutorialLeftTopButtonPush();
		StandIn.Frame();
		Assert.Equal("tutorialPanel7(Clone)", Notice().name);
		Button().SetTutorialState();
		Assert.Equal(GameManager.TUTORIAL_STATE.CAPSULE_TOY_START, GameManager.instance.tutorialState);
		Button("RightBottomSmallButton").PushTutorialNagayaButton();
		Assert.True(StandIn.RunUntil(() => Notice() != null && Notice().name == "tutorialPanel9(Clone)", 60));
		Button().SetTutorialState();
		Button().TutorialEquipmentButtonPush();
		StandIn.Frame();
		Assert.Equal("tutorialEquipmentPanel3(Clone)", Notice().name);
		// Three pushes of the big button step through two equipment notices and then close the
		// last one, shown by a null. The state is EQUIPMENT before each push and FREERUN_END after
		// the last.
		foreach (string next in new[] { "tutorialEquipmentPanel5(Clone)", "tutorialEquipmentPanel6_7(Clone)", null })
		{
			Assert.Equal(GameManager.TUTORIAL_STATE.EQUIPMENT, GameManager.instance.tutorialState);
			Button("RightBottomBigButton").TutorialRightBottomButtonPush();
			StandIn.Frame();
			Assert.Equal(next, Notice() == null ? null : Notice().name);
		}
		Assert.Equal(GameManager.TUTORIAL_STATE.FREERUN_END, GameManager.instance.tutorialState);

		// back from the first free run: the end notice, and its button ends the tutorial
		GameManager.instance.LoadScene("Main", 0.3f);
		Assert.True(Arrive("Main"));
		Assert.Equal("tutorialEndPanel(Clone)", Notice().name);
		Button().TutorialEndButton();
		Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
		// Ending the tutorial adds a donut present, listed ahead of the fish.
		Assert.Equal("PRESENT_DONYATSU PRESENT_FISH", string.Join(" ", PresentStock.instance.GetPresentList().Select(p => p.category)));
		Assert.Equal(1, SaveManager.Instance.GetInt(GameManager.TUTORIAL_KEY, 0));
		Assert.True(Arrive("LoginBonus"));
		Assert.Empty(StandIn.errors);

		StandIn.Pause(true);
		Application.Quit();
		Scenes.Launch(data);
		Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, GameManager.instance.tutorialState);
		// After a pause and quit, the relaunch still reads TUTORIAL_END, and hasPresentNum reads
		// 3.
		Assert.Equal(3, SaveManager.Instance.GetInt("hasPresentNum", 0));
	}
}
