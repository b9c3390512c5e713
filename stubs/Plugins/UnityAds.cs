// Stands in for Unity Ads (Asset Store package 1.x, namespace UnityEngine.Advertisements): each call is
// logged; a shown video reports Advertisement.NextResult (Finished unless the host sets another).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		// Host side: what the next shown video reports.
		public static ShowResult NextResult = ShowResult.Finished;

		public static bool allowPrecache { get; set; }
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode = false)
		{
			Debug.Log("[Ad] Advertisement.Initialize " + appId + (testMode ? " test" : ""));
			isInitialized = true;
		}

		public static bool isReady(string zoneId = null)
		{
			return isInitialized;
		}

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Debug.Log("[Ad] Advertisement.Show " + (zoneId ?? "default") + " " + NextResult);
			if (options != null && options.resultCallback != null) options.resultCallback(NextResult);
		}
	}
}
