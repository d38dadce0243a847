// Stand-in for the Unity engine (not Unity itself): WWW over file:// and http://, WWWForm, the bundle
// cache and a plain-text asset-bundle format. A bundle file lists its asset names, one a line; the
// manifest bundle lists "bundle hash dependency..." a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly System.Collections.Specialized.NameValueCollection fields = new System.Collections.Specialized.NameValueCollection();
		public void AddField(string fieldName, string value) { fields.Add(fieldName, value); }
	}

	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		internal static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();

		readonly Task<byte[]> task;
		AssetBundle bundle;

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				var source = new TaskCompletionSource<byte[]>();
				try { source.SetResult(File.ReadAllBytes(new Uri(url).LocalPath)); }
				catch (Exception e) { source.SetException(e); }
				task = source.Task;
			}
			else
			{
				var client = new WebClient();
				task = form == null ? client.DownloadDataTaskAsync(url) : client.UploadValuesTaskAsync(url, "POST", form.fields);
			}
		}

		WWW(string url, byte[] cached) : this(url)
		{
			if (cached != null) task = Task.FromResult(cached);
		}

		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
		{
			string key = url + "#" + hash;
			byte[] cached;
			cache.TryGetValue(key, out cached);
			var www = new WWW(url, cached);
			if (cached == null && www.task.Status == TaskStatus.RanToCompletion) cache[key] = www.task.Result;
			return www;
		}

		public override bool keepWaiting { get { return !isDone; } }
		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }

		public string error
		{
			get
			{
				if (!task.IsFaulted) return null;
				Exception e = task.Exception.GetBaseException();
				return e is FileNotFoundException || e is DirectoryNotFoundException ? "404 Not Found" : e.Message;
			}
		}

		public byte[] bytes { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && error == null) bundle = new AssetBundle(Path.GetFileName(new Uri(url).LocalPath), text);
				return bundle;
			}
		}

		/// <summary>
		/// Does nothing here; Unity's Dispose stops the request and frees its data.
		/// </summary>
		public void Dispose() { }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool CleanCache()
		{
			WWW.cache.Clear();
			return true;
		}
	}

	public sealed class AssetBundle : Object
	{
		readonly string[] lines;
		public bool unloaded { get; private set; }

		internal AssetBundle(string name, string text)
		{
			this.name = name;
			lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
		}

		/// <summary>The caller's prefab registered under the asset's name, else a blank GameObject.</summary>
		public Object LoadAsset(string name)
		{
			if (!lines.Contains(name)) return null;
			Object registered;
			if (StandIn.resources.TryGetValue(name, out registered)) return registered;
			return StandIn.Prefab(name);
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			Object asset;
			if (type == typeof(AssetBundleManifest)) asset = new AssetBundleManifest(lines);
			else if (type == typeof(GameObject) || type == typeof(Object)) asset = LoadAsset(name);
			else
			{
				asset = lines.Contains(name) ? (Object)Activator.CreateInstance(type, true) : null;
				if (asset != null) asset.name = name;
			}
			return new AssetBundleRequest { asset = asset, isDone = true };
		}

		/// <summary>
		/// Only sets the flag; with true, Unity also destroys the objects loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
	}

	public sealed class AssetBundleManifest : Object
	{
		readonly Dictionary<string, string[]> entries = new Dictionary<string, string[]>();

		internal AssetBundleManifest(IEnumerable<string> lines)
		{
			foreach (string line in lines)
			{
				string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				entries[parts[0]] = parts.Skip(1).ToArray();
			}
		}

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			string[] e;
			return new Hash128(entries.TryGetValue(assetBundleName, out e) && e.Length > 0 ? e[0] : "0");
		}

		public string[] GetAllDependencies(string assetBundleName)
		{
			string[] e;
			// Gives just the names on the bundle's own line; Unity's also includes the
			// dependencies of those dependencies.
			return entries.TryGetValue(assetBundleName, out e) ? e.Skip(1).ToArray() : new string[0];
		}
	}
}
