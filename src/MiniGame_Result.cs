/*
 * Base behaviour for a mini game result panel. OpenMiniGameResult logs and then calls the virtual
 * StartMiniGameResult, which is empty here, so derived result panels supply the display. Each time
 * the panel is enabled, a coroutine waits SHOW_AD_DELAY seconds and then requests a spot ad. The
 * buttons lead to the title or challenge select scenes or open a share sheet, and all of them
 * return early while SceneManager reports a fade.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MiniGame_Result : MonoBehaviour
{
	/// <summary>
	/// Seconds between enabling the panel and the spot ad request; the value is set in the
	/// Inspector.
	/// </summary>
	[SerializeField]
	protected float SHOW_AD_DELAY;


	public void OpenMiniGameResult()
	{
		Debug.Log ("OpenMiniGameResult");
		StartMiniGameResult ();
	}

	public virtual void StartMiniGameResult()
	{

	}


	void OnEnable()
	{
		StartCoroutine (_ShowAd ());
	}

	/// <summary>
	/// After the wait the panel is checked again, so the ad is skipped when the object is gone or
	/// has been deactivated in the meantime. The percentage is set to 10 before each spot ad
	/// request at index 0.
	/// </summary>
	IEnumerator _ShowAd()
	{
		yield return new WaitForSeconds (SHOW_AD_DELAY);
		if (this.gameObject && this.gameObject.activeSelf)
		{
			Debug.Log ("_ShowAd");
			AdManager.Instance.iMobileSetPercentage (10);
			AdManager.Instance.ShowiMobileSpotIn (0);
		}
	}

	/// <summary>
	/// Leaving for the title also stops the SCHOOL_CHIME effect; the challenge exit does not stop
	/// it.
	/// </summary>
	public void ClickTitleButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT);

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		SingletonCustom<AudioManager>.Instance.SeStop (AudioManager.SE_INDEX.SCHOOL_CHIME);
	}

	/// <summary>
	/// The message is chosen by Define.IsEnglishLanguage and matches the text ClickLineButton sends
	/// word for word, so a wording change has to be made in both places.
	/// </summary>
	public void ClickTwitterButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		if (Define.IsEnglishLanguage())
		{
			AdManager.Instance.ShowShareTwitter ("[DropEraser]" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "Flick! Hit! Push!" +
			                                       Environment.NewLine +
			                                       "Let's play application in good old DropEraser!" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "AppURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.droperaser");
		}
		else
		{
			AdManager.Instance.ShowShareTwitter ("[消しゴム落とし]" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "弾いて！ぶつけて！突き落とせ！" +
			                                       Environment.NewLine +
			                                       "懐かしの消しゴム落としをアプリで遊ぼう！" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "アプリURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.droperaser");
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
	}

	/// <summary>
	/// Like the other buttons, this one does nothing during a scene change.
	/// </summary>
	public void ClickLineButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		if (Define.IsEnglishLanguage ())
		{
			AdManager.Instance.ShowShareLine ("[DropEraser]" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "Flick! Hit! Push!" +
			                                       Environment.NewLine +
			                                       "Let's play application in good old DropEraser!" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "AppURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.droperaser");
		}
		else
		{
			AdManager.Instance.ShowShareLine ("[消しゴム落とし]" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "弾いて！ぶつけて！突き落とせ！" +
			                                       Environment.NewLine +
			                                       "懐かしの消しゴム落としをアプリで遊ぼう！" +
			                                       Environment.NewLine + Environment.NewLine +
			                                       "アプリURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.droperaser");
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
	}
	
	/// <summary>
	/// Unlike ClickTitleButton, this plays the sound before requesting the scene and leaves the
	/// chime untouched.
	/// </summary>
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
