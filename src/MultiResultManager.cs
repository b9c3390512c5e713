/*
 * Runs the multiplayer result screen as a state class: Init shows the ads and turns on the
 * winner's confetti, Update plays a fireworks sound at short random intervals, and the button
 * callbacks move to another scene. Each callback is ignored while a scene fade is in progress, so
 * repeated taps during a fade start only one transition.
 */
using UnityEngine;
using System.Collections;

public class MultiResultManager : StateBaseClass {

	/// <summary>
	/// 文字
	/// </summary>
	public GameObject			mClearText;				// 文字出現暗転時
	public ParticleSystem		mClearTextApperEffect;	// 「ＦＩＮＩＳＨ！」出現時
	public ParticleSystem		mClearTextEffect;		// 文字出現

	public tk2dSpriteController	mTextNewRecord;				// 「ＮＥＷ　ＲＥＣＯＲＤ！」オブジェクト
	public Vector3				mTextNewRecordDefRot;		// 「ＮＥＷ　ＲＥＣＯＲＤ！」のデフォルト回転
	private bool				mNewRecordFlg;				// 「ＮＥＷ　ＲＥＣＯＲＤ！」の回転を許可するフラグ

	/// <summary>
	/// その他のオブジェクト
	/// </summary>
	public GameObject		mClearBack;				// クリア時の背景

	/// <summary>
	/// エリア番号
	/// </summary>
	public NumberSpriteManager[]	mStageNum;				// ステージ番号
	private int						mAreaNo;				// エリア番号


	/// <summary>
	/// スコア関係
	/// </summary>	
	public NumberExpandEffect		mNumberEffectPref;		// エフェクトの表示位置のみ使用

	private NumberExpandEffect		mNumberEffect;			// スコア

	/// <summary>
	/// 花火
	/// </summary>
	public ParticleSystem[]			mConfettiEffect;
	/// <summary>
	/// Seconds until the next fireworks sound; Update plays one when this reaches 0, then draws a
	/// new value.
	/// </summary>
	private float mFireWorksInterval;

	public float SCALE_TIME = 0.5f;
	public float STAR_SCALE = 0.3f;				// 星が１つずつのびるときの拡大値
	public float SCALE_DELAY = 0.3f;			// 星が伸びる感覚
	public float DIRECTION_DELAY = 0.5f;		// アニメーションが始めるまでの時間

	public float CLEAR_TEXT_EXPAND_TIME = 1.0f;	// クリア文字が出る時間
	public float NEW_RECORD_ROT_DELAY = 0.5f;	// NEW RECORD 回転開始時間
	public float NEW_RECORD_ROT_TIME = 1.0f;		// NEW RECORD 回転時間
	public float NEW_RECORD_ROT = 360.0f;		// NEW RECORD 回転度数
	public float SHAKE_POWER = 5.0f;			// 星が拡大されたときのシェイク強さ

	//---------------------------------
	// 説明：初期化
	// 引数：なし
	//---------------------------------
	public override void Init(){

		// 広告
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
		AdManager.Instance.iMobileSetPercentage( 30 );
		AdManager.Instance.ShowiMobileSpotIn( 0 );

		// 花火
		mConfettiEffect[(int)SingletonCustom< MainEraserManager >.Instance.GetWinPlayer()].gameObject.SetActive(true);
		// The confetti above is chosen by using the winner number as an index, so mConfettiEffect
		// needs one entry per player; the first fireworks sound comes about one second after Init.
		mFireWorksInterval = 1.0f;
	}

	//---------------------------------
	// 説明：状態:Pause実行
	// 引数：なし
	//---------------------------------
	private void StatePause(){
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {

		// Runs the base state update before the fireworks timer on each frame.
		base.Update();
		// Checked before the decrement, so the sound plays on the first frame the timer is at or
		// below 0; the next gap is drawn between 0.3 and 0.5 seconds, inclusive.
		if( mFireWorksInterval <= 0.0f ){
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.FIREWORKS, false, 0.0f, 0.5f, 1.0f );
			mFireWorksInterval = Random.Range( 0.3f, 0.5f );
		}
		mFireWorksInterval -= Time.deltaTime;
	}

	//---------------------------------
	// 説明：画面シェイク
	// 引数：なし
	//---------------------------------
	public IEnumerator _StartShake( float _waitTime ){

		// 指定した間待つ
		yield return new WaitForSeconds( _waitTime );
	}

	//---------------------------------
	// 説明：スパークル
	// 引数：なし
	//---------------------------------
	public IEnumerator _ShowStarEffect( float _waitTime ){

		// 指定した間待つ
		yield return new WaitForSeconds( _waitTime );
	}


	/// <summary>
	/// Guiのコールバック:タイトルへボタン
	/// </summary>
	public void ClickTitleButton(){

		// Returning while a fade runs stops a second tap from asking for another scene change or
		// playing the sound again.
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true ) return;
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f );
	}

	/// <summary>
	/// Guiのコールバック:再挑戦ボタン
	/// </summary>
	public void ClickRetryButton(){

		// Same fade guard as the title button; this one loads the MAIN scene.
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true ) return;
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f );
	}

	/// <summary>
	/// Guiのコールバック:次へボタン
	/// </summary>
	public void ClickEraserSelectButton(){

		// Same fade guard; this one loads the ERASER_SELECT scene.
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true ) return;
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.ERASER_SELECT, LoadingManager.FADE_TYPE.OUT, false );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f );
	}

	/// <summary>
	/// Guiのコールバック:ステージセレクトへ
	/// </summary>
	public void ClickStageSelectButton(){

		// Same fade guard; this one loads the MULTI_STAGE_SELECT scene.
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true ) return;
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MULTI_STAGE_SELECT, LoadingManager.FADE_TYPE.OUT, false );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f );
	}

	/// <summary>
	/// 成績ボタンタップ時処理
	/// </summary>
	public void ClickRecoedButton()
	{
		
	}
}
