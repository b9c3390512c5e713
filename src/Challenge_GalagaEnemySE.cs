/*
 * Plays an item-pickup sound when an object tagged as the player enters this trigger.
 */
using UnityEngine;

public class Challenge_GalagaEnemySE : MonoBehaviour {

	void OnTriggerEnter(Collider _col) {
		if (_col.tag == Scene_Challenge.TAG_PLAYER) {
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ITEM_GET02, false, 0, 1, 1);
		}
	}
}
