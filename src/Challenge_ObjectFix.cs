/*
 * Holds objects that stay inside its trigger. Each new collider whose parent exists and is not the
 * player is listed with a timer. After one second inside, its parent's rigidbody is removed and
 * the collider's object is reparented under this one. Leaving the trigger removes its entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class Challenge_ObjectFix : MonoBehaviour
{
	/// <summary>
	/// mObj and mHitTime are parallel lists that must stay in step. Every Add and RemoveAt touches
	/// both at the same index.
	/// </summary>
	List<GameObject> mObj = new List<GameObject> ();
	List<float> mHitTime = new List<float> ();

	void Update()
	{
		for (int i = 0; i < mObj.Count; i++) {
			Debug.Log ("mObj : " + i);
			mHitTime [i] += Time.deltaTime;

			// The timer keeps running past one second, so this block repeats every frame while the
			// entry remains.
			if (mHitTime [i] >= 1f) {
				if(mObj[i].transform.parent.rigidbody){
					Destroy (mObj[i].transform.parent.rigidbody);
				}
				mObj[i].transform.parent = transform;
			}

		}
	}

	void OnTriggerEnter(Collider other) {
		Debug.Log ("Challenge_ObjectFix : Enter : " + other.gameObject);
		// CheckHitObj returns false for an object already listed, so the same collider is never
		// added twice.
		if (CheckHitObj (other.gameObject)) {
			if (other.transform.parent && other.transform.parent.tag != Scene_Challenge.TAG_PLAYER) {
				Debug.Log ("Fix");

				mObj.Add (other.gameObject);

				mHitTime.Add (0f);
			}
		}
	}

	void OnTriggerStay(Collider other) 
	{
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log ("Challenge_ObjectFix : Exit : " + other.gameObject);
		for (int i = 0; i < mObj.Count; i++) {
			if (mObj [i] == other.gameObject) {

				mObj.RemoveAt(i);
				
				mHitTime.RemoveAt(i);
			}
		}
	}

	bool CheckHitObj(GameObject _inObj)
	{
		for (int i = 0; i < mObj.Count; i++) {
			if(mObj[i] == _inObj){
				return false;
			}
		}
		
		return true;
	}
}
