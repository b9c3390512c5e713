/*
 * Runs one play session as a chain of state methods passed to SetState, and Init picks mission or
 * endless mode from PlayerPrefs. Mission play creates the stage and objects and plays the start
 * direction. It then polls the eraser manager for game over or clear and shows the matching
 * result. Endless play places objects, sweeps the camera on boss stages and polls for a winner; a
 * single-player win raises the saved stage count and loops back through UpdateStageNum. Losses and
 * multiplayer endings show a result and stop in StatePause, and the PlayerPrefs keys
 * ENDLESS_RESTART_FLG, CONTINUE_FLG and SINGLE_MODE_FLG carry run state across scene loads.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// メインのシーンを仕切るクラス.
/// </summary>
public class Scene_Main : StateBaseClass
{
	/// <summary>
	/// Init gives every camera the global rect, but only element 0 is moved by the tweens.
	/// </summary>
	public UnityEngine.Camera[]		m3DCamera;					//3Dカメラ.
	public Vector3					m3DCameraPntBackUp;			//3Dカメラの位置のバックアップ.

	public Skybox					m3DCameraBackGround;		//3Dカメラの背景.

	public GameObject				mMenuObject;				//メニュー.

	public ResultClearManager		mResultClearObject;			//リザルトの勝利オブジェクト.
	public GameObject				mResultFailedObject;		//リザルトの敗北オブジェクト.
	public GameObject				mMultiResultObject;			//リザルトのマルチモードでの場合.

	public Main3DObjectManger		mMain3DObjectManger;		//メイン3Dオブジェクト管理.

	public GameObject				mScrollHitCheck;			//スクロールのタッチチェック判定.

	public GameStart				mStartDirection;			//開始演出.

	public SelectObjectNumManager	mSelectObjNumObject;		//選択した数のバトル.

	public tk2dButtonController		mPauseBtn;
	/// <summary>
	/// Set once a result is chosen, and while it is set the menu button and Escape are ignored.
	/// EndlessNextStageInit clears it again for the next endless stage.
	/// </summary>
	private bool					mGameEndFlg;				//ゲームが終わったかどうかのフラグ.

	public const string	ENDLESS_STAGE_FLG			= "ENDLESS_STAGE_FLG";		//エンドレスステージの判断.
	public const string ENDLESS_RESTART_FLG			= "ENDLESS_RESTART_FLG";	//エンドレスステージの再度スタートの判断.

	/// <summary>
	/// Public and static, so other classes can read the current mode; Init sets it on every scene
	/// start.
	/// </summary>
	public static bool				mEndlessFlg;				//エンドレスフラグ.

	public PauseMenuManager			mSingleMenuObject;			//メニュー.
	public PauseMenuManager			mMultiMenuObject;			//メニュー.

	public ResultEndlessClearManager mResultEndlessClearObject;		//リザルトのエンドレス勝利オブジェクト.
	public ResultEndlessFailedManager mResultEndlessFailedObject;	//リザルトのエンドレス失敗オブジェクト.

	public NumberSpriteManager		mEndlessStageNum;			//エンドレスステージ管理.
	public NumberSpriteManager		mEndlessStageMaxNum;		//エンドレスステージ最大数.

	public ParticleSystem[]			mEndlessStageNumEffect;		//エンドレスステージ数のキラキラ.
	private float[]					mEndlessStageNumEffectRate;	//エンドレスステージエフェクトの生成数保存用.

	public EndlessNextStage			mEndlessNextStage;			//エンドレスの次のステージ.

	public GameObject				mEndlessStageNumAcnhor;		
	/// <summary>
	/// Static flag raised when a single-player endless win lands on a multiple of STAGE_NUM. Init
	/// resets it, and other classes read or set it through GetBossDeathFlg and SetBossDeathFlg.
	/// </summary>
	private static bool				mBossDeathFlg;

	public MainStageManager			mMainStageManager;			//ステージマネージャー.

	public GameObject				mMainScreenObject;			//メイン画面.

	public tk2dButtonController		mEveryPlayRecordButton;

	/// <summary>
	/// Holds the camera position from before a boss-stage sweep, so StateStartCameraDirectionInit
	/// can tween back to it.
	/// </summary>
	private Vector3					m3DCameraStartPos;			//3Dカメラの開始位置.

	/// <summary>
	/// Also used as the wait in StateStartCameraDirection and StateBossWinCameraDirection, which
	/// keeps the tween and the wait the same length.
	/// </summary>
	private float					CAMERA_DIRECTION_TIME			= 1f;		//カメラ演出の時間.
	private float					CAMERA_DIRECTION_DELAY_TIME		= 1.5f;		//カメラ演出までの待ち時間.
	private float					CAMERA_DIRECTION_HEIGHT			= 0.5f;		//カメラ演出の高さ.

	// Use this for initialization
	public override void Init()
	{
		for( int i = 0 ; i != m3DCamera.Length ; ++i ){
			SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect( m3DCamera[ i ] );
		}
		SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );

		//エンドレスモードの判断.
		if( PlayerPrefs.GetInt( ENDLESS_STAGE_FLG, 0 ) == 1 ){
			mEndlessFlg	= true;
			if(PlayerPrefs.GetInt( "SINGLE_MODE_FLG", 0 ) == 1){
				SetState(   StateCreateObjectEndlessStage );
			}else{
				SetState(	StateCreateObjectEndlessStage );
			}

			// ENDLESS_RESTART_FLG stays at 1 while a run goes on across reloads, so only the first
			// stage of a run counts as a new play. StateStartCameraDirection sets it, and the
			// failed and multiplayer results clear it.
			if( !IsEndlessStartFlg() ){
				//エンドレスステージをプレイした数をカウントアップする.
				GameSaveData.AddEndlessPlayNum();
			}
		}else{
			// Mission play hides the endless stage counter and starts at StateCreateStage.
			mEndlessStageNumAcnhor.SetActive( false );
			mEndlessFlg	= false;
			SetState(	StateCreateStage );
			//ミッションのプレイ回数をセーブ.
			GameSaveData.AddMissionPlayNum();
		}
		mGameEndFlg		= false;
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP , false );
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM , true );
		AdManager.Instance.FelloActive(false);
		// Static, so a value from an earlier scene would remain; it is cleared here at each start.
		mBossDeathFlg	= false;
	}

	private void StateCreateStage()
	{
		mMain3DObjectManger.CreateStage( -1, -1 );

		//次の画面へ行く.
		SetState( StateCreateObject );

		mIntervalTime		= 1f;
	}

	private void StateCreateObject()
	{
		mMain3DObjectManger.CreateObject();         // オブジェクトを作成

		// イレイサーを表示する処理
		SingletonCustom<MainEraserManager>.Instance.STATE_ERASER_APPER();
	
		//開始演出へ.
		SetState( StateStartDirection );

		//開始演出の時間にする.
		mIntervalTime		= 2f;
	}

	private void StateApperMyPuck()
	{
		// イレイサーを表示する処理
		SingletonCustom<MainEraserManager>.Instance.STATE_ERASER_APPER();

		//開始演出へ.
		SetState( StateStartDirection );

		//開始演出の時間にする.
		mIntervalTime		= 1f;
	}

	//開始演出
	private void StateStartDirection()
	{
		//開始演出を設定
		mStartDirection.STATE_START();

		//終了チェックへ.
		if( mEndlessFlg ){
			// Endless play ends when the eraser manager reports a winner, while mission play ends
			// on its game over or clear flags.
			SetState( StateCheckEndlessGaemEndInit ,  StateCheckEndlessGaemEnd );
		}else{
			SetState( StateCheckGameEndInit , StateCheckGameEnd );
		}

		//開始演出が終わるまで.
		mIntervalTime		= mStartDirection.GetDirectionTime();
		mIntervalTime = 0.5f;
	}

	//終了チェック前の一度だけ通るもの.
	private void StateCheckGameEndInit()
	{
		// Lets the eraser manager accept play, and ClickMenuButton stays closed until this flag is
		// up.
		SingletonCustom<MainEraserManager>.Instance.SetGameStartFlg( true );
	}

	//終了チェック.
	private void StateCheckGameEnd()
	{
		//ゲームオーバーだったら.
		if( SingletonCustom<MainEraserManager>.Instance.GetGameOverFlg() ){
			mIntervalTime		= 0.5f;
			mGameEndFlg			= true;
			SetState( StateResultFailedInit ,  StateResultFailed );
		}

		//ゲームクリアだったら.
		if( SingletonCustom<MainEraserManager>.Instance.GetGameClearFlg() ){
			// Clear is checked after game over in the same call, so if both flags are up at once
			// the clear SetState call is the last one made.
			mIntervalTime		= 2f;
			mGameEndFlg			= true;
			SetState( StateResultClearInit ,  StateResultClear );
		}
	}

	//ゲームクリア結果表示.
	private void StateResultClearInit()
	{
		//メニューを表示していない状態にする.
		mMenuObject.SetActive( false );
	}
	private void StateResultClear()
	{
		// The Init step hid the menu, so this normally passes on the first poll. The result shows
		// once and the state moves to the empty StatePause, which keeps the scene on the result
		// screen.
		if( !mMenuObject.activeSelf ){
			//クリアメッセージを表示.
			mResultClearObject.gameObject.SetActive( true );
			UnityEngine.Debug.Log( "StateResultClearInit" );

			//クリア音鳴らす.
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GAME_CLEAR , false , 0f , 1f , 1f );
			//停止.
			SetState( StatePause );
		}
	}

	//ゲームオーバー結果表示.
	private void StateResultFailedInit()
	{
		//メニューを表示していない状態にする.
		mMenuObject.SetActive( false );
	}
	private void StateResultFailed()
	{
		// Mirrors StateResultClear but with the failure object and the game over sound.
		if( !mMenuObject.activeSelf ){
			//クリア画面を非表示にする.
			mMenuObject.SetActive(false);

			//クリアメッセージを表示.
			mResultFailedObject.SetActive( true );

			//停止.
			SetState( StatePause );

			//ゲームオーバー音鳴らす.
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GAME_OVER , false , 0f , 1f , 1f );

		}
	}

	//停止.
	private void StatePause(){}

	/// <summary>
	/// メニューを押した時の処理.
	/// </summary>
	public void ClickMenuButton()
	{
		//もうゲームが終わっていたら受け付けない.
		if( mGameEndFlg ){
			return;
		}
		// The menu stays closed until an end check Init has set the eraser manager's start flag.
		if(!SingletonCustom<MainEraserManager>.Instance.GetGameStartFlg()){
			return;
		}

		//表示.
		if( mEndlessFlg ){
			// In endless mode SINGLE_MODE_FLG picks the single or multiplayer pause menu; mission
			// play uses mMenuObject.
			if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
				mSingleMenuObject.gameObject.SetActive( true );
			}else{
				mMultiMenuObject.gameObject.SetActive( true );
			}
		}else{
			mMenuObject.SetActive( true );
		}

		//一時停止.
		SetPauseFlg( PAUSE_LEVEL.GAME );
		Debug.Log("ClickMenuButton");
	}

	public void ClickScreenShotButton()
	{
		SetPauseFlg( PAUSE_LEVEL.GAME );
		//音.
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 , false , 0f , 1f , 1f );

		if(mResultEndlessFailedObject.gameObject.activeSelf){
			AdManager.Instance.ShowIMobileIcon( 0 , false );
			AdManager.Instance.ShowIMobileIcon( 1 , false );
			Debug.Log("リザルト");
		}

		//スクリーンショットを撮る前に押していたボタンを離す.
		StartCoroutine( ScreenShot() );
	}
	//スクリーンショットを撮る前に押していたボタンを離す.
	private IEnumerator ScreenShot()
	{
		for( int i = 0 ; i != 2 ; ++i ){
			AdManager.Instance.ShowIMobileIcon( i , false );
		}
		// Waits until the frame with the icons hidden has finished rendering before the capture
		// starts.
		yield return new WaitForEndOfFrame();
		ScreenShotManager.Instance.ShowScreenShot( true , -1 , -1 );

		//まだスクリーンショットを撮っている途中なら次のフレームへ.
		while( !ScreenShotManager.Instance.IsCompleteScreeShot() ){
			yield return null;
		}
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();

		//escボタンでメニュー
		if( !mGameEndFlg && Input.GetKeyDown( KeyCode.Escape ) ){
			// Opens the same menu as ClickMenuButton, but this check reads only mGameEndFlg and
			// not the eraser manager's start flag.
			if( mEndlessFlg ){
				if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
					mSingleMenuObject.gameObject.SetActive( true );
				}else{
					mMultiMenuObject.gameObject.SetActive( true );
				}
			}else{
				mMenuObject.SetActive( true );
			}
			SetPauseFlg( PAUSE_LEVEL.GAME );
		}
	}

	private void StateCreateEndlessStage()
	{
		// Builds the endless field, then goes on to object placement.
		mMain3DObjectManger.CreateEndlessStage();

		//次の画面へ行く.
		SetState( StateCreateObjectEndlessStage );
		mIntervalTime = 1f;
	}

	private void StateCreateObjectEndlessStageInit()
	{
		// Runs before each later endless stage, clearing objects and items so the new placement
		// starts empty. Init enters StateCreateObjectEndlessStage without this step.
		mMain3DObjectManger.AllDeleteObject();

		SingletonCustom<ItemManager>.Instance.DestroyItem( -1 );
		SingletonCustom<ItemManager>.Instance.Init( -1 );
		SingletonCustom<ItemManager>.Instance.DestroyLifeUpItem( -1 );
		SingletonCustom<ItemManager>.Instance.InitLifeUpItem( -1 );
	}
	//エンドレスはオブジェクトの置く数を最初に決める.
	private void StateCreateObjectEndlessStage() 
	{
		//オブジェクトの置く数を決めるように.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" , 0 ) == 1 ){
			// Single play and multiplayer pass different settings; multiplayer takes its count
			// from Scene_PuckSelect.GetPlayerNum.
			mMain3DObjectManger.CreateObjectEndlessStage( true , 0 , 2 );
			// The shown stage number is one-based: a saved count of 0 displays 1.
			SingletonCustom<MainScreenManager>.Instance.SetNowAreaNum( GetEndlessStageNum() + 1  );
		}else{
			mMain3DObjectManger.CreateObjectEndlessStage( false , 5 , Scene_PuckSelect.GetPlayerNum() );
			SingletonCustom<MainScreenManager>.Instance.SetNowAreaNum( GetEndlessStageNum() + 1  );
		}
		// イレイサーを表示する処理
		SingletonCustom<MainEraserManager>.Instance.STATE_ERASER_APPER();
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
			// Boss test on the one-based stage number N+1. With STAGE_NUM of 5, counts 4, 9 and 14
			// give boss stages 5, 10 and 15, and the != 1 part keeps stage 1 out.
			if( ( GameSaveData.LoadEndlessNowData() + 1 ) % Define.STAGE_NUM == 0 && GameSaveData.LoadEndlessNowData() + 1 != 1 ){
				SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.BOSS, true, 0f, 0.5f, 1f );
				if (SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MAIN))
				{
					SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAIN);
				}

				// Without a pending continue, the camera starts just above eraser 0 and is later
				// tweened back; a continue skips the sweep.
				if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 0 ){
					//カメラ位置の保存.
					CalcManager.mCalcVector3			= SingletonCustom<MainEraserManager>.Instance.GetEraser( 0 ).transform.position;
					CalcManager.mCalcVector3.y			+= CAMERA_DIRECTION_HEIGHT;
					m3DCameraStartPos					= m3DCamera[0].transform.position;
					m3DCamera[0].transform.position = CalcManager.mCalcVector3;
					SetState( StateStartCameraDirectionInit , StateStartCameraDirection );
					mIntervalTime						= CAMERA_DIRECTION_DELAY_TIME;
				}else{
					SetState( StateStartCameraDirection );
				}
			}else{
				// MAIN starts only when it is not already playing, so back-to-back normal stages
				// keep the track running, and a leftover BOSS track is stopped.
				if( !SingletonCustom<AudioManager>.Instance.IsBgmPlaying( AudioManager.BGM_INDEX.MAIN ) ){
					SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MAIN, true, 0f, 0.5f, 1f );
				}
				if( SingletonCustom<AudioManager>.Instance.IsBgmPlaying( AudioManager.BGM_INDEX.BOSS ) ){
					SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.BOSS );
				}
				SetState( StateStartCameraDirection );
			}
		}else{
			// Multiplayer calls BgmPlay for MAIN on every stage.
			SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MAIN, true, 0f, 0.5f, 1f );
		SetState( StateStartCameraDirection );
		}
	}

	//何つを選択したかの人数選択.
	private void StateSelectObjectNumInit()
	{
		mSelectObjNumObject.gameObject.SetActive( true );
	}
	private void StateSelectObjectNum()
	{
		// After a press, the selector is hidden and its press flag cleared, so the next retry
		// starts unpressed.
		if( mSelectObjNumObject.IsButtonDown() ){
			SetState( StateCreateObjectEndlessStage );
			mSelectObjNumObject.gameObject.SetActive( false );
			mSelectObjNumObject.SetButtonDownFlg( false );
		}
	}

	//カメラを開始位置へ戻す.
	private void StateStartCameraDirectionInit()
	{
		//伸びやかな感じに動くように.
		iTween.MoveTo(m3DCamera[0].gameObject , iTween.Hash( iTween.PARAM_LIST.X, m3DCameraStartPos.x , iTween.PARAM_LIST.Y, m3DCameraStartPos.y , iTween.PARAM_LIST.Z , m3DCameraStartPos.z, iTween.PARAM_LIST.TIME, CAMERA_DIRECTION_TIME , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutQuart ));
	}

	//カメラの移動が終わるのを待つ.
	private void StateStartCameraDirection()
	{
		// mStateTime is compared with the tween length, so the next state starts once the sweep
		// has had time to finish. On normal stages no tween runs, but the same one-second wait
		// still applies.
		if( mStateTime >= CAMERA_DIRECTION_TIME ){

			if( !IsEndlessStartFlg() ){
				// On a run's first stage, or in any multiplayer game, the start direction plays
				// and the run is marked as started. A single-player continue instead restores the
				// turn from SAVE_PLAYER_TURN and goes straight to the end check.
				if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 0 || PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0){
					//開始演出へ.
					SetState( StateEndlessStartDirection );
					SetEndlessStartFlg( true );
				}else if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
					SetState( StateCheckEndlessGaemEndInit , StateCheckEndlessGaemEnd );
					SingletonCustom<MainEraserManager>.Instance.SetNowTurn( (MainEraserManager.PLAYER_TYPE)PlayerPrefs.GetInt( "SAVE_PLAYER_TURN" ) );
					SingletonCustom<MainEraserManager>.Instance.SetGameStartFlg( true );
				}
			}else{
				//終了判断へ.
				SetState( StateCheckEndlessGaemEndInit , StateCheckEndlessGaemEnd );
			}
		}
	}

	//開始演出.
	private void StateEndlessStartDirection()
	{
		//開始演出を設定
		mStartDirection.STATE_START();

		//終了チェックへ.
		SetState( StateCheckEndlessGaemEndInit , StateCheckEndlessGaemEnd );

		//開始演出が終わるまで.
		mIntervalTime		= mStartDirection.GetDirectionTime();
		mIntervalTime = 1f;
	}

	//左右どっちかの数字.
	private void SetEndlessStageNumEffectData( int _areaNum )
	{
		// Emission and x scale grow by 1 + (N+1)/10 with integer division, so they step once every
		// ten stages: N of 8 gives 1 and N of 9 gives 2.
		mEndlessStageNumEffect[ _areaNum ].emissionRate = mEndlessStageNumEffectRate[ _areaNum ] * ( 1f + ( ( GameSaveData.LoadEndlessNowData() + 1 ) / 10 ) );
		CalcManager.mCalcVector3						= mEndlessStageNumEffect[ _areaNum ].transform.localScale;
		CalcManager.mCalcVector3.x						= 1f + ( ( GameSaveData.LoadEndlessNowData() + 1 ) / 10 );
		mEndlessStageNumEffect[ _areaNum ].transform.localScale = CalcManager.mCalcVector3;
		//エフェクトの位置.
		CalcManager.mCalcVector3						= mEndlessStageNum.GetCenterPos( -1 );
		// Places the effect 50 units lower in z than the centre of the stage number sprites.
		CalcManager.mCalcVector3.z						-= 50f;
		mEndlessStageNumEffect[ _areaNum ].transform.position = CalcManager.mCalcVector3;
		mEndlessStageNumEffect[ _areaNum ].Play();
	}

	//ゲームオーバーチェックに移行する前に１度呼ばれる.
	private void StateCheckEndlessGaemEndInit()
	{
		//ゲームスタートフラグON.
		SingletonCustom<MainEraserManager>.Instance.SetGameStartFlg( true );
		// CONTINUE_FLG is used up here, so a later stage in the same run does not take the
		// continue branch again.
		if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
			PlayerPrefs.SetInt( "CONTINUE_FLG" , 0 );
		}
	}

	//エンドレスの終了チェック.
	private void StateCheckEndlessGaemEnd()
	{
		//ゲームスタートから1秒後にゲームスタートフラグON.
		if( mStateTime > 1f ){
			SingletonCustom<MainEraserManager>.Instance.SetGameStartFlg( true );
		}
		//一人プレイ.
		//ゲーム終了.
		if( SingletonCustom<MainEraserManager>.Instance.GetGameEndFlg() ){
			mIntervalTime		= 0.5f;
			mGameEndFlg			= true;
			if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
				//ゲームクリア.
				if( SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() == MainEraserManager.PLAYER_TYPE.PLAYER_1 ){
					mIntervalTime		= 1f;
					mGameEndFlg			= true;
					//ゲームクリアでの勝利したら1足す.
					GameSaveData.SaveEndlessNowData( GameSaveData.LoadEndlessNowData() + 1 );
					// With STAGE_NUM of 5, clearing stage 10 leaves the count at 10. The boss
					// branch then runs and 10 / 5 = 2 is passed to SetAreaUnlockButton.
					if( GameSaveData.LoadEndlessNowData() % Define.STAGE_NUM == 0 ){
						//ボスを倒した時にボスの背景に変える.
						mBossDeathFlg		= true;
						//ボスのエリアを倒したらロック解除.
						Scene_SingleAreaSelect.SetAreaUnlockButton( GameSaveData.LoadEndlessNowData() / Define.STAGE_NUM );
						SetState( StateBossWinCameraDirectionInit , StateBossWinCameraDirection );
						mIntervalTime = CAMERA_DIRECTION_DELAY_TIME;
					}else{
						SetState( StateResultEndlessClearInit , StateResultEndlessClear );
					}
					//イレイサーポイント足す.
					GameSaveData.AddEraserPoint( 10 );
					//クリアしたエリア数足す.
					PlayerPrefs.SetInt( "AREA_CLEAR_NUM" , PlayerPrefs.GetInt( "AREA_CLEAR_NUM" , 0 ) + 1 );
					// Flushes PlayerPrefs so the area clear count survives a quit.
					PlayerPrefs.Save();
				}else if( SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() == MainEraserManager.PLAYER_TYPE.PLAYER_2 ){
					mIntervalTime		= 1f;
					mGameEndFlg			= true;
					// A PLAYER_2 win ends the run through the failed result; any other winner
					// value leaves this state polling.
					SetState( StateResultEndlessFailedInit , StateResultEndlessFailed );
				}
			}else{
				// In multiplayer any winner leads to the zoom on that player's eraser.
				SetState( StateMultiCameraZoomInit , StateMultiCameraZoom );
			}
		}
	}

	//エンドレスボスクリア時の移動.
	private void StateBossWinCameraDirectionInit()
	{
		//勝ちプレイヤーのポジションに移動.
		CalcManager.mCalcVector3			= SingletonCustom<MainEraserManager>.Instance.GetEraser( 0 ).transform.position;
		// Raises the camera to twice CAMERA_DIRECTION_HEIGHT, 1.0 unit, above eraser 0 for the
		// boss win shot.
		CalcManager.mCalcVector3.y			+= CAMERA_DIRECTION_HEIGHT * 2f;
		//伸びやかな感じに動くように.
		iTween.MoveTo( m3DCamera[0].gameObject , iTween.Hash( iTween.PARAM_LIST.X, CalcManager.mCalcVector3.x , iTween.PARAM_LIST.Y, CalcManager.mCalcVector3.y , iTween.PARAM_LIST.Z , CalcManager.mCalcVector3.z, iTween.PARAM_LIST.TIME, CAMERA_DIRECTION_TIME , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutQuart ) );
	}

	//カメラの移動が終わるのを待つ.
	private void StateBossWinCameraDirection()
	{
		if( mStateTime >= CAMERA_DIRECTION_TIME ){
			//終了判断へ.
			SetState( StateResultEndlessClearInit , StateResultEndlessClear );
			mIntervalTime = 1f;
		}
	}

	//エンドレスゲームクリア結果表示.
	private void StateResultEndlessClearInit()
	{
		// Hides the endless menu for the current mode, so the check on both menus in
		// StateResultEndlessClear can pass.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
			mSingleMenuObject.gameObject.SetActive( false );
		}else{
			mMultiMenuObject.gameObject.SetActive( false );
		}
	}
	private void StateResultEndlessClear()
	{
		if( !mSingleMenuObject.gameObject.activeSelf && !mMultiMenuObject.gameObject.activeSelf ){


			Debug.Log( "StateResultClearInit" );

			//次のステージへ.
			SetState( EndlessNextStageInit , EndlessNextStage );

		}
	}

	public void EndlessNextStageInit()
	{
		// Clearing mGameEndFlg reopens the menu for the next stage, and the shown number becomes
		// the new count plus one.
		mGameEndFlg				= false;
		SingletonCustom<MainScreenManager>.Instance.SetNowAreaNum( GetEndlessStageNum() + 1 );
	}

	public void EndlessNextStage()
	{
		// After the increment, (N-1)/STAGE_NUM % AREA_NUM is the area of the stage just cleared
		// and N+1 is the next stage number. With STAGE_NUM 5 and AREA_NUM 3, N of 5 gives area 0
		// and stage 6.
		mEndlessNextStage.START_DIRECTION( ( GameSaveData.LoadEndlessNowData() - 1 ) / Define.STAGE_NUM % Define.AREA_NUM , GameSaveData.LoadEndlessNowData() + 1 );
		//エリアが変わったらハドルを最初にする.
		if( GetEndlessAreaNum() != ( GameSaveData.LoadEndlessNowData() - 1 ) / Define.STAGE_NUM % Define.AREA_NUM ){
			SetState( UpdateStageNum );
		}else{
			SetState( UpdateStageNum );
		}
	}

	//リロードしてメインゲームへ戻る.
	public void ReloadMainGame()
	{
		// Reloads the MAIN scene with a fade out.
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN , LoadingManager.FADE_TYPE.OUT , false );
	}

	//エンドレスゲーム失敗結果表示.
	private void StateResultEndlessFailedInit()
	{
		mSingleMenuObject.gameObject.SetActive( false );
		SingletonCustom<MainScreenManager>.Instance.HideWord();
	}
	private void StateResultEndlessFailed()
	{
		if( !mSingleMenuObject.gameObject.activeSelf ){
			//hscore更新したかどうかを判断.
			if( GameSaveData.LoadEndlessNowData() > GameSaveData.LoadEndlessClearData() ){
				GameSaveData.SaveEndlessClearData( GameSaveData.LoadEndlessNowData() );
				//受け渡す.
				mResultEndlessFailedObject.SetNewRecordFlg( true );
			}else{
				mResultEndlessFailedObject.SetNewRecordFlg( false );
			}

			//リーダーボードの登録.
			if( Scene_SingleAreaSelect.GetStartFirstAreaFlg() ){
				// Only runs flagged by Scene_SingleAreaSelect.GetStartFirstAreaFlg send the score
				// to the leaderboard.
				GameCenterManagerCustom.instance.SubmitLeaderBoard( GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO , GameSaveData.LoadEndlessNowData() );
				Debug.Log( "リーダーボード登録" );
			}

			//トロフィーの計算.
			GameSaveData.CheckTorophyEndlessClearNum( GameSaveData.LoadEndlessClearData() );

			//クリアメッセージを表示.
			mResultEndlessFailedObject.gameObject.SetActive( true );
			// Clearing ENDLESS_RESTART_FLG ends the run, so the next endless start counts as a new
			// play and shows the start direction.
			SetEndlessStartFlg( false );

			//停止.
			SetState( StatePause );

			//ゲームオーバー音鳴らす.
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SCHOOL_CHIME , false , 0f , 1f , 1f );
			// Both tracks are stopped, since either may be playing depending on whether this was a
			// boss stage.
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAIN );
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.BOSS );
		}
	}

	//マルチモードの勝者へカメラをズーム.
	private void StateMultiCameraZoomInit()
	{
		// Hides the menu and main screen so only the 3D zoom is visible.
		mMultiMenuObject.gameObject.SetActive( false );
		mMainScreenObject.gameObject.SetActive( false );

		//ズームしていく.
		CalcManager.mCalcVector3	= new Vector3(	SingletonCustom<MainEraserManager>.Instance.GetEraser( (int)SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() ).transform.position.x,
													SingletonCustom<MainEraserManager>.Instance.GetEraser( (int)SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() ).transform.position.y + 1.5f,
													SingletonCustom<MainEraserManager>.Instance.GetEraser( (int)SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() ).transform.position.z );
		//伸びやかな感じに動くように.
		iTween.MoveTo( m3DCamera[0].gameObject , iTween.Hash( "x", CalcManager.mCalcVector3.x , "y", CalcManager.mCalcVector3.y , "z" , CalcManager.mCalcVector3.z, "time", 1f ) );
		// The first tween flies to 1.5 units above the winner's eraser in 1 second. This second
		// tween waits 1.5 seconds, then moves z to the eraser's z plus 1 over 0.5 seconds.
		iTween.MoveTo( m3DCamera[0].gameObject , iTween.Hash( "z" , SingletonCustom<MainEraserManager>.Instance.GetEraser( (int)SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() ).transform.position.z + 1f  , "delay" , 1.5f , "time" , 0.5f ) );
	}
	private void StateMultiCameraZoom()
	{
		// The 1.5-second wait covers the first tween and ends as the delayed second tween starts.
		if( mStateTime >= 1.5f ){
			//終了判断へ.
			SetState( StateMultiResultInit , StateMultiResult );
		}
	}

	//マルチモードの結果表示.
	private void StateMultiResultInit()
	{
		mMultiMenuObject.gameObject.SetActive( false );
	}
	private void StateMultiResult()
	{
		if( !mMultiMenuObject.gameObject.activeSelf ){

			Debug.Log( "winPlayer : " + SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() );
			Debug.Log( "winPlayer : " + (int)SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() );
			// The sprite name is built from the winner's enum value, so a value of 1 selects
			// text_win_1.
			mMultiResultObject.transform.FindChild( "ClearBack" ).FindChild( "PlayerWin" ).gameObject.GetComponent<tk2dSprite>().SetSprite( "text_win_" + (int)SingletonCustom<MainEraserManager>.Instance.GetWinPlayer() );
			mMultiResultObject.SetActive( true );
			// Clears the run flag, so a later endless start counts as a new play again.
			SetEndlessStartFlg( false );
			//停止.
			SetState( StatePause );

			//ゲームオーバー音鳴らす.
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAIN );
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GAME_CLEAR , false , 0f , 1f , 1f );
		}
	}

	//次のステージの作成へ.
	public void UpdateStageNum()
	{
		// イレイサーをリセットする処理
		SingletonCustom<MainEraserManager>.Instance.ResetEraserManager();

		//次の画面へ行く.
		SetState( StateCreateObjectEndlessStageInit , StateCreateObjectEndlessStage );

		//インターバルタイム.
		mIntervalTime		= 2f;
	}

	//今のステージ数を返す.
	public static int GetEndlessAreaNum()
	{
		// Finds the area from the saved count: with STAGE_NUM 5 and AREA_NUM 3, a count of 17
		// gives 17 / 5 = 3 and 3 % 3 = 0, wrapping back to the first area.
		return ( GameSaveData.LoadEndlessNowData() / Define.STAGE_NUM ) % Define.AREA_NUM;
	}
	public static int GetEndlessStageNum()
	{
		// Returns the zero-based count of cleared stages; callers add 1 for display.
		return GameSaveData.LoadEndlessNowData();
	}

	//エンドレスモードを遊んだデータを残しておくかどうか.
	public bool IsEndlessStartFlg()
	{
		return ( PlayerPrefs.GetInt( ENDLESS_RESTART_FLG , 0 ) == 1 );
	}
	public static void SetEndlessStartFlg( bool _flg )
	{
		// Writes 1 or 0 and saves at once, so the flag survives a scene reload or a quit.
		if( _flg ){
			PlayerPrefs.SetInt( ENDLESS_RESTART_FLG , 1 );
		}else{
			PlayerPrefs.SetInt( ENDLESS_RESTART_FLG , 0 );
		}
		PlayerPrefs.Save();
	}

	//マルチモードのリトライ.
	public void RetryMultiMode()
	{
		// Re-enters multiplayer setup through the object number selector.
		SetState(   StateSelectObjectNumInit , StateSelectObjectNum );
	}

	public static bool GetBossDeathFlg()
	{
		return mBossDeathFlg;
	}

	public static void SetBossDeathFlg( bool _flg )
	{
		mBossDeathFlg = _flg;
	}
}
