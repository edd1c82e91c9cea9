// Stand-ins for Unity Ads (UnityEngine.Advertisements) and Unity Analytics
// (UnityEngine.Cloud.Analytics): no ad network or analytics server is reached; what a player would
// see, and each event sent, is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool initialized;
		public static bool isSupported { get { return true; } }
		public static void Initialize(string appId) { initialized = true; Engine.Print("Unity Ads: initialized " + appId); }
		public static bool IsReady() { return initialized; }
		public static void Show() { Engine.Print("Unity Ads: video shown"); }
		public static void Show(string zoneId, ShowOptions options)
		{
			Engine.Print("Unity Ads: " + zoneId + " shown");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void StartSDK(string projectId) { Engine.Print("Analytics: started " + projectId); }
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Engine.Print("Analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
		}
	}
}
