using System;
using System.Linq;
using NSkillAndParameter;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunTests : IDisposable
{
	readonly string data = Host.NewDataPath();
	readonly RankingServer ranking = new RankingServer(nowTop: 500, prevTop: 300).Start();

	public void Dispose() { ranking.Dispose(); }

	/// <summary>
	/// From the title's download (music, effect) and the Init data to "FreeRun", as the main menu's
	/// start button goes there: the outfit's parameters and the items' skills on NekoParam.
	/// </summary>
	RunGameManager StartRun(params SKILL_LIST[] skills)
	{
		Scenes.Launch(data);
		Scenes.Title(Scenes.BundleServerUrl, "music", "effect");
		Assert.True(StandIn.RunUntil(() => SoundChangeManager.Instance != null && AssetBundleManager.instance.IsDownloaded("effect")));
		Scenes.InitData();
		GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.TUTORIAL_END);
		Scenes.RunScenes(ranking);
		EquipmentManager.instance.ConvertNekoParamEquipment(EquipmentDataManager.Instance.GetNowEquipmentData().gameObject);
		foreach (SKILL_LIST skill in skills) EquipmentManager.instance.NekoParam.SetValidStateSkill(skill, true);
		GameManager.instance.LoadScene("FreeRun", 0.3f);
		Assert.True(StandIn.RunUntil(() => RunGameManager.instance != null));
		return RunGameManager.instance;
	}

	/// <summary>The countdown's animation events, a frame apart.</summary>
	static void CountDown()
	{
		Assert.True(StandIn.RunUntil(() => GameObject.Find("Count3") != null, 100));
		StandIn.Frame();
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
		GameObject.Find(name).SendMessage(message, SendMessageOptions.RequireReceiver);
		StandIn.Frame();
	}

	static void Contact(GameObject target, string message, Component other)
	{
		Scenes.Send(target, message, other.GetComponent<Collider2D>());
	}

	/// <summary>A section leaves the start trigger (the next one loads) and then the end trigger.</summary>
	static StageSection PassSection(StageSection section)
	{
		Contact(GameObject.Find("SectionStart"), "OnTriggerExit2D", section);
		StandIn.Frames(2);
		StageSection next = UnityEngine.Object.FindObjectsOfType<StageSection>().Last();
		Contact(GameObject.Find("SectionEnd"), "OnTriggerExit2D", section);
		StandIn.Frame();
		return next;
	}

	[Fact]
	public void J27_AFreeRunReadiesCountsDownPlaysAndStreamsSectionsFasterEveryFew()
	{
		RunGameManager run = StartRun(SKILL_LIST.SKILL_EXTEND_JUMP_POWER);
		StandIn.Frame();
		Assert.Equal(RunGameManager.STATE.READY, run.state);
		Assert.Equal(650f, run.neko.jumpVelocity);
		Assert.False(run.kawarabanMaker.enabled);
		Assert.Null(GameObject.Find("Count3"));
		CountDown();
		Assert.Equal(RunGameManager.STATE.PLAY, run.state);
		Assert.False(run.startCountController.IsCount());
		Assert.True(run.kawarabanMaker.enabled);

		StageManager stage = run.stageManager;
		Assert.Equal(0.5f, stage.nowSpeed);
		StageSection section = GameObject.Find("StartSection").GetComponent<StageSection>();
		for (int i = 1; i <= 3; i++)
		{
			StageSection passed = section;
			section = PassSection(section);
			Assert.Contains(section.name, Scenes.SectionNames.Take(5));
			Assert.Equal(passed.transform.position.x + 40f, section.transform.position.x, 2);
			Assert.Equal(i, stage.sectionEndNum);
		}
		Assert.Equal(0.75f, stage.nowSpeed);
		Assert.NotNull(GameObject.Find("RunGameUI/SpeedUpUI(Clone)"));
		Assert.Empty(StandIn.errors);
	}
}
