/*
 * Builds the selected challenge's stage and player eraser, keeps the clear and fail flags that
 * stage checks set, and forwards questions about stage settings to the live stage. CreateStage
 * must run before any method that reads mStage.
 */
using UnityEngine;

public class Challenge_StageManager : SingletonCustom<Challenge_StageManager>
{
	/// <summary>
	/// Each element holds the stage prefabs of one challenge set, indexed by position inside the
	/// set.
	/// </summary>
	[System.Serializable]
	public struct STAGE_LIST
	{
	    public Challenge_Stage[]   mStagePref;
	}
	[SerializeField]
	private STAGE_LIST[] 	mStagePref;
	private Challenge_Stage		mStage;					//現在動作中のステージ
	private int					mSelectNo;				//現在のスエージ番号
	[SerializeField]
	private Challenge_Player	mPlayerPref;
	
	private bool				mGameClearFlg;
	private bool				mGameFailedFlg;
	private bool				mGameOnceFailedFlg;
	/// <summary>
	/// Starts true; on stages without enemies IsEnemyStop returns true regardless of this flag.
	/// </summary>
	private bool				mEnemyStopFlg = true;
	
	[SerializeField]
	Light						mMainLight;
	public void CreateStage(){										//ステージ作成
		mSelectNo = Scene_Challenge.GetSelectChallengeNo ();		//セレクト番号を記録
		// Row is challenge number divided by CHALLENGE_ONESET_NUM, column the remainder; with a
		// set size of 5, challenge 7 maps to row 1, column 2. The instance keeps the prefab's own
		// rotation.
		mStage = (Challenge_Stage)Instantiate(mStagePref[mSelectNo/Challenge_Data.CHALLENGE_ONESET_NUM].mStagePref[mSelectNo%Challenge_Data.CHALLENGE_ONESET_NUM], transform.position, mStagePref[mSelectNo / Challenge_Data.CHALLENGE_ONESET_NUM].mStagePref[mSelectNo % Challenge_Data.CHALLENGE_ONESET_NUM].transform.rotation);//ステージ生成
		mStage.transform.parent = this.transform;									//カメラの下に設置
		// Installs the clear check right after spawning, before the player eraser exists.
		mStage.STATE_CLEAR_CHECK();													//クリア判定移行
		
		// The eraser spawns at the first anchor and receives the whole anchor array.
		SingletonCustom<Challenge_PlayerManager>.Instance.SetEraser(
			(Challenge_Player)Instantiate(mPlayerPref,mStage.mPlayerAnchor[0].transform.position,mStage.mPlayerAnchor[0].transform.rotation));			//消しゴム生成
		SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().SetCreateAnchor(mStage.mPlayerAnchor);
	}
	
	//ゲームクリアフラグ取得
	public bool IsGameClear(){
		return mGameClearFlg;
	}
	//ゲームフェイルフラグ取得
	public bool IsGameFailed(){
		return mGameFailedFlg;
	}
	//ゲームフェイル復活フラグ取得
	public bool IsGameOnceFaile(){
		return mGameOnceFailedFlg;
	}
	//ゲームクリアフラグ設定
	public void SetGameClear(bool _flg){
		mGameClearFlg = _flg;
	}
	//ゲームフェイルフラグ設定
	public void SetGameFailed(bool _flg){
		mGameFailedFlg = _flg;
	}
	//ゲームフェイル復活フラグ設定
	public void SetGameOnceFailed(bool _flg){
		mGameOnceFailedFlg = _flg;
	}
	//全ての消しゴムが止まっているかどうか
	public bool IsAllStop()
	{
		return mStage.IsAllStop();
	}
	
	//プレイヤーの位置をリセットするかどうか
	public bool IsPlayerResetPos()
	{
		return mStage.PLAYER_RESET_POS;
	}
	
	//プレイヤーのユーザー番号を取得
	public int GetPlayerUserNo(int _no = -1)
	{
		// -1 means the currently selected challenge.
		if(_no == -1)
		{
			_no = Scene_Challenge.GetSelectChallengeNo ();
		}
		return Challenge_Data.mChallengeData[_no].mUseEraserNo;
	}
	
	//プレイヤーを固定するかどうかフラグー
	public bool IsPlayerStayFlg()
	{
		return mStage.IsPlayerStay();
	}
	public bool IsPlayerStayAddRigidbody(){
		return mStage.PLAYER_STAY_ADD_RIGIDBODY;
	}
	
	public bool IsDefenseChallengeFinish(){								//ディフェンスチャレンジが終了したかどうか。
		return mStage.IsDefenseChallengeFinish();
	}
	
	public bool IsEnemyStop()
	{
		if(mStage.IsEnemy()){
			return mEnemyStopFlg;
		}
		return true;
	}
	
	public bool IsEnemy(){
		return mStage.IsEnemy();
	}
	
	public void SetEnemyStopFlg(bool _flg)
	{
		mEnemyStopFlg = _flg;
	}
	public void SetVisibleLight(bool _flg)
	{
		mMainLight.gameObject.SetActive(_flg);
	}
	public bool IsNotAgainStopCheck() {
		return mStage.IsNotAgainStopCheck();
	}
	public bool IsCameraDirection(){									//カメラ演出するかどうかフラグ
		return mStage.IsCameraDirection();								//ステージデータからフラグを返す
	}
	public float GetMoveTimeLimit(){									//移動制限時間を返す
		return mStage.GetMoveTimeLimit();
	}
}
