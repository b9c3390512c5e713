/*
 * Turns touch drags into flicks of the player's eraser and tracks how many shots remain. Update
 * first checks the start, finish, clear, fail and pause flags. It then arms a shot on touch-down
 * while the eraser waits, launches it on release and draws the aiming arrow during the drag. Once
 * the manager reports all objects settled, it readies the next eraser or sets the finish flag, and
 * failure is then reported. SetCamera and SetEraser must run before play, since Update and the
 * arrow use both. Several steps share the static scratch vector CalcManager.mCalcVector3, which
 * holds a value only until the next step overwrites it.
 */
using UnityEngine;

public class MiniGame_PlayerManager : SingletonCustom<MiniGame_PlayerManager> {
	/// <summary>
	/// Caps the drag length used for the arrow at mPuckSpeed times this value: 150 * 1.8 = 270.
	/// </summary>
	private const float ARROW_SCALE = 1.8f;

	private enum GAME_MODE
	{
		TIME,
		NUM,
	}

	/* フリックスピード(大きいと早い) */
	private float PACK_SPEED = 0.00045f;
	/* フリック取消値 */
	private float CANCEL_POWER = 0.3f;
	
	/* 矢印 */
	private float ARROW_LENGTH = 6f;


	#region SERIALIZE_FIELD
	/* 3D空間のカメラ */
	private Camera m3DCamera;

	/* プレイヤーオブジェクト */
	private MiniGame_Player mEraser;

	/* ストックオブジェクト */
	public GameObject[] mStockObj;

	/* プレイヤーの操作フラグ */
	private bool mTouchFlg;

	/* パックの速度 */
	private float mPuckSpeed;

	/* 消しゴムの回転値 */
	private float mEraserRot;
	#endregion


	#region FIELD
	/* パックの矢印 */
	public tk2dSpriteController mPuckArrow;
	private Vector2 mPuckArrowDefScale;
	private Vector2 mPuckArrowDefScaleBuf;
	#endregion


	#region FIELD
	/* ゲームの開始フラグ */
	private bool mGameStartFlg;

	/* プレイヤーのストック数 */
	private int mStockNum;

	/* MiniGameのモード */
	private GAME_MODE mGameMode;
	
	/* MiniGameの終了フラグ */
	private bool mFinishFlg;
	private float mFinishTime;

	private Vector3 mArrowCenterPos;
	#endregion

	

	
	#region PUBLIC_METHOD
	/* Awake */
	void Awake()
	{
		mTouchFlg = false;
		// Keeps the authored arrow scale so PuckArrowSetting rescales from it each frame instead
		// of compounding.
		mPuckArrowDefScaleBuf = mPuckArrow.Scale;

		mPuckSpeed = 150.0f;
		mEraserRot = 50.0f;

		mGameStartFlg = false;
		mGameMode = GAME_MODE.NUM;
		// Stock comes from the selected mini-game's data entry, and UpdateStockObj then shows that
		// many icons.
		mStockNum = MiniGame_Data.mMiniGameData[Scene_MiniGame.GetSelectMiniGameNo()].mStockNum;
		UpdateStockObj();
		mFinishTime = 0.0f;
	}

	public void APPEAR_ERASER()
	{
		mEraser.STATE_APPER(0.0f);
		// Making an eraser appear uses up one stock, as a shot does.
		mStockNum--;
		UpdateStockObj();
	}
	
	/* 更新処理関数 */
	void Update()
	{
		if (mFinishFlg == true)
		{
			// mFinishTime starts at 0 and only grows, so the test passes from the first finished
			// frame, and failure is reported on every frame after that.
			mFinishTime += Time.deltaTime;
			if (mFinishTime >= 0.0f)
			{	
				Debug.Log("if(mFinishTime >= 1.0f)");
				SingletonCustom<MiniGame_MiniGameManager>.Instance.SetGameFailed(true);
			}
		}
		if (mGameStartFlg == false)
		{
			return;
		}
		if (mFinishFlg == true)
		{
			return;
		}
		if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsGameClear() == true)
		{
			return;
		}
		if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsGameFailed() == true)
		{
			return;
		}
		if (StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME) == true)
		{
			return;
		}

		/* タッチの判定 */
		if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN,TouchManager.TOUCH_ID.ID_0) == true)
		{
			// A shot is armed only while the eraser is in standby, so touches during flight are
			// ignored.
			if (mEraser.IsStandby() == true)
			{
				mTouchFlg = true;
			}
		}

		/* ショットの判定 */
		if (mTouchFlg == true)
		{
			if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP,TouchManager.TOUCH_ID.ID_0) == true)
			{
				mTouchFlg = false;
				// A drag of 45 or less cancels the shot: the touch is released but no stock is
				// spent.
				if (SingletonCustom<TouchManager>.Instance.MoveLength(TouchManager.TOUCH_ID.ID_0) > mPuckSpeed*CANCEL_POWER)
				{
					// Frees the body so the velocity and spin below can move it.
					mEraser.rigidbody.constraints = RigidbodyConstraints.None;
					
					CalcManager.mCalcVector3 = SingletonCustom<TouchManager>.Instance.MoveDir(TouchManager.TOUCH_ID.ID_0);
					// Speed grows with the square of the drag, capped at mPuckSpeed, and is
					// negated so the eraser goes opposite to the drag. Example: a drag of 100
					// gives 100² * 0.00045 = 4.5, and a drag of 200 is capped to 150 and gives
					// 10.125.
					CalcManager.mCalcVector3 *= Mathf.Pow(((SingletonCustom<TouchManager>.Instance.MoveLength(TouchManager.TOUCH_ID.ID_0)>mPuckSpeed)?mPuckSpeed:SingletonCustom<TouchManager>.Instance.MoveLength(TouchManager.TOUCH_ID.ID_0)), 2);
					CalcManager.mCalcVector3 *= -PACK_SPEED;
					// Screen y becomes world z and the vertical component is zeroed, so the flick
					// stays on the table plane.
					CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
					CalcManager.mCalcVector3.y = 0.0f;

					/* 速度ベクトルを与える */
					mEraser.rigidbody.velocity = CalcManager.mCalcVector3;
					
					/* 回転ベクトルの設定 */
					CalcManager.mCalcVector3.y = GetEraserRot() * -1.0f * mEraserRot;
					if (CalcManager.mCalcVector3.y > mEraserRot)
					{
						CalcManager.mCalcVector3.y = mEraserRot;
					}
					else if (CalcManager.mCalcVector3.y < -mEraserRot)
					{
						CalcManager.mCalcVector3.y = -mEraserRot;
					}

					CalcManager.mCalcVector3.x = 0.0f;
					CalcManager.mCalcVector3.z = 0.0f;
					mEraser.rigidbody.angularVelocity = CalcManager.mCalcVector3;
					mEraser.STATE_STOP_CHECK();
					
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP,false);

					// Each fired shot spends a stock; the end-of-turn check treats a negative
					// count as out of shots.
					mStockNum--;

				}
			}
		}

		// The arrow shows only while a drag long enough to fire is held.
		mPuckArrow.gameObject.SetActive((mTouchFlg == true && SingletonCustom<TouchManager>.Instance.MoveLength(TouchManager.TOUCH_ID.ID_0) > mPuckSpeed*CANCEL_POWER));
		/* 矢印アクティブ中の処理 */
		if (mPuckArrow.gameObject.activeSelf == true)
		{
			PuckArrowSetting();
		}

		// Turn handling waits until the manager reports every object settled.
		if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsAllStop() == true)
		{
			if (mEraser.IsStopDecision() == true)
			{
				Debug.Log ("if (mEraser.IsStopDecision())");
				// With shots left, the eraser respawns when the game resets the player's position;
				// otherwise it stays where it stopped and waits in standby.
				if( mStockNum < 0 )
				{
					if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsGameClear() == false)
					{
						// When out of shots without a clear, finishing also waits for the
						// manager's IsDefenseMiniGameFinish.
						if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsDefenseMiniGameFinish() == true)
						{
							mFinishFlg = true;
							Debug.Log("残弾無し");
						}
					}
				}
				else
				{
					if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsPlayerResetPos() == true)
					{
						mEraser.STATE_APPER(0.0f);
					}
					else
					{
						mEraser.STATE_STANDBY(0.0f);
					}
					UpdateStockObj();
				}
			}
			
			if (mEraser.IsDropDecision() == true)
			{
				// A dropped eraser continues only when shots remain and the game resets the
				// player's position; otherwise the game finishes.
				if (mStockNum >= 0)
				{
					if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsPlayerResetPos() == true)
					{
						mEraser.STATE_APPER(0.0f);
						UpdateStockObj();
					}
					else
					{
						mFinishFlg = true;
						Debug.Log("自機落下");
					}
				}
				else
				{
					mFinishFlg = true;
					Debug.Log("自機落下");
				}
			}
		}
	}
	
	private float GetEraserRot()
	{
		// pos1 is the flick direction from the release point to the press point. pos2 points from
		// the release point to the eraser, mapped into the main camera's space.
		// CalcManager.Vec2Cross of the two gives the spin input.
		Vector3 pos1 = (SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN,TouchManager.TOUCH_ID.ID_0) - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.UP, TouchManager.TOUCH_ID.ID_0)).normalized;
		Vector3 pos2 = (SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser.gameObject.transform.position)) - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.UP, TouchManager.TOUCH_ID.ID_0)).normalized;
		
		CalcManager.mCalcFloat = CalcManager.Vec2Cross(pos1, pos2);

		return CalcManager.mCalcFloat;
	}

	public void PuckArrowSetting()
	{
		Debug.Log("PuckArrowSetting");
		CalcManager.mCalcVector3 = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mEraser.transform.position));
		mPuckArrow.transform.position = CalcManager.mCalcVector3;
		// Divides by the 3D camera's field of view relative to Define.CAMERA_DEF_SIZE, so a wider
		// view gives a smaller arrow.
		mPuckArrowDefScale = mPuckArrowDefScaleBuf / (m3DCamera.fieldOfView / Define.CAMERA_DEF_SIZE);
		// The length grows by min(drag, 270) / 125; for example, a drag of 270 or more adds 2.16.
		mPuckArrow.ScaleY = mPuckArrowDefScale.y + (SingletonCustom<TouchManager>.Instance.MoveLength(TouchManager.TOUCH_ID.ID_0) > mPuckSpeed*ARROW_SCALE ? mPuckSpeed*ARROW_SCALE : SingletonCustom<TouchManager>.Instance.MoveLength(TouchManager.TOUCH_ID.ID_0))/(mPuckSpeed / ARROW_SCALE)/ 1.5f;
		mArrowCenterPos = mEraser.transform.position;
		mArrowCenterPos.y += 0.05f;
		// Screen angle of the drag, turned into a unit vector on the XZ plane and negated so it
		// points where the eraser will go.
		CalcManager.mCalcVector3.y = Mathf.Atan2(SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE,TouchManager.TOUCH_ID.ID_0).y - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN,TouchManager.TOUCH_ID.ID_0).y
		                                            , SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE,TouchManager.TOUCH_ID.ID_0).x - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN,TouchManager.TOUCH_ID.ID_0).x);
		CalcManager.mCalcVector3.x = Mathf.Cos(CalcManager.mCalcVector3.y);
		CalcManager.mCalcVector3.z = Mathf.Sin(CalcManager.mCalcVector3.y);
		CalcManager.mCalcVector3.y = 0.0f;
		CalcManager.mCalcVector3 *= -1.0f;
		// A point 6 units ahead of the slightly raised eraser, mapped into the main camera's
		// space; the arrow is rotated along the line from this point to the arrow, plus 90
		// degrees.
		mArrowCenterPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera.WorldToScreenPoint(mArrowCenterPos + CalcManager.mCalcVector3 * ARROW_LENGTH));
		mPuckArrow.transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Rad2Deg * Mathf.Atan2(mPuckArrow.transform.position.y - mArrowCenterPos.y, mPuckArrow.transform.position.x - mArrowCenterPos.x) + 90.0f);
	}
	
	public void SetCamera(Camera _camera)
	{
		m3DCamera = _camera;
	}
	
	public void SetEraser( MiniGame_Player _eraser )
	{
		mEraser = _eraser;
		// Parents the eraser under this manager.
		mEraser.transform.parent = this.transform;
	}

	public void SetGameStartFlg(bool _flg)
	{
		mGameStartFlg = _flg; 
	}

	public bool GetFinishFlg()
	{
		return mFinishFlg;
	}

	public void UpdateStockObj()
	{
		for (int i=0; i< mStockObj.Length; i++)
			mStockObj[i].SetActive((mStockNum > i) ? true : false);
	}
    #endregion
    
    
    #region GET_SET
    public bool GetGameStartFlg()					{return mGameStartFlg;}
	public int  GetStockNum()						{return mStockNum;}
	public bool IsPlayerStop()						{return mEraser.IsStop();}
	public MiniGame_Player GetMyEraser()			{return mEraser;}
	#endregion
}
