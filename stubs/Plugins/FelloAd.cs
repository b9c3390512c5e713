// Stands in for the Fello SDK component (ads and push notifications): each call is logged.
using UnityEngine;

public class FelloAd : MonoBehaviour
{
	public void SetAdEnabled(bool enabled) { Debug.Log("[Ad] Fello.SetAdEnabled " + enabled); }
	public void SetNotificationsEnabled(bool enabled) { Debug.Log("[Ad] Fello.SetNotificationsEnabled " + enabled); }
}
