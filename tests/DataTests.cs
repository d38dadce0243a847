/*
 * Checks which scene "Init" leads to from saved records. A first launch goes to the opening with
 * the default outfit tama000 and three daily missions. A saved tutorial flag leads to the login
 * bonus, and a login day saved as today leads straight to "Main".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DataTests
{
	readonly string data = Host.NewDataPath();

	/// <summary>From the title's start button to the scene that follows "Init".</summary>
	string StartFromTitle()
	{
		Scenes.Launch(data);
		StartScene title = Scenes.Title(Scenes.BundleServerUrl, "music");
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Init") Scenes.Init(); };
		StandIn.Frame();
		StandIn.RunUntil(() => GameObject.Find("StartButton").GetComponent<UnityEngine.UI.Button>().interactable);
		title.PushStartButton();
		// The wait passes both "Title" and "Init", so it ends on whichever scene "Init" picked.
		StandIn.RunUntil(() => SceneManager.GetActiveScene().name != "Title" && SceneManager.GetActiveScene().name != "Init");
		return SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void J08_InitLoadsTheRecordsAndFollowsTheTutorialStateAndTheLoginDay()
	{
		Assert.Equal("Opening", StartFromTitle());
		Assert.Equal("tama000", PlayerDataManager.Instance.equipKey);
		Assert.Equal("tama000", EquipmentDataManager.Instance.GetNowEquipmentData().name);
		Assert.Equal(3, DailyMissionManager.instance.isClearNow.Length);

		SaveManager.Instance.SetInt(GameManager.TUTORIAL_KEY, 1);
		// The best score is saved as text and must come back as the number 1234.
		SaveManager.Instance.SetString(PlayerDataManager.HISCORE_KEY, "1234");
		PlayerPrefs.Save();
		Assert.Equal("LoginBonus", StartFromTitle());
		Assert.Equal(1234, PlayerDataManager.Instance.hiScore);

		PlayerPrefs.SetString("LOGINDAY", System.DateTime.Today.ToString());
		PlayerPrefs.Save();
		Assert.Equal("Main", StartFromTitle());
	}
}
