/*
 * Holds one challenge stage's targets, objects and settings, and decides when that challenge is
 * cleared or failed. STATE_CLEAR_CHECK reads the selected challenge's clear type from
 * Challenge_Data and installs the matching check method through SetState. Each check reads the
 * stop, drop and active status of mTarget or mObject and the player's eraser from
 * Challenge_PlayerManager. It reports the outcome through Challenge_StageManager.SetGameClear or
 * SetGameFailed, and most checks then clear the state so checking stops. Init has to run before
 * the checks, because it replaces the -1 settings with the target count.
 */
using UnityEngine;

public class Challenge_Stage : StateBaseClass
{
	public GameObject[]		mPlayerAnchor;
	public Challenge_Object[]		mTarget;
	public Challenge_Object[]		mObject;
	public Challenge_Object[]		mEnemy;

	/// <summary>
	/// Per-axis tolerance in degrees. A target counts as standing on an axis when its angle is
	/// below the value or above 360 minus it; with 30, that is 0 to 30 or 330 to 360.
	/// </summary>
	public Vector3				mFallRot;
	/// <summary>
	/// Recounted from zero on every fall check, so it never carries over between frames.
	/// </summary>
	int							mFallNum;
	
	/// <summary>
	/// When false, the destroy and all-delete checks hold off while the player's own eraser has
	/// dropped.
	/// </summary>
	public bool					PLAYER_RESET_POS;
	[SerializeField]
	private float				MOVE_TIME_LIMIT = -1;
	[SerializeField]
	private int					QUOTA_FALL_NUM = -1;
	[SerializeField]
	private int					CLEAR_GATHER_NUM = -1;
	
	public Challenge_GetPoint[]	mGetPoint;
	public int					CLEAR_POINT;
	int							mTotalPoint;
	[SerializeField]
	private int					HIGHEST_POINT;
	[SerializeField]
	private bool				PLAYER_STAY;
	public bool					PLAYER_STAY_ADD_RIGIDBODY;
	[SerializeField]
	private Vector3				mCheckRot;
	int							mGatherNum;

	[SerializeField]
	bool						ENEMY_FLG;
	[SerializeField]
	bool						NOT_AGAIN_STOP_CHECK;
	[SerializeField]
	bool						CAMERA_DIRECTION;
	
	public override void Init ()
	{
		base.Init();
		// base.Init runs first, then each -1 sentinel falls back to the number of targets.
		if(QUOTA_FALL_NUM == -1)
		{
			QUOTA_FALL_NUM = mTarget.Length;	
		}
		if(CLEAR_GATHER_NUM == -1)
		{
			CLEAR_GATHER_NUM = mTarget.Length;
		}
	}

	//ステートにクリアチェック関数を代入
	public void STATE_CLEAR_CHECK(){
		
		// A clear type with no case here leaves the current state unchanged.
		switch(Challenge_Data.mChallengeData[Scene_Challenge.GetSelectChallengeNo()].mClearType)
		{
		case Define.ClearType06_Soccer :
			SetState(StateSoccerChallengeEC,true);
			break;
			
		case Define.ClearType05_DropOut :
			SetState(StateDestroyChallengeEC,true);
			break;
			
		case Define.ClearType07_Switch :
			SetState(StateFallChallengeEC,true);
			break;
			
		case Define.ClearType10_Kill :
			SetState(StateFallOutChallengeEC,true);
			break;
		case Define.ClearType11_GetPoint :
			SetState(StateGetPointChallengeEC,true);
			break;
		case Define.ClearType13_Rot:
			SetState(StateRotChallengeEC,true);
			break;
		case Define.ClearType14_AllDelete:
			SetState(StateAllDeleteChallengeEC,true);
			break;
		case Define.ClearType15_BasketGather:
			SetState(StateBasketGatherChallengeEC,true);
			break;
		case Define.ClearType16_Gather:
			SetState(StateGatherChallengeEC,true);
			break;
		}
	}
	
	//サッカークリアチェック
	void StateSoccerChallengeEC(){
		
	}
	
	//破壊成功チェック
	void StateDestroyChallengeEC(){
		// Waits until every object has stopped or dropped and the player's eraser has finished its
		// stop check, then requires every target to have dropped. With an empty mTarget this
		// clears at once.
		if(IsAllStop()){
			if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopCheck()){
				return;
			}
			if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsDrop()&&!PLAYER_RESET_POS){
				return;	
			}
			for(int i=0; i<mTarget.Length; i++){
				if(mTarget[i].IsDrop()==false){
					return;
				}
			}
			SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			SetState(null,true);
		}
	}
	
	//対象の消しゴムを倒す
	void StateFallChallengeEC(){
		if(IsAllStop()==false)
		{
			return;
		}

		// A target is counted as fallen as soon as any axis leaves the tolerance. With mFallRot
		// (30,30,30) and x at 45: 45 is not below 30 and not above 330, so continue is skipped and
		// the target is counted.
		mFallNum = 0;
		for(int i= 0;i < mTarget.Length;++i)
		{
			if(mTarget[i].transform.GetNegativeNumberRotation().x < mFallRot.x
				|| mTarget[i].transform.GetNegativeNumberRotation().x > 360.0f-mFallRot.x)	//Ａ０～Ａ値と３６０－Ａ値～３６０度の間なら
			{
				if(mTarget[i].transform.GetNegativeNumberRotation().y < mFallRot.y
					|| mTarget[i].transform.GetNegativeNumberRotation().y > 360.0f-mFallRot.y)	//Ｂ０～Ｂ値と３６０－Ｂ値～３６０度の間なら
				{
					if(mTarget[i].transform.GetNegativeNumberRotation().z < mFallRot.z
						|| mTarget[i].transform.GetNegativeNumberRotation().z > 360.0f-mFallRot.z)	//Ｃ０～Ｃ値と３６０－Ｃ値～３６０度の間なら
					{
						continue;	//全てチェックを通ったら
					}
				}
			}
			++mFallNum;
		}
		
		if(mFallNum >= QUOTA_FALL_NUM)
		{
			SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			SetState(null,true);
		}
	}
	
	//ポイント獲得チェック
	public void StateGetPointChallengeEC(){
		// The restart wait stays on while the eraser is in its stop check and is released once the
		// stop decision is reached.
		if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopCheck())
		{
			SingletonCustom<Challenge_PlayerManager>.Instance.SetRestartWaitFlg(true);
		}
		mTotalPoint = 0;
		for(int i=0; i<mGetPoint.Length; i++){
			mTotalPoint += mGetPoint[i].GetPoint();
		}
		Debug.Log ("mTotalPoint = " + mTotalPoint);
		if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopDecision()){
			// With a total of 300, HIGHEST_POINT 100, stock 1 and CLEAR_POINT 600: 300 + 100×2 =
			// 500 < 600, so the result is failure.
			if(mTotalPoint + HIGHEST_POINT*(SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum()+1) < CLEAR_POINT){
				Debug.Log ("mTotalPoint = " + mTotalPoint);
				Debug.Log ("Stock = " + SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum());
				SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
			}
			if(mTotalPoint >= CLEAR_POINT){
				SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			}
			SingletonCustom<Challenge_PlayerManager>.Instance.SetRestartWaitFlg(false);
		}
	}
	
	void StateFallOutChallengeEC(){
		// Clear requires every target to be stopped or dropped and still active.
		if(IsTargetAllStop()){
			if(IsTargetAllActive()){
				SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			}
		}
	}
	void StateRotChallengeEC(){
		if(IsAllStop()){
			for(int i= 0;i < mTarget.Length;++i)
			{
				if(mTarget[i].transform.GetNegativeNumberRotation().x < mCheckRot.x
					|| mTarget[i].transform.GetNegativeNumberRotation().x > 360.0f-mCheckRot.x)	//Ａ０～Ａ値と３６０－Ａ値～３６０度の間なら
				{
					if(mTarget[i].transform.GetNegativeNumberRotation().y < mCheckRot.y
						|| mTarget[i].transform.GetNegativeNumberRotation().y > 360.0f-mCheckRot.y)	//Ｂ０～Ｂ値と３６０－Ｂ値～３６０度の間なら
					{
						if(mTarget[i].transform.GetNegativeNumberRotation().z < mCheckRot.z
							|| mTarget[i].transform.GetNegativeNumberRotation().z > 360.0f-mCheckRot.z)	//Ｃ０～Ｃ値と３６０－Ｃ値～３６０度の間なら
						{
							continue;	//全てチェックを通ったら
						}
					}
				}
				// Any target outside mCheckRot on some axis ends this frame's check without a
				// clear.
				return;	//違和感が発生したら
			}
			SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			SetState(null,true);
		}
	}
	
	void StateAllDeleteChallengeEC(){
		if(IsAllStop()){
			if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopCheck()){
				return;
			}
			if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsDrop()&&!PLAYER_RESET_POS){
				return;	
			}
			
			for(int i=0; i<mTarget.Length; i++){
				// Every target has to be inactive for the stage to count as all deleted.
				if(mTarget[i].gameObject.activeSelf != false){
					return;
				}
			}
			Debug.Log ("StateAllDeleteChallengeEC");
			SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			SetState(null,true);
		}
	}
	
	void StateBasketGatherChallengeEC(){
		if(SingletonCustom<Challenge_BasketGather>.Instance.GetGatherNum() >= CLEAR_GATHER_NUM){
			SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			SetState(null,true);
		}
	}
	void StateGatherChallengeEC(){
		// Inactive targets count as gathered; the count is rebuilt every call.
		mGatherNum = 0;
		for(int i=0; i<mTarget.Length; i++){
			if(mTarget[i].gameObject.activeSelf == false){
				mGatherNum ++;
			}
		}
		if(mGatherNum >= CLEAR_GATHER_NUM){
			SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			SetState(null,true);
		}
	}
	
	//全てのターゲットがアクティブになったかチェック
	public bool IsTargetAllActive()
	{
		for(int i=0; i<mTarget.Length; i++){
			if(mTarget[i].gameObject.activeSelf == false){
				return false;
			}
		}
		return true;
	}
	//全てのターゲットが落下あるいは停止したかチェック
	public bool IsTargetAllStop()
	{
		for(int i=0; i<mTarget.Length; i++){
			if(mTarget[i].IsDrop() == false && mTarget[i].IsStop() == false){
				return false;
			}
		}
		return true;
	}

	//全てのオブジェクトが落下あるいは停止したかチェック
	public bool IsAllStop()
	{	
		// Only mObject is checked here, not mTarget, and an empty array gives true.
		for(int i=0; i<mObject.Length; i++){
			if(mObject[i].IsDrop() == false && mObject[i].IsStop() == false){
				return false;
			}
		}
		return true;
	}

	//プレイヤーを固定するかどうかフラグ
	public bool IsPlayerStay(){												//プレイヤーを固定するかどうかフラグ
		return PLAYER_STAY;													//プライベート変数PLAYER_STAYを返す
	}
	
	public bool IsDefenseChallengeFinish(){									//ディフェンスチャレンジが終了したかどうか。
		// Only the fall-out check makes this depend on the targets; every other state reports
		// finished.
		if(IsState(StateFallOutChallengeEC)){								//"終わったら勝ち"ディフェンスチャレンジかどうかを判定
			return IsTargetAllStop() && IsTargetAllActive();				//ターゲット消しゴムが停止していて、全て表示されていて、
		}
		return true;														//FallOutチャレンジではない場合は、常にディフェンスチャレンジが終了している
	}
	
	public bool IsEnemy(){
		return ENEMY_FLG;
	}
	public bool IsNotAgainStopCheck() {
		return NOT_AGAIN_STOP_CHECK;
	}

	public bool IsCameraDirection(){											//カメラ演出するかどうかフラグ
		return CAMERA_DIRECTION;												//プライベート変数CAMERA_DIRECTIONを返す
	}

	public float GetMoveTimeLimit(){											//移動制限時間を返す
		return MOVE_TIME_LIMIT;
	}
}
