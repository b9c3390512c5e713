// Stands in for the i-mobile SDK Unity plug-in (banner, inline, full-screen and wall ads): each call is logged.
using UnityEngine;

public class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Inline }
	public enum AdAlignPosition { CENTER }
	public enum AdValignPosition { TOP, BOTTOM }

	static int sLastViewId;

	public static void addObserver(string gameObjectName) { Debug.Log("[Ad] IMobile.addObserver " + gameObjectName); }
	public static void register(string partnerId, string mediaId, string spotId) { Debug.Log("[Ad] IMobile.register " + spotId); }
	public static void registerInline(string partnerId, string mediaId, string spotId) { Debug.Log("[Ad] IMobile.registerInline " + spotId); }
	public static void registerFullScreen(string partnerId, string mediaId, string spotId) { Debug.Log("[Ad] IMobile.registerFullScreen " + spotId); }
	public static void start(string spotId) { Debug.Log("[Ad] IMobile.start " + spotId); }
	public static void stop(string spotId) { Debug.Log("[Ad] IMobile.stop " + spotId); }
	public static void show(string spotId) { Debug.Log("[Ad] IMobile.show " + spotId); }

	// Shows an inline ad and answers its view id.
	public static int show(string spotId, AdType adType, AdAlignPosition alignPosition, AdValignPosition valignPosition, bool sizeAdjust)
	{
		// Unlike the real SDK, no ad is shown. The view id is only a counter, 1 for the first
		// call, and setVisibility just logs it.
		sLastViewId++;
		Debug.Log("[Ad] IMobile.show " + spotId + " " + adType + " " + alignPosition + " " + valignPosition + " view " + sLastViewId);
		return sLastViewId;
	}

	public static void setVisibility(int adViewId, bool visible) { Debug.Log("[Ad] IMobile.setVisibility view " + adViewId + " " + visible); }
}

public class IMobileIconParams
{
}
