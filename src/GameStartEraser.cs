/*
 * On every collision, spawns a hit particle at the other object's position under this object's
 * parent; start text it hits is also untagged, hidden and given a sound.
 */
using UnityEngine;

public class GameStartEraser : MonoBehaviour {
	
	public float TEXT_ROT = 4000.0f;
	public float TEXT_CRASH_POWER = 1000.0f;

	[SerializeField]private ParticleSystem startHitEffect;
	
	void OnCollisionEnter(Collision col)
	{
		ParticleSystem p = (ParticleSystem)Instantiate (startHitEffect, col.transform.position , startHitEffect.transform.rotation);
		p.transform.parent = this.transform.parent;
		
		if( col.gameObject.tag == "StartText") {
			// Clearing the tag stops the same text from being handled by a later collision.
			col.gameObject.tag = "Untagged";
			col.gameObject.SetActive(false);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.START_EAT, false , 0 , 1 , 1.0f);
		}
	}
}
