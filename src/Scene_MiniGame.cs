/*
 * Drives one mini game scene as a StateBaseClass step chain. Init places the camera for the chosen
 * mini game, resets audio and banners, and queues StateCreateStage, which builds the stage and
 * eraser through the managers. A retry skips straight to StateCheckGameEnd. Otherwise the title
 * dialog waits for ClickHelpOK, which moves on only when DailyConfirmkManager reports that a day
 * has passed. StateCheckGameEnd polls MiniGame_MiniGameManager for failure or clear, and Update
 * opens the result once mHomerunEraser reports that its end direction is finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene_MiniGame : StateBaseClass
{
	/// <summary>
	/// PlayerPrefs key for the selected mini game index. GetSelectMiniGameNo falls back to 0 when
	/// nothing was saved, and both Init and MiniGame_MiniGameManager index their arrays with the
	/// value.
	/// </summary>
	public static readonly string PREF_SELECT_MINIGAME_NO = "PREF_SELECT_MINIGAME_NO";

	public static readonly string TAG_TARGET_OBJ = "TargetObj";
	public static readonly string TAG_PLAYER = "MyPack";

	public static void SetSelectMiniGameNo(int _no)
	{
		PlayerPrefs.SetInt (PREF_SELECT_MINIGAME_NO, _no);
		PlayerPrefs.Save ();
	}
	
	public static int GetSelectMiniGameNo()
	{
		return PlayerPrefs.GetInt (PREF_SELECT_MINIGAME_NO, 0);
	}

	public Camera m3DCamera;
	public Vector3 m3DCameraPntBackUp;

	public GameObject mPauseObject;

	public MiniGame_Start mStartDirection;

	bool mGameEndFlg = false;

	Texture2D mScreenShotTex;

	public GameObject mScreenShotButton;

	// ホームラン勝負の時に暫定的にしている意味のないダイアログ
	public GameObject mHomerunTitleDialog;
	public GameObject mHomerunTimeDialog;
	public MiniGame_HomerunEraser mHomerunEraser;

	static readonly string PREF_MINIGAME_RETRY = "PREF_MINIGAME_RETRY";

	// ゲーム中のリトライか、選択画面からかを切り替える（継承がめんどいので）
	public static bool gsMiniGameRetry {
		get {
			// Stored as 1 or 0; any other stored value reads as false.
			return PlayerPrefs.GetInt (PREF_MINIGAME_RETRY, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt (PREF_MINIGAME_RETRY, value ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}
	
	public override void Init ()
	{
		mHomerunTitleDialog.SetActive (false);
		mHomerunTimeDialog.SetActive (false);

		// ゲームで使うマップによってカメラの位置が違うから
		CalcManager.mCalcVector3 = this.m3DCamera.transform.localPosition;
		// Only y changes. If mCameraPos for the selection is 12, a camera at local (0, 5, -3)
		// moves to (0, 12, -3).
		CalcManager.mCalcVector3.y = MiniGame_Data.mMiniGameData [GetSelectMiniGameNo()].mCameraPos;

		this.m3DCamera.transform.localPosition = CalcManager.mCalcVector3;

		SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect(this.m3DCamera);

		SingletonCustom<AudioManager>.Instance.BgmStop ();
		SetState (StateCreateStage, true);
		SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN,true);

		mGameEndFlg = false;

		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, true);
		
		AdManager.Instance.FelloActive (false);

		// Sized to the screen at Init and passed by reference to each capture in ScreenShot.
		mScreenShotTex = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
	}

	public void StateCreateStage()
	{
		SingletonCustom<MiniGame_MiniGameManager>.Instance.CreateStage ();
		SingletonCustom<MiniGame_PlayerManager>.Instance.SetCamera (m3DCamera);
		
		SingletonCustom<MiniGame_PlayerManager>.Instance.APPEAR_ERASER ();

		// Reading the retry flag clears it, so only the entry right after a retry skips the title
		// dialog.
		if(Scene_MiniGame.gsMiniGameRetry)
		{
			mIntervalTime = 1.0f;
			
			SetState (StateCheckGameEndInit, StateCheckGameEnd);

			Scene_MiniGame.gsMiniGameRetry = false;
		}
		else
		{
			mIntervalTime = 0.5f;
			SetState (StateHelpWaitInit, StateHelpWait);
		}
	}

	// ゲーム中のダイアログ処理

	public void StateHelpWaitInit()
	{
		// 数日に１回の処理
		mHomerunTitleDialog.SetActive (true);
		this.mHomerunTitleDialog.transform.localScale = new Vector3(0.0f,0.0f,1.0f);
		iTween.ScaleTo(this.mHomerunTitleDialog,iTween.Hash("x",1,"y",1,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
	}

	public void StateHelpWait()
	{

	}
	
	public void ClickHelpOK()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);

		// When no day has passed, the scene stays in StateHelpWait with the title dialog still
		// shown and the time dialog opened on top of it.
		if (SingletonCustom<DailyConfirmkManager>.Instance.IsDayPasses ())
		{
			SingletonCustom<DailyConfirmkManager>.Instance.DataUpdate ();
			iTween.ScaleTo(this.mHomerunTitleDialog,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
			mIntervalTime = 0.5f;
			SetState (StateStartDirectionInit, StateStartDirection);
		}
		else
		{
			// ホームラン勝負中はプレイ出来ません。
			mHomerunTimeDialog.SetActive (true);
			mHomerunEraser.SetLastPlay();
		}
	}

	/// <summary>
	/// Follows the passing branch of ClickHelpOK but skips the daily check and data update, and
	/// also hides the time dialog.
	/// </summary>
	public void DebugClickHelpOK()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);
		
		// デバッグ
		
		iTween.ScaleTo(this.mHomerunTitleDialog,iTween.Hash("x",0,"y",0,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
		mIntervalTime = 0.5f;
		SetState (StateStartDirectionInit, StateStartDirection);
		
		mHomerunTimeDialog.SetActive (false);
	}
	
	public void ClickHelpNo()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);
	}

	// ホームラン勝負中はプレイ出来ないのでダイアログ
	public void ClickTimeDialog()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		mHomerunTimeDialog.SetActive (false);
	}

	public void StateStartDirectionInit()
	{
		
	}

	public void StateStartDirection()
	{
		mStartDirection.STATE_START ();
		
		SetState (StateCheckGameEndInit, StateCheckGameEnd);
		mIntervalTime = 1.0f;
	}

	public void StateCheckGameEndInit()
	{
		mGameEndFlg = false;
		SingletonCustom<MiniGame_PlayerManager>.Instance.SetGameStartFlg (true);
	}

	/// <summary>
	/// Failure is checked before clear, so if both flags are set the failure branch runs; both
	/// branches do the same work. Setting mGameEndFlg makes ClickPauseButton ignore later requests,
	/// and the screenshot button is hidden.
	/// </summary>
	public void StateCheckGameEnd()
	{
		if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsGameFailed())
		{
			SetState(StateGameEnd,true);
			mGameEndFlg = true;
			mIntervalTime = 1.0f;
			mScreenShotButton.SetActive (false);
		}
		else if (SingletonCustom<MiniGame_MiniGameManager>.Instance.IsGameClear())
		{

			SetState(StateGameEnd,true);
			mGameEndFlg = true;
			mIntervalTime = 1.0f;
			mScreenShotButton.SetActive (false);
		}
	}

	public void StateGameEnd()
	{
		mHomerunEraser.mDirectionFlg = true;

		// ゲーム終了演出を挟む
		Debug.Log ("StateGameEnd");
		
		SetState (null, true);
	}

	public void ClickPauseButton()
	{
		if (mGameEndFlg)
		{
			return;
		}

		mPauseObject.SetActive (true);
		SetPauseFlg (StateBaseClass.PAUSE_LEVEL.GAME);
	}

	public void ClickScreenShotButton()
	{
		// The game is paused for the capture; ScreenShotManager lifts the pause once it is done.
		SetPauseFlg (StateBaseClass.PAUSE_LEVEL.GAME);
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		StartCoroutine (ScreenShot ());
	}

	/// <summary>
	/// Each wait for the end of the frame lets the capture read the fully rendered image, and a
	/// second wait comes before ShowScreenShot.
	/// </summary>
	private IEnumerator ScreenShot()
	{
		yield return new WaitForEndOfFrame();
		string path = ScreenShotManager.Instance.ScreenShot(ref mScreenShotTex, "JPG");
		yield return new WaitForEndOfFrame();
		ScreenShotManager.Instance.ShowScreenShot(true,-1,-1);
	}

	// Update is called once per frame
	void Update ()
	{
		base.Update ();

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClickPauseButton();
		}

		// Clearing mDirectionFlg at once means the result opens only once per game end;
		// mDirectionEndFlg is left as it is.
		if (mHomerunEraser.mDirectionFlg && mHomerunEraser.mDirectionEndFlg )
		{
			mHomerunEraser.mDirectionFlg = false;
			SingletonCustom<MiniGame_MiniGameManager>.Instance.OpenMiniGameResult ();
		}
	}

	public void ClickRetryButton()
	{
		// A repeat tap during the fade requests no second scene change.
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MINI_GAME,LoadingManager.FADE_TYPE.OUT);

		Scene_MiniGame.gsMiniGameRetry = true;
	}
}
