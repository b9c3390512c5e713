/*
 * Spins a rigidbody at ROT_SPEED once START_DERAY seconds have passed, after an optional wait for
 * game start. While waiting, and on game failure or clear, its angular velocity is zeroed every
 * frame.
 */
using UnityEngine;

public class Challenge_Rot : MonoBehaviour 
{
	public Vector3 ROT_SPEED;
	[SerializeField] private float START_DERAY;
	private float mTime;
	[SerializeField] private bool START_WAIT;
	private Vector3 mCenterOfMass;
	
	// Use this for initialization
	void Start () 
	{
		rigidbody.centerOfMass = mCenterOfMass = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ((START_WAIT == true && !SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg ()) || 
			SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed () == true || 
			SingletonCustom<Challenge_StageManager>.Instance.IsGameClear () == true) {
			rigidbody.angularVelocity = CalcManager.mVector3Zero;
			return;	
		}

		// The delay clock runs only while spinning is allowed, so time spent waiting or after game
		// over does not count.
		mTime += Time.deltaTime;
		if (mTime >= START_DERAY) {
			rigidbody.angularVelocity = ROT_SPEED;
		}
	}
}
