using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Mode = MainSceneManager.MAIN_SCENE_MODE;

public class MainTests
{
	readonly string data = Host.NewDataPath();

	/// <summary>
	/// A launch after the tutorial with saved data, the audio prefabs the title brings, then "Init"
	/// sets the data up and goes on to the scene it picks.
	/// </summary>
	MainSceneManager StartMain(Action saved = null, string first = "Main")
	{
		Scenes.Launch(data);
		SaveManager.Instance.SetInt(GameManager.TUTORIAL_KEY, 1);
		PlayerPrefs.SetString("LOGINDAY", DateTime.Today.ToString());
		if (saved != null) saved();
		PlayerPrefs.Save();
		Scenes.Launch(data);
		UnityEngine.Object.Instantiate(Scenes.AudioManagerPrefab());
		UnityEngine.Object.Instantiate(Scenes.SoundChangeManagerPrefab());
		Scenes.BuildMainScenesOnLoad();
		Scenes.Init();
		Assert.True(Arrive(first));
		return UnityEngine.Object.FindObjectOfType<MainSceneManager>();
	}

	static bool Arrive(string scene)
	{
		return StandIn.RunUntil(() => SceneManager.GetActiveScene().name == scene && !FadeManager.instance.isFading);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	/// <summary>A MainModeChangeButton is pressed; the slide clips run to their end.</summary>
	static void Press(string button)
	{
		Get<MainModeChangeButton>(button).PushButton();
		Scenes.SlidesEnd();
	}

	[Fact]
	public void J16_ScreenModesSwitchWithTheirButtonsAndTheCapsuleToyReturnsToTheOutfits()
	{
		MainSceneManager main = StartMain();
		EventSystem input = UnityEngine.Object.FindObjectOfType<EventSystem>();
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.Equal(Mode.SET_UP, main.nowMode);
		Assert.False(input.enabled);
		Assert.Null(Find("LeftTopButton"));
		Scenes.SlidesEnd();
		Assert.True(input.enabled);
		Assert.Null(Find("MainMenuUI"));
		Assert.NotNull(Find("SetUpItemPanel"));
		Assert.Equal("Place1", Get<Image>("MainPlaceImage").sprite.name);
		Assert.Equal("LeftTopButton1", Get<Image>("LeftTopButton").sprite.name);

		Press("RightBottomSmallButton");
		Assert.Equal(Mode.EQUIPMENT, main.nowMode);
		Assert.Equal(Mode.SET_UP, main.returnNagayaMode);
		Assert.Null(Find("RightBottomSmallButton"));
		Assert.NotNull(Find("Canvas/RightBottomBigButton/GohukuCheckIcon"));
		Assert.Null(Find("SetUpItemPanel"));

		Press("LeftTopButton");
		Assert.Equal(Mode.SET_UP, main.nowMode);
		Press("RightBottomSmallButton");
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.Equal(GameManager.RETURN_MAIN_MODE.NAGAYA_TO_SETUP, GameManager.instance.returnMainMode);
		Assert.True(Arrive("CapsuleToy"));
		Get<MoveSceneButton>("BackButton").MoveScene();
		Assert.True(Arrive("Main"));
		main = UnityEngine.Object.FindObjectOfType<MainSceneManager>();
		Assert.Equal(Mode.EQUIPMENT, main.nowMode);
		Assert.NotNull(Find("EquipmentUI"));
		Assert.Null(Find("MainMenuUI"));
		Assert.True(UnityEngine.Object.FindObjectOfType<EventSystem>().enabled);
		Press("LeftTopButton");
		Assert.Equal(Mode.SET_UP, main.nowMode);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void TheCapsuleToyEnteredFromTheMenuReturnsToTheOutfitsAndBackToTheMenu()
	{
		StartMain();
		Press("RightBottomSmallButton");
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.Equal(GameManager.RETURN_MAIN_MODE.NAGAYA_TO_MAIN, GameManager.instance.returnMainMode);
		Assert.True(Arrive("CapsuleToy"));
		Get<MoveSceneButton>("BackButton").MoveScene();
		Assert.True(Arrive("Main"));
		MainSceneManager main = UnityEngine.Object.FindObjectOfType<MainSceneManager>();
		Assert.Equal(Mode.EQUIPMENT, main.nowMode);
		Assert.NotNull(Find("EquipmentUI"));
		Press("LeftTopButton");
		Assert.Equal(Mode.MAIN_MENU, main.nowMode);
		Assert.NotNull(Find("MainMenuUI"));
	}
}
