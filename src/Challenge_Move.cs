/*
 * Moves a rigidbody in one of three modes chosen by inspector flags: a single launch at
 * MOVE_SPEED, a cosine velocity swing, or constant velocity that can snap back to the start
 * position. Motion begins after an optional wait for game start plus START_DERAY seconds. The body
 * is stopped whenever the stage manager reports a clear or a failure.
 */
using UnityEngine;

public class Challenge_Move : MonoBehaviour
{
	[SerializeField] private Vector3 MOVE_SPEED;
	[SerializeField] private bool ROOP;
	[SerializeField] private Vector3 ROOP_POS;
	[SerializeField] private bool GET_TO;
	[SerializeField] private Vector3 GET_TO_RANGE;
	[SerializeField] private bool SHOT;
	private bool mShotFlg;
	private Vector3 mDefPos;
	[SerializeField] private float START_DERAY;
	private float mTime;
	[SerializeField] private bool START_WAIT;

	// Use this for initialization
	void Start ()
	{
		mDefPos = transform.position;
		rigidbody.centerOfMass = Vector3.zero;
		mTime = 0f;
	}

	void Update ()
	{
		if (START_WAIT == true && !SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg())
		{
			return;
		}

		if (SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() == true || SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() == true || SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile () == true) {
			// Velocity is zeroed every frame while the game is over, so the body stays still.
			rigidbody.velocity = CalcManager.mVector3Zero;
			return;
		}

		// The delay clock counts only once the start wait has passed.
		mTime += Time.deltaTime;
		if (mTime < START_DERAY)
		{
			return;
		}

		if (SHOT == true) {
			if (mShotFlg == false) {
				rigidbody.velocity = MOVE_SPEED;
				mShotFlg = true;
			}
		} else if (GET_TO == true) {
			// Each velocity axis is cos(speed × elapsed) × range, so the body swings back and
			// forth. With MOVE_SPEED.x of π and a range of 2, x velocity is 2 at t=0 and -2 at
			// t=1.
			CalcManager.mCalcVector3.x = Mathf.Cos (MOVE_SPEED.x * TIME ()) * GET_TO_RANGE.x;
			CalcManager.mCalcVector3.y = Mathf.Cos (MOVE_SPEED.y * TIME ()) * GET_TO_RANGE.y;
			CalcManager.mCalcVector3.z = Mathf.Cos (MOVE_SPEED.z * TIME ()) * GET_TO_RANGE.z;
			rigidbody.velocity = CalcManager.mCalcVector3;
		} else {
			rigidbody.velocity = MOVE_SPEED;
			if (ROOP == true) {
				// Once the body is as far from its start as ROOP_POS is long, it is put back at
				// the start. Only the length of ROOP_POS is used, not its direction.
				if (Vector3.Distance (mDefPos, transform.position) >= Vector3.Distance (mDefPos, mDefPos + ROOP_POS)) {
					transform.position = mDefPos;
				}
			}
		}
	}
	
	/// <summary>
	/// Time since the delay ended, so the cosine starts at its peak.
	/// </summary>
	private float TIME()
	{
		return mTime - START_DERAY;
	}
}
