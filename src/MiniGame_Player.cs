/*
 * A rigidbody eraser run through StateBaseClass states. The caller moves it along with the public
 * STATE_ methods and reads it back with the Is… queries. Init stores the spawn pose that ResetPuck
 * later restores. A stop or a drop counts as final only once its timer reaches DECISION_TIME, so a
 * brief pause or touch of the goal check is not yet a result. Callers wait for IsStopDecision or
 * IsDropDecision.
 */
using UnityEngine;

/// <summary>
/// The mini game's eraser, after Challenge_Player: appear, standby, stop check, stop and drop.
/// It comes back to where it was made on every appear but the first.
/// </summary>
public class MiniGame_Player : StateBaseClass
{
	private float STOP_SPEED = 0.05f;		// 停止チェック
	private float APPER_TIME = 0.30f;		// 表示時間
	private float DECISION_TIME = 0.25f;	// 停止・落下の確定時間

	private Vector3		mDefPos;			// 生成位置
	private Quaternion	mDefRot;			// 生成時角度
	private bool		mEraserResetFlg;	// リセットフラグ
	private float		mStopTime;			// 停止時間
	private float		mDropTime;			// 落下時間

	public override void Init()
	{
		mDefPos = transform.position;
		mDefRot = transform.rotation;
		mEraserResetFlg = false;
		gameObject.rigidbody.velocity = Vector3.zero;
	}

	void Update()
	{
		base.Update();
	}

	// 表示状態
	public void STATE_APPER( float _waitTime )
	{
		SetState( StateApperInit, StateApper );
		mIntervalTime = _waitTime;
	}
	private void StateApperInit()
	{
		// Only Y rotation is frozen. No later state in this class changes the constraints again.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;

		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.ERASER_APPER );
	}
	private void StateApper()
	{
		// Once mStateTime passes APPER_TIME (0.30), the pose is reset and the eraser waits in
		// standby.
		if( mStateTime > APPER_TIME ){
			ResetPuck();
			SetState( StateStandby );
		}
	}

	// 滞留状態
	public void STATE_STANDBY( float _waitTime )
	{
		SetState( StateStandby );
		mIntervalTime = _waitTime;
	}
	private void StateStandby()
	{
	}
	public bool IsStandby() { return IsState( StateStandby ); }

	// ストップチェック
	public void STATE_STOP_CHECK()
	{
		SetState( StateStopCheck, true );
	}
	private void StateStopCheck()
	{
		// Both the velocity and the angular velocity must lie within STOP_SPEED (0.05) of zero. An
		// eraser that has stopped sliding but still spins stays in this check.
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) <= STOP_SPEED &&
		    CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity ) <= STOP_SPEED ){
			// mStopTime restarts on each entry to Stop. If a push sends the eraser back here, it
			// must wait the full DECISION_TIME again.
			mStopTime = 0.0f;
			SetState( StateStop );
		}
	}

	// ストップ（押されて動けば停止チェックへ戻る）
	private void StateStop()
	{
		mStopTime += Time.deltaTime;

		// This uses the same threshold with a strict comparison, so a speed of exactly 0.05 still
		// counts as stopped.
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) > STOP_SPEED ||
		    CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity ) > STOP_SPEED ){
			SetState( StateStopCheck, true );
		}
	}
	public bool IsStop() { return IsState( StateStop ); }
	/// <summary>
	/// At 60 fps, DECISION_TIME is reached after 15 frames in Stop (15 × 1/60 = 0.25).
	/// </summary>
	public bool IsStopDecision() { return IsState( StateStop ) && mStopTime >= DECISION_TIME; }

	// 落下
	private void StateDrop()
	{
		mDropTime += Time.deltaTime;
	}
	public bool IsDrop() { return IsState( StateDrop ); }
	public bool IsDropDecision() { return IsState( StateDrop ) && mDropTime >= DECISION_TIME; }

	// 消しゴムリセット（初回はその場のまま）
	private void ResetPuck()
	{
		// Velocities are zeroed along with the pose, so the restored eraser does not keep the
		// motion it had.
		if( mEraserResetFlg ){
			transform.position = mDefPos;
			transform.rotation = mDefRot;
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
		}else{
			mEraserResetFlg = true;
		}
	}

	private void OnCollisionEnter( Collision col )
	{
		if( col.gameObject.tag == "GoalCheck" ){
			// Only StopCheck, Stop or Standby can start a drop. A hit during Appear, or a second
			// hit while already dropping, is ignored and so does not restart mDropTime.
			if( IsStopCheck() || IsStop() || IsStandby() ){
				mDropTime = 0.0f;
				SetState( StateDrop, true );

				AudioManager.Instance.SePlay( AudioManager.SE_INDEX.ERASER_DEATH );
			}
		}
	}
	private bool IsStopCheck() { return IsState( StateStopCheck ); }
}
