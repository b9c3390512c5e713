/*
 * On contact, a TargetPack's velocity is replaced by one tenth of its x speed, −1.5 in y and 0.5
 * in z, while a MyPack halves the game-wide Time.timeScale. When contact with either kind ends,
 * the time scale goes back to 1.
 */
using UnityEngine;

public class MainSlowdownCheck : MonoBehaviour {

	public ParticleSystem[] mStrikeEffect;

	public void OnCollisionEnter(Collision _col)
	{
		if (_col.gameObject.tag == "TargetPack") {
			CalcManager.mCalcVector3.x = _col.gameObject.rigidbody.velocity.x * 0.1f;
			CalcManager.mCalcVector3.y = -1.5f;
			CalcManager.mCalcVector3.z = 0.5f;
			_col.gameObject.rigidbody.velocity = CalcManager.mCalcVector3;
			Debug.Log("Define.TAG_TARGET_PACK");
		}
		else if (_col.gameObject.tag == "MyPack") {

			// Time.timeScale is global, so every scaled timer and physics step slows, not just
			// this pack.
			Time.timeScale = 0.5f;
			Debug.Log("スロウううううううう");
		}

	}

	public void OnCollisionExit(Collision _col)
	{
		// Ending contact with a TargetPack also resets the time scale to 1.
		if (_col.gameObject.tag == "TargetPack" || _col.gameObject.tag == "MyPack") {
			Time.timeScale = 1.0f;
			
		}
	}

}
