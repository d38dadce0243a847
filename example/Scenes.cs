using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes and prefabs hold in the editor, built on the engine stand-in:
/// the host's part, not game logic.
/// </summary>
public static partial class Scenes
{
	/// <summary>The asset-bundle server replacement copied beside the binaries.</summary>
	public static string BundleServerUrl
	{
		get { return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AssetBundleServer")).AbsoluteUri; }
	}

	/// <summary>A launch of the app: the first scene's GameManager wakes and creates the lasting managers.</summary>
	public static GameManager Launch(string dataPath)
	{
		StandIn.Launch(dataPath, "Title");
		return Add<GameManager>(new GameObject("GameManager"), "applicationVersion", "1.0.0");
	}

	/// <summary>Adds a component with its inspector values set before it wakes, as a scene loads it.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) StandIn.Set(c, (string)fields[i], fields[i + 1]);
		go.SetActive(active);
		return c;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>The title scene: gauge, loading object, version, buttons, the downloader and the audio prefabs.</summary>
	public static StartScene Title(string serverUrl, params string[] bundles)
	{
		new GameObject("EventSystem", typeof(EventSystem));
		var canvas = new GameObject("Canvas", typeof(Canvas));
		var gauge = Child(canvas, "Gauge");
		gauge.AddComponent<Image>().fillAmount = 0f;
		var loading = Child(canvas, "Loading");
		var version = Child(canvas, "Version").AddComponent<Text>();
		Child(canvas, "StartButton").AddComponent<Button>();
		Child(canvas, "CacheClearButton").AddComponent<Button>();
		Add<AssetBundleDownloader>(new GameObject("AssetBundleDownloader"), "downloadAssetBundleList", bundles, "_urlToServer", serverUrl);
		new GameObject("TitleSceneManager", typeof(TitleSceneManager));
		return Add<StartScene>(new GameObject("StartScene"),
			"gauge", gauge.transform, "LoadingObject", loading, "strMusicAssetBundleName", "music",
			"AudioManagerPrefab", AudioManagerPrefab(), "SoundChangeManagerPrefab", SoundChangeManagerPrefab(), "VersionText", version);
	}

	public static readonly string[] BgmNames = { "bgm_main", "bgm_run_start", "bgm_run_1", "bgm_run_2", "bgm_result", "bgm_gohuku_1", "bgm_gohuku_2" };

	public static readonly string[] SeNames = { "01_decide_1", "02_decide_2", "03_cancel", "04_get_fish", "05_jump", "06_jumper", "07_landing", "08_kawaraban_hit", "09_guard", "10_water_hit", "11_wear", "count_down" };

	/// <summary>The AudioManager prefab: an AudioSource a clip under "BGM" and "SE".</summary>
	public static GameObject AudioManagerPrefab()
	{
		GameObject prefab = StandIn.Prefab("AudioManager", typeof(AudioManager));
		foreach (string group in new[] { "BGM", "SE" })
		{
			GameObject parent = StandIn.Prefab(group);
			parent.transform.SetParent(prefab.transform, false);
			foreach (string clip in group == "BGM" ? BgmNames : SeNames)
			{
				GameObject source = StandIn.Prefab(clip, typeof(AudioSource));
				source.GetComponent<AudioSource>().clip = new AudioClip { name = clip };
				source.transform.SetParent(parent.transform, false);
			}
		}
		return prefab;
	}

	public static GameObject SoundChangeManagerPrefab()
	{
		GameObject prefab = StandIn.Prefab("SoundChangeManager", typeof(SoundChangeManager));
		SoundChangeManager manager = prefab.GetComponent<SoundChangeManager>();
		manager.bgmName = BgmNames;
		manager.seNameList = new[] { SeNames[0], SeNames[1], SeNames[2], SeNames[3], SeNames[4], SeNames[5], SeNames[6], SeNames[7], SeNames[8], SeNames[9] };
		return prefab;
	}
}
