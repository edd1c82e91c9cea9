// Stand-in for Prime31's Chartboost plugin (Prime31.Chartboost): per-location caches of
// interstitials, rewarded videos and more-apps pages; a shown rewarded video completes at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Chartboost
	{
		public static event Action<int> didCompleteRewardedVideoEvent;
		public static event Action<string, string> didFinishRewardedVideoEvent;
		internal static bool initialized;
		internal static readonly HashSet<string> cached = new HashSet<string>();

		public static void init(string appIdAndroid, string signatureAndroid, string appIdIOS, string signatureIOS, bool shouldRequestInterstitialsInFirstSession)
		{
			initialized = true;
		}

		static void Cache(string kind, string location) { if (initialized) cached.Add(kind + "/" + location); }
		static bool Show(string kind, string location)
		{
			if (!cached.Remove(kind + "/" + location)) return false;
			Engine.Print("Chartboost: " + kind + " shown at " + location);
			return true;
		}

		public static void cacheInterstitial(string location) { Cache("interstitial", location); }
		public static bool hasCachedInterstitial(string location) { return cached.Contains("interstitial/" + location); }
		public static void showInterstitial(string location) { Show("interstitial", location); }

		public static void cacheRewardedVideo(string location) { Cache("rewarded video", location); }
		public static bool hasCachedRewardedVideo(string location) { return cached.Contains("rewarded video/" + location); }
		public static void showRewardedVideo(string location)
		{
			if (!Show("rewarded video", location)) return;
			if (didCompleteRewardedVideoEvent != null) didCompleteRewardedVideoEvent(10);
			if (didFinishRewardedVideoEvent != null) didFinishRewardedVideoEvent(location, "completed");
		}

		public static void cacheMoreApps(string location) { Cache("more apps", location); }
		public static void showMoreApps(string location) { Show("more apps", location); }
	}
}
