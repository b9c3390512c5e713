/*
 * Drives a formation of enemies. The whole group moves left and right in short pushes, and at
 * random intervals the next enemy in list order breaks away, curves outward and then homes on
 * where the player was. The parent rigidbody and every enemy still in formation receive the same
 * velocity changes, so they move together. mEnemyMoveFlg holds each enemy's state: 0 in formation,
 * 1 turning out, 2 heading for a target until within 0.5, and 3 steering at a fixed point. Nothing
 * runs before the game starts, and once the stage ends, all velocities are zeroed every frame.
 */
using UnityEngine;
using System;

public class Challenge_GalagaEnemy : MonoBehaviour {

	[SerializeField, Label("敵リスト")]
	private GameObject[] mEnemy;
	/// <summary>
	/// Local positions of each enemy, captured in Start.
	/// </summary>
	private Vector3[] mEnemyDefPos;

	[SerializeField, Label("横移動範囲")]
	private float HORIZONTAL_LENGTH;
	[SerializeField, Label("横移動速度")]
	private float HORIZONTAL_MOVE_SPEED;
	[SerializeField, Label("横移動インターバル")]
	private float HORIZONTAL_MOVE_INTERVAL;
	/// <summary>
	/// Counts down to the next horizontal push. mHorizontalStopInterval counts down to the moment
	/// velocities are zeroed again.
	/// </summary>
	private float mHorizontalMoveInterval;
	private float mHorizontalStopInterval;
	/// <summary>
	/// 0 pushes right and 1 pushes left. The value flips once the group passes ±HORIZONTAL_LENGTH.
	/// </summary>
	private int mMoveType;

	private int[] mEnemyMoveFlg;
	/// <summary>
	/// Index of the next enemy to break away. Enemies leave in array order, and this count never
	/// decreases.
	/// </summary>
	private int mEnemyMoveCnt;

	[SerializeField, Label("敵移動インターバル")]
	private float ENEMY_MOVE_INTERVAL;
	private float mEnemyMoveInterval;

	private Vector3[] mEnemyMoveTarget;
	private Vector3[] mEnemyMoveDir;

	[SerializeField, Label("敵旋回速度")]
	private float ENEMY_ROT_SPEED;
	[SerializeField, Label("敵個動速度")]
	private float ENEMY_MOVE_SPEED;
	[SerializeField, Label("敵旋回距離")]
	private float ENEMY_TURN_LENGTH;

	[SerializeField, Label("プレイヤー")]
	private Transform mPlayer;

	private float[] mEnemyMoveTime;

	// Use this for initialization
	void Awake () {
		mMoveType = 0;
		// All per-enemy arrays are sized from mEnemy in Awake, so the inspector list must already
		// be filled when the object wakes.
		mEnemyMoveFlg = new int [mEnemy.Length];

		mEnemyMoveTarget = new Vector3[mEnemy.Length];
		mEnemyMoveDir = new Vector3[mEnemy.Length];

		mEnemyDefPos = new Vector3[mEnemy.Length];

		mEnemyMoveTime = new float[mEnemy.Length];
	}

	void Start() {
		// The first break-away comes after a random delay between one and two times
		// ENEMY_MOVE_INTERVAL.
		mEnemyMoveInterval = UnityEngine.Random.Range(ENEMY_MOVE_INTERVAL, ENEMY_MOVE_INTERVAL * 2f);

		for (int i = 0; i < mEnemy.Length; i++) {
			mEnemyDefPos[i] = mEnemy[i].transform.localPosition;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (!SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg()) {

			return;
		}

		if (SingletonCustom<Challenge_StageManager>.Instance.IsGameClear()||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile()) {
			CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
			this.rigidbody.velocity = CalcManager.mCalcVector3;
			for (int i = 0; i < mEnemy.Length; i++) {
				mEnemy[i].rigidbody.velocity = CalcManager.mCalcVector3;
			}
			return;
		}

		// Both timers start at 0 and go negative on the first frame, so that frame first stops the
		// group and then pushes it.
		mHorizontalStopInterval -= Time.deltaTime;
		// Stop phase: velocity is zeroed once 20% of the interval has passed. With
		// HORIZONTAL_MOVE_INTERVAL at 1, the group moves for 0.2 s and then rests for 0.8 s.
		if (mHorizontalStopInterval < 0) {
			CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
			this.rigidbody.velocity = CalcManager.mCalcVector3;
			for (int i = 0; i < mEnemy.Length; i++) {
				if (mEnemyMoveFlg[i] == 0) {
					mEnemy[i].rigidbody.velocity = CalcManager.mCalcVector3;
				}
			}
		}

		mHorizontalMoveInterval -= Time.deltaTime;
		if (mHorizontalMoveInterval < 0) {
			CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
			switch (mMoveType) {
			case 0:
				CalcManager.mCalcVector3.x = HORIZONTAL_MOVE_SPEED;
				// The direction flips only after the limit has been passed, so this push still
				// goes the old way and the next push reverses.
				if (this.transform.localPosition.x >= HORIZONTAL_LENGTH) {
					mMoveType = (mMoveType + 1) % 2;
				}
				break;
			case 1:
				CalcManager.mCalcVector3.x = -HORIZONTAL_MOVE_SPEED;
				if (this.transform.localPosition.x <= -HORIZONTAL_LENGTH) {
					mMoveType = (mMoveType + 1) % 2;
				}
				break;
			}
			// VelocityChange applies the step instantly, regardless of mass. Because the stop
			// phase has zeroed velocity by now, each push sets the speed to HORIZONTAL_MOVE_SPEED.
			this.rigidbody.AddForce(CalcManager.mCalcVector3, ForceMode.VelocityChange);

			for (int i = 0; i < mEnemy.Length; i++) {
				if (mEnemyMoveFlg[i] == 0) {
					mEnemy[i].rigidbody.AddForce(CalcManager.mCalcVector3, ForceMode.VelocityChange);
				}
			}
			this.mHorizontalMoveInterval = HORIZONTAL_MOVE_INTERVAL;
			this.mHorizontalStopInterval = this.HORIZONTAL_MOVE_INTERVAL * 0.2f;
		}

		mEnemyMoveInterval -= Time.deltaTime;

		// The count check stops launches after the last enemy, so later timer expiries do nothing.
		if (mEnemyMoveInterval < 0 && mEnemyMoveCnt < mEnemyMoveFlg.Length) {
			mEnemyMoveFlg[mEnemyMoveCnt] = 1;

			// Enemies to the right of the formation's center curve out to the right, and the
			// others to the left. The target is offset by ENEMY_TURN_LENGTH on x and on -z.
			if (mEnemy[mEnemyMoveCnt].transform.position.x > transform.position.x) {
				mEnemyMoveTarget[mEnemyMoveCnt] = mEnemy[mEnemyMoveCnt].transform.position + (Vector3.right - Vector3.forward) * ENEMY_TURN_LENGTH;
			} else {
				mEnemyMoveTarget[mEnemyMoveCnt] = mEnemy[mEnemyMoveCnt].transform.position + (Vector3.left - Vector3.forward) * ENEMY_TURN_LENGTH;
			}

			mEnemyMoveDir[mEnemyMoveCnt] = -Vector3.forward;

			mEnemyMoveCnt++;
			this.mEnemyMoveInterval = UnityEngine.Random.Range(ENEMY_MOVE_INTERVAL, ENEMY_MOVE_INTERVAL * 2f);
		}

		for (int i = 0; i < mEnemy.Length; i++) {
			switch (mEnemyMoveFlg[i]) {
			case 1:
				// Each frame the heading turns toward the target by the fixed fraction
				// ENEMY_ROT_SPEED, and the speed stays at ENEMY_MOVE_SPEED.
				mEnemyMoveDir[i] = Vector3.Slerp(mEnemyMoveDir[i], (mEnemyMoveTarget[i] - mEnemy[i].transform.position).normalized, ENEMY_ROT_SPEED);
				// LookAt targets a point behind the enemy, so its forward axis faces opposite to
				// its direction of travel.
				mEnemy[i].transform.LookAt(mEnemy[i].transform.position - mEnemyMoveDir[i]);
				mEnemy[i].rigidbody.velocity = mEnemyMoveDir[i] * ENEMY_MOVE_SPEED;
				mEnemyMoveTime[i] += Time.deltaTime;
				// After 2 s of turning out, the target switches to the player's current position,
				// flattened to the enemy's height, and state 3 takes over.
				if (mEnemyMoveTime[i] >= 2f) {
					CalcManager.mCalcVector3 = mPlayer.position;
					CalcManager.mCalcVector3.y = mEnemy[i].transform.position.y;
					mEnemyMoveTarget[i] = CalcManager.mCalcVector3;
					mEnemyMoveFlg[i] = 3;
				}
				break;
			case 2:
				mEnemyMoveDir[i] = Vector3.Slerp(mEnemyMoveDir[i], (mEnemyMoveTarget[i] - mEnemy[i].transform.position).normalized, ENEMY_ROT_SPEED);
				mEnemy[i].transform.LookAt(mEnemy[i].transform.position - mEnemyMoveDir[i]);
				mEnemy[i].rigidbody.velocity = mEnemyMoveDir[i] * ENEMY_MOVE_SPEED;

				if (Vector3.Distance(mEnemy[i].transform.position, mEnemyMoveTarget[i]) <= 0.5f) {
					CalcManager.mCalcVector3 = mPlayer.position;
					CalcManager.mCalcVector3.y = mEnemy[i].transform.position.y;
					mEnemyMoveTarget[i] = CalcManager.mCalcVector3;
					mEnemyMoveFlg[i] = 3;
				}
				break;
			// State 3 has no exit, and its stored target is never updated again.
			case 3:
				mEnemyMoveDir[i] = Vector3.Slerp(mEnemyMoveDir[i], (mEnemyMoveTarget[i] - mEnemy[i].transform.position).normalized, ENEMY_ROT_SPEED);
				mEnemy[i].transform.LookAt(mEnemy[i].transform.position - mEnemyMoveDir[i]);
				mEnemy[i].rigidbody.velocity = mEnemyMoveDir[i] * ENEMY_MOVE_SPEED;
				break;
			}
		}
	}
}
