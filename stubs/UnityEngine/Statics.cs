// Stand-in for the Unity engine (not Unity itself): the static services (Time, Application, Debug,
// PlayerPrefs kept in a file, Resources, Input set by the caller, Screen, GUI) and the scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return 1f / 60f; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get { return StandIn.frame; } }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static readonly List<string> openedURLs = new List<string>();

		public static string persistentDataPath { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

		/// <summary>Addresses opened so far, in order.</summary>
		public static IList<string> OpenedURLs { get { return openedURLs; } }

		public static void OpenURL(string url) { openedURLs.Add(url); }

		public static void Quit() { StandIn.Quit(); }

		/// <summary>Writes a blank image under persistentDataPath at the end of the frame, as Unity does.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(persistentDataPath, filename);
			StandIn.endOfFrame.Add(() => File.WriteAllBytes(path, new byte[0]));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Kept in memory, written to one file under persistentDataPath by Save(), read back at first use.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] kv = line.Split('\t');
							values[Decode(kv[0])] = Decode(kv[1]);
						}
					}
				}
				return values;
			}
		}

		static string Encode(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		static string Decode(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

		internal static void Unload() { values = null; }

		public static void SetString(string key, string value) { Values[key] = value; }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(kv => Encode(kv.Key) + "\t" + Encode(kv.Value)).ToArray());
		}
	}

	/// <summary>Returns what the caller registered with StandIn.Resource; there are no asset files.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			Object o;
			return StandIn.resources.TryGetValue(path, out o) ? o as T : null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	/// <summary>Touches, buttons and keys are set by the caller for the next frame.</summary>
	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key) || keysDown.Contains(key); }

		/// <summary>Input for the next frame (a touch lasts one frame; a held key until released).</summary>
		public static void AddTouch(Touch touch) { touches.Add(touch); }
		public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void HoldKey(KeyCode key, bool held) { if (held) keysHeld.Add(key); else keysHeld.Remove(key); }

		internal static void EndFrame()
		{
			touches.Clear();
			buttonsDown.Clear();
			keysDown.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			keysHeld.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public string name { get { return sceneName; } }
	}

	/// <summary>A load takes effect at the end of the frame; the caller builds the scene's objects in sceneLoaded.</summary>
	public static class SceneManager
	{
		internal static Scene active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		internal static void Clear() { sceneLoaded = null; }

		internal static void Loaded(Scene scene, LoadSceneMode mode)
		{
			if (sceneLoaded != null) sceneLoaded(scene, mode);
		}

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName)
		{
			StandIn.sceneLoads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, null));
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				LoadScene(sceneName);
				return new AsyncOperation();
			}
			var op = new AsyncOperation();
			StandIn.sceneLoads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
			return op;
		}
	}
}
