using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CheckPoint = TutorialCheckPoint.CHECK_POINT_STATE;
using Object = UnityEngine.Object;

/// <summary>
/// The tutorial: "TutorialRun" (the run's stage with the lessons' section factory, texts, stamp,
/// black fade and run manager), the lessons' sections it loads additively, and "Main" with the
/// tutorial's panels and buttons.
/// </summary>
public static partial class Scenes
{
	/// <summary>The lessons' sections in the factory's order (TutorialSectionFactory.TUTORIAL_SECTION_MODE).</summary>
	public static readonly string[] TutorialSectionNames = Names("Tutorial", 9);

	/// <summary>The checkpoints each lesson's section holds, in the order the cat meets them.</summary>
	static readonly CheckPoint[][] LessonCheckPoints =
	{
		new CheckPoint[0],
		new[] { CheckPoint.NO3_GET_FISH_TEXT },
		new[] { CheckPoint.NO3_TEXT_CHANGE_OKE_POINT },
		new[] { CheckPoint.CLIER_ENEMY },
		new[] { CheckPoint.NO4_TEXT_CHANGE_KAWARABAN_POINT },
		new[] { CheckPoint.MAKE_KAWARABAN, CheckPoint.CLIER_ENEMY },
		new[] { CheckPoint.NO5_TEXT_CHANGE_WATER_JUMP },
		new[] { CheckPoint.NO6_START_WATER_JUMP, CheckPoint.WATER_CLIER },
		new[] { CheckPoint.NO7_TEXT_CHANGE_RUN_END },
	};

	/// <summary>Builds "TutorialRun", its lessons' sections, "Main" with the tutorial's panels and "LoginBonus" as they load.</summary>
	public static void TutorialScenes()
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (mode == LoadSceneMode.Additive) TutorialSection(scene.name);
			else if (scene.name == "TutorialRun") TutorialRun();
			else if (scene.name == "Main") TutorialMain();
			else if (scene.name == "LoginBonus") LoginBonus();
		};
	}

	/// <summary>"TutorialRun": the run's stage with the tutorial's kawaraban (under a wrapper), the first checkpoints, the lessons' factory and UI; the manager wakes last and finds the rest.</summary>
	public static TutorialRunGameManager TutorialRun()
	{
		RunStage();
		GameObject kawaraban = StandIn.Prefab("TutorialKawaraban");
		AddTo<Kawaraban>(PrefabChild(kawaraban, "Kawaraban", typeof(Rigidbody2D), typeof(BoxCollider2D)));
		StandIn.Set(Object.FindObjectOfType<KawarabanMaker>(), "kawaraban", new[] { kawaraban });
		CheckPoints(GameObject.Find("StartSection"), CheckPoint.NO1_JUMP_TEXT_ACTIVE, CheckPoint.NO2_FISH_TUTORIAL_START);
		Add<TutorialSectionFactory>(new GameObject("TutorialSectionFactory"), "sectionNameList", TutorialSectionNames);
		var ui = new GameObject("TutorialUI", typeof(Canvas));
		GameObject logo = Child(ui, "ClearLogo");
		logo.AddComponent<Animator>();
		logo.AddComponent<ClearLogo>();
		GameObject black = Inactive(ui, "Black");
		black.AddComponent<Animator>();
		black.AddComponent<TutorialBlackAnimation>();
		GameObject[] texts = Enumerable.Range(0, 9).Select(i => Inactive(ui, "Text" + i)).ToArray();
		GameObject[] restart = Enumerable.Range(0, 4).Select(i => AsPrefab(Section("Restart" + i).gameObject)).ToArray();
		return Add<TutorialRunGameManager>(new GameObject("TutorialRunGameManager"), "moveSceenName", "Main", "countLogoStartSecomd", 1f,
			"tutorialText", texts, "tutorialTextBackImage", Inactive(ui, "TextBack"), "stamp", Inactive(ui, "Stamp"), "blackImage", black,
			"getFishText", UI<Text>(ui, "GetFish"), "checkPointClierPointText", UI<Text>(ui, "CheckPointClear"),
			"kawarabanClierText", UI<Text>(ui, "KawarabanClear"), "waterClierText", UI<Text>(ui, "WaterClear"),
			"nekoObject", AsPrefab(Cat().gameObject), "restartSection", restart);
	}

	/// <summary>An object built as the scene holds it, kept as a prefab (outside the scene, never awake).</summary>
	static GameObject AsPrefab(GameObject go)
	{
		go.transform.SetParent(StandIn.Prefab(go.name + "Prefab").transform, false);
		return go;
	}

	/// <summary>A lesson's section with its checkpoints; the water lesson's right half is water instead of roof.</summary>
	public static StageSection TutorialSection(string name)
	{
		StageSection section = Section(name);
		int lesson = Array.IndexOf(TutorialSectionNames, name);
		CheckPoints(section.gameObject, LessonCheckPoints[lesson]);
		if (lesson == 7)
		{
			BoxCollider2D roof = section.transform.Find("Roof").GetComponent<BoxCollider2D>();
			roof.size = new Vector2(20f, 1f);
			roof.offset = new Vector2(-10f, 0f);
			GameObject water = Child(section.gameObject, "Water");
			water.layer = WaterLayer;
			water.transform.localPosition = new Vector3(10f, -1.6f, 0f);
			water.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
		}
		return section;
	}

	static void CheckPoints(GameObject section, params CheckPoint[] states)
	{
		for (int i = 0; i < states.Length; i++)
		{
			GameObject point = Child(section, states[i].ToString());
			point.transform.localPosition = new Vector3(-10f + 10f * i, 0f, 0f);
			point.AddComponent<BoxCollider2D>();
			Add<TutorialCheckPoint>(point, "state", states[i]);
		}
	}

	/// <summary>
	/// "Main" with the tutorial's part: the menu manager's tutorial panels (a button each; the
	/// state it moves on to, the end panel's present), the present it puts into the box, and a
	/// TutorialButton beside the left-top, right-bottom and outfit buttons.
	/// </summary>
	public static MainSceneManager TutorialMain()
	{
		MainSceneManager main = Main();
		MainMenuManager menu = Object.FindObjectOfType<MainMenuManager>();
		string[] fields = { "stealthPanelPrefab", "tutorialPresentPanelPrefab", "tutorialPanel7Prefab", "tutorialPanel9Prefab", "tutorialEquipmentPanelPrefab",
			"tutorialEquipmentPanelPrefab3", "tutorialEquipmentPanelPrefab5", "tutorialEquipmentPanelPrefab6_7", "tutorialEndPanel" };
		foreach (string field in fields)
		{
			GameObject panel = Panel(field.Replace("Prefab", ""));
			GameObject button = PrefabChild(panel, "Button", typeof(Button));
			TutorialButton tutorial = AddTo<TutorialButton>(button);
			if (field == "tutorialPanel7Prefab") StandIn.Set(tutorial, "setTutorialState", GameManager.TUTORIAL_STATE.CAPSULE_TOY_START);
			if (field == "tutorialPanel9Prefab") StandIn.Set(tutorial, "setTutorialState", GameManager.TUTORIAL_STATE.EQUIPMENT);
			if (field == "tutorialEndPanel") StandIn.Set(tutorial, "presentData", Present(PrefabChild(panel, "Present"), PresentData.CATEGORY.PRESENT_DONYATSU, 3, "_reason", PresentData.REASON.REASON_FIRST_PLAY));
			StandIn.Set(menu, field, panel);
		}
		StandIn.Set(menu, "tutorialPresentData", Present(Child(menu.gameObject, "TutorialPresent"), PresentData.CATEGORY.PRESENT_FISH, 10, "_reason", PresentData.REASON.REASON_FIRST_PLAY));
		foreach (string button in new[] { "LeftTopButton", "RightBottomBigButton", "RightBottomSmallButton" })
			GameObject.Find("Canvas/" + button).AddComponent<TutorialButton>();
		return main;
	}
}
