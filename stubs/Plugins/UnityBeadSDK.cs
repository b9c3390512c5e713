// Stands in for the Bead ad SDK Unity plug-in (480 interstitial ads): each call is logged.
using UnityEngine;

public class UnityBeadSDK
{
	public void initializeBead480AD(string sid) { Debug.Log("[Ad] Bead.initializeBead480AD " + sid); }
	public void show480AD() { Debug.Log("[Ad] Bead.show480AD"); }
}
