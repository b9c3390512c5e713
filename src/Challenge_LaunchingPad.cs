/*
 * Once the player manager reports that the game has started, waits SHOT_DELAY seconds, then
 * activates the target object and sets its velocity to MOVE_POWER, only once.
 */
using UnityEngine;

public class Challenge_LaunchingPad : MonoBehaviour {

	[SerializeField] GameObject mObject;
	[SerializeField] private float SHOT_DELAY;
	[SerializeField] private Vector3 MOVE_POWER;
	private bool mShotFlg;
	private float mTime;

	// Use this for initialization
	void Awake () {
		mTime = 0f;
		mShotFlg = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (mShotFlg == false && SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg() == true){
			// The timer counts only after the start flag is set.
			mTime += Time.deltaTime;
			if(mTime >= SHOT_DELAY){
				mObject.SetActive (true);
				mObject.rigidbody.velocity = MOVE_POWER;
				mShotFlg = true;
			}
		}
	}
}
