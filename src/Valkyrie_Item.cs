/*
 * While a skill is in use, the item's mass is set to 0.1. When the player touches it, a stop check
 * passes, and no skill is active or enabled, the item manager creates an item at the player's
 * position.
 */
using UnityEngine;

public class Valkyrie_Item : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (SingletonCustom<Challenge_PlayerManager>.Instance.IsUsingSkill()) {
			this.rigidbody.mass = 0.1f;
		}
	}

	void OnCollisionEnter(Collision col) { 
		if (col.gameObject.tag == Scene_Challenge.TAG_PLAYER) {
			
			if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopCheck() &&
				!SingletonCustom<Challenge_PlayerManager>.Instance.IsUsingSkill() &&
				SingletonCustom<Challenge_PlayerManager>.Instance.GetEnabledSkill() == Challenge_PlayerManager.SKILL_LIST.NONE) {

				SingletonCustom<Challenge_ItemManager>.Instance.CreateItem(col.gameObject.transform.position, false);
			}
		}
	}
}
