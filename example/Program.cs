using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: launches the game as the first scene would, shows the title until its download ends,
/// then presses start and runs until "Init" is the active scene.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string dataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-example");
		Scenes.Launch(dataPath);
		StartScene title = Scenes.Title(Scenes.BundleServerUrl, "music", "effect");
		Image gauge = title.gauge.GetComponent<Image>();
		StandIn.Frame();
		StandIn.RunUntil(() => GameObject.Find("StartButton").GetComponent<Button>().interactable);
		Console.WriteLine("gauge: " + gauge.fillAmount);
		Console.WriteLine("user ID: " + GameManager.instance.userID);
		Console.WriteLine("version: " + GameObject.Find("Version").GetComponent<Text>().text);
		title.PushStartButton();
		StandIn.RunUntil(() => SceneManager.GetActiveScene().name == "Init");
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		return SceneManager.GetActiveScene().name == "Init" ? 0 : 1;
	}
}
