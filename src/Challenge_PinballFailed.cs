/*
 * Fails the game when the player enters this trigger or stops inside it. A second instance with
 * RESET_PROCESS set acts as a reset zone: any collider entering it clears mEffectFlg on the linked
 * instance. Leaving the fail trigger sets the flag, so entering fails the game only after the
 * player has left once. Stopping inside fails the game whatever the flag.
 */
using UnityEngine;

public class Challenge_PinballFailed : MonoBehaviour {
	void OnTriggerEnter(Collider other) 
	{
		Debug.Log ("OnTriggerEnter");

		if (RESET_PROCESS) {
			mResetProcess.mEffectFlg = false;
		} else if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER) {
			if (mEffectFlg == true) {
				SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed (true);
			}
		}
	}
	
	void OnTriggerStay(Collider other) 
	{
		if (RESET_PROCESS) {

		} else if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER && other.transform.parent.GetComponent<Challenge_Player>().IsStop()) {
			SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed (true);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER) {
			mEffectFlg = true;
		}


	}

	[SerializeField] private bool RESET_PROCESS;
	[SerializeField] private Challenge_PinballFailed mResetProcess;
	private bool mEffectFlg;
}
