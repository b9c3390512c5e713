/*
 * Moves this rigidbody in one of three patterns chosen in the inspector, and keeps the player's
 * eraser placed on it while the eraser is on standby. Start hides the eraser's appear effect,
 * freezes its arrow rotation and parents its turn effect here. Movement waits for game start when
 * START_WAIT is set, and then for START_DERAY seconds. SHOT fires the object once at MOVE_SPEED,
 * and GET_TO drives each axis with a cosine. Otherwise the object moves at a constant MOVE_SPEED
 * and, when ROOP is set, jumps back to its start.
 */
using UnityEngine;

public class Challenge_Galaxip : MonoBehaviour {

	[SerializeField]
	private Vector3 MOVE_SPEED;

	[SerializeField]
	private bool ROOP;
	[SerializeField]
	private Vector3 ROOP_POS;

	[SerializeField]
	private bool GET_TO;
	[SerializeField]
	private Vector3 GET_TO_RANGE;

	[SerializeField]
	private bool SHOT;
	private bool mShotFlg;

	private Vector3 mDefPos;

	[SerializeField]
	private float START_DERAY;
	private float mTime;

	[SerializeField]
	private bool START_WAIT;

	// Use this for initialization
	void Start () {
		this.mDefPos = this.transform.position;

		this.rigidbody.centerOfMass = Vector3.zero;

		this.mTime = 0f;

		SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().GetEraserEffect().SetVisibleAppearEffect(false);
		SingletonCustom<Challenge_PlayerManager>.Instance.SetEraserArrowFreezeRotFlg(true);
		SingletonCustom<Challenge_PlayerManager>.Instance.SetParentTurnEffect(transform);
	}

	void Update () {
		// This runs before the checks below, so the eraser stays locked on x even while the stage
		// is over or waiting.
		CalcManager.mCalcVector3 = SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().rigidbody.velocity;
		CalcManager.mCalcVector3.x = 0f;
		SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().rigidbody.velocity = CalcManager.mCalcVector3;
		SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().rigidbody.freezeRotation = true;

		if ( (this.START_WAIT && !SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg()) ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile()) {

			this.rigidbody.velocity = Vector3.zero;
			return; 
		}

		// mTime advances only past the early return, so time spent stopped does not count toward
		// START_DERAY.
		this.mTime += Time.deltaTime;

		if (this.mTime < this.START_DERAY) {
			return;
		}

		if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStandby()) {
			SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.position = this.transform.position;
			SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().rigidbody.velocity = Vector3.zero;
			SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().rigidbody.angularVelocity = Vector3.zero;
		}

		// SHOT takes priority over GET_TO. With neither set, the linear path runs.
		if (this.SHOT) {
			if (!this.mShotFlg) {
				// Velocity is set only once. The body then coasts under physics, because mShotFlg
				// is never cleared.
				rigidbody.velocity = MOVE_SPEED;
				mShotFlg = true;
			}
		} else if (GET_TO) {
			// Velocity follows the cosine, not position. With MOVE_SPEED.x at 2 and GET_TO_RANGE.x
			// at 3, the x velocity is 3cos(2t), so x swings as 1.5sin(2t).
			CalcManager.mCalcVector3.x = Mathf.Cos(this.MOVE_SPEED.x * TIME()) * this.GET_TO_RANGE.x;
			CalcManager.mCalcVector3.y = Mathf.Cos(this.MOVE_SPEED.y * TIME()) * this.GET_TO_RANGE.y;
			CalcManager.mCalcVector3.z = Mathf.Cos(this.MOVE_SPEED.z * TIME()) * this.GET_TO_RANGE.z;
			this.rigidbody.velocity = CalcManager.mCalcVector3;
		} else {
			this.rigidbody.velocity = MOVE_SPEED;

			// Only the length of ROOP_POS matters. With ROOP_POS at (0,0,10), the object returns
			// to its start after moving 10 units in any direction.
			if (ROOP && Vector3.Distance(mDefPos, transform.position) >= Vector3.Distance(mDefPos, mDefPos + ROOP_POS)) {
				transform.position = mDefPos;
			}
		}


	}

	float TIME() {
		// Seconds since the start delay ended. It begins at 0, so each cosine starts at full
		// GET_TO_RANGE.
		return this.mTime - this.START_DERAY;
	}

}
