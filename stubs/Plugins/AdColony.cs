// Stands in for the AdColony Unity plug-in (2.x): video ads for virtual currency (V4VC). Each call is
// logged; a V4VC video reports a finished view awarding 100 (AdColony.NextSuccess = false makes it
// report a failed one). It never reports a change of availability.
using UnityEngine;

public enum ADCVideoZoneType { }

public class AdColony : MonoBehaviour
{
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
	public delegate void V4VCResultDelegate(bool success, string currencyName, int currencyAwarded);

	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;
	public static V4VCResultDelegate OnV4VCResult;

	// Host side: what the next V4VC video reports.
	public static bool NextSuccess = true;
	const int REWARD = 100;

	static bool sConfigured;

	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
		Debug.Log("[Ad] AdColony.Configure " + app_id + " " + string.Join(",", zone_ids));
		sConfigured = true;
	}

	public static bool IsVideoAvailable(string zone_id)
	{
		return sConfigured;
	}

	public static bool ShowV4VC(bool popup_result, string zone_id)
	{
		Debug.Log("[Ad] AdColony.ShowV4VC " + zone_id + (NextSuccess ? " finished" : " failed"));
		if (OnV4VCResult != null) OnV4VCResult(NextSuccess, "Points", NextSuccess ? REWARD : 0);
		return true;
	}
}
