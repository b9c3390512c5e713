/*
 * Pause menu panel. Enabling it matches the sound button graphic to the audio settings and shows
 * the bottom banner. Its handlers either resume play or hand off to SceneManager for a scene
 * change. Every handler returns at once while SceneManager reports a fade, so taps during a
 * transition are dropped.
 */
using UnityEngine;

public class MiniGame_Pause : MonoBehaviour
{
	public tk2dButtonController mSoundButton;

	/// <summary>
	/// The sound state is read from the SE flag alone, and when it is off the BGM is stopped as
	/// well. The texture name uses the English variant when Define.IsEnglishLanguage is true.
	/// </summary>
	public void OnEnable()
	{
		if (!SingletonCustom<AudioManager>.Instance.GetSeFlg())
		{
			if (Define.IsEnglishLanguage ())
			{
				mSoundButton.TextureName = "btn_sound_off_english";
			}
			else
			{
				mSoundButton.TextureName = "btn_sound_off";
			}

			SingletonCustom<AudioManager>.Instance.BgmStop();
		}
		else
		{
			if (Define.IsEnglishLanguage ())
			{
				mSoundButton.TextureName = "btn_sound_on_english";
			}
			else
			{
				mSoundButton.TextureName = "btn_sound_on";
			}
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);

		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, true);
	}

	public void ClickSteseleButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		// Like ClickChallengeButton, this leads to the CHALLENGE_SELECT scene.
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE_SELECT,LoadingManager.FADE_TYPE.OUT);
	}
	
	public void ClickResumeButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);

		// The panel is hidden and the pause level set back to NONE. The banners then return to the
		// in-game layout that Scene_MiniGame.Init also sets: top hidden, bottom shown.
		this.gameObject.SetActive (false);
		
		StateBaseClass.SetPauseFlg (StateBaseClass.PAUSE_LEVEL.NONE);

		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, true);
	}

	public void ClickRetryButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MINI_GAME,LoadingManager.FADE_TYPE.OUT);

		// The flag is stored in PlayerPrefs, so it survives the scene load and makes the next
		// mini game start skip the entry dialog.
		Scene_MiniGame.gsMiniGameRetry = true;
	}

	public void ClickHelpButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<Scene_Help>.Instance.ShowHelp();
	}

	public void ClickSoundButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}
		
		// The BGM and SE flags are flipped together, and the button then follows the SE flag.
		// Turning sound on restarts the MAIN BGM; turning it off stops the BGM. The button sound
		// plays only after the switch.
		SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
		SingletonCustom<AudioManager>.Instance.ReverseSeFlg();

		if (SingletonCustom<AudioManager>.Instance.GetSeFlg())
		{
			if (Define.IsEnglishLanguage ())
			{
				mSoundButton.TextureName = "btn_sound_on_english";
			}
			else
			{
				mSoundButton.TextureName = "btn_sound_on";
			}

			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN,true);
		}
		else
		{
			if (Define.IsEnglishLanguage ())
			{
				mSoundButton.TextureName = "btn_sound_off_english";
			}
			else
			{
				mSoundButton.TextureName = "btn_sound_off";
			}

			SingletonCustom<AudioManager>.Instance.BgmStop();
		}
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
	}

	public void ClickTitleButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT);
	}

	public void ClickChallengeButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE_SELECT,LoadingManager.FADE_TYPE.OUT);
	}
}
