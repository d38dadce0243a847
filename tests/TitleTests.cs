/*
 * xUnit tests of the launch and the title scene, each run against its own data folder. Most tests
 * launch through Scenes.Launch, then open the title with a list of bundles and step frames until
 * the start button becomes interactable, which marks the end of the download. DownloadedTitle and
 * FailingTitle wrap that wait. Server writes a local bundle server whose manifest lines give a
 * bundle name, then a number, then the bundles it depends on. The tests then check the lasting
 * managers, saved values, the user id, the gauge, download failures, scene loads, cache clearing
 * and wiping on pause.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
	/// <summary>
	/// xUnit builds a new instance for each Fact, so every test starts with a fresh data path and
	/// no saves or server files from another test.
	/// </summary>
	readonly string data = Host.NewDataPath();

	StartScene DownloadedTitle(params string[] bundles)
	{
		StartScene title = Scenes.Title(Scenes.BundleServerUrl, bundles);
		StandIn.Frame();
		// The wait needs the fade manager, the title's StartScene and an interactable start button
		// together. RunUntil's result is asserted, so a download that never ends fails the test
		// instead of falling through.
		Assert.True(StandIn.RunUntil(() => FadeManager.instance != null && title.GetComponent<StartScene>() && GameObject.Find("StartButton").GetComponent<Button>().interactable));
		return title;
	}

	/// <summary>A bundle server of the test's own: its manifest's lines and the bundle files it holds.</summary>
	string Server(string manifest, params string[] bundles)
	{
		// The platform folder and the manifest file share the name Android, so the manifest is
		// written to server/Android/Android.
		string folder = Path.Combine(data, "server", "Android");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "Android"), manifest);
		// Each bundle file holds only its own name. Only the bundles passed here exist, which is
		// how a test leaves a dependency missing from the server.
		foreach (string name in bundles) File.WriteAllText(Path.Combine(folder, name), name);
		return new System.Uri(Path.Combine(data, "server")).AbsoluteUri;
	}

	/// <summary>A launch and the title on a server that lacks some bundles, once its buttons unlock.</summary>
	void FailingTitle(string server, string bundle)
	{
		Scenes.Launch(data);
		// The ErrorCanvas prefab is registered as a resource so that a failed download has a
		// canvas to instantiate.
		StandIn.Resource("ErrorCanvas", StandIn.Prefab("ErrorCanvas"));
		Scenes.Title(server, bundle);
		StandIn.Frame();
		Assert.True(StandIn.RunUntil(() => GameObject.Find("StartButton").GetComponent<Button>().interactable));
	}

	[Fact]
	public void J01_StartUpCreatesTheLastingManagersAndReadsTheTutorialState()
	{
		GameManager game = Scenes.Launch(data);
		Assert.NotNull(Object.FindObjectOfType<AssetBundleManager>());
		Assert.NotNull(FadeManager.instance);
		Assert.NotNull(SaveManager.Instance.GetComponent<Rijndael>());
		Assert.NotNull(PurchasableCurrencyManager.instance);
		Assert.NotNull(FishManager.Instance);
		Assert.Equal(System.DateTime.Now.Date, game.firstStartUpDate.Date);
		Assert.Equal(GameManager.TUTORIAL_STATE.OPENING, game.tutorialState);

		// A tutorial key of 1, once saved, is what a relaunch reads as TUTORIAL_END.
		SaveManager.Instance.SetInt(GameManager.TUTORIAL_KEY, 1);
		PlayerPrefs.Save();
		Assert.Equal(GameManager.TUTORIAL_STATE.TUTORIAL_END, Scenes.Launch(data).tutorialState);
		// Launching a second time must not leave a duplicate SaveManager.
		Assert.Single(Object.FindObjectsOfType<SaveManager>());
	}

	[Fact]
	public void J02_EncryptedValuesSurviveARestartAndTheBackupStandsInForAnEmptyKey()
	{
		Scenes.Launch(data);
		// The third argument marks the value as encrypted, so the raw PlayerPrefs string must not
		// contain the digits 42.
		SaveManager.Instance.SetInt("Fish", 42, true);
		SaveManager.Instance.SetString("Name", "tama");
		Assert.DoesNotContain("42", PlayerPrefs.GetString("Fish", ""));
		// Save does not write PlayerPrefs.txt inside the call; the file appears only after the
		// next frame.
		SaveManager.Instance.Save();
		Assert.False(File.Exists(Path.Combine(data, "PlayerPrefs.txt")));
		StandIn.Frame();
		Assert.True(File.Exists(Path.Combine(data, "PlayerPrefs.txt")));

		Scenes.Launch(data);
		Assert.Equal(42, SaveManager.Instance.GetInt("Fish", 0));
		Assert.Equal("tama", SaveManager.Instance.GetString("Name", ""));
		// With the stored key emptied, a GetInt that passes true falls back to the backup and
		// still gives 42. Passing false gives the default, 0.
		PlayerPrefs.SetString("Fish", "");
		Assert.Equal(42, SaveManager.Instance.GetInt("Fish", 0, true));
		Assert.Equal(0, SaveManager.Instance.GetInt("Fish", 0, false));
		Assert.Equal(5, SaveManager.Instance.GetInt("Missing", 5));
	}

	[Fact]
	public void J03_TheUserIdIsMadeOnceFromBothHalvesAndKept()
	{
		Scenes.Launch(data);
		Assert.Equal(0u, GameManager.instance.userID);
		DownloadedTitle("music");
		uint id = GameManager.instance.userID;
		// The id is at least 100000 and its low five digits are not all zero. For example,
		// 123400000 would fail the second check.
		Assert.InRange(id, 100000u, uint.MaxValue);
		Assert.True(id % 100000 > 0);

		// A relaunch, and then a second title, must keep the id instead of making a new one.
		Scenes.Launch(data);
		Assert.Equal(id, GameManager.instance.userID);
		DownloadedTitle("music");
		Assert.Equal(id, GameManager.instance.userID);
	}

	[Fact]
	public void J04_TheTitleDownloadFillsTheGaugeBringsTheAudioAndUnlocksTheButtons()
	{
		Scenes.Launch(data);
		StartScene title = Scenes.Title(Scenes.BundleServerUrl, "music", "effect");
		Image gauge = title.gauge.GetComponent<Image>();
		var fills = new List<float>();
		StandIn.Frame();
		Assert.False(GameObject.Find("StartButton").GetComponent<Button>().interactable);
		StandIn.RunUntil(() =>
		{
			fills.Add(gauge.fillAmount);
			return GameObject.Find("StartButton").GetComponent<Button>().interactable;
		});
		// The fill must never decrease: sorting the list leaves it unchanged. For example, 0, 0.5,
		// 1 passes, but 0, 0.6, 0.4 fails.
		Assert.Equal(fills.OrderBy(f => f), fills);
		Assert.Equal(1f, gauge.fillAmount);
		Assert.Equal(0f, fills[0]);
		Assert.NotNull(AudioManager.instance);
		// Once the music bundle is in, its bgm_main source must be playing.
		Assert.True(AudioManager.instance.transform.Find("BGM/bgm_main").GetComponent<AudioSource>().isPlaying);
		Assert.Null(GameObject.Find("Loading"));
		Assert.Equal("1.0.0", GameObject.Find("Version").GetComponent<Text>().text);
		Assert.Null(GameObject.Find("ErrorCanvas(Clone)"));
	}

	[Fact]
	public void J04_ABundleMissingFromTheServerShowsTheErrorCanvas()
	{
		Scenes.Launch(data);
		StandIn.Resource("ErrorCanvas", StandIn.Prefab("ErrorCanvas"));
		DownloadedTitle("music", "missing");
		Assert.NotNull(GameObject.Find("ErrorCanvas(Clone)"));
		Assert.True(AssetBundleManager.instance.isDownloadError);
	}

	[Fact]
	public void J04_ABundleWhoseDependencyFailedIsNotReadyAndBringsNoAudio()
	{
		// music depends on sound, which the server lacks. So music never counts as downloaded and
		// no AudioManager is made.
		FailingTitle(Server("music 1 sound\nsound 2\n", "music"), "music");
		Assert.False(AssetBundleManager.instance.IsDownloaded("music"));
		Assert.Null(Object.FindObjectOfType<AudioManager>());
	}

	[Fact]
	public void J04_AFailedBundleEndsItsAssetLoadAndCanBeDownloadedAgain()
	{
		FailingTitle(Server("late 1 dep\ndep 2\n", "dep"), "late");
		string url = Object.FindObjectOfType<AssetBundleDownloader>().urlToServer;
		// An asset load from a bundle whose dependency failed must still complete and log no
		// errors.
		AssetBundleLoadRequestBase request = AssetBundleManager.instance.LoadAssetFromAssetBundleAsync(url, "late", "late", typeof(GameObject));
		Assert.True(StandIn.RunUntil(() => AssetBundleManager.instance.isCompletedLoadAsset, 10));
		Assert.True(request.IsDone());
		Assert.Empty(StandIn.errors);

		// The server is rewritten with late added, and one frame after DownloadAssetBundle late
		// counts as downloaded.
		Server("late 1 dep\ndep 2\n", "dep", "late");
		AssetBundleManager.instance.DownloadAssetBundle(url, "late");
		StandIn.Frame();
		Assert.True(AssetBundleManager.instance.IsDownloaded("late"));
	}

	[Fact]
	public void J05_StartLoadsInitAfterTheFadeAndDropsASecondRequest()
	{
		Scenes.Launch(data);
		StartScene title = DownloadedTitle("music");
		title.PushStartButton();
		StandIn.Frame();
		// This second LoadScene, made right after the start button's, must be dropped. The scene
		// goes from Title to Init after the fade, never to Main.
		GameManager.instance.LoadScene("Main", 0.6f);
		// Input is blocked during the fade by disabling the EventSystem.
		Assert.False(Object.FindObjectOfType<EventSystem>().enabled);
		Assert.Equal("Title", SceneManager.GetActiveScene().name);
		Assert.True(StandIn.RunUntil(() => !FadeManager.instance.isFading));
		Assert.Equal("Init", SceneManager.GetActiveScene().name);
		Assert.Equal("Init", GameManager.instance.NextSceneName);
		Assert.NotNull(AudioManager.instance);
	}

	[Fact]
	public void J06_CacheClearUnloadsTheBundlesAndGoesToTheCaution()
	{
		Scenes.Launch(data);
		StartScene title = DownloadedTitle("music", "effect");
		string error;
		// The bundle handle is taken before clearing, because IsDownloaded reports false
		// afterwards.
		AssetBundle music = AssetBundleManager.instance.GetDownloadedAssetBundle("music", out error).assetBundle;
		title.PushCacheClearButton();
		Assert.Contains(AudioManager.instance.transform.Find("SE/01_decide_1").GetComponent<AudioSource>().oneShots, c => c.name == "01_decide_1");
		Assert.True(music.unloaded);
		Assert.False(AssetBundleManager.instance.IsDownloaded("music"));
		// sound was never passed to the title, but it must be cleared as well.
		Assert.False(AssetBundleManager.instance.IsDownloaded("sound"));
		Assert.False(AssetBundleManager.instance.IsDownloaded("effect"));
		Assert.True(StandIn.RunUntil(() => SceneManager.GetActiveScene().name == "Caution"));
	}

	[Fact]
	public void J06_CacheClearUnloadsBundlesWhoseDependencyLandedFirstOrIsShared()
	{
		string[] names = { "stage", "chara", "music", "voice", "bgmpack" };
		// music and voice share bgmpack, and chara depends on stage, which is also requested on
		// its own.
		string server = Server("music 1 bgmpack\nvoice 2 bgmpack\nchara 3 stage\nstage 4\nbgmpack 5\n", names);
		Scenes.Launch(data);
		// Only the first four names are requested, so bgmpack arrives only as a dependency. All
		// five, including bgmpack, must be unloaded.
		StartScene title = Scenes.Title(server, names.Take(4).ToArray());
		StandIn.Frame();
		Assert.True(StandIn.RunUntil(() => GameObject.Find("StartButton").GetComponent<Button>().interactable));
		string error;
		List<AssetBundle> bundles = names.Select(n => AssetBundleManager.instance.GetDownloadedAssetBundle(n, out error).assetBundle).ToList();
		title.PushCacheClearButton();
		Assert.All(bundles, b => Assert.True(b.unloaded));
	}

	[Fact]
	public void J07_PauseOrQuitWipesSavedDataOnlyUntilTheTutorialEnds()
	{
		Scenes.Launch(data);
		SaveManager.Instance.SetInt("Fish", 3);
		// Pausing before the tutorial ends wipes saved data, so the relaunch reads Fish as its
		// default, 0.
		StandIn.Pause(true);
		Scenes.Launch(data);
		Assert.Equal(0, SaveManager.Instance.GetInt("Fish", 0));

		SaveManager.Instance.SetInt("Fish", 3);
		SaveManager.Instance.SetInt(GameManager.TUTORIAL_KEY, 1);
		PlayerPrefs.Save();
		// Once the tutorial key is saved, a pause and quit leave Fish at 3.
		Scenes.Launch(data);
		StandIn.Pause(true);
		Application.Quit();
		Scenes.Launch(data);
		Assert.Equal(3, SaveManager.Instance.GetInt("Fish", 0));
	}
}
