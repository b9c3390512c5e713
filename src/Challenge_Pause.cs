/*
 * Pause menu handlers. On enable, the menu sets the sound button texture from the sound effect
 * flag, stops music when sound is off, plays a click and shows both banners. Every Click handler
 * first returns while SceneManager reports a fade, so taps during a scene change do nothing. The
 * handlers then play the click and change scene, resume, open help or toggle sound.
 */
using UnityEngine;

public class Challenge_Pause : MonoBehaviour
{
    public tk2dButtonController mSoundButton;

    public void OnEnable()
    {
        if(!SingletonCustom<AudioManager>.Instance.GetSeFlg())
        {
			if(Define.IsEnglishLanguage())
			{
				mSoundButton.TextureName = "btn_pause_sound_off";
			}
			else
			{
				mSoundButton.TextureName = "btn_pause_sound_off";
			}
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        }
		else
		{
			if(Define.IsEnglishLanguage())
			{
				mSoundButton.TextureName = "btn_pause_sound_on";
			}
			else
			{
				mSoundButton.TextureName = "btn_pause_sound_on";
			}           
		}

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

        // The top banner shows only while paused and is hidden again on resume. The bottom banner
        // stays shown in both states.
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, true);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
    }


    public void ClickSteseleButton()
    {
        #region 連続クリック禁止処理

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;

        #endregion

        // Leaves for the challenge select scene, the same destination as ClickChallengeButton.
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE_SELECT, LoadingManager.FADE_TYPE.OUT, false);
    }

    public void ClickResumeButton()
    {
        #region 連続クリック禁止処理

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;

        #endregion

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

        // The menu object is deactivated before the pause level is cleared. Activating it again
        // reruns OnEnable, which reapplies the texture and the banners.
        gameObject.SetActive(false);

        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
    }

    public void ClickRetryButton()
    {
        #region 連続クリック禁止処理

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;

        #endregion

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

        // The scene load is requested first; the static retry flag is set afterwards and persists
        // into the reloaded CHALLENGE scene.
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE, LoadingManager.FADE_TYPE.OUT, false);

        Scene_Challenge.gsChallengeRetry = true;
    }

    public void ClickHelpButton()
    {
        #region 連続クリック禁止処理

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;

        #endregion

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

        // Help opens over the menu without leaving pause or changing scenes.
        SingletonCustom<Scene_Help>.Instance.ShowHelp();
    }

    public void ClickSoundButton()
    {
        #region 連続クリック禁止処理

        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;

        #endregion

        // BGM and SE flags are toggled separately. The texture and the music choice below follow
        // the SE flag alone.
        SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();

        SingletonCustom<AudioManager>.Instance.ReverseSeFlg();

        if(!SingletonCustom<AudioManager>.Instance.GetSeFlg())
        {
			if(Define.IsEnglishLanguage())
			{
				mSoundButton.TextureName = "btn_pause_sound_off";
			}
			else
			{
				mSoundButton.TextureName = "btn_pause_sound_off";
			}
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);            
        }
		else
		{
			if(Define.IsEnglishLanguage())
			{
				mSoundButton.TextureName = "btn_pause_sound_on";
			}
			else
			{
				mSoundButton.TextureName = "btn_pause_sound_on";
			}
			// Turning sound back on restarts the challenge music looping. Turning it off stops
			// music, as in OnEnable.
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.CHALLENGE, true, 0.0f, 0.5f, 1.0f);
		}

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);
    }

    public void ClickTitleButton()
    {
        #region 連続クリック禁止処理
        
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;
        
        #endregion
        
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);
        
        // Leaves for the title scene with a fade out.
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);
    }

    public void ClickChallengeButton()
    {
        
        #region 連続クリック禁止処理
        
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
            return;
        
        #endregion
        
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f);

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE_SELECT, LoadingManager.FADE_TYPE.OUT, false);
    }
}
