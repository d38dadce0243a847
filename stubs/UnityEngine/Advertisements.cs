// Stand-in for Unity Ads 2.x (UnityEngine.Advertisements), an ad service: only the members the
// scripts call. Nothing is played: Initialize makes the service ready at once, and Show, once it is
// initialised, reports Finished to the callback (Failed before). StandIn.Launch resets it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>The placement ids of the ads shown, in order (null: the default, skippable placement).</summary>
		public static readonly List<string> shownPlacements = new List<string>();

		/// <summary>The game id given to Initialize.</summary>
		public static string gameId { get; private set; }

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			Advertisement.gameId = gameId;
			isInitialized = true;
		}

		public static bool IsReady() { return IsReady(null); }
		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			bool ready = IsReady(placementId);
			if (ready) shownPlacements.Add(placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
		}

		internal static void Reset()
		{
			shownPlacements.Clear();
			gameId = null;
			isInitialized = false;
		}
	}
}
