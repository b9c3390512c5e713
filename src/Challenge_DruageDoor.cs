/*
 * Plays a hit sound whenever an object tagged as the player enters this trigger.
 */
using UnityEngine;

public class Challenge_DruageDoor : MonoBehaviour {
	
	void OnTriggerEnter(Collider _col) {
		if (_col.tag == Scene_Challenge.TAG_PLAYER) {

			//音再生
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT05, false, 0, 1, 1);
		}
	}
}
