/*
 * Endless-mode game-over result. Init fills in the reached stage, the best stage, and the earned
 * and total points. If SetNewRecordFlg(true) was called beforehand, Init also runs the new-record
 * state, which shows the record text and confetti. Update keeps the icon ads hidden while a dialog
 * is open or a fade runs, and it plays fireworks sounds while the record text is visible. Init
 * also counts result screens toward an app-review prompt kept in PlayerPrefs, and the exit buttons
 * reset AREA_CLEAR_NUM so the next run's points start from zero.
 */
using UnityEngine;
using System.Collections;

public class ResultEndlessFailedManager : StateBaseClass {
	public tk2dSpriteController mTextNewRecord;
	public Vector3 mTextNewRecordDefRot;
	/// <summary>
	/// Set from outside through SetNewRecordFlg; Init reads it and then clears it.
	/// </summary>
	bool mNewRecordFlg = false;
	public tk2dSpriteController mHanamaru;
	public GameObject[] mConfettiEffect;
	public float NEW_RECORD_ROT_DELAY = 0.5f;
	public float NEW_RECORD_ROT_TIME = 1.0f;
	public float NEW_RECORD_ROT = 360.0f;
	public NumberSpriteManager mNowStageNum;
	public NumberSpriteManager mMaxStageNum;
	public NumberExpandEffect mNumberEffectPref;
	NumberExpandEffect mNumberEffect;
	public NumberSpriteManager mGetPointNum;

	[SerializeField]
	GameObject mMovieAdButton;

	/// <summary>
	/// Records whether the icon ads are shown, so Update calls show or close only when the state
	/// changes rather than every frame.
	/// </summary>
	bool mIconAdFlg = false;

	public NumberSpriteManager mPointdata;

	/// <summary>
	/// Seconds until the next fireworks sound; Init sets it to 1 s, so the first sound plays one
	/// second after the screen opens.
	/// </summary>
	float mFireWorksInterval;

	public override void Resume(){
		base.Resume();
		// The icon ads come back whenever this state resumes.
		ShowImobileIconAd();
	}

	public void ClickMovieAdButton(){
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<PointGetManager>.Instance.OpenDialog();
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	public override void Init () {
		ShowEndlessStageNum();
		// Init runs when the screen is first shown; SetNewRecordFlg has to be called before that,
		// for ShowEndlessStageNum above to play the record effect. The flag is then cleared.
		mNewRecordFlg = false;
		Debug.Log("Init = " + mNewRecordFlg);

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

		AdManager.Instance.iMobileSetPercentage( 30 );	// 指定％で動画広告を流せるようになる
		AdManager.Instance.ShowiMobileSpotIn( 0 );

		// The icon ads start closed, and Update shows them once no dialog or fade is active.
		CloseImobileIconAd();

		//アプリ評価確認
		if( PlayerPrefs.GetInt( "SAVE_REVIEW_FLG" + 0 ) == 0 ){
			PlayerPrefs.SetInt( "SAVE_CHALLENGE_REVIEW_COUNT" + 0, PlayerPrefs.GetInt( "SAVE_CHALLENGE_REVIEW_COUNT" + 0 )+1);
			PlayerPrefs.Save();

			//レビュー表示確認
			if( PlayerPrefs.GetInt( "SAVE_CHALLENGE_REVIEW_COUNT" + 0 ) == 5 ||
			    PlayerPrefs.GetInt( "SAVE_CHALLENGE_REVIEW_COUNT" + 0 ) % 15 == 0 ){
				ShowReview();
			}
		}

		mMovieAdButton.GetComponent<tk2dSprite>().SetSprite("icon_point_ad");

		mFireWorksInterval = 1f;
	}

	void Update() {
		base.Update();
		if( SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog() || SingletonCustom<SceneManager>.Instance.GetFadeFlg() || SingletonCustom<PointGetManager>.Instance.IsOpenDialog() ) {
			if( mIconAdFlg ) {
				CloseImobileIconAd();
			}
		}else{
			if( !mIconAdFlg ) {
				ShowImobileIconAd();
			}
		}

		// Fireworks play only while the new-record text is active: when the countdown reaches 0 a
		// sound plays and the countdown restarts at a random 0.3 to 0.5 s.
		if( mTextNewRecord.gameObject.activeSelf ) {
			if( mFireWorksInterval <= 0f ) {
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.FIREWORKS, false, 0f, 0.5f );
				mFireWorksInterval = Random.Range( 0.3f, 0.5f );
			}
			mFireWorksInterval -= Time.deltaTime;
		}

	}

	public void ShowEndlessStageNum() {
		mNowStageNum.SetNumber( Scene_Main.GetEndlessStageNum().ToString(), -1f, -1f, NumberSpriteManager.FONT_TYPE.MAX );
		mMaxStageNum.SetNumber( GameSaveData.LoadEndlessClearData().ToString(), -1f, -1f, NumberSpriteManager.FONT_TYPE.MAX );
		// Points earned this run are ten per cleared area, so 4 areas show 40.
		mGetPointNum.SetNumber( ( PlayerPrefs.GetInt( "AREA_CLEAR_NUM", 0 )*10).ToString(), -1f, -1f, NumberSpriteManager.FONT_TYPE.MAX );
        mPointdata.SetNumber( GameSaveData.GetEraserPoint().ToString(), -1f, -1f, NumberSpriteManager.FONT_TYPE.MAX);

        iTween.ScaleTo( mNowStageNum.gameObject, iTween.Hash( iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, 0f ) );

		// The new-record path runs StateNewRecordInit to reveal the text and confetti;
		// StateNewRecord then hands over to the empty StatePause, which leaves the screen as it
		// is.
		if( mNewRecordFlg ) {
			SetState( StateNewRecordInit, StateNewRecord, false );
		}
	}

	void StateNewRecordInit() {
		mTextNewRecord.gameObject.SetActive( true );
		for( int i=0; i<mConfettiEffect.Length; i++ ) {
			mConfettiEffect[i].SetActive( true );
		}
	}

	void StateNewRecord() {
		SetState( StatePause, true );
	}

	void StatePause() {
	}

	public void SetNewRecordFlg( bool _flg ) {
		mNewRecordFlg = _flg;
	}

    public IEnumerator _ShowClearTextEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
	}

	public IEnumerator _ShowStageNum( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
    }

	public IEnumerator _ShowStarEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
	}

	public void ClickTitleButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
		SingletonCustom<AudioManager>.Instance.SeStop( AudioManager.SE_INDEX.SCHOOL_CHIME );

		// Resets the area count behind the earned points; ClickRetryButton does the same.
		PlayerPrefs.SetInt( "AREA_CLEAR_NUM", 0 );
		PlayerPrefs.Save();

		CloseImobileIconAd();
	}

	public void ClickRetryButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		// A retry starts a fresh endless run: no saved game to continue and progress back to 0.
		PlayerPrefs.SetInt( "CONTINUE_FLG", 0 );
		PlayerPrefs.Save();

		GameSaveData.SaveEndlessNowData( 0 );
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
		SingletonCustom<AudioManager>.Instance.SeStop( AudioManager.SE_INDEX.SCHOOL_CHIME );

		PlayerPrefs.SetInt( "AREA_CLEAR_NUM", 0 );
		PlayerPrefs.Save();

		CloseImobileIconAd();
	}

    public void ClickRankingButton() {
        if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
            return;
        }

        // When not connected, this only starts a connection, and the player must tap again to see
        // the board. The score is submitted only for runs that began from the first area.
        if( GameCenterManagerCustom.instance.IsConnect() ){
			if( Scene_SingleAreaSelect.GetStartFirstAreaFlg() ){
                GameCenterManagerCustom.instance.SubmitLeaderBoard( GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO, GameSaveData.LoadEndlessNowData() );
            }
            GameCenterManagerCustom.instance.ShowLeaderBoard( 0 );
        }else{
            GameCenterManagerCustom.instance.Connect();
        }

        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
		Debug.Log("最初から " + Scene_SingleAreaSelect.GetStartFirstAreaFlg() );
	}

	public void ClickTwitterButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		// The share text includes the reached stage number.
		AdManager.Instance.ShowShareTwitter( "[ピクセルスーパースターズ]" + System.Environment.NewLine + System.Environment.NewLine + "『消しゴム落とし』が懐かしの人気キャラ達と夢のコラボレーション！" + System.Environment.NewLine + System.Environment.NewLine + "STAGE " + Scene_Main.GetEndlessStageNum() + "まで到達！！" + System.Environment.NewLine + System.Environment.NewLine, "https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.pixelsuperstars" );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	public void ClickLineButton() {
		AdManager.Instance.ShowShareLine( "[ピクセルスーパースターズ]" + System.Environment.NewLine + System.Environment.NewLine + "『消しゴム落とし』が懐かしの人気キャラ達と夢のコラボレーション！" + System.Environment.NewLine + System.Environment.NewLine + "STAGE " + Scene_Main.GetEndlessStageNum() + "まで到達！！" + System.Environment.NewLine + System.Environment.NewLine + "アプリURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.pixelsuperstars" );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	public void ShowReview(){
		string str = "ピクセルスーパースターズをプレイしていただきありがとうございます！" + System.Environment.NewLine + "もしよろしければこのアプリの評価をお願いします！" + System.Environment.NewLine + "今ならレビューで2000Pをプレゼント！";

		str = "ピクセルスーパースターズをプレイしていただきありがとうございます！" + System.Environment.NewLine + "もしよろしければこのアプリの評価をお願いします！" + System.Environment.NewLine + "今ならレビューで2000Pをプレゼント！";

		if( Define.IsEnglishLanguage() ) {
			DialogManager.Instance.SetLabel( "Rate Now", "No, Thanks", "Close" );
		} else {
			DialogManager.Instance.SetLabel( "今すぐ評価！", "評価しない", "Close" );
		}

		// Accepting opens the store page, sets the review flag that stops the counting in Init,
		// and grants 2000 points. Declining leaves the flag unset, so the prompt returns at the
		// next multiple of 15.
		DialogManager.Instance.ShowSelectDialog( str, (bool result) => {
			if( result ) {
				Application.OpenURL( "market://details?id=jp.co.dravito.lormerio.pixelsuperstars" );

				PlayerPrefs.SetInt( "SAVE_REVIEW_FLG" + 0, 1 );
				PlayerPrefs.Save();
				GameSaveData.AddEraserPoint( 2000 );
			}
		});
	}

	void ShowImobileIconAd() {
		// Two icon ad slots, 0 and 1, which CloseImobileIconAd hides together.
		AdManager.Instance.ShowIMobileIcon( 0, 0.28f, 0.2f, 1, 55 );
		AdManager.Instance.ShowIMobileIcon( 1, 0.8f, 0.2f, 1, 55 );
		mIconAdFlg = true;
	}

	void CloseImobileIconAd() {
		for( int i=0; i<2; i++ ) {
			AdManager.Instance.ShowIMobileIcon( i, false );
		}
		mIconAdFlg = false;
	}
}
