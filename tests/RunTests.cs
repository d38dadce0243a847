/*
 * Steps the run scene frame by frame through StandIn and checks the countdown, section streaming,
 * jumps, fish scoring, damage, pause, game over, the camera, sharing and ranking posts. xUnit
 * builds a new instance for every fact and disposes it afterwards, so each test gets its own data
 * path and its own local ranking server. StartRun goes through launch, title download, init data
 * and the menu scenes into "FreeRun", and Play adds the countdown. The other helpers feed touches,
 * trigger messages and frame steps. Each test makes these calls in the order the game would
 * receive them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using NSkillAndParameter;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunTests : IDisposable
{
	/// <summary>
	/// Each test instance has its own save location, so records, fish and hearts saved by one test
	/// stay out of the others. J32 relaunches on this same path to read the saved values back.
	/// </summary>
	readonly string data = Host.NewDataPath();
	/// <summary>
	/// This local server reports a current top of 500 and a previous top of 300. The J40 tests rely
	/// on the score 1330 lying above both, and one of them raises NowTop.
	/// </summary>
	readonly RankingServer ranking = new RankingServer(nowTop: 500, prevTop: 300).Start();

	/// <summary>
	/// Stops the ranking server once per fact, after that test has finished.
	/// </summary>
	public void Dispose() { ranking.Dispose(); }

	/// <summary>
	/// StartRun passes this to the menu scenes. A test that needs the second cat sets it to true
	/// before calling Play.
	/// </summary>
	bool subCat;

	/// <summary>
	/// From the title's download (music, effect) and the Init data to "FreeRun", as the main menu's
	/// start button goes there: the outfit's parameters and the items' skills on NekoParam.
	/// </summary>
	RunGameManager StartRun(params SKILL_LIST[] skills)
	{
		Scenes.Launch(data);
		Scenes.Title(Scenes.BundleServerUrl, "music", "effect");
		// The assert fails the test if the sound manager and the "effect" bundle haven't both
		// arrived within RunUntil's frame budget.
		Assert.True(StandIn.RunUntil(() => SoundChangeManager.Instance != null && AssetBundleManager.instance.IsDownloaded("effect")));
		Scenes.InitData();
		GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.TUTORIAL_END);
		Scenes.RunScenes(ranking, subCat);
		EquipmentManager.instance.ConvertNekoParamEquipment(EquipmentDataManager.Instance.GetNowEquipmentData().gameObject);
		// Each listed skill is switched on after the outfit's conversion onto NekoParam and before
		// FreeRun loads.
		foreach (SKILL_LIST skill in skills) EquipmentManager.instance.NekoParam.SetValidStateSkill(skill, true);
		GameManager.instance.LoadScene("FreeRun", 0.3f);
		Assert.True(StandIn.RunUntil(() => RunGameManager.instance != null));
		// One more frame after the manager appears, so its start-up has run before the caller
		// reads its state.
		StandIn.Frame();
		return RunGameManager.instance;
	}

	/// <summary>The countdown's animation events, a frame apart.</summary>
	internal static void CountDown()
	{
		// Waits up to 100 frames for the countdown object, then one more frame so it is set up
		// before its events are sent by hand.
		Assert.True(StandIn.RunUntil(() => GameObject.Find("Count3") != null, 100));
		StandIn.Frame();
		// The events are sent in the animation's order, and Play then expects the run to be in
		// PLAY.
		Event("Count3", "CountDown");
		Event("Count2", "CountDown");
		Event("Count1AndStart", "GameStart");
		Event("Count1AndStart", "PauseEndCheck");
	}

	RunGameManager Play(params SKILL_LIST[] skills)
	{
		RunGameManager run = StartRun(skills);
		CountDown();
		Assert.Equal(RunGameManager.STATE.PLAY, run.state);
		return run;
	}

	static void Event(string name, string message)
	{
		// With RequireReceiver, Unity reports an error if no component handles the message, so a
		// handler that no longer exists doesn't pass unnoticed.
		GameObject.Find(name).SendMessage(message, SendMessageOptions.RequireReceiver);
		StandIn.Frame();
	}

	internal static void Contact(GameObject target, string message, Component other)
	{
		// Delivers the trigger message with other's Collider2D as its argument, the way a physics
		// contact would. other must carry a Collider2D.
		Scenes.Send(target, message, other.GetComponent<Collider2D>());
	}

	/// <summary>A section leaves the start trigger (the next one loads) and then the end trigger.</summary>
	internal static StageSection PassSection(StageSection section)
	{
		// Leaving SectionStart makes the next section load. It needs two frames to appear, and the
		// last StageSection found is then taken as the new one.
		Contact(GameObject.Find("SectionStart"), "OnTriggerExit2D", section);
		StandIn.Frames(2);
		StageSection next = UnityEngine.Object.FindObjectsOfType<StageSection>().Last();
		// Leaving SectionEnd is what counts the section as ended. J27 sees sectionEndNum and the
		// speed-up follow from it.
		Contact(GameObject.Find("SectionEnd"), "OnTriggerExit2D", section);
		StandIn.Frame();
		return next;
	}

	[Fact]
	public void J27_AFreeRunReadiesCountsDownPlaysAndStreamsSectionsFasterEveryFew()
	{
		// The extend-jump skill is checked through jumpVelocity: 650 here, while J28, which
		// doesn't enable this skill, measures a 550 launch.
		RunGameManager run = StartRun(SKILL_LIST.SKILL_EXTEND_JUMP_POWER);
		Assert.Equal(RunGameManager.STATE.READY, run.state);
		Assert.Equal(650f, run.neko.jumpVelocity);
		Assert.False(run.kawarabanMaker.enabled);
		Assert.Null(GameObject.Find("Count3"));
		Transform start = GameObject.Find("StartSection").transform;
		float x = start.position.x;
		// While the countdown is awaited, the start section must stay where it was.
		Assert.True(StandIn.RunUntil(() => GameObject.Find("Count3") != null, 100));
		Assert.Equal(x, start.position.x);
		CountDown();
		Assert.Equal(RunGameManager.STATE.PLAY, run.state);
		Assert.False(run.startCountController.IsCount());
		Assert.True(run.kawarabanMaker.enabled);

		StageManager stage = run.stageManager;
		// The speed starts at 0.5 and reaches 0.75 after three ended sections, with the speed-up
		// UI shown.
		Assert.Equal(0.5f, stage.nowSpeed);
		StageSection section = GameObject.Find("StartSection").GetComponent<StageSection>();
		for (int i = 1; i <= 3; i++)
		{
			StageSection passed = section;
			section = PassSection(section);
			// Early sections are drawn from the first five of Scenes.SectionNames. Each one sits
			// 40 units right of the section just passed, checked to two decimals.
			Assert.Contains(section.name, Scenes.SectionNames.Take(5));
			Assert.Equal(passed.transform.position.x + 40f, section.transform.position.x, 2);
			Assert.Equal(i, stage.sectionEndNum);
		}
		Assert.Equal(0.75f, stage.nowSpeed);
		Assert.NotNull(GameObject.Find("RunGameUI/SpeedUpUI(Clone)"));
		Assert.Empty(StandIn.errors);
	}

	static void Touch(TouchPhase phase, float y = 100f)
	{
		// Queues a single touch at x 100 and the given y, then steps a frame so the game reads it.
		Input.AddTouch(new Touch { phase = phase, position = new Vector2(100f, y) });
		StandIn.Frame();
	}

	static void Flick(float dy)
	{
		Touch(TouchPhase.Began);
		Touch(TouchPhase.Moved, 100f + dy);
	}

	/// <summary>What the physics would do: the cat is carried up off the roof.</summary>
	static void Lift(Neko cat)
	{
		// Sets the position directly. At y 2 the next tap is read as an air jump.
		cat.transform.position = new Vector3(-3f, 2f, 0f);
	}

	[Fact]
	public void J28_ATapJumpsThriceWithTheSkillAndFlicksGlideAndDive()
	{
		RunGameManager run = Play(SKILL_LIST.SKILL_TRIPLE_JUMP, SKILL_LIST.SKILL_GLIDE, SKILL_LIST.SKILL_UNDER_DASH);
		Neko cat = run.neko;
		Touch(TouchPhase.Began);
		Assert.Equal(Neko.NEKO_STATE.STATE_JAMP_UP, cat.state);
		// The first tap, from the roof, launches the cat at 550 and spawns the land-jump effect.
		Assert.Equal(550f, cat.GetComponent<Rigidbody2D>().velocity.y);
		Assert.NotNull(GameObject.Find("LandJumpEffect(Clone)"));
		Lift(cat);
		Touch(TouchPhase.Began);
		Assert.Equal(Neko.NEKO_STATE.STATE_AIR_JAMP, cat.state);
		Assert.Equal(run.nekoEffect.GetAirJumpPosition(cat.transform.position), GameObject.Find("AirJumpEffect(Clone)").transform.position);
		// With the triple-jump skill, a fourth tap leaves jumpCount at 3.
		Touch(TouchPhase.Began);
		Touch(TouchPhase.Began);
		Assert.Equal(3, cat.jumpCount);

		Flick(200f);
		Assert.Equal(Neko.NEKO_STATE.STATE_GLIDE, cat.state);
		// Gliding cuts the gravity scale to 0.2. After 121 frames the glide is over and the cat is
		// back in RUN.
		Assert.Equal(0.2f, cat.GetComponent<Rigidbody2D>().gravityScale);
		StandIn.Frames(121);
		Assert.Equal(Neko.NEKO_STATE.STATE_RUN, cat.state);
		Assert.False(cat.IsGlide);

		// Putting the cat back at y 0 resets jumpCount to 0 within a frame.
		cat.transform.position = new Vector3(-3f, 0f, 0f);
		StandIn.Frame();
		Assert.Equal(0, cat.jumpCount);
		Touch(TouchPhase.Began);
		Lift(cat);
		Flick(-200f);
		Assert.Equal(Neko.NEKO_STATE.STATE_UNDER_DASH, cat.state);
		StandIn.Frame();
		// The under dash carries the cat below its lifted height of 2 within one frame.
		Assert.True(cat.transform.position.y < 2f);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J28_WithoutTheSkillsTheCatJumpsTwiceAndFlicksDoNothing()
	{
		Neko cat = Play().neko;
		Touch(TouchPhase.Began);
		Lift(cat);
		Touch(TouchPhase.Began);
		Touch(TouchPhase.Began);
		// Without the triple-jump skill, the third tap changes nothing. Neither flick alters the
		// state or moves the cat, so it stays at y 2.
		Assert.Equal(2, cat.jumpCount);
		Flick(200f);
		Flick(-200f);
		Assert.Equal(Neko.NEKO_STATE.STATE_AIR_JAMP, cat.state);
		Assert.Equal(2f, cat.transform.position.y);
	}

	[Fact]
	public void J28_AGlideEndedBeforeTheSubCatsDelayLeavesTheSubCatNotGliding()
	{
		subCat = true;
		Neko cat = Play(SKILL_LIST.SKILL_GLIDE).neko;
		Neko sub = GameObject.Find("TamanojouVer4Sub").GetComponent<Neko>();
		Touch(TouchPhase.Began);
		Lift(cat);
		Lift(sub);
		// The sub cat follows the main one after a delay: 20 frames after the tap it is in its
		// jump.
		StandIn.Frames(20);
		Assert.Equal(Neko.NEKO_STATE.STATE_JAMP_UP, sub.state);
		Flick(200f);
		Assert.True(cat.IsGlide);
		// This tap ends the glide before the sub cat's delayed glide begins. Sixty frames later
		// the sub cat must not be gliding and must be running.
		Touch(TouchPhase.Began);
		Assert.False(cat.IsGlide);
		StandIn.Frames(60);
		Assert.False(sub.IsGlide);
		Assert.Equal(Neko.NEKO_STATE.STATE_RUN, sub.state);
		Assert.Empty(StandIn.errors);
	}

	/// <summary>The fish comes on screen and the cat touches it.</summary>
	internal static void Catch(Transform fish, Neko cat)
	{
		// Visibility is sent before the contact, in the order the game would see them.
		fish.SendMessage("OnBecameVisible", SendMessageOptions.RequireReceiver);
		Contact(fish.gameObject, "OnTriggerEnter2D", cat);
		StandIn.Frame();
	}

	[Fact]
	public void J29_FishRaiseTheRunsFishAndScoreWithCombosTheGroupBonusTheJumpBonusAndTheSpeedRate()
	{
		RunGameManager run = Play(SKILL_LIST.SKILL_SCORE_UP_BY_JUMP);
		ScoreManager score = run.scoreManager;
		Transform group = GameObject.Find("StartSection/FishGroup").transform;
		// Child 0 is caught each time, and the totals below count three different fish.
		Catch(group.GetChild(0), run.neko);
		Assert.Equal(100, score.score);
		Assert.NotNull(GameObject.Find("GetFishEffect(Clone)"));
		Catch(group.GetChild(0), run.neko);
		Catch(group.GetChild(0), run.neko);
		// Combo points rise by 10 per fish in a row: 100, 110, 120. Catching the whole group adds
		// 1000, for 1330 in all. The Perfect numbers show that bonus as the digits 1 0 0 0.
		Assert.Equal(100 + 110 + 120 + 1000, score.score);
		Assert.Equal(3, score.getFishNum);
		Assert.Equal("1330", GameObject.Find("RunGameUI/Score").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("3", GameObject.Find("RunGameUI/Fish").GetComponent<UnityEngine.UI.Text>().text);
		Transform digits = GameObject.Find("RunGameUI/Perfect/Numbers").transform;
		Assert.Equal("digit1 digit0 digit0 digit0", string.Join(" ", digits.Cast<Transform>().Select(d => d.GetComponent<UnityEngine.UI.Image>().sprite.name)));

		// With the jump-score skill a tap adds 50 (1330 to 1380). A three-child effect shows it,
		// and its digits are fully opaque after 11 frames.
		Touch(TouchPhase.Began);
		Assert.Equal(1380, score.score);
		Transform jumpScore = GameObject.Find("JumpScoreEffect(Clone)").transform;
		Assert.Equal(3, jumpScore.childCount);
		StandIn.Frames(11);
		Assert.All(jumpScore.Cast<Transform>(), d => Assert.Equal(1f, d.GetComponent<SpriteRenderer>().material.color.a));

		StageSection section = GameObject.Find("StartSection").GetComponent<StageSection>();
		for (int i = 0; i < 3; i++) section = PassSection(section);
		group = section.transform.Find("FishGroup");
		// The third fish of this later group leaves SectionEnd before any catch, and no group
		// bonus is expected. The one catch adds 110 at the speed reached after three sections.
		Contact(GameObject.Find("SectionEnd"), "OnTriggerExit2D", group.GetChild(2));
		Catch(group.GetChild(0), run.neko);
		Assert.Equal(1380 + 110, score.score);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J29_TheOutfitsParametersAndTheFishSkillScaleTheScoreTheFishAndTheBonus()
	{
		RunGameManager run = Play(SKILL_LIST.SKILL_GET_FISH_NUM_UP);
		NekoParameter param = EquipmentManager.instance.NekoParam;
		param.SetParamValue(PARAMETER_LIST.PARAM_SCORE_UP, 200f);
		param.SetParamValue(PARAMETER_LIST.PARAM_FISH_UP, 150f);
		param.SetParamValue(PARAMETER_LIST.PARAM_EX_PERFECT_BONUS, 50f);
		Transform group = GameObject.Find("StartSection/FishGroup").transform;
		for (int i = 0; i < 3; i++) Catch(group.GetChild(0), run.neko);
		// Score-up 200 doubles the fish points (330 to 660), while the group bonus stays 1000,
		// giving 1660. Three catches give nine fish, three each, yet BlueFishGetNum counts the
		// three catches.
		Assert.Equal((100 + 110 + 120) * 2 + 1000, run.scoreManager.score);
		Assert.Equal(9, run.scoreManager.getFishNum);
		Assert.Equal(3, run.scoreManager.BlueFishGetNum);
	}

	[Fact]
	public void J29_ARainbowFishSwitchesToBonusSectionsAndAMagnetFishWidensTheSearchArea()
	{
		RunGameManager run = Play();
		StageSection section = GameObject.Find("StartSection").GetComponent<StageSection>();
		// After six passes the section is the rainbow one. Catching its fish makes the next three
		// sections Bonus, and a normal one follows them.
		for (int i = 0; i < 6; i++) section = PassSection(section);
		Assert.Equal("Rainbow", section.name);
		Catch(section.transform.Find("RainbowFish"), run.neko);
		section = PassSection(section);
		Assert.Equal("Bonus", section.name);
		section = PassSection(section);
		Assert.Equal("Bonus", section.name);

		BoxCollider2D search = GameObject.Find("TamanojouVer4/SearchCollider").GetComponent<BoxCollider2D>();
		Vector2 size = search.size;
		Catch(section.transform.Find("MagnetFish"), run.neko);
		// The magnet fish widens the search box to 12 by 8, and it is back to its old size after 7
		// frames.
		Assert.Equal(new Vector2(12f, 8f), search.size);
		StandIn.Frames(7);
		Assert.Equal(size, search.size);

		section = PassSection(section);
		Assert.Equal("Bonus", section.name);
		section = PassSection(section);
		Assert.Contains(section.name, Scenes.SectionNames);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J30_TubsAndKawarabanCostALifeTheSpawnerWarnsFirstAndThreeLossesEndTheRun()
	{
		RunGameManager run = StartRun();
		// The spawn percentage is set to 100 before the countdown so the warning effect shows up
		// within 200 frames.
		StandIn.Set(run.kawarabanMaker, "makePercent", 100f);
		CountDown();
		Neko cat = run.neko;
		Assert.True(StandIn.RunUntil(() => GameObject.Find("CoutionEffect(Clone)") != null, 200));
		// The caution effect comes first, while no Kawaraban exists yet; one appears within 60
		// frames after it.
		Assert.Null(UnityEngine.Object.FindObjectOfType<Kawaraban>());
		Assert.True(StandIn.RunUntil(() => UnityEngine.Object.FindObjectOfType<Kawaraban>() != null, 60));
		Contact(UnityEngine.Object.FindObjectOfType<Kawaraban>().gameObject, "OnTriggerEnter2D", cat);
		Assert.Equal(2, Neko.life);
		Assert.True(GameObject.Find("TamanojouVer4/HitEffect").activeSelf);
		// A tub hit while the cat is still in its Kawaraban hit state costs nothing, so life stays
		// at 2.
		Contact(GameObject.Find("StartSection/Oke"), "OnTriggerEnter2D", cat);
		Assert.Equal(2, Neko.life);
		for (int life = 1; life >= 0; life--)
		{
			// Each further hit waits for IsKawarabanHit to clear. Life goes from 2 to 1 by a tub,
			// then from 1 to 0 by a Kawaraban.
			Assert.True(StandIn.RunUntil(() => !cat.IsKawarabanHit, 200));
			Contact(life == 1 ? GameObject.Find("StartSection/Oke") : UnityEngine.Object.FindObjectOfType<Kawaraban>().gameObject, "OnTriggerEnter2D", cat);
			Assert.Equal(life, Neko.life);
		}
		// At the last loss the pinch effect is on. One frame later the cat is dead and the run is
		// in GAMEOVER.
		Assert.True(GameObject.Find("NekoEffect/Pinch").activeSelf);
		StandIn.Frame();
		Assert.False(cat.isAlive);
		Assert.Equal(RunGameManager.STATE.GAMEOVER, run.state);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J30_APerfectGuardHoldsOneHit()
	{
		RunGameManager run = Play();
		NekoParameter param = EquipmentManager.instance.NekoParam;
		// One guard point absorbs the first tub (life stays 3 and the guard effect shows) and is
		// used up. The tub in the next section then costs a life, and the parameter reads 0.
		param.SetParamValue(PARAMETER_LIST.PARAM_PERFECT_GUARD, 1f);
		Contact(GameObject.Find("StartSection/Oke"), "OnTriggerEnter2D", run.neko);
		Assert.Equal(3, Neko.life);
		Assert.True(GameObject.Find("NekoEffect/Guard").activeSelf);
		StageSection section = PassSection(GameObject.Find("StartSection").GetComponent<StageSection>());
		Contact(section.transform.Find("Oke").gameObject, "OnTriggerEnter2D", run.neko);
		Assert.Equal(2, Neko.life);
		Assert.Equal(0f, param.GetParamValue(PARAMETER_LIST.PARAM_PERFECT_GUARD));
	}

	[Fact]
	public void J31_PauseStopsTheRunTheCountdownResumesItAndRetireGoesToMainRecordingNothing()
	{
		RunGameManager run = Play();
		RunGameButton pause = UnityEngine.Object.FindObjectOfType<RunGameButton>();
		Transform section = GameObject.Find("StartSection").transform;
		// Pausing makes the cat's body kinematic and stops the scrolling backgrounds. A tap is
		// ignored, and the section doesn't move for 10 frames.
		pause.StopRunGame();
		StandIn.Frame();
		Assert.Equal(RunGameManager.STATE.PAUSE, run.state);
		Assert.True(run.neko.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(GameObject.Find("FrontCity").GetComponent<LoopScroll>().enabled);
		float x = section.position.x;
		Touch(TouchPhase.Began);
		StandIn.Frames(10);
		Assert.Equal(x, section.position.x);
		Assert.Equal(0, run.neko.jumpCount);

		// Resuming plays the countdown again. The speed is still 0.5, and the section has moved
		// left since the pause.
		pause.ReturnRunGame();
		CountDown();
		Assert.Equal(RunGameManager.STATE.PLAY, run.state);
		Assert.Equal(0.5f, run.stageManager.nowSpeed);
		Assert.True(section.position.x < x);

		Catch(section.Find("FishGroup").GetChild(0), run.neko);
		// Retiring from a paused run goes to Main with nothing saved: no score manager, no high
		// score, no play count and no fish, though one fish was caught.
		pause.StopRunGame();
		pause.RetireButton();
		Assert.True(StandIn.RunUntil(() => SceneManager.GetActiveScene().name == "Main"));
		Assert.Null(ScoreManager.instance);
		Assert.Equal(0, PlayerDataManager.Instance.hiScore);
		Assert.Equal(0, PlayerDataManager.Instance.GetplayCount());
		Assert.Equal(0, FishManager.Instance.fishCount);
		Assert.Empty(StandIn.errors);
	}

	/// <summary>The cat is carried off the left of the screen; the run ends and "Result" loads.</summary>
	static ResultManager Die(RunGameManager run)
	{
		// Moving the cat to x -8 must bring GAMEOVER within 10 frames. The wait then continues
		// until the Result manager exists and the fade has finished.
		run.neko.transform.position = new Vector3(-8f, 0f, 0f);
		Assert.True(StandIn.RunUntil(() => run.state == RunGameManager.STATE.GAMEOVER, 10));
		Assert.True(StandIn.RunUntil(() => UnityEngine.Object.FindObjectOfType<ResultManager>() != null && !FadeManager.instance.isFading));
		return UnityEngine.Object.FindObjectOfType<ResultManager>();
	}

	[Fact]
	public void J32_GameOverSavesTheRecordsMissionProgressAndFishAndTheResultShowsTheScore()
	{
		RunGameManager run = Play();
		// today's missions as the day's login bonus saved them: the first asks for 10 fish
		SaveManager.Instance.SetInt("Mission:[0]MissonID", 1, false);
		SaveManager.Instance.SetInt("Mission:[0]Difficulty", (int)DailyMission.DIFFICULTY.DIFFICULTY_EASY, false);
		DailyMissionManager.instance.LoadDailyStatus();
		Transform group = GameObject.Find("StartSection/FishGroup").transform;
		for (int i = 0; i < 3; i++) Catch(group.GetChild(0), run.neko);
		// 240 running frames give a distance of at least 2. It is cut to int to match the saved
		// best distance.
		StandIn.Frames(240);
		int distance = (int)run.distance;
		Assert.True(distance >= 2);
		ResultManager result = Die(run);

		PlayerDataManager player = PlayerDataManager.Instance;
		// Game over saves the best score with its cat and outfit, the best fish and distance, the
		// cat's use count and the mission counters, and adds the run's fish to the total.
		Assert.Equal(1330, player.hiScore);
		Assert.True(player.isScoreUpdate);
		Assert.Equal(NekoData.NekoId.ID_TAMANOJOU, player.hiScoreNekoId);
		Assert.Equal("tama000", player.hiScoreEquipKey);
		Assert.Equal(3, player.hiFish);
		Assert.Equal(distance, player.hiDistance);
		Assert.Equal(1, player.GetUseCountNeko(NekoData.NekoId.ID_TAMANOJOU));
		Assert.Equal(3, DailyMissionManager.instance.getFish);
		Assert.Equal(1330, DailyMissionManager.instance.getScore);
		Assert.Equal(distance, DailyMissionManager.instance.runDistance);
		Assert.Equal(3, FishManager.Instance.fishCount);
		Assert.Equal("Result", SceneManager.GetActiveScene().name);
		Assert.Equal(1330, result.score);
		Assert.Equal("1330", GameObject.Find("Canvas/Score").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(GameObject.Find("Canvas/NewRecord").activeSelf);
		Assert.Empty(StandIn.errors);

		// Relaunching on the same data path and reloading shows that the record and fish total
		// were stored, not just held in memory.
		Scenes.Launch(data);
		Scenes.InitData();
		Assert.Equal(1330, PlayerDataManager.Instance.hiScore);
		Assert.Equal(3, FishManager.Instance.fishCount);
	}

	[Fact]
	public void J32_TheNextRunStartsItsSectionsAndSpeedAfreshAndALowerScoreSetsNoNewRecord()
	{
		RunGameManager run = Play();
		for (int i = 0; i < 3; i++) Catch(GameObject.Find("StartSection/FishGroup").transform.GetChild(0), run.neko);
		StageSection section = GameObject.Find("StartSection").GetComponent<StageSection>();
		// Four sections are passed before dying, so the next run can show sectionEndNum and speed
		// starting again.
		for (int i = 0; i < 4; i++) section = PassSection(section);
		Die(run);

		GameManager.instance.LoadScene("FreeRun", 0.3f);
		// Waiting for a manager other than the old one avoids reading the previous run's instance.
		Assert.True(StandIn.RunUntil(() => RunGameManager.instance != run && RunGameManager.instance != null));
		StandIn.Frame();
		run = RunGameManager.instance;
		CountDown();
		// One fish scores 100, below the 1330 record, so no new record is set, and the fish total
		// grows from 3 to 4.
		Catch(GameObject.Find("StartSection/FishGroup/Fish0").transform, run.neko);
		Assert.Equal(0, run.stageManager.sectionEndNum);
		Assert.Equal(0.5f, run.stageManager.nowSpeed);
		section = GameObject.Find("StartSection").GetComponent<StageSection>();
		StageSection next = PassSection(section);
		Assert.Contains(next.name, Scenes.SectionNames.Take(5));
		Assert.Equal(section.transform.position.x + 40f, next.transform.position.x, 2);
		for (int i = 0; i < 2; i++) next = PassSection(next);
		Assert.Equal(0.75f, run.stageManager.nowSpeed);

		ResultManager result = Die(run);
		Assert.Equal(1330, PlayerDataManager.Instance.hiScore);
		Assert.Equal(100, result.score);
		Assert.Equal(4, FishManager.Instance.fishCount);
		Assert.False(GameObject.Find("Canvas/NewRecord").activeSelf);
		// Two runs with this cat give a use count of 2.
		Assert.Equal(2, PlayerDataManager.Instance.GetUseCountNeko(NekoData.NekoId.ID_TAMANOJOU));
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J33_TheCameraZoomsBackAfterItsWaitFollowsTheRunAndTheBackgroundsLoop()
	{
		RunGameManager run = StartRun();
		Camera camera = Camera.main;
		RunGameCamera follow = camera.GetComponent<RunGameCamera>();
		// Before the countdown the camera zooms on the cat, 1 unit above it, then turns to its
		// return state. 75 frames into the return the size is near 3, and 80 frames later it is 4.
		Assert.Equal(RunGameCamera.CAMERA_STATE.ZOOM_NEKO, follow.state);
		Assert.Equal(run.neko.transform.position.y + 1f, camera.transform.position.y);
		Assert.True(StandIn.RunUntil(() => follow.state == RunGameCamera.CAMERA_STATE.CAMERA_RETURN, 200));
		StandIn.Frames(75);
		Assert.InRange(camera.orthographicSize, 2.9f, 3.1f);
		StandIn.Frames(80);
		Assert.Equal(4f, camera.orthographicSize);
		CountDown();
		Assert.Equal(RunGameCamera.CAMERA_STATE.RUN_GAME, follow.state);
		// In play the camera sits at the origin. Raising the cat to y 4.5 moves it to y 1 and
		// widens the size to 4.5.
		Assert.Equal(new Vector3(0f, 0f, -10f), camera.transform.position);
		run.neko.transform.position = new Vector3(-3f, 4.5f, 0f);
		StandIn.Frame();
		Assert.Equal(new Vector3(0f, 1f, -10f), camera.transform.position);
		Assert.Equal(4.5f, camera.orthographicSize);

		Transform front = GameObject.Find("FrontCity").transform;
		front.position = new Vector3(-19.98f, 0f, 0f);
		StandIn.Frame();
		// -19.98 + 40 = 20.02, and the expected 19.97 is that wrap less the 0.05 scrolled in the
		// frame. Grass hasn't spawned in the city stage.
		Assert.Equal(19.97f, front.position.x, 3);
		Assert.Null(GameObject.Find("FrontGrass(Clone)"));
		Transform cloud = GameObject.Find("MainCloud").transform;
		cloud.position = new Vector3(-19.99f, 0f, 0f);
		StandIn.Frame();
		// The cloud wraps by the same 40 units and then moves 1/60 in the frame.
		Assert.Equal(40f - 19.99f - 1f / 60f, cloud.position.x, 3);
		GameObject sky = GameObject.Find("SkyA");
		sky.SendMessage("OnBecameInvisible", SendMessageOptions.RequireReceiver);
		// A sky tile that goes invisible is moved to 10.24 right of the other tile.
		Assert.Equal(GameObject.Find("SkyB").transform.position.x + 10.24f, sky.transform.position.x, 3);

		// after ten sections the stage turns to grass field: the front and the air swap at their next loop end
		StageSection section = GameObject.Find("StartSection").GetComponent<StageSection>();
		for (int i = 0; i < 10; i++) section = PassSection(section);
		Assert.Equal(StageManager.STAGE.GRASS_FIELD, run.stageManager.stage);
		front.position = new Vector3(-19.98f, 0f, 0f);
		GameObject.Find("BackgroundAir").transform.position = new Vector3(-19.99f, 0f, 0f);
		StandIn.Frame();
		Assert.Null(GameObject.Find("FrontCity"));
		Assert.Null(GameObject.Find("BackgroundAir"));
		// After the swap, the grass air background is placed at x 20 and the grass front exists.
		Assert.Equal(new Vector3(20f, 0f, 0f), GameObject.Find("BackgroundAirGrass(Clone)").transform.position);
		Assert.NotNull(GameObject.Find("FrontGrass(Clone)"));
		Assert.Empty(StandIn.errors);
	}

	/// <summary>A run of three fish ended on "Result", with the ad manager the main menu keeps.</summary>
	ResultManager Result()
	{
		RunGameManager run = Play();
		for (int i = 0; i < 3; i++) Catch(GameObject.Find("StartSection/FishGroup").transform.GetChild(0), run.neko);
		ResultManager result = Die(run);
		// A new GameObject lands in the active scene, which is Result at this point.
		new GameObject("AdfurikunManager", typeof(AdfurikunManager));
		return result;
	}

	/// <summary>Frames while the ranking server answers (SNSRankng counts its timeout in frames).</summary>
	static bool WaitHttp(Func<bool> done, int frames = 500)
	{
		// Sleeping 5 ms per frame gives the server thread wall time to answer within the frame
		// budget.
		return StandIn.RunUntil(() => { Thread.Sleep(5); return done(); }, frames);
	}

	static void Share(string button)
	{
		GameObject.Find("Canvas/" + button).GetComponent<SNS>().Share();
		// Two frames, because the share waits for a screenshot; J39's second test relies on that.
		StandIn.Frames(2);
	}

	[Fact]
	public void J39_ASharePostsTheCatAndOutfitNamesAndTheDaysFirstShareGivesFiveHearts()
	{
		Result();
		int hearts = StaminaManager.instance.staminaCount;
		Share("TwitterButton");
		// The day's first share shows the bonus panel, makes one post with its text, link and an
		// existing screenshot file, adds five hearts and sets isTweet to 1.
		Assert.True(GameObject.Find("Canvas/SnsBonus").activeSelf);
		SocialConnector.Post post = Assert.Single(SocialConnector.posts);
		Assert.Equal(SocialConnector.ServiceType.Twitter, post.service);
		Assert.Equal("お出かけ結果!\r\n走ったねこ:tama、着ている服:tama000。\r\n#たまかけ", post.text);
		Assert.Equal("https://play.example/tamarun", post.url);
		Assert.True(File.Exists(post.imagePath));
		Assert.Equal(hearts + 5, StaminaManager.instance.staminaCount);
		Assert.Equal(1, PlayerDataManager.Instance.isTweet);

		// A second share, on another service, posts but adds no hearts.
		Share("FacebookButton");
		Assert.Equal(SocialConnector.ServiceType.Facebook, SocialConnector.posts[1].service);
		Assert.Equal(hearts + 5, StaminaManager.instance.staminaCount);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J39_ASecondShareWaitsForItsOwnScreenshot()
	{
		Result();
		Share("TwitterButton");
		// Sent without a frame step, this share isn't posted until its own screenshot is ready two
		// frames later.
		GameObject.Find("Canvas/FacebookButton").GetComponent<SNS>().Share();
		Assert.Single(SocialConnector.posts);
		StandIn.Frames(2);
		Assert.Equal(2, SocialConnector.posts.Count);
	}

	[Fact]
	public void J40_ThePreviousTopIsFetchedAtStartAndAShareAboveTheCurrentTopPostsTheScore()
	{
		Result();
		// The previous top, 300, is fetched when Result starts.
		Assert.True(WaitHttp(() => SNSRankng.instance.RankingString == "300\r\n"));
		// 1330 is above the current top of 500, so the share posts the score, the user id and the
		// platform.
		Share("TwitterButton");
		Assert.True(WaitHttp(() => ranking.Posts.Length == 1));
		Assert.Equal("1330", ranking.Posts[0].score);
		Assert.Equal(GameManager.instance.userID.ToString(), ranking.Posts[0].userID);
		Assert.Equal("Android", ranking.Posts[0].platform);

		// After the post the fetched top reads 1330. Sharing again gives no further post within 40
		// frames.
		Share("TwitterButton");
		Assert.True(WaitHttp(() => SNSRankng.instance.RankingString == "1330\r\n"));
		Assert.False(WaitHttp(() => ranking.Posts.Length > 1, 40));
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J40_AScoreAboveOnlyThePreviousTopIsNotPosted()
	{
		// With the current top raised to 2000, 1330 beats only the previous top of 300. The share
		// fetches 2000 and posts nothing.
		ranking.NowTop = 2000;
		Result();
		Assert.True(WaitHttp(() => SNSRankng.instance.RankingString == "300\r\n"));
		Share("TwitterButton");
		Assert.True(WaitHttp(() => SNSRankng.instance.RankingString == "2000\r\n"));
		Assert.False(WaitHttp(() => ranking.Posts.Length > 0, 40));
	}

	[Fact]
	public void J27_EveryStartSectionAndEveryNormalSectionCanBeDrawn()
	{
		RunGameManager run = Play();
		var loaded = new System.Collections.Generic.SortedSet<string>();
		// Records each loaded scene by name. A SortedSet drops repeats and keeps names in order,
		// so it can be compared with ordered name lists.
		SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
		SectionFactory factory = UnityEngine.Object.FindObjectOfType<SectionFactory>();
		// A fixed seed makes the draws repeatable, so the 100 draws reach each of the five start
		// sections.
		UnityEngine.Random.InitState(7);
		for (int i = 0; i < 100; i++) factory.LoadNewSection();
		StandIn.Frame();
		Assert.Equal(Scenes.SectionNames.Take(5), loaded);
		loaded.Clear();
		// With sectionEndNum at 6 the whole normal list is drawn, and after SectionModeUpdate the
		// two Hard sections join it.
		run.stageManager.sectionEndNum = 6;
		for (int i = 0; i < 200; i++) factory.LoadNewSection();
		StandIn.Frame();
		Assert.Equal(Scenes.SectionNames, loaded);
		loaded.Clear();
		factory.SectionModeUpdate();
		for (int i = 0; i < 400; i++) factory.LoadNewSection();
		StandIn.Frame();
		Assert.Equal(Scenes.SectionNames.Concat(new[] { "Hard00", "Hard01" }).OrderBy(n => n), loaded);
	}
}
