/*
 * Drives one player's puck in the curling game through a small state machine built on
 * StateBaseClass, where SetState pairs an entry method with a per-update method. Init must run
 * first: it records the start pose and creates the effect object that most later calls use.
 * Outside code calls the public STATE_* methods and reads the Is* queries. A fresh round goes from
 * appearing to standby on the owner's turn, or to stop-checking otherwise, and stop-checking and
 * stop then alternate as the speed crosses STOP_SPEED. A goal contact or STATE_DROP moves the puck
 * into drop. The PlayerPrefs keys CONTINUE_FLG and SINGLE_MODE_FLG choose between a fresh start
 * and restoring a saved pose and state. The per-player move flags in MainEraserManager are shared
 * with the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// カーリングの消しゴムを統括するクラス.
/// ゲーム中に使用するので StateMainGame* 内でのみ扱う.
/// </summary>
public class MainObjectEraser : StateBaseClass {
	/// <summary>
	/// スロー継続フレーム数.
	/// </summary>
	private const int SLOW_MOTION_TIME = 60;
	/// <summary>
	/// スロー時の TimeScale.
	/// </summary>
	private const float SLOW_TIME_SCALE = 0.1f;
	/// <summary>
	/// 消しゴムが止まったものとして判定するスピード.
	/// </summary>
	private float STOP_SPEED;
	/// <summary>
	/// 消しゴムが高度降下するための高さ.
	/// </summary>
	private float STOP_POS_Y = 3.0f;
	/// <summary>
	/// 消しゴムが落ちてから次のステートに移すまでの時間 : S.
	/// </summary>
	private float DROP_INTERVAL = 2.0f;
	/// <summary>
	/// 消しゴムが待機状態から待機する時間 : S.
	/// </summary>
	private float STANDBY_DERAY = 1.0f;
	/// <summary>
	/// 消しゴムが表示されてから落ちるまでの時間 : S.
	/// </summary>
	private float APPER_TIME = 0.3f;

	/// <summary>
	/// 消しゴムのエフェクトの Prefab.
	/// </summary>
	[SerializeField]
	private EraserEffect[] mEraserEffectPref = null;
	/// <summary>
	/// 消しゴムのエフェクトの実体.
	/// </summary>
	private EraserEffect mEraserEffect = null;
	/// <summary>
	/// プレイヤー毎の消しゴムの色.
	/// </summary>
	private Color[] mPlayerColor = new Color[ 4 ];
	/// <summary>
	/// 消しゴムの色相当の色のエフェクト.
	/// </summary>
	private Color[] BOSS_EFFECT_COLOR = new Color[] {
		new Color( 225.0f/255.0f, 46.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f ),
		new Color( 0.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f ),
		new Color( 0.0f/255.0f, 255.0f/255.0f, 54.0f/255.0f, 255.0f/255.0f ),
		new Color( 255.0f/255.0f, 235.0f/255.0f, 0.0f/255.0f, 255.0f/255.0f ),
		new Color( 255.0f/255.0f, 97.0f/255.0f, 41.0f/255.0f, 255.0f/255.0f )
	};
	/// <summary>
	/// 消しゴムの初期位置.
	/// </summary>
	private Vector3		mDefPos = new Vector3( 0.0f, 0.0f, 0.0f );
	/// <summary>
	/// 消しゴムの初期姿勢.
	/// </summary>
	private Quaternion	mDefRot = Quaternion.identity;
	/// <summary>
	/// 消しゴムの初期スケール.
	/// </summary>
	private Vector3		mDefScale = new Vector3( 0.0f, 0.0f, 0.0f );

	/// <summary>
	/// 消しゴムが死んだ(落ちた)判定(次のプレイヤーに遷移するフラグ).
	/// </summary>
	private bool mDeathFlg = false;
	/// <summary>
	/// 消しゴムが完全に停止したことを判定するフラグ.
	/// </summary>
	private bool mStopFlg = false;
	/// <summary>
	/// 消しゴムがターンを終了したか判定するフラグ.
	/// </summary>
	private bool mChangeTurnFlg = false;

	/// <summary>
	/// 色を変更するオブジェクト1(ゲーム用).
	/// </summary>
	[Label( "オブジェ" )]
	public GameObject[] mChangeColorObject1;
	/// <summary>
	/// 変更するマテリアル1(ターンごと用.ゲーム用).
	/// </summary>
	[Label( "マテリアル" )]
	public Material[] mChangeColorMaterial1;
	/// <summary>
	/// プレイヤーNO.
	/// </summary>
	private int mPlayerNo = 0;
	/// <summary>
	/// 消しゴム座標をリセットするかどうか.
	/// </summary>
	private bool mEraserResetFlg = false;

	/// <summary>
	/// 色違いで使用するオブジェクト.
	/// </summary>
	[Label( "色違いオブジェ" )]
	public GameObject[] mDifferentColorObj1;
	/// <summary>
	/// 色違いで使用するマテリアル.
	/// </summary>
	[Label( "色違いマテリアル" )]
	public Material[] mDifferentColorMaterial1;

	/// <summary>
	/// スローになっているかどうか.
	/// </summary>
	private bool slowMotionFlg = false;
	/// <summary>
	/// スロー継続カウンタ.
	/// </summary>
	private int slowMotionCnt = 0;

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void Init() {
		// Without the manager the method returns before anything is set, so the default pose stays
		// at zero and mEraserEffect stays null; the later calls that use the effect depend on this
		// method having run to the end.
		if( SingletonCustom<MainEraserManager>.Instance == null ) {
			return;
		}

		// The pose captured here is what ResetPuck later puts the puck back to.
		mDefPos = transform.position;
		mDefRot = transform.rotation;
		mDeathFlg = false;
		mStopFlg = false;
		mChangeTurnFlg = false;
		// The flag is true only when both keys are 1, that is, when continuing an endless game.
		// Any other pair of values that matches neither test leaves the flag as it was.
		if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 0 || PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) {
			mEraserResetFlg = false;
		} else if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) {
			mEraserResetFlg = true;
		}

		mDefScale = this.gameObject.transform.localScale;
		this.gameObject.rigidbody.velocity = Vector3.zero;

		mPlayerColor[ 0 ] = new Color( 0, 255, 0 );
		mPlayerColor[ 1 ] = new Color( 255, 0, 0 );
		mPlayerColor[ 2 ] = new Color( 0, 33, 255 );
		mPlayerColor[ 3 ] = new Color( 255, 227, 0 );

		// エフェクトのさくせー.
		mEraserEffect = (EraserEffect)Instantiate(
					mEraserEffectPref[ PuckStatusManager.GetPuckStatus( PuckStatusManager.GetUsePuckNo() ).mEffectNo ],
					this.transform.position,
					Quaternion.identity
					);
		// Parenting makes the effect follow the puck as it moves.
		mEraserEffect.transform.parent = this.transform;
		mEraserEffect.Init( 0, false );
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG", 0 ) == 1 && PuckStatusManager.GetUsePuckNo() == 52 ) { // 2013アイテム使用
			mEraserEffect.SetTurnEffectSize( SLOW_TIME_SCALE );
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void Update() {
		// This runs before the pause check, so the base-class processing still happens while
		// paused.
		base.Update();

		// Pause 中は処理をしない.
		if( CheckPauseFlg( PAUSE_LEVEL.GAME ) == true ) {
			return;
		}

		// コマエフェクト.
		if( SingletonCustom<MainEraserManager>.Instance.GetEnabledSkill( mPlayerNo ) != MainEraserManager.SKILL_LIST.NONE ) {
			// The check keeps the skill effect from being restarted on every frame while it is
			// already playing.
			if( mEraserEffect.IsPlayingSkillEffect() == false ) {
				mEraserEffect.PlaySkillEffect( false );
			}
		} else {
			mEraserEffect.StopSkillEffect( false );
		}

		// スロー.
		if( slowMotionFlg == true ) {
			// The counter counts Update calls, not seconds, so the slow motion lasts 60 rendered
			// frames at a time scale of 0.1. Afterwards the scale is set back to exactly 1.0.
			// While paused, the early return stops the counter, so the scale stays at 0.1 until
			// play resumes.
			Time.timeScale = SLOW_TIME_SCALE;
			slowMotionCnt++;
			if( slowMotionCnt >= SLOW_MOTION_TIME ) {
				Time.timeScale = 1.0f;
				slowMotionFlg = false;
				slowMotionCnt = 0;
			}
		}
	}

	/// <summary>
	/// 消しゴムの色を変更する.
	/// ゲーム画面で使用する.
	/// </summary>
	/// <param name="_differentColor">Different color.</param>
	/// <param name="_colorType">Color type.</param>
	public void ChangeEraserColor( bool _differentColor, GameSaveData.ERASER_COLOR_TYPE _colorType = GameSaveData.ERASER_COLOR_TYPE.NORMAL ) {
		// The two object groups are exclusive. In normal mode the alternate-colour objects get
		// base material 0 and the turn-colour objects get the material at index mPlayerNo. In
		// alternate-colour mode it is the other way round. mChangeColorMaterial1 therefore needs
		// at least mPlayerNo+1 entries.
		if( _differentColor == false ) { // 通常.
			// すべてのオブジェのマテリアルを白にする.
			for( int i = 0; i < mDifferentColorObj1.Length; i++ ) {
				mDifferentColorObj1[ i ].renderer.material = mDifferentColorMaterial1[ 0 ];
			}
			for( int i = 0; i < mChangeColorObject1.Length; i++ ) {
				mChangeColorObject1[ i ].renderer.material = mChangeColorMaterial1[ mPlayerNo ];
			}
		} else { // 色違い.
			// すべてのオブジェのマテリアルを白にする.
			for( int i = 0; i < mChangeColorObject1.Length; i++ ) {
				mChangeColorObject1[ i ].renderer.material = mChangeColorMaterial1[ 0 ];
			}
			for( int i = 0; i < mDifferentColorObj1.Length; i++ ) {
				// The enum value is used directly as an index, so the order of the material array
				// must follow the order of ERASER_COLOR_TYPE.
				mDifferentColorObj1[ i ].renderer.material = mDifferentColorMaterial1[ (int)_colorType ];
			}
		}
	}

	/// <summary>
	/// 選ぶ時の消しゴムの色を変更する.
	/// </summary>
	/// <param name="_multiSelectTurnNo">Multi select turn no.</param>
	public void ChangeEraserColor( int _multiSelectTurnNo ) {
		// すべてのオブジェのマテリアルを白にする.
		for( int i = 0; i < mDifferentColorObj1.Length; i++ ) {
			// This matches the normal branch above, except that the material index comes from the
			// selection turn rather than from mPlayerNo.
			mDifferentColorObj1[ i ].renderer.material = mDifferentColorMaterial1[ 0 ];
		}
		for( int i = 0; i < mChangeColorObject1.Length; i++ ) {
			mChangeColorObject1[ i ].renderer.material = mChangeColorMaterial1[ _multiSelectTurnNo ];
		}
	}

	#region STATE_APPER.
	/// <summary>
	/// 消しゴムを出現状態にする.
	/// </summary>
	/// <param name="_waitTime">Wait time.</param>
	public void STATE_APPER( float _waitTime = 0.0f ) {
		// Every object in both groups is written by the second call, so the net result is the
		// player-colour look. Player 0 is then switched to COLOR1 whenever the chosen colour is 1
		// or higher.
		ChangeEraserColor( true, GameSaveData.ERASER_COLOR_TYPE.NORMAL );
		ChangeEraserColor( false, GameSaveData.ERASER_COLOR_TYPE.NORMAL );
		if( mPlayerNo == 0 ){
			if( PuckStatusManager.GetUseEraserColor() >= 1 ){
				ChangeEraserColor( true, GameSaveData.ERASER_COLOR_TYPE.COLOR1 );
			}
		}
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) { // エンドレス.
			// The +1 makes a saved index that is one less than a multiple of STAGE_NUM a boss
			// stage. For example, with a STAGE_NUM of 5, saved indexes 4, 9 and 14 give 5, 10 and
			// 15, and each of these leaves a remainder of 0.
			if( mPlayerNo == 1 && ( GameSaveData.LoadEndlessNowData() + 1) % Define.STAGE_NUM == 0 ) { // エンドレスのボスステージではボスエフェクトを表示.
				mEraserEffect.PlayBossEffect( false );
			}
			else {
				mEraserEffect.StopBossEffect( false );
			}
		} else {
			mEraserEffect.StopBossEffect( false );
		}

		SetState( StateApperInit, StateApper );
		mIntervalTime = _waitTime;
		// These flags are cleared so that IsDeath and the other flag queries report false for the
		// new round.
		mDeathFlg = false;
		mStopFlg = false;
		mChangeTurnFlg = false;

		// キャラクターのロード処理.
		if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) {
			// The keys are built by appending the player number, so player 1 reads
			// "SAVE_ERASER_POSITION1" and so on. Velocity and angular velocity are restored as
			// well, so a saved throw keeps moving.
			transform.localPosition = PlayerPrefsCustom.GetVector3( "SAVE_ERASER_POSITION" + mPlayerNo );
			transform.localEulerAngles = PlayerPrefsCustom.GetVector3( "SAVE_ERASER_ROTATION" + mPlayerNo );
			rigidbody.velocity = PlayerPrefsCustom.GetVector3( "SAVE_ERASER_VELOCITY" + mPlayerNo );
			rigidbody.angularVelocity = PlayerPrefsCustom.GetVector3( "SAVE_ERASER_ANGULARVELOCITY" + mPlayerNo );
		}

		// 出現の時に回転音を止める.
		SingletonCustom<AudioManager>.Instance.SeStop( AudioManager.SE_INDEX.ERASER_ROT );
	}

	private void StateApperInit() {
		// 一度フリーズを解除.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		// The second assignment replaces the first, so the body ends up with only its Y rotation
		// frozen.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
		// 出現の時にゴムの落ちる音.
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ERASER_APPER, false, 0.0f );
	}

	private void StateApper() {
		if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 0 || PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) {
			// A fresh game waits until mStateTime passes APPER_TIME (0.3 s), then goes to standby
			// on the owner's turn and to stop-checking otherwise. ResetPuck runs only once,
			// because the state has already left appear.
			if( mStateTime > APPER_TIME ) {
				if( SingletonCustom<MainEraserManager>.Instance.GetNowTurn() == mPlayerNo ) {
					SetState( StateStandbyInit, StateStandby );
				}
				else {
					SetState( StateStopCheck, true );
				}
				ResetPuck();
			}
		} else if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) { // 続き.
			Debug.Log( "続き" );
			// The saved text must match one of these state names exactly. An unknown or empty
			// value leaves the puck in appear, and the switch is evaluated again on every update.
			switch( PlayerPrefs.GetString( "SAVE_ERASER_STATE" + mPlayerNo ) ) {
			case "StateStandby" :
				SetState( StateStandbyInit, StateStandby );
				if( mPlayerNo == 0 ) {
					Debug.Log( "Continue : StateStandby" );
				}
				break;
			case "StateStopCheck" :
				SetState( StateStopCheck, true );
				if( mPlayerNo == 0 ) {
					Debug.Log( "Continue : StateStopCheck" );
				}
				break;
			case "StateStop" :
				SetState( StateStopInit, StateStop );
				if( mPlayerNo == 0 ) {
					Debug.Log( "Continue : StateStop" );
				}
				break;
			case "StateDeath" :
				SetState( StateDeathInit, StateDeath );
				if( mPlayerNo == 0 ) {
					Debug.Log( "Continue : StateDeath" );
				}
				break;
			case "StateChangeTurn" :
				SetState( StateChangeTurnInit, StateChangeTurn );
				if( mPlayerNo == 0 ) {
					Debug.Log( "Continue : StateChangeTurn" );
				}
				break;
			case "StateDrop" :
				SetState( StateDropInit, StateDrop );
				if( mPlayerNo == 0 ) {
					Debug.Log( "Continue : StateDrop" );
				}
				break;
			default :
				if( mPlayerNo == 0 ) {
					Debug.Log( "Continue : stateがないよ！！" );
				}
				break;
			}
		}
	}

	/// <summary>
	/// 消しゴムが「出現」状態か返す.
	/// </summary>
	/// <returns>true 出現状態.</returns>
	public bool IsApper() {
		return IsState( StateApper );
	}
	#endregion

	#region STATE_STANDBY.
	/// <summary>
	/// 消しゴムを待機状態にする.
	/// </summary>
	/// <param name="_waitTime">Wait time.</param>
	public void STATE_STANDBY( float _waitTime = 0.0f ) {
		SetState( StateStandbyInit, StateStandby );
		mIntervalTime = _waitTime;
		mDeathFlg = false;
		mStopFlg = false;
		mChangeTurnFlg = false;
	}

	private void StateStandbyInit() {
		// This is an entry step, so the turn icon is shown once for each entry into standby.
		SingletonCustom<MainScreenManager>.Instance.ShowTurnIcon( mPlayerNo );
	}

	private void StateStandby() {
		// In single mode only player 0's puck shows the turn effect. In multiplayer every puck in
		// standby shows it, and the call is repeated on each update.
		if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 ) {
			if( mPlayerNo == 0 ) {
				mEraserEffect.PlayTurnEffect( false );
			}
		} else {
			mEraserEffect.PlayTurnEffect( false );
		}
	}

	/// <summary>
	/// 消しゴムが「待機」状態か返す.
	/// </summary>
	/// <returns>true 待機状態.</returns>
	public bool IsStandby() {
		return IsState( StateStandby );
	}
	#endregion

	#region STATE_STOP_CHECK.
	/// <summary>
	/// 消しゴムを停止判定状態にする.
	/// </summary>
	public void STATE_STOP_CHECK() {
		SetState( StateStopCheck, true );
	}

	private void StateStopCheck() {
		// The speed is the distance of the velocity from the zero vector. At or below STOP_SPEED
		// the trail stops and the puck moves to stop. Above it, the trail is driven by twice the
		// speed; for example, a speed of 3 gives 6.
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) <= STOP_SPEED ){
			mEraserEffect.StopAfterEffect();
			if( IsDrop() == false ) {
				SetState( StateStopInit, StateStop );
			}
		} else {
			mEraserEffect.PlayAfterEffect( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity )*2.0f );
		}
		if( transform.position.y <= mDefPos.y - STOP_POS_Y ) {
		}

		// When the manager reports that the owner's puck is no longer moving, the puck goes back
		// to standby, and in multiplayer a turn cut-in is shown. A puck that does not own the turn
		// has its move flag cleared on every update instead.
		if( SingletonCustom<MainEraserManager>.Instance.GetNowTurn() == mPlayerNo ) {
			if( SingletonCustom<MainEraserManager>.Instance.GetEraserMoveFlg( mPlayerNo ) == false ) {
				SetState( StateStandbyInit, StateStandby );
				if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) {
					SingletonCustom<MainScreenManager>.Instance.ShowTurnCutIn( SingletonCustom<MainEraserManager>.Instance.GetNowTurn() );
				}
			}
		} else {
			SingletonCustom<MainEraserManager>.Instance.SetEraserMoveFlg( mPlayerNo, false );
		}
	}

	/// <summary>
	/// 消しゴムが「停止判定」状態か返す.
	/// </summary>
	/// <returns>true 停止判定状態.</returns>
	public bool IsStopCheck() {
		return IsState( StateStopCheck );
	}
	#endregion

	#region STATE_STOP.
	private void StateStopInit() {
		// mStopFlg is set here and cleared only by Init, STATE_APPER and STATE_STANDBY.
		mStopFlg = true;
		SingletonCustom<MainEraserManager>.Instance.SetEraserMoveFlg( mPlayerNo, false );
	}

	private void StateStop() {
		// A stopped puck that is pushed above STOP_SPEED, for example by another puck, sets its
		// move flag again and goes back to stop-checking until it settles.
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) > STOP_SPEED ){
			// マネージャーの動作状況フラグを変更.
			SingletonCustom<MainEraserManager>.Instance.SetEraserMoveFlg( mPlayerNo, true );

			// 停止判定へ.
			SetState( StateStopCheck, true );
		}
	}

	/// <summary>
	/// 消しゴムが「停止」状態か返す.
	/// </summary>
	/// <returns>true 停止状態.</returns>
	public bool IsStop() {
		return IsState( StateStop );
	}
	#endregion

	#region STATE_DEATH.
	private void StateDeathInit() {
		// This is the only place the death flag is set. In the shown code it is reached only by
		// restoring a saved "StateDeath".
		mDeathFlg = true;
	}

	private void StateDeath() {

	}
	
	/// <summary>
	/// 消しゴムが死んだか返す.
	/// </summary>
	/// <returns>true 死んだ.</returns>
	public bool IsDeath() {
		return mDeathFlg;
	}
	#endregion

	#region STATE_CHANGE_TURN.
	private void StateChangeTurnInit() {

	}

	private void StateChangeTurn() {

	}

	/// <summary>
	/// 消しゴムがターン終了したか返す.
	/// </summary>
	/// <returns>true ターン終了.</returns>
	public bool IsChangeTurn() {
		return mChangeTurnFlg;
	}

	/// <summary>
	/// 消しゴムをターン交代状態にする.
	/// </summary>
	public void STATE_CHANGE_TURN() {
		SetState( StateChangeTurnInit, StateChangeTurn );
	}
	#endregion

	#region STATE_DROP.
	private void StateDropInit() {
		// Clearing the move flag means the manager no longer counts this puck as moving once it
		// has dropped.
		SingletonCustom<MainEraserManager>.Instance.SetEraserMoveFlg( mPlayerNo, false );
	}

	private void StateDrop() {

	}

	/// <summary>
	/// 消しゴムが「落下」状態か返す.
	/// </summary>
	/// <returns>true 落下状態.</returns>
	public bool IsDrop() {
		return IsState( StateDrop );
	}

	/// <summary>
	/// 消しゴムを落下状態にする.
	/// </summary>
	public void STATE_DROP() {
		// The 2.0 s interval is stored before the state change, unlike STATE_APPER, which sets its
		// interval after SetState.
		mIntervalTime = DROP_INTERVAL;
		SetState( StateDropInit, StateDrop );
	}
	#endregion

	#region その他.
	/// <summary>
	/// リセット.
	/// </summary>
	private void ResetPuck() {
		// This acts only in a fresh game. The first call after Init finds the flag false, leaves
		// the puck where it is, sets the flag and plays the appear effect after 0.15 s. Later
		// calls restore the start pose, clear both velocities and play the effect after 0.35 s.
		if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 0 || PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) {
			if( mEraserResetFlg ) {
				transform.localPosition = mDefPos;
				// In a two-player single-mode game, player 0 gets a random X between -1 and 1
				// while keeping its Y and Z. For example, a start pose of (0,1,-5) becomes
				// (r,1,-5). Player 1 is put back at its start pose.
				if( SingletonCustom<MainEraserManager>.Instance.GetPlayerNum() == 2 && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) {
					transform.localPosition = 
							new Vector3( 
									Random.Range( -1.0f, 1.0f ),
									transform.localPosition.y, 
									transform.localPosition.z );
					if( mPlayerNo == 1 && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) {
						transform.localPosition = mDefPos;
					}
				}
				transform.localRotation = mDefRot;
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.angularVelocity = Vector3.zero;
				StartCoroutine( PlayApperEffect( 0.35f ) );
			} else {
				mEraserResetFlg = true;
				StartCoroutine( PlayApperEffect( 0.15f ) );
			}
		}
	}

	public IEnumerator PlayApperEffect( float _waitTime = 0.0f ) {
		// 遅延は、フリーズを「一度解除」して、ゴムを落とした時に見えるようにしている.
		yield return new WaitForSeconds( _waitTime );
		// The effect is delayed by the wait, so it plays after the puck has been released to fall.
		mEraserEffect.PlayAppearEffect();
	}
	#endregion

	/// <summary>
	/// 当たった時の処理.
	/// </summary>
	/// <param name="col">衝突したオブジェクトのコリジョン.</param>
	private void OnCollisionEnter( Collision col ) {
		// 地面の場合.
		if( col.gameObject.tag == "Field" ) {
			// Floor contacts return early, so they never trigger the crash effect or the item
			// handling.
			return;
		}

		// ゴールの場合.
		if( col.gameObject.tag == "GoalCheck" ) {
			// A goal contact counts only in stop-checking, stop or standby. It does not return, so
			// the handling of the turn and of items below still runs.
			if( IsStopCheck() || IsStop() || IsStandby() ) {
				mEraserEffect.StopAfterEffect();
				SetState( StateDropInit, StateDrop );
				mEraserEffect.PlayDeathEffect();
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ERASER_DEATH, false, 0.0f );
			}
		}

		if( SingletonCustom<MainEraserManager>.Instance.GetNowTurn() == mPlayerNo ) {
			// 自エンレイサー以外と当たった場合.
			if( col.gameObject.tag == "CharaEraser" ) {
				//スキル中当たったらスローへ
				if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 ) { // エンドレスはアイテム使用.
					SingletonCustom<ItemManager>.Instance.CreateItem( mPlayerNo, col.gameObject.transform.position );
				}
				if( SingletonCustom<MainEraserManager>.Instance.IsUsingSkill() ) {
					// During a skill the hit also starts the slow motion and cuts the velocity to
					// 70 percent; for example, a speed of 10 becomes 7.
					slowMotionFlg = true;
					rigidbody.velocity *= 0.7f;
				}
			}
			// アイテムボックスの処理.
			if( col.gameObject.tag == "ItemBox" ) {
				// In multiplayer an item box gives an item only while the puck is moving and only
				// when this player has no active item.
				if( IsStopCheck() && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) { // マルチはアイテムボックス.
					// まだアイテム使用フラグが立ってなければ.
					if( !SingletonCustom<ItemManager>.Instance.IsItemActiveFlg( mPlayerNo ) ) {
						SingletonCustom<ItemManager>.Instance.CreateItem( mPlayerNo, col.gameObject.transform.position, true );
					}
				}
			}
		}

		// 自遊畜なら,且つ,アイテムに当たっていたら.
		if( col.gameObject.tag == "Item" ) {
			// An item belongs to this player when its name contains the player number as text; for
			// example, player 2 matches a name containing "2".
			if( col.gameObject.name.IndexOf( mPlayerNo.ToString() ) >= 0 ) {
				SingletonCustom<ItemManager>.Instance.PlayItemGetEffect( mPlayerNo, col.transform.position );
				SingletonCustom<ItemManager>.Instance.DestroyItem( mPlayerNo );
				SingletonCustom<MainEraserManager>.Instance.SetSkill( mPlayerNo, MainEraserManager.SKILL_LIST.SPEED_UP );
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ITEM_GET01 );
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ITEM_GET02 );
			}
			// 自交代じゃなければ, 且つ, 止まっていたら.
			else if( IsStopCheck() ) { // ItemNotHitWall
				// A moving puck that touches someone else's item moves both the item and its child
				// named "Collider" to the ItemNotHitWall layer.
				col.gameObject.layer = LayerMask.NameToLayer( "ItemNotHitWall" );
				col.transform.FindChild( "Collider" ).gameObject.layer = LayerMask.NameToLayer( "ItemNotHitWall" );
			}
			// Item contacts return here, so they never play the crash effect or sound.
			return;
		}
		// 自遊畜なら,且つ,ライフアップアイテムに当たっていたら.
		if( col.gameObject.tag == "ItemLifeUp" ) {
			if( col.gameObject.name.IndexOf( mPlayerNo.ToString() ) >= 0 ) {
				SingletonCustom<ItemManager>.Instance.PlayLifeUpItemGetEffect( mPlayerNo, col.transform.position );
				SingletonCustom<ItemManager>.Instance.DestroyLifeUpItem( mPlayerNo );
				SingletonCustom<ItemManager>.Instance.InitLifeUpItem( mPlayerNo );
				// Picking up one of this player's life-up items adds one puck to the player's
				// stock.
				SingletonCustom<MainEraserManager>.Instance.AddEraserStock( (MainEraserManager.PLAYER_TYPE)mPlayerNo, 1 );
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ITEM_GET01 );
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ITEM_GET02 );

				// 自交代じゃなければ, 且つ, 止まっていたら.
			} else if( IsStopCheck() && SingletonCustom<MainEraserManager>.Instance.GetNowTurn() == mPlayerNo ) {
				col.gameObject.layer = LayerMask.NameToLayer( "ItemNotHitWall" );
				col.transform.FindChild( "Collider" ).gameObject.layer = LayerMask.NameToLayer( "ItemNotHitWall" );
			}
			return;
		}

		if( col.gameObject.tag != "ItemBox" ) {
			// The hit sound plays only when PlayCrashEffect returns true, and the first contact
			// point is used as the effect's position.
			if( mEraserEffect.PlayCrashEffect( col.contacts[ 0 ].point ) ) {
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ERASER_HIT );
			}
		}
	}

	/// <summary>
	/// 当たり終わった時の処理.
	/// </summary>
	/// <param name="col">衝突したオブジェクトのコリジョン.</param>
	private void OnCollisionExit( Collision col ) {
		// 地面の場合.
		if( col.gameObject.tag == "Field" ) {
			return;
		}
	}

	#region 死亡.
	/// <summary>
	/// 消しゴムの死亡演出.
	/// </summary>
	public void Death() {
		// This plays the death effect and sound and sets the 2.0 s interval, but it does not
		// change the state or set mDeathFlg.
		mEraserEffect.PlayDeathEffect();
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ERASER_DEATH, false, 0.0f );
		mEraserEffect.StopAfterEffect();
		mIntervalTime = DROP_INTERVAL;
	}
	#endregion

	/// <summary>
	/// 現在のメインステートのステートメソッドを返す.
	/// </summary>
	/// <returns>現在のステートメソッド.</returns>
	public StateMethod GetStateMethod() {
		// This returns the current update delegate, so callers can compare it with a state method
		// as IsState does.
		return GetState();
	}

	/// <summary>
	/// 消しゴムの番号のセット.
	/// </summary>
	/// <param name="_no">プレイヤー番号.</param>
	public void SetPlayerNo( int _no ) {
		mPlayerNo = _no;
		// This must run after Init, because it uses mEraserEffect. In single mode the player's own
		// puck, number 0, keeps the default effect colours, and every other number is recoloured.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) { // マルチ.
			mEraserEffect.SetDeathEffectColor( mPlayerNo );
			mEraserEffect.SetTurnEffectColor( mPlayerNo );
			mEraserEffect.SetPlayingSkillEffectColor( mPlayerNo );
		} else if( mPlayerNo != 0 ) { // ユーザ以外.
			mEraserEffect.SetDeathEffectColor( mPlayerNo );
			mEraserEffect.SetTurnEffectColor( mPlayerNo );
			mEraserEffect.SetPlayingSkillEffectColor( mPlayerNo );
		}

		// In multiplayer the eraser number is read separately for each player, not from the
		// single-mode selection that Init checks.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG", 0 ) == 0 && PuckStatusManager.GetMultiUseEraserNo( mPlayerNo ) == 52 ) { // 2013アイテム使用
			mEraserEffect.SetTurnEffectSize( SLOW_TIME_SCALE );
		}
	}

	public void DestroyEffect() {
		mEraserEffect.DestroyEffect();
	}
}
