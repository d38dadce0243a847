// Stand-in for the Adfurikun ad SDK: only the members AdfurikunManager calls. Nothing is displayed.
// AdfurikunUtility keeps the banners added and whether each is shown, and a log of every show and
// hide; an interstitial or wall ad closes on the next frame, as if the user closed it, and the close
// method is called back by name on the object handed to the SDK.
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunBannerAd
{
	/// <summary>The banner's Android animation; the scripts only pass on the inspector's value.</summary>
	public enum AndroidTransition { NOTHING }
}

public class AdfurikunUtility : MonoBehaviour
{
	public sealed class Banner
	{
		public string appId;
		public float x, y, width, height;
		public AdfurikunBannerAd.AndroidTransition transition;
		public bool shown;
	}

	/// <summary>The banners added, by index.</summary>
	public readonly List<Banner> banners = new List<Banner>();

	/// <summary>Every call in order: "showBanner 0", "hideBanner 0", "showInters 0", "showWall", and "close AdfurikunIntersAdClose".</summary>
	public readonly List<string> log = new List<string>();

	/// <summary>Interstitial and wall ads open now, closed at the next Update.</summary>
	readonly List<KeyValuePair<GameObject, string>> open = new List<KeyValuePair<GameObject, string>>();

	public int openAds { get { return open.Count; } }

	public void addCustomSizeAd(string appId, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool flag)
	{
		banners.Add(new Banner { appId = appId, x = x, y = y, width = width, height = height, transition = transition });
	}

	public void showBannerAd(int index) { SetBanner(index, true); }
	public void hideBannerAd(int index) { SetBanner(index, false); }

	public void showIntersAd(GameObject receiver, int index)
	{
		log.Add("showInters " + index);
		open.Add(new KeyValuePair<GameObject, string>(receiver, "AdfurikunIntersAdClose"));
	}

	public void showWallAd(GameObject receiver)
	{
		log.Add("showWall");
		open.Add(new KeyValuePair<GameObject, string>(receiver, "AdfurikunWallAdClose"));
	}

	void SetBanner(int index, bool shown)
	{
		log.Add((shown ? "showBanner " : "hideBanner ") + index);
		if (index >= 0 && index < banners.Count) banners[index].shown = shown;
	}

	void Update()
	{
		KeyValuePair<GameObject, string>[] closing = open.ToArray();
		open.Clear();
		foreach (KeyValuePair<GameObject, string> ad in closing)
		{
			log.Add("close " + ad.Value);
			if (ad.Key) ad.Key.SendMessage(ad.Value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
