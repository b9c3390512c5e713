/*
 * Pause menu for the main scene: Resume refreshes the sound button, the banners and, in single
 * mode, the endless best record and the save button each time the menu is shown, and the Click
 * methods handle its buttons. Every button handler first returns while SceneManager reports a
 * fade, so taps during a scene transition are ignored. The handlers share state through
 * PlayerPrefs flags. SINGLE_MODE_FLG selects the single-mode paths, the handlers that leave for
 * other modes clear it and set ENDLESS_STAGE_FLG, and the save handlers set CONTINUE_FLG after
 * storing stage, eraser and item data.
 */
using UnityEngine;

public class PauseMenuManager : StateBaseClass {
	public tk2dButtonController mSoundButton;
	public tk2dButtonController mSaveButton;
	public NumberSpriteManager mEndlessStageMax;
	public NumberSpriteManager mEndlessStageNum;
    public MainStageManager     mMainStageManager;
	public GameObject mSaveAnchor;

	/// <summary>
	///再開時呼ばれる.
	/// </summary>
	public override void Resume() {
		// The button texture follows the SE flag; when sound is off the BGM is also stopped, so it
		// stays silent while paused.
		if( !SingletonCustom<AudioManager>.Instance.GetSeFlg() ) {
			if (Define.IsEnglishLanguage()) {
				mSoundButton.TextureName    = "btn_pause_sound_off";
			}else{
				mSoundButton.TextureName    = "btn_pause_sound_off";
			}
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
		}else{
			if (Define.IsEnglishLanguage()) {
				mSoundButton.TextureName    = "btn_pause_sound_on";
			}else{
			mSoundButton.TextureName    = "btn_pause_sound_on";
			}
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, true );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

		// In single mode only, the current endless progress becomes the stored best when it is
		// higher and the run began from the first area; saving is then enabled only while eraser 0
		// is standing by.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) {
            if( GameSaveData.LoadEndlessNowData() > GameSaveData.LoadEndlessClearData() && Scene_SingleAreaSelect.GetStartFirstAreaFlg() ){
                GameSaveData.SaveEndlessClearData( GameSaveData.LoadEndlessNowData() );
            }

            if( SingletonCustom<MainEraserManager>.Instance.IsEraserStandBy( 0 ) ){
				mSaveButton.ColorA          = 1.0f;
				mSaveButton.Button.enabled  = true;
            }else{
				// Dimmed to 0.58 alpha and disabled, so a save cannot be taken while eraser 0 is
				// not standing by.
				mSaveButton.ColorA          = 0.58f;
				mSaveButton.Button.enabled  = false;
            }

            // Hides the saved confirmation that ClickSaveButton shows, so it does not carry over
            // into the next pause.
            mSaveAnchor.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the stored best and the current stage, with the current value shown one higher: a
	/// stored progress of 4 displays as 5.
	/// </summary>
	public void SetEndlessStageData() {
		mEndlessStageMax.SetNumber( GameSaveData.LoadEndlessClearData().ToString(), 0.45f, -1f, NumberSpriteManager.FONT_TYPE.MAX );
		mEndlessStageNum.SetNumber( ( GameSaveData.LoadEndlessNowData()+1 ).ToString(), 0.45f, -1f, NumberSpriteManager.FONT_TYPE.MAX );
	}

	// 戻るボタン押下時コールバック.
	public void ClickResumeButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
		// Closing the menu and clearing the pause level resumes play; the top banner is hidden
		// while the bottom one stays.
		gameObject.SetActive( false );
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
	}

	// リトライボタン押下時コールバック.
	public void ClickRetryButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false );
		// PlayerPrefs is flushed after the main scene is requested, and the endless start flag is
		// cleared for the reloaded main scene.
		PlayerPrefs.Save();
		Scene_Main.SetEndlessStartFlg( false );
	}

    // ヘルプボタン押下時コールバック.
    public void ClickHelpButton() {
        if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
            return;
        }
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
        SingletonCustom<Scene_Help>.Instance.ShowHelp();
    }

    // サウンドボタン押下時コールバック.
    public void ClickSoundButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		// The BGM and SE flags flip together, and then the SE flag alone decides the new state:
		// off stops the BGM, on starts the main BGM again.
		SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
		SingletonCustom<AudioManager>.Instance.ReverseSeFlg();
		if( !SingletonCustom<AudioManager>.Instance.GetSeFlg() ) {
			if (Define.IsEnglishLanguage()) {
				mSoundButton.TextureName    = "btn_pause_sound_off";
			}else{
				mSoundButton.TextureName    = "btn_pause_sound_off";
			}
			SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM );
		}else{
			if (Define.IsEnglishLanguage()) {
				mSoundButton.TextureName    = "btn_pause_sound_on";
			}else{
				mSoundButton.TextureName    = "btn_pause_sound_on";
			}
			SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MAIN, true, 0, 0.5f );
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
	}

	// タイトルボタン押下時コールバック.
	public void ClickTitleButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

		// Leaving for the title ends the endless run, so in single mode its current progress is
		// reset to 0.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) {
            GameSaveData.SaveEndlessNowData( 0 );
        }

        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false );
	}

	// リトライ2ボタン押下時コールバック.
	public void ClickMultiRetryButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false );
		// Leaves single mode, marks the endless stage flag and saves both at once, then sets puck
		// select to the endless type; the eraser-select and stage-select handlers do the same with
		// a different target scene.
		PlayerPrefs.SetInt( "ENDLESS_STAGE_FLG", 1 );
		PlayerPrefs.SetInt( "SINGLE_MODE_FLG", 0 );
		PlayerPrefs.Save();

		Scene_Main.SetEndlessStartFlg( false );
		Scene_PuckSelect.SetSceneType( Scene_PuckSelect.SCENE_TYPE.ENDLESS );
	}

	// 消しゴム選択ボタン押下時コールバック.
	public void ClickEraserSelectButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.ERASER_SELECT, LoadingManager.FADE_TYPE.OUT, false );
		PlayerPrefs.SetInt( "ENDLESS_STAGE_FLG", 1 );
		PlayerPrefs.SetInt( "SINGLE_MODE_FLG", 0 );
		PlayerPrefs.Save();

        Scene_Main.SetEndlessStartFlg( false );
        Scene_PuckSelect.SetSceneType( Scene_PuckSelect.SCENE_TYPE.ENDLESS );
	}

	// ステージ選択ボタン押下時コールバック.
	public void ClickStageSelectButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MULTI_STAGE_SELECT, LoadingManager.FADE_TYPE.OUT, false );
		PlayerPrefs.SetInt( "ENDLESS_STAGE_FLG", 1 );
		PlayerPrefs.SetInt( "SINGLE_MODE_FLG", 0 );
		PlayerPrefs.Save();

		Scene_Main.SetEndlessStartFlg( false );
		Scene_PuckSelect.SetSceneType( Scene_PuckSelect.SCENE_TYPE.ENDLESS );
	}

	// セーブボタン押下時コールバック.
	public void ClickSaveButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		// Works only while eraser 0 is standing by; otherwise the tap does nothing, not even the
		// click sound.
		if( SingletonCustom<MainEraserManager>.Instance.IsEraserStandBy( 0 ) ){
            SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

            // Stores the stage objects, the eraser state and the item state, then sets
            // CONTINUE_FLG to 1 to mark a saved game that can be continued.
            mMainStageManager.SaveGameObject();
            SingletonCustom<MainEraserManager>.Instance.SaveGameInfo();
            SingletonCustom<ItemManager>.Instance.SaveItemInfo();
            PlayerPrefs.SetInt( "CONTINUE_FLG", 1 );
            PlayerPrefs.Save();
        // Shows the saved confirmation, which the next Resume hides again.
        mSaveAnchor.SetActive(true);
        }
	}

	// OKボタン押下時コールバック.
	public void ClickOKButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		// Same save sequence as ClickSaveButton, but it then goes to the title instead of staying
		// paused.
		if( SingletonCustom<MainEraserManager>.Instance.IsEraserStandBy( 0 ) ){
            SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false );

            mMainStageManager.SaveGameObject();
            SingletonCustom<MainEraserManager>.Instance.SaveGameInfo();
            SingletonCustom<ItemManager>.Instance.SaveItemInfo();
            PlayerPrefs.SetInt( "CONTINUE_FLG", 1 );
            PlayerPrefs.Save();
            
            SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false );
        }
	}
}
