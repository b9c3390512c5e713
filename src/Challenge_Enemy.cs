/*
 * Drives one eraser piece through the frame-based state machine inherited from StateBaseClass:
 * appear, standby, stop-check, stop, drop, and turn-change or death markers. Callers switch states
 * through the STATE_ methods and poll the Is methods, while a collision with a "GoalCheck" object
 * moves a waiting or resting piece into drop. Init builds the effect object that nearly every
 * state uses, and SetCreateAnchor must supply a non-empty array before the appear state ends,
 * since ResetPuck indexes it.
 */
using UnityEngine;
using System.Collections;

public class Challenge_Enemy : StateBaseClass {
	//	生成アンカー
	GameObject[] mCreateAnchor;
	int mCreateNum;

	//	エフェクトプレハブ
	[SerializeField] EraserEffect[] mEraserEffectPref;
	EraserEffect mEraserEffect;
	//	出現時間
	float APPER_TIME		= 0.3f;

	//	完全に止まるか
	bool mDeathFlg;
	//	ターンチェンジフラグ
	bool mChangeTurnFlg;

	//	プレイヤー番号
	int mPlayerNo;

	bool SE_FLG;
	//	止まったと認識し始める速さ
	float STOP_SPEED = 0.05f;

	//	ドロップインターバル
	float DROP_INTERVAL = 2f;

	//	停止時間
	float mStopTime;

	//	ドロップ時間
	float mDropTime;

	//	シュート時のパワー
	[SerializeField]
	float SHOOT_POWER		= 150f;

	bool mDirectStopFlg;

#region Enum
	#endregion	Enum
	//	ゲーム名
	[SerializeField] Challenge_Data.GAME_TITLE GAME_TITLE;
	//	何番
	[SerializeField] int mEraserNo;

	[SerializeField,Label("消滅エフェクト色")]	Color DEATH_EFFECT_COLOR;

	public override void Init()
	{
		mDeathFlg		= false;
		mChangeTurnFlg	= false;

		//	エフェクトの生成
		mEraserEffect = (EraserEffect)Instantiate(mEraserEffectPref[(int)GAME_TITLE], transform.position, Quaternion.identity);
		//	親子付け
		mEraserEffect.transform.parent = transform;

		Debug.Log("mEraserNo = "+((int)GAME_TITLE * 9 + mEraserNo));
		//	初期化
		mEraserEffect.Init((int)GAME_TITLE * 8 + mEraserNo);
		//	消滅エフェクトの設定
		mEraserEffect.SetDeathEffectColor(DEATH_EFFECT_COLOR);
		//	勢いの初期化
		gameObject.rigidbody.velocity = Vector3.zero;

		mDirectStopFlg = false;
	}

#region StateMethod
	//-------------------------------------------------------------
	//	出現
	public void STATE_APPER(float _waitTime = 0)
	{
		//	ステートの登録
		SetState(StateApperInit, StateApper);
		mIntervalTime	= _waitTime;

		mDeathFlg		= false;
		mChangeTurnFlg	= false;

		//	エラサー正面SE停止
		SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.ERASER_ROT);
		
	}
	void StateApperInit()
	{
		//	XZ座標固定
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ;
		//	Y軸回転固定
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;

		//	エラサー出現SE
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_APPER);
	}
	/// <summary>
	/// mStateTime is inherited from the state machine; after 0.3 s in this state the piece moves to
	/// its next spawn anchor and waits in standby.
	/// </summary>
	void StateApper()
	{
		//	出現時間分待つ
		if(mStateTime > APPER_TIME)
		{
			//	出現エフェクト
			ResetPuck();
			//	待機へ
			SetState(StateStandbyInit, StateStandby);
		}
	}
	//	出現判定
	public bool IsApper()
	{	return IsState(StateApper);	}
	
	//-------------------------------------------------------------
	//	待機
	public void STATE_STANDBY(float _waitTime = 0)
	{
		//	ステートの登録
		SetState(StateStandbyInit, StateStandby);

		mIntervalTime	= _waitTime;

		mDeathFlg		= false;
		mChangeTurnFlg	= false;
	}
	void StateStandbyInit()
	{
		
	}
	void StateStandby()
	{
		Debug.Log("Standby : "+mPlayerNo);
		// In single mode only player 0 shows the turn effect; otherwise every piece in standby
		// shows it, and it is requested again on every frame the state runs.
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			if(mPlayerNo == 0)
			{
				//	ターンエフェクト
				mEraserEffect.PlayTurnEffect();
			}
		}
		else{
			//	ターンエフェクト
			mEraserEffect.PlayTurnEffect();
		}
	}
	//	待機判定
	public bool IsStandby()
	{	return IsState(StateStandby);	}

	//-------------------------------------------------------------
	//	止まっているか確認
	public void STATE_STOP_CHECK()
	{
		//	ステートの登録
		SetState(StateStopCheck, true);
	}
	void StateStopCheck()
	{
		// && binds tighter than ||, so the piece counts as stopped when both speeds are at most
		// 0.05, or whenever mDirectStopFlg is set, whatever its speed.
		if(CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) <= STOP_SPEED &&
			CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity) <= STOP_SPEED ||
			mDirectStopFlg)
		{
			mEraserEffect.StopAfterEffect();
			if(!IsDrop())
			{
				//	停止時間の初期化
				mStopTime = 0;

				// mStopTime was just zeroed, so IsStopDecision turns true only after 0.25 s in
				// StateStop without being sent back to stop-check.
				SetState(StateStopInit, StateStop);
			}
		}
		else{
			//	余韻エフェクト再生2倍
			mEraserEffect.PlayAfterEffect(CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) * 2);
		}
	}
	//	止まったか判定
	public bool IsStopCheck()
	{	return IsState(StateStopCheck);	}

	//-------------------------------------------------------------
	//	止まった
	void StateStopInit()
	{
		//	止まった
	}
	void StateStop()
	{
		//	時間カウント
		mStopTime+=Time.deltaTime;

		//	スピードが下がっていてキックされた場合
		if(CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) > STOP_SPEED ||
			CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity) > STOP_SPEED)
		{
			// A piece marked stopped directly stays in StateStop even when pushed; otherwise any
			// speed above 0.05 returns it to stop-check.
			if(!mDirectStopFlg)
			{
				Debug.Log("player "+mPlayerNo+"敵がストップチェックへ : "+gameObject.rigidbody.velocity);
				//	ストップチェックへ
				SetState(StateStopCheck, true);
			}
		}
	}
	//	止まったか判定
	public bool IsStop()
	{	return IsState(StateStop);	}
	//	止まったかの時間も加味
	public bool IsStopDecision()
	{	return IsState(StateStop) && mStopTime >= 0.25f;	}

	//-------------------------------------------------------------
	//	完全に止まる
	void StateDeathInit()
	{
		// mDeathFlg stays true until STATE_APPER or STATE_STANDBY clears it.
		mDeathFlg = true;
	}
	void StateDeath()
	{
		Debug.Log("My Death");
	}
	//	完全に止まったか判定
	public bool IsDeath()
	{	return mDeathFlg;	}

	//-------------------------------------------------------------
	//	ターンチェンジ
	void StateChangeTurnInit()
	{
		
	}
	void StateChangeTurn()
	{
		Debug.Log("My ChangeTurn");
	}
	//	ターンチェンジ判定
	public bool IsChangeTurn()
	{	return mChangeTurnFlg;	}

	//-------------------------------------------------------------
	//	ターンチェンジ準備
	public void STATE_CHANGE_TURN()
	{
		//	ステートの登録
		SetState(StateChangeTurnInit, StateChangeTurn);
	}
	
	//-------------------------------------------------------------
	//	ドロップ
	void StateDropInit()
	{
		Debug.Log("DropInit : "+mPlayerNo);
	}
	void StateDrop()
	{
		//	時間カウント
		mDropTime+=Time.deltaTime;
	}
	//	ドロップしたときの時間加味
	public bool IsDropDecision()
	{	return IsState(StateDrop) && mDropTime >= 0.25f;	}
	//	ドロップしたか判定
	public bool IsDrop()
	{	return IsState(StateDrop);	}
	//	ドロップ準備
	public void STATE_DROP()
	{
		// DROP_INTERVAL (2 s) becomes the state interval, and mDropTime restarts so IsDropDecision
		// needs 0.25 s in drop.
		mIntervalTime	= DROP_INTERVAL;
		//	時間初期化
		mDropTime		= 0;
		//	ステートの登録
		SetState(StateDropInit, StateDrop);
	}
#endregion	StateMethod
	
	//	パック再設定
	void ResetPuck()
	{
		// Clearing the direct-stop flag lets the new turn be judged by speed again. The anchor
		// index advances before use, so with three anchors and mCreateNum 0 the resets go to
		// anchor 1, then 2, then 0.
		mDirectStopFlg = false;
		//	生成位置番号更新
		mCreateNum = (mCreateNum + 1) % mCreateAnchor.Length;
		//	座標の設定
		transform.position 	= mCreateAnchor[mCreateNum].transform.position;
		transform.rotation 	= mCreateAnchor[mCreateNum].transform.rotation;

		//	勢いの初期化
		gameObject.rigidbody.velocity = Vector3.zero;
		//	角速度の初期化
		gameObject.rigidbody.angularVelocity = Vector3.zero;

		// The appear effect plays 0.35 s later through a coroutine, after the position and
		// velocities have been reset.
		StartCoroutine(PlayApperEffect(0.35f));
	}

	//	出現エフェクト
	public IEnumerator PlayApperEffect(float _waitTime = 0)
	{
		yield return new WaitForSeconds(_waitTime);
		//	出現エフェクト
		mEraserEffect.PlayAppearEffect();
	}

	//	あたり判定
	void OnCollisionEnter(Collision col) {
		// Contacts with "Field" are ignored entirely, so rolling on the floor plays no crash
		// effect.
		if(col.gameObject.tag == "Field")
		{
			return;
		}
		//	ゴール判定の場合
		if(col.gameObject.tag == "GoalCheck")
		{
			// Only a piece in stop-check, stop or standby is dropped by the goal; a piece in any
			// other state gets only the crash effect below.
			if(IsStopCheck() || IsStop() || IsStandby())
			{
				//	余韻エフェクト停止
				mEraserEffect.StopAfterEffect();
				mDropTime = 0;
				//	ステートの登録
				SetState(StateDropInit, StateDrop);
				//	消滅エフェクト
				mEraserEffect.PlayDeathEffect();
				//	エラサー消滅SE
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
			}
		}
		//	衝突エフェクト
		if(mEraserEffect.PlayCrashEffect(col.contacts[0].point))
		{
			//	衝突SE
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_HIT);
		}
	}

	//	接触解除判定
	void OnCollisionExit(Collision col) {
		if(col.gameObject.tag == "Field")
		{
			return;
		}
	}

	public void Death()
	{
		//	消滅エフェクト
		mEraserEffect.PlayDeathEffect();
		//	エラサー消滅SE
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
		//	余韻エフェクト停止
		mEraserEffect.StopAfterEffect();

		// Plays the same effects as a goal drop but leaves the current state as it is, only
		// setting the interval.
		mIntervalTime = DROP_INTERVAL;
	}

	//「ステートの取得
	public StateBaseClass.StateMethod GetStateMethod()
	{	return GetState();	}

	//「プレイヤー情報設定
	public void SetPlayerNo(int _no)
	{
		mPlayerNo = _no;
	}

	//「エフェクトの破棄
	public void DestroyEffect()
	{
		//	エフェクトオブジェクト削除
		mEraserEffect.DestroyEffect();
	}

	//「位置取得の設定
	public void SetCreateAnchor(GameObject[] _createAnchor)
	{
		mCreateAnchor = _createAnchor;
	}

	//「止まったかの設定
	public void SetDirectStopFlg(bool _flg)
	{
		mDirectStopFlg = _flg;
	}

	//「シュートパワーの取得
	public float GetShootPower()
	{	return SHOOT_POWER;	}
}
