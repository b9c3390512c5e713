/*-----------------------------------------------

				[Challenge_PlayerManager.cs]

	・挑戦モードプレイヤーの親クラス

-----------------------------------------------*/

using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the player's eraser in challenge stages. It reads touch input to aim and launch, shows
/// the aim arrow, and tracks the shot stock. After everything stops, it either readies the next
/// shot or starts the one-second delay before failure. SetEraser and Set3DCamera must be called
/// before aiming, since Update and PuckArrowSetting use both.
/// </summary>
public class Challenge_PlayerManager : SingletonCustom<Challenge_PlayerManager> {
	/// <summary>
	/// The arrow grows up to 1 + 5 = 6 times its base height at a full-length drag.
	/// </summary>
	private const float ARROW_SCALE = 5.0f;						// 矢印のスケール
	private const float	SPEED_UP_POWER = 2.0f;					// スキル時の倍率
	/// <summary>
	/// Multi-touch mode survives this long after the touch count falls below two.
	/// </summary>
	private const float RE_MULTITAP_CANSEL_TIME = 0.5f;			// マルチタップの誤操作防止時間
	// ゲームモード列挙型
	private enum GAME_MODE{
		TIME,	// 時間制限
		NUM,	// 弾数制限
	};
	// スキルリスト
	public enum SKILL_LIST{
		NONE = -1,
		SPEED_UP,		// スピードアップ
	};
	// スキル使用フラグリスト
	public enum SKILL_USING_FLG{
		PLAYER_0,		// 自分
		PLAYER_1,		// 相手
		PLAYER_2,		// リモート対戦1
		PLAYER_3,		// リモート対戦2
		MAX,
	};
	/// <summary>
	/// Used with WorldToScreenPoint, followed by the main camera's ScreenToWorldPoint, to place
	/// screen-space UI over the eraser.
	/// </summary>
	private Camera m3DCamera;
	private Challenge_Player mEraser;						// プレイヤー格納参照用
	private bool mTouchFlg;									// タッチ判定フラグ
	/// <summary>
	/// Caps the drag length used for launch power and arrow size, and scales the cancel threshold.
	/// </summary>
	private float mPuckSpeed;								// パッド移動速度
	/// <summary>
	/// Upper bound on the spin given to the eraser at launch.
	/// </summary>
	private float mEraserRot;								// パッド回転量
	public tk2dSlicedController mPuckArrow;					// 自機発射誘導矢印格納用
	private Vector2 mPuckArrowDefScale;						// 矢印のサイズ格納用
	/// <summary>
	/// Arrow dimensions captured in Awake; the base that field-of-view scaling divides.
	/// </summary>
	private Vector2 mPuckArrowDefScaleBuf;					// 矢印のサイズ格納用
	private bool mGameStartFlg;								// ゲームスタートフラグ
	[SerializeField]
	private StockObjectManager mStocObjectkManager;			// ステージ上に表示されているストック情報
	/// <summary>
	/// Decremented on each appearance and each shot. A value below zero ends play unless
	/// mStockInfinityFlg is set.
	/// </summary>
	private int mStockNum;									// ストックの数
	private bool mStockInfinityFlg;							// ストック無限フラグ
	private bool mEraserArrowFreezeRotFlg;					// 自機の向いている方向に矢印をロックするかどうか

	private GAME_MODE mGameMode;

	/// <summary>
	/// Once set, Update counts mFinishTime up to one second and then reports failure.
	/// </summary>
	private bool mFinishFlg;								// 遅延フラグ

	private float mFinishTime;								// 遅延カウント用

	/// <summary>
	/// While true, the all-stop handling in Update is skipped; this lets other objects hold back
	/// the next turn.
	/// </summary>
	private bool mRestartWaitFlg;							// リスタート判定用フラグ
	/// <summary>
	/// When true, Update returns at once and does nothing else.
	/// </summary>
	private bool mInvalidateFlg;							// 操作判定フラグ
	/* Challenge */
	private bool mMultiTouchFlg;							// マルチタッチ中判定フラグ
	private Vector3 multiTouchMoveDir;						// マルチタッチ中の処理で使う向きベクトル
	private float multiTouchMoveLength;						// マルチタッチ中の処理で使う長さ

	private bool mSkillReadyFlg;							// スキル発動可能フラグ
	private bool mSkillUsingFlg;							// スキル発動中フラグ
	private SKILL_LIST mSkillEnabledFlg;					// スキル判定フラグ

	private Vector3 mFirstTouchPos;							// 最初にタッチしていた座標
	private Vector3 mNowTouchPos;							// 現在タッチしている座標

	private float mMultiTouchDeleteTime;					// マルチタッチの誤操作防止用の処理時間カウント

	private bool mCutInPlayFlg;								// カットイン再生フラグ

	private float mMyEraserScale = 1.0f;					// 自機のスケール

	/// <summary>
	/// Launch velocity is the drag direction times min(length, mPuckSpeed)² times -PACK_SPEED.
	/// Example: a length of 100 under the cap gives 10000 × 0.00045 = 4.5, or 9 with the skill
	/// doubling.
	/// </summary>
	private float PACK_SPEED = 0.00045f;					// パッド発射力
	/// <summary>
	/// A drag must exceed mPuckSpeed × 0.3 to show the arrow or fire. Otherwise releasing cancels
	/// the shot.
	/// </summary>
	private float CANCEL_POWER = 0.3f;						// キャンセルされる力
	/// <summary>
	/// Distance ahead of the eraser of the point the arrow is turned toward.
	/// </summary>
	private float ARROW_LENGTH = 6.0f;						// 矢印の長さ

	private Vector3 mArrowCenterPos;						// 発射矢印が回転する際の中心

	private GAME_MODE[] GAME_MODE_TABLE = new GAME_MODE[]{
		// ステージ情報[ ゲームモード ]
		GAME_MODE.NUM,		// ポーンを落とすな
		GAME_MODE.NUM,		// 城を落とすな
		GAME_MODE.NUM,		// ドミノ
		GAME_MODE.NUM,		// ステージ5-3
		GAME_MODE.NUM,		// ステージ5-4
		GAME_MODE.NUM,		// ステージ5-5
		GAME_MODE.NUM,		// ステージ5-6
		GAME_MODE.NUM,		// ステージ5-7
		GAME_MODE.NUM,		// ステージ5-8
		GAME_MODE.NUM,		// ステージ5-9
		GAME_MODE.NUM,		// ステージ5-10
		GAME_MODE.NUM,		// ステージ5-11
		GAME_MODE.NUM,		// ステージ5-12
		GAME_MODE.NUM,		// ステージ5-13
		GAME_MODE.NUM,		// ステージ5-14
		GAME_MODE.NUM,		// ステージ5-15
		GAME_MODE.NUM,		// ステージ5-16
		GAME_MODE.NUM,		// ステージ5-17
		GAME_MODE.NUM,		// ステージ5-18
		GAME_MODE.NUM,		// ステージ5-19
		GAME_MODE.NUM,		// ステージ5-20
		GAME_MODE.NUM,		// ステージ5-21
		GAME_MODE.NUM,		// ステージ5-22
		GAME_MODE.NUM,		// ステージ5-23
		GAME_MODE.NUM,		// ステージ5-24
		GAME_MODE.NUM,		// ステージ5-25
		GAME_MODE.NUM,
	};
	/// <summary>
	/// Indexed by the selected challenge number, like mChallengeData, and passed to the stock
	/// display.
	/// </summary>
	private int[] STOCK_ERASER_NO = new int[]{
		0,	// ポーンを落とすな
		6,	// 城を落とすな
		12,	// ドミノ
		18,	// ステージ5-3
		24,	// ステージ5-4
		30,	// ステージ5-5
		36,	// ステージ5-6
		42,	// ステージ5-7
		48,	// ステージ5-8
	};

	/// <summary>
	/// Needs mPuckArrow, mStocObjectkManager and the stage manager singleton to exist already. A
	/// negative stock count in the challenge data selects infinite stock.
	/// </summary>
	void Awake(){
		mTouchFlg = false;
		mPuckArrowDefScaleBuf = mPuckArrow.Dimensions;
		mPuckSpeed = Challenge_Data.GetPuckStatusChallenge( SingletonCustom<Challenge_StageManager>.Instance.GetPlayerUserNo() ).mSpeed;
		mEraserRot = Challenge_Data.GetPuckStatusChallenge( SingletonCustom<Challenge_StageManager>.Instance.GetPlayerUserNo() ).mRot;
		mGameStartFlg = false;

		mGameMode = GAME_MODE.NUM;

		mStockNum = Challenge_Data.mChallengeData[ Scene_Challenge.GetSelectChallengeNo() ].mStockNum;

		if( mStockNum < 0 ){
			// ストックが無限
			mStockInfinityFlg = true;
			mStocObjectkManager.SetInfinitStock( STOCK_ERASER_NO[ Scene_Challenge.GetSelectChallengeNo() ] );
		} else {
			// ストックが有限（0はありえない、Challenge_Data参照）
			mStocObjectkManager.SetStockNum( mStockNum, mStockNum, STOCK_ERASER_NO[ Scene_Challenge.GetSelectChallengeNo() ] ,0 ,0 );
		}

		// Syncs the stage display with the starting stock; this does nothing when stock is
		// infinite.
		UpdateStockObj();

		mFinishTime = 0.0f;

		mRestartWaitFlg = false;

		mSkillEnabledFlg = SKILL_LIST.NONE;
	}

	/* プレイヤー登場 */
	public void APPEAR_ERASER(){
		mEraser.STATE_APPER( 0.0f );
		mStockNum --;
		UpdateStockObj();
	}

	void Update(){
		if( mInvalidateFlg ){ return; }

		// ゲーム終了時の遅延
		if( mFinishFlg ){
			// After the delay passes, SetGameFailed is called again on every later frame until
			// something stops Update.
			mFinishTime += Time.deltaTime;
			if( mFinishTime >= 1.0f ){
				SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed( true );
			}
		} // if

		// プレイヤーが何もできない時は処理をしない
		if( !mGameStartFlg ||
			mFinishFlg ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile() ||
			StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) ){
			// The arrow is hidden whenever input is blocked, so no stale aim stays on screen.
			mPuckArrow.gameObject.SetActive( false );
			return;
		}

		// New touches are only read while the eraser waits in standby.
		if( mEraser.IsStandby() ){
			TouchEraser();
		} // if

		// タッチ判定
		if( mTouchFlg && SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.UP,0 ) ){
			mTouchFlg = false;
			if( ( !mMultiTouchFlg && SingletonCustom<TouchManager>.Instance.MoveLength( 0 ) > mPuckSpeed * CANCEL_POWER )
				|| ( mMultiTouchFlg && SingletonCustom<TouchManager>.Instance.Length( mNowTouchPos, mFirstTouchPos ) > mPuckSpeed * CANCEL_POWER ) ){
				// The two-finger direction and length are stored here because ShotEraser reads
				// them, not the single-touch drag, for a skill shot.
				if( mMultiTouchFlg ){
					mSkillUsingFlg = true; 
					multiTouchMoveDir = ( mNowTouchPos - mFirstTouchPos ).normalized;
					multiTouchMoveLength = Vector3.Distance( mFirstTouchPos, mNowTouchPos );

				}
				// Started as a coroutine because the skill path waits two seconds for its cut-in
				// before launching.
				StartCoroutine( ShotEraser() );
			}
		} // if

		/* 矢印表示・非表示の処理 */
		if( mMultiTouchFlg ){	// マルチタッチの時は最初のタップから２回目以降のドラッグで計算
			mPuckArrow.gameObject.SetActive( mTouchFlg && SingletonCustom<TouchManager>.Instance.Length( mNowTouchPos, mFirstTouchPos ) > mPuckSpeed * CANCEL_POWER );
		} else {				// シングルタッチの時はタップからドラッグで計算
			mPuckArrow.gameObject.SetActive( mTouchFlg && SingletonCustom<TouchManager>.Instance.MoveLength( 0 ) > mPuckSpeed * CANCEL_POWER );
		} // if else

		if( mPuckArrow.gameObject.activeSelf ){
			PuckArrowSetting();
		} // if

		// 自機落下判定
		if( mEraser.IsDrop() && !SingletonCustom<Challenge_StageManager>.Instance.IsPlayerResetPos() ){
			SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed( true );
		}
		// 全停止判定
		if( SingletonCustom<Challenge_StageManager>.Instance.IsAllStop() && !mRestartWaitFlg ){
			if( mEraser.IsStopDecision() && SingletonCustom<Challenge_StageManager>.Instance.IsEnemyStop() ){
				if( mSkillUsingFlg ){
					// Clears the item state after a skill shot, before the next turn.
					SingletonCustom<Challenge_ItemManager>.Instance.Init( -1 );
				} // if
				mSkillUsingFlg = false;
				// Stock below zero without infinity means no shots remain. Play then ends only if
				// the stage is not cleared and the defense finish check passes.
				if( mStockNum < 0 && !mStockInfinityFlg ){
					if( !SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() && SingletonCustom<Challenge_StageManager>.Instance.IsDefenseChallengeFinish() ){
						mFinishFlg = true;
						mFinishTime = 0.0f;
						Debug.Log( "残弾無し" );
					}
				} else {
					// ストックが残っていたら
					if( SingletonCustom<Challenge_StageManager>.Instance.IsPlayerResetPos() ){
						mEraser.STATE_APPER( 0.0f );
					} else {
						mEraser.STATE_STANDBY( 0.0f );
					}
					UpdateStockObj();
				} // if else
			} // if
			// 落下判定
			if( mEraser.IsDropDecision() ){
				if( mStockNum >= 0 || mStockInfinityFlg ){
					// リセット場所が残っていたら
					if( SingletonCustom<Challenge_StageManager>.Instance.IsPlayerResetPos() ){
						mEraser.STATE_APPER( 0.0f );
						UpdateStockObj();
					} else {
						mFinishFlg = true;
						mFinishTime = 0.0f;
						SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed( true );
						Debug.Log( "自機落下" );
					} // if else
				} else {
					mFinishFlg = true;
					mFinishTime = 0.0f;
					Debug.Log( "自機落下" );
				} // if else
				// The restart wait is cleared after a fall, whatever else happens.
				mRestartWaitFlg = false;
				if( mSkillUsingFlg ){
					SingletonCustom<Challenge_ItemManager>.Instance.Init( -1 );
				} // if
				mSkillUsingFlg = false;
			} // if
		} // if
	}

	// エイムの回転を求める
	private float GetEraserRot(){
		// Combines the normalized drag vector (down minus up) with the vector from the release
		// point to the eraser's on-screen position. Their 2D cross product gives the spin
		// direction by its sign and the off-centre amount by its size.
		Vector3 touchRot		= ( SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.DOWN, 0 )
								- SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.UP, 0 ) ).normalized;
		Vector3 eraserRot		= ( SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint( m3DCamera.WorldToScreenPoint( mEraser.gameObject.transform.position ) )
								- SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.UP, 0 ) ).normalized;
		CalcManager.mCalcFloat	= CalcManager.Vec2Cross( touchRot, eraserRot );
		return CalcManager.mCalcFloat;
	}

	// エンボディ上のパッドを押せたかどうかの判定
	private void TouchEraser(){
		// A press by either finger starts aiming. Two fingers with a skill set start multi-touch
		// at their midpoint. A single finger sets the start point only if no aim is already in
		// progress, so it is not reset mid-drag.
		if( SingletonCustom<TouchManager>.Instance.CheckTouchDown( 0 ) || SingletonCustom<TouchManager>.Instance.CheckTouchDown( 1 ) ){
			if( SingletonCustom<TouchManager>.Instance.GetTouchCount() >= 2 && mSkillEnabledFlg != SKILL_LIST.NONE ){
				mMultiTouchFlg = true;
				mFirstTouchPos = ( SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 0 )
								 + SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 1 ) ) / 2.0f; 
				} else if( !mTouchFlg ){
					mMultiTouchFlg = false;
					mFirstTouchPos = SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 0 );
				}
			mTouchFlg = true;
		} // if

		if( SingletonCustom<TouchManager>.Instance.GetTouchCount() < 2 ){
			if( mMultiTouchFlg ){
				mMultiTouchDeleteTime -= Time.deltaTime;
				if( mMultiTouchDeleteTime < 0.0f ){
					mMultiTouchFlg = false;
				} // if
			}
			PuckArrowSetting();
			if( !mMultiTouchFlg ){
				mPuckArrow.ColorB = 1.0f;
				mPuckArrow.ColorG = 1.0f;
				mPuckArrow.ColorR = 1.0f;
				mNowTouchPos = SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 0 );
			}

		} else if( SingletonCustom<TouchManager>.Instance.GetTouchCount() == 2 && mSkillEnabledFlg != SKILL_LIST.NONE ){
				PuckArrowSetting();
				mNowTouchPos = ( SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 0 )
							   + SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MAX, 1 ) ) / 2.0f; 
				mPuckArrow.ColorB = 1.0f;
				mPuckArrow.ColorG = 0.5f;
				mPuckArrow.ColorR = 0.5f;
				mMultiTouchDeleteTime = RE_MULTITAP_CANSEL_TIME;
		}
	} // func


	/* 発射矢印をセットする（位置や表示向き） */
	public void PuckArrowSetting(){
		// エイム矢印を生成する
		CalcManager.mCalcVector3	= SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint( m3DCamera.WorldToScreenPoint( mEraser.transform.position ) );
		CalcManager.mCalcVector3.z	= ( mPuckArrow.transform.position ).z;
		mPuckArrow.transform.position				= CalcManager.mCalcVector3;

		// カメラのFOVによって矢印の大きさを調整
		mPuckArrowDefScale = mPuckArrowDefScaleBuf / ( m3DCamera.fieldOfView / Define.CAMERA_DEF_SIZE );
		// マルチタッチ中か否かで処理を分ける
		if( mMultiTouchFlg ){
			// Height is base × (1 + 5 × min(length / mPuckSpeed, 1)). Example: a drag of half
			// mPuckSpeed gives 3.5 times the base.
			mPuckArrow.DimensionsY	=  mPuckArrowDefScale.y + mPuckArrowDefScale.y * ( ARROW_SCALE * 
										( SingletonCustom<TouchManager>.Instance.Length( mNowTouchPos, mFirstTouchPos ) <= mPuckSpeed
										? SingletonCustom<TouchManager>.Instance.Length( mNowTouchPos, mFirstTouchPos ) / mPuckSpeed :1.0f ) );
		} else {
			mPuckArrow.DimensionsY	=  mPuckArrowDefScale.y + mPuckArrowDefScale.y * ( ARROW_SCALE * 
										( SingletonCustom<TouchManager>.Instance.MoveLength( 0 ) <= mPuckSpeed
										? SingletonCustom<TouchManager>.Instance.MoveLength( 0 ) / mPuckSpeed :1.0f ) );
		} // if else

		mArrowCenterPos = mEraser.transform.position; 
		mArrowCenterPos.y += 0.05f;

		if( !mMultiTouchFlg ){
			// Angle in radians of the drag, from the press point to the current point.
			CalcManager.mCalcVector3.y	= Mathf.Atan2( SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MOVE, 0 ).y
											- SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.DOWN, 0 ).y,
										   SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MOVE, 0 ).x
											- SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.DOWN, 0 ).x );
		} else {
			CalcManager.mCalcVector3.y	= Mathf.Atan2( mNowTouchPos.y - mFirstTouchPos.y, mNowTouchPos.x - mFirstTouchPos.x );
		}

		// Turns the angle into a unit vector on the XZ plane, then negates it so the arrow points
		// opposite the drag, the way the eraser will fly.
		CalcManager.mCalcVector3.x	= Mathf.Cos( CalcManager.mCalcVector3.y );
		CalcManager.mCalcVector3.z	= Mathf.Sin( CalcManager.mCalcVector3.y );
		CalcManager.mCalcVector3.y	= 0.0f;
		CalcManager.mCalcVector3 *= -1.0f;

		// Projects a point ARROW_LENGTH ahead of the slightly raised eraser, so the arrow can be
		// turned toward it on screen.
		mArrowCenterPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint( m3DCamera.WorldToScreenPoint( mArrowCenterPos + CalcManager.mCalcVector3 * ARROW_LENGTH ) );

		if( !mEraserArrowFreezeRotFlg ){
			// Turns the arrow in the screen plane toward that point. The 90-degree offset lines up
			// the sprite's long axis.
			mPuckArrow.transform.rotation = Quaternion.Euler( 0, 0,	Mathf.Atan2( mPuckArrow.transform.position.y - mArrowCenterPos.y,
										mPuckArrow.transform.position.x - mArrowCenterPos.x ) * Mathf.Rad2Deg + 90.0f );
		} // if
	} // func


	/* 各種セット関数 */
	/* カメラのセット */
	public void Set3DCamera( Camera _camera ){
		m3DCamera = _camera;
	}

	/* カメラの格納型を返す */
	public Camera Get3DCamera(){
		return m3DCamera;
	}

	/// <summary>
	/// The scale is applied only here, so SetMyEraserScale must be called first to take effect.
	/// </summary>
	public void SetEraser( Challenge_Player _eraser ){
		mEraser = _eraser;
		mEraser.transform.localScale *= mMyEraserScale;
		mEraser.transform.parent = transform;
	}

	public void SetMyEraserScale( float _scale ){
		mMyEraserScale = _scale;
	}

	public void SetGameStartFlg( bool _flg ){
		mGameStartFlg = _flg;
	}

	public void SetFinishFlg( bool _flg ){
		mFinishFlg = _flg;
	}

	public bool GetFinishFlg(){
		return mFinishFlg;
	}

	/* ストック変動時にステージ上の表示を切り替える */
	public void UpdateStockObj(){
		if( !mStockInfinityFlg ){
			mStocObjectkManager.UpdateStockNum( mStockNum );
		}
	}

	/* ゲーム始まったかどうかの判定 */
	public bool GetGameStartFlg(){
		return mGameStartFlg;
	}

	/* ストックの数を格納した型を返す */
	public int GetStockNum(){
		return mStockNum;
	}

	public bool IsStockInfinity(){
		return mStockInfinityFlg;
	}

	public Challenge_Player GetMyEraser(){
		return mEraser;
	}

	public void SetRestartWaitFlg( bool _flg ){
		mRestartWaitFlg = _flg;
	}

	public void SetEraserArrowFreezeRotFlg( bool _flg ){
		mEraserArrowFreezeRotFlg = _flg;
	}

	public void SetInvalidateFlg( bool _flg ){
		mInvalidateFlg = _flg;
	}

	public void SetParentTurnEffect( Transform _parent ){
		mEraser.SetParentTurnEffect( _parent );
	}

	public bool IsUsingSkill(){
		return mSkillUsingFlg;
	}

	public void SetSkill( SKILL_LIST _skill ){
		mSkillEnabledFlg = _skill;
	}

	public SKILL_LIST GetEnabledSkill(){
		return mSkillEnabledFlg;
	}

	/* シュート時処理 */
	IEnumerator ShotEraser(){
		if( mSkillUsingFlg ){
			// The flag stays true during the two-second cut-in wait, so other code can check
			// IsCutInPlayFlg.
			mCutInPlayFlg = true;
			SingletonCustom<SkillCutInManager>.Instance.PlayCutInChallenge( Challenge_Data.mChallengeData[ Scene_Challenge.GetSelectChallengeNo() ].mUseEraserNo, 0, false );
			yield return new WaitForSeconds( 2.0f );
			mCutInPlayFlg = false;
		} // if

		// Unlocks the rigidbody so the eraser can move and spin freely.
		mEraser.rigidbody.constraints = RigidbodyConstraints.None;
		if( mSkillUsingFlg ){
			CalcManager.mCalcVector3	= multiTouchMoveDir;
			CalcManager.mCalcVector3	*= Mathf.Pow( multiTouchMoveLength > mPuckSpeed ? mPuckSpeed : multiTouchMoveLength, 2 );
			CalcManager.mCalcVector3	*= -PACK_SPEED * SPEED_UP_POWER;
		} else {
			CalcManager.mCalcVector3	= SingletonCustom<TouchManager>.Instance.MoveDir( 0 );
			CalcManager.mCalcVector3	*= Mathf.Pow( SingletonCustom<TouchManager>.Instance.MoveLength( 0 ) > mPuckSpeed ? mPuckSpeed : SingletonCustom<TouchManager>.Instance.MoveLength( 0 ), 2 );
			CalcManager.mCalcVector3	*= -PACK_SPEED;
		}

		// Maps the screen's vertical drag onto world z, so launch velocity stays on the horizontal
		// plane.
		CalcManager.mCalcVector3.z	= CalcManager.mCalcVector3.y;
		CalcManager.mCalcVector3.y	= 0.0f;
		mEraser.rigidbody.velocity	= CalcManager.mCalcVector3;

		/* 回転 */
		CalcManager.mCalcVector3.y	= GetEraserRot() * -1 * mEraserRot;
		if( CalcManager.mCalcVector3.y > mEraserRot ){
			CalcManager.mCalcVector3.y	= mEraserRot;
		} else if( CalcManager.mCalcVector3.y < -mEraserRot ){
			CalcManager.mCalcVector3.y	= -mEraserRot;
		}
		CalcManager.mCalcVector3.x	= 0.0f;
		CalcManager.mCalcVector3.z	= 0.0f;
		mEraser.rigidbody.angularVelocity	= CalcManager.mCalcVector3;

		// The eraser enters its stop-check state; the stock counts this shot only after the launch
		// is applied.
		mEraser.STATE_STOP_CHECK();
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ERASER_FLIP );
		mStockNum --;
		if( SingletonCustom<Challenge_StageManager>.Instance.IsEnemy() ){
			SingletonCustom<Challenge_StageManager>.Instance.SetEnemyStopFlg( false );
		}
		if( mSkillUsingFlg ){
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SKILL01 );
			// Zeroing the timer ends multi-touch on the next frame with fewer than two touches.
			mMultiTouchDeleteTime = 0.0f;
		}
	} // func

	public bool IsCutInPlayFlg(){
		return mCutInPlayFlg;
	}
}
