/*
 * Runs the eraser (puck) selection screen for both single-player and multiplayer play. OnEnable
 * reads unlock state from GameSaveData, hides lock overlays, picks the single or multi flow from
 * the SINGLE_MODE_FLG preference and builds a 3D preview through CreateSelectEraser. Button
 * callbacks record the chosen eraser number and colour in PuckStatusManager, either as one global
 * choice or per player turn. ClickPuckFrame reads mCharaButtonName and, in multiplayer,
 * mClickButtonObj; only GetButtonName sets these, so it has to run first for a click to be classed
 * and placed. The turn fields mSelectPlayerTurn, mEraserSelectFlg and mFreeSelectFlg are shared by
 * SelectMultiCharacter, SelectPlayer and ChangeTurn.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// SetState is handed an init/per-state method pair. StateSelectEraserInit and StateSelectEraser
/// are the pair used once the eraser list is shown.
/// </summary>
public class Scene_PuckSelect : StateBaseClass {

	public SelectPuckManager mSelectPuckManager;

	public GameObject mPointAdAnchor;
	/// <summary>
	/// Shows the eraser point total. UpdatePointNum writes it, and in single mode it is refreshed
	/// every frame from Update.
	/// </summary>
	public NumberSpriteManager mHavePoint;
	public GameObject mMovieAdButton;

	//選択ボタン
	public PuckFrameButton[] mPuckButton;
	/// <summary>
	/// Indexed by eraser number, like mPuckButton. The entries are references copied from the
	/// scroll anchor in SetButtonData.
	/// </summary>
	public PuckFrameButton[] mDifferentColorButton;
	
	/// <summary>
	/// Entry i is the lock overlay for eraser i. Entries can be null, and every unlock loop checks
	/// for that before calling SetActive.
	/// </summary>
	public GameObject[] mPuckLockObj;
	public GameObject[] mDifferentColorLock;
	
	/// <summary>
	/// Object name of the last clicked button. "DifferentColorButton1" or "DifferentColorButton2"
	/// sends the next ClickPuckFrame down the colour-1 path. The arrow buttons clear it.
	/// </summary>
	private string mCharaButtonName;

	public tk2dSpriteController mStartButton;
	public tk2dSpriteController mStageSelectButton;
	private const float STARTBUTTON_SCALE_SPEED = 0.10f;
	/// <summary>
	/// The pulse grows ScaleX by 0.10 per second up to 1.05 times the default. From a default of
	/// 1.0, that takes about 0.5 s to reach 1.05 and another 0.5 s to shrink back.
	/// </summary>
	private const float STARTBUTTON_MAX_SCALE = 1.05f;
	private float mStartButtonDefScale;
	private float mStageSelectButtonDefScale;
	/// <summary>
	/// One direction flag drives both the start button and the stage-select button, because only
	/// one of them pulses at a time.
	/// </summary>
	private bool mStartButtonExpandFlg;
	private const float BUTTON_DEFAULT_ALPHA = 0.5f;
	
	//2Pモード時に必要
	public GameObject[] mPlayerButton;
	public GameObject[] mTurnIcon;
	public GameObject[] mPlayerIcon;
	public GameObject[] mPlayerTurnNumText;
	public GameObject mPlayerTurnText;
	/// <summary>
	/// PLAYER_1..PLAYER_4 (0..3) are used directly as indices into mPlayerButton, mTurnIcon,
	/// mPlayerIcon and mEraserSelectFlg. NONE (-1) means no player is currently choosing.
	/// </summary>
	private enum PLAYER_TYPE {
		NONE = -1,
		PLAYER_1 = 0,
		PLAYER_2 = 1,
		PLAYER_3 = 2,
		PLAYER_4 = 3,
	};
	private PLAYER_TYPE mSelectPlayerTurn; //選択中のプレイヤー
	/// <summary>
	/// Set per player during the first, ordered selection pass. SelectMultiCharacter and
	/// SelectPlayer use it to find the lowest player who has not chosen yet.
	/// </summary>
	private bool[] mEraserSelectFlg = new bool[4]; //選択を選択したか
	[SerializeField]private SelectPlayerNumManager mSelectPlayerNumObjectPref;
	/// <summary>
	/// Created once, on the first multiplayer OnEnable, then reused and only shown or hidden.
	/// </summary>
	private SelectPlayerNumManager mSelectPlayerNumObject;

	//色が変わるか
	public SelectObjectEraser[] mChangeColorEraser;
	private SelectObjectEraser[] mChangeColorEraserModel;

	public GameObject mNormalPageObject;
	public GameObject mEventPageObject;
	public GameObject mDeluxePageObject;

	public GameObject mReleaseCheckObject; //解除ダイアログ
	public ParticleSystem mPointEffect;
	public Transform mPointEffectPos;

	void Start () {
		mNormalPageObject.SetActive(true);

		// The array holds three slots, but only slot 0 is instantiated here, parented under its
		// create anchor.
		mScrollButtonAnchor = new ScrollObjAnchor[3];
		mScrollButtonAnchor[0] = (ScrollObjAnchor)Instantiate(mScrollButtonAnchorPref[0],mScrollButtonCreateAnchor[0].transform.position,Quaternion.identity);
		mScrollButtonAnchor[0].transform.parent = mScrollButtonCreateAnchor[0].transform;

		// SetButtonData must run before UpdateButtonData, because the latter walks the arrays the
		// former fills.
		SetButtonData(0);
		UpdateButtonData();

		// The default scales are captured before any pulse starts, so PlayStartButtonAnime has a
		// fixed baseline to bounce between.
		mStartButtonDefScale = mStartButton.ScaleX;
		mStageSelectButtonDefScale = mStageSelectButton.ScaleX;
		mStartButtonExpandFlg = true;

		mNormalPageObject.SetActive(true);

		PuckStatusManager.SetUsePuckNo(0);
		PuckStatusManager.SetUseEraserColor(0);
		mSelectEraserNo = 0;

		secretTex.gameObject.SetActive(false);
		mMovieAdButton.GetComponent<tk2dSprite>().SetSprite("btn_select_point_get");	
	}
	
	public MainObjectEraser[] mMainObjectEraser;
	public GameObject mSelectEraserAnchor;
	public MainObjectEraser[] mDifferentColorObject;
	public GameObject[] mDifferentColorFrame;
	
	public GameObject mHelpObj;
	[SerializeField]private GameObject mHelpBack;
	
	//エンドレスのラインを考慮する
	[SerializeField]public ScrollManager[] mScrollManager;
	[SerializeField]public GameObject mLeftArrow;
	[SerializeField]public GameObject mRightArrow;
	
	public GameObject mEraserSelectPageAnchor;
	
	public NumberSpriteManager mScoreData;
	/// <summary>
	/// Static, so GetPlayerNum can be read without an instance. It keeps the last count chosen
	/// here.
	/// </summary>
	private static int mPlayerNum = 2;
	
	private bool mFreeSelectFlg;
	private bool mAllPlayerSelectFlg;
	private bool mSelectTurnChangeFlg;
	private bool mDifferentColorFlg;
	
	/// <summary>
	/// Static, and set through SetSceneType. ClickReturnButton switches on it.
	/// </summary>
	private static SCENE_TYPE mSceneType;

	private GameObject mSelectEraserObj;
	private int mSelectEraserNo;
	
	public enum SCENE_TYPE
	{
		STAGE_SELECT,
		ENDLESS,
	};

	[SerializeField] private ScrollObjAnchor[] mScrollButtonAnchorPref;
	private ScrollObjAnchor[] mScrollButtonAnchor;
	[SerializeField] private GameObject[] mScrollButtonCreateAnchor;

	//追加
	[SerializeField]private Material highlightCharaMat;

	private GameObject mClickButtonObj;
	[SerializeField]private tk2dSpriteController secretTex;

	/// <summary>
	/// PlayerPrefs key. A stored 0 (also the default when the key is absent) means the help panel
	/// has not been shown yet.
	/// </summary>
	private string PREF_ERASER_SELECT_HELP_OPEN = "PREF_ERASER_SELECT_HELP_OPEN";

	public static void SetSceneType(SCENE_TYPE _type)
	{
		mSceneType = _type;
	}

	private enum SPECIAL_ERASER_TYPE
	{
		CHOCO_0 = 0,
		CHOCO_1,
		CHOCO_2,
		CHOCO_3,
		HINA_0,
		HINA_1,
		HINA_2,
		HINA_3,
		APRIL_0,
		APRIL_1,
		APRIL_2,
		APRIL_3,
		MAY_0,
		MAY_1,
		MAY_2,
		MAY_3,
		JUNE_0,
		JUNE_1,
		JUNE_2,
		JUNE_3,
		MAX,
	};

	/// <summary>
	/// Pairs an eraser number with a point cost. ReleaseEraser deducts the cost of every entry
	/// whose no matches the released eraser.
	/// </summary>
	struct EventEraserInfo
	{
		public int no;
		public int point;
	}

	/// <summary>
	/// Sized 20, which equals SPECIAL_ERASER_TYPE.MAX, the bound ReleaseEraser loops to.
	/// </summary>
	private EventEraserInfo[] mSpecialEraser = new EventEraserInfo[20];

	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			Debug.Log ("applicationDidBecomeActive or onResume");
		}
	}
	
	public void OnEnable()
	{
		// Each cleared challenge i unlocks eraser i*6+5, the last slot of group i. For example,
		// challenge 2 unlocks eraser 17, and the nine challenges cover 5, 11, …, 53.
		for(int i = 0; i < 9; i++)
		{
			if(Challenge_Data.GetChallengeClearData(i))
			{
				GameSaveData.OpenEraser(i * 6 + 5, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
			}
		}

		// Hides the overlay of every eraser that is now unlocked. This has to run after the unlock
		// loop above so that fresh rewards show as open.
		for(int i = 0; i < mPuckLockObj.Length; i++)
		{
			if(GameSaveData.IsEraserUnlock(i,GameSaveData.ERASER_COLOR_TYPE.NORMAL)
			   && mPuckLockObj[i])
			{
				mPuckLockObj[i].SetActive(false);
			}
		}
		
		for(int i = 0; i < mDifferentColorLock.Length; i++)
		{
			if(GameSaveData.IsEraserUnlock(i,GameSaveData.ERASER_COLOR_TYPE.COLOR1)
			   && mDifferentColorLock[i])
			{
				mDifferentColorLock[i].SetActive(false);
			}
		}
		
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

		//１P時で分岐
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mStartButton.gameObject.SetActive(true);
			mStageSelectButton.gameObject.SetActive(false);
			mSelectEraserNo = PuckStatusManager.GetUsePuckNo();
			
			if(mSelectPlayerNumObject)
			{
				mSelectPlayerNumObject.gameObject.SetActive(false);
			}
			
			mFreeSelectFlg = true;
			
			SetState(StateSelectEraserInit,StateSelectEraser);
			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
		}else{
			// Multiplayer starts on PLAYER_1 with a default of two players until the picker sets
			// the real count.
			mSelectPlayerTurn = PLAYER_TYPE.PLAYER_1;
			mPlayerNum = 2;
			
			// Places the picker 400 units toward the camera along -z from this object, using the
			// shared scratch vector.
			CalcManager.mCalcVector3 = this.transform.position;
			CalcManager.mCalcVector3.z -= 400;
			
			if(mSelectPlayerNumObject == null)
			{
				mSelectPlayerNumObject = (SelectPlayerNumManager)Instantiate(mSelectPlayerNumObjectPref,CalcManager.mCalcVector3,Quaternion.identity);
				mSelectPlayerNumObject.SetButtonTarget(this.gameObject);
				mSelectPlayerNumObject.transform.parent = this.transform;
			}
			
			mSelectPlayerNumObject.gameObject.SetActive(true);
			mStartButton.gameObject.SetActive(false);
			mStageSelectButton.gameObject.SetActive(false);

			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, true);

			SetState(StateSelectPlayerNumInit,StateSelectPlayerNum);
			mSelectEraserNo = 6;

			// -1 marks "not chosen yet". ClickStartButton later turns any leftover -1 into eraser
			// 0.
			for(int i = 0; i < mPlayerButton.Length; i++)
			{
				PuckStatusManager.SetMultiUseEraserNo(i,-1);
			}
			
			mFreeSelectFlg = false;
			mAllPlayerSelectFlg = false;
		}

		// Every player button starts hidden and at half alpha. StateSelectEraserInit shows the
		// first mPlayerNum of them, and SelectMultiCharacter raises a player's alpha to 1 once
		// that player has chosen.
		for(int i = 0; i < mPlayerButton.Length; i++)
		{
			mPlayerButton[i].SetActive(false);
			mTurnIcon[i].SetActive(false);
			mPlayerButton[i].GetComponent<tk2dSpriteController>().ColorA = BUTTON_DEFAULT_ALPHA;
		}

		for(int i = 0; i < mPlayerIcon.Length; i++)
		{
			mPlayerIcon[i].SetActive(false);
		}
		
		mSelectTurnChangeFlg = false;
		
		for(int i = 0; i < mEraserSelectFlg.Length; i++)
		{
			mEraserSelectFlg[i] = false;
		}
		
		for(int i = 0; i < mChangeColorEraser.Length; i++)
		{
			if(mChangeColorEraser[i])
			{
				mChangeColorEraser[i].ChangeColor();
			}
		}

		mNormalPageObject.SetActive(true);
		PlayerPrefs.SetInt("SELECT_NORMAL_FLG", 1);
		
		// Every enable starts from eraser 0 in the normal colour and builds a matching preview.
		mSelectEraserNo = 0;
		PuckStatusManager.SetUsePuckNo(0);
		PuckStatusManager.SetUseEraserColor(0);
		CreateSelectEraser(0);
		
		UpdatePointNum();
		
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
		{
			mPointAdAnchor.SetActive(false);
			mMovieAdButton.SetActive(false);
		}
		else
		{
			mPointAdAnchor.SetActive(true);
			mMovieAdButton.SetActive(true);
		}
		
		mDifferentColorFlg = false;

		for(int i = 0; i < mChangeColorEraser.Length; i++)
		{
			if(mChangeColorEraser[i])
			{
				mChangeColorEraser[i].ChangeColor();
				mChangeColorEraser[i].ChangeColorThumbnail();
			}
		}
		
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			// In single mode, the colour-variant frame shows only where colour 1 is unlocked. In
			// multiplayer every frame is hidden.
			for(int i = 0; i < mDifferentColorFrame.Length; i++)
			{
				if(mDifferentColorFrame[i])
				{
					if(!GameSaveData.IsEraserUnlock(i,GameSaveData.ERASER_COLOR_TYPE.COLOR1))
					{
						mDifferentColorFrame[i].SetActive(false);	
					}
					else
					{
						mDifferentColorFrame[i].SetActive(true);
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < mDifferentColorFrame.Length; i++)
			{
				if(mDifferentColorFrame[i])
				{
					mDifferentColorFrame[i].SetActive(false);	
				}
			}
		}

		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mEraserSelectPageAnchor.SetActive(true);
		}else{
			mEraserSelectPageAnchor.SetActive(false);
		}

		//初回のみヘルプ表示
		if(PlayerPrefs.GetInt(PREF_ERASER_SELECT_HELP_OPEN,0) == 0)
		{
			PlayerPrefs.SetInt(PREF_ERASER_SELECT_HELP_OPEN,1);
			PlayerPrefs.Save();

			mHelpObj.SetActive(true);
	        iTween.ScaleTo(mHelpObj, iTween.Hash(
	            iTween.PARAM_LIST.X, 1f,
	            iTween.PARAM_LIST.Y, 1f,
	            iTween.PARAM_LIST.TIME, 0.5f,
	            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
	            )
	        );
	        mHelpBack.SetActive(true);

			SingletonCustom<Scene_Help>.Instance.ShowHelp();
		}

		// Rebuilds the preview for the first eraser on the current scroll page (page index * 6).
		// This replaces the one built just above.
		CreateSelectEraser(mScrollManager[0].GetNowAnchorNo() * 6);
		
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
		{
			// Restarts menu music only in multiplayer and only when returning from MAIN.
			if(SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SCENE_TYPE.MAIN))
			{
				SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
				SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU,true,0f);						
			}
		}

		// After a 2 s delay, shakes the point button 3 units on each axis, ping-ponging without
		// end.
		iTween.ShakePosition(mMovieAdButton.gameObject, iTween.Hash(
			iTween.PARAM_LIST.X, 3f,
			iTween.PARAM_LIST.Y, 3f,
			iTween.PARAM_LIST.DELAY,2f,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong
		));

		PlayerPrefs.Save();
	}
	
	void Update () {
		base.Update();

		// In single mode, scrolling is re-enabled on every frame in which the point dialog is
		// closed. That undoes the lock set by ClickMovieAdButton.
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			UpdatePointNum();
			
			if(!SingletonCustom<PointGetManager>.Instance.IsOpenDialog())
			{
				for(int i = 0; i < mScrollManager.Length; i++)
				{
					mScrollManager[i].SetDisableFlg(false);
				}
			}
		}

		// This runs last, so the first scroll manager stays locked whenever the Tk2dDialogManager
		// dialog is open, in either mode.
		mScrollManager[0].SetDisableFlg(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog());
	}
	
	/// <summary>
	/// Pages the eraser list back one step, wrapping from page 0 to page 8. The colour choice and
	/// the clicked-button name are reset so the new preview is the normal colour.
	/// </summary>
	public void ClickLeftArrowButton()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}
		if(mScrollManager[0].GetNowAnchorNo() - 1 < 0)
		{
			mScrollManager[0].ForcingMove(8);
		}
		else
		{
			mScrollManager[0].ForcingMove(mScrollManager[0].GetNowAnchorNo() - 1);
		}
		
		PuckStatusManager.SetUseEraserColor(0);
		mDifferentColorFlg = false;
		mCharaButtonName = string.Empty;
		
		CreateSelectEraser(mScrollManager[0].GetNowAnchorNo() * 6);

		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			// In single mode, the start button stays hidden until a frame on the new page is
			// clicked.
			mStartButton.gameObject.SetActive(false);
		}
		
		secretTex.gameObject.SetActive(false);
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
	}
	
	public void ClicRightArrowButton()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}
		// Wraps forward from page 8 to page 0.
		if(mScrollManager[0].GetNowAnchorNo() + 1 > 8)
		{
			mScrollManager[0].ForcingMove(0);
		}
		else
		{
			mScrollManager[0].ForcingMove(mScrollManager[0].GetNowAnchorNo() + 1);
		}
		
		PuckStatusManager.SetUseEraserColor(0);
		mDifferentColorFlg = false;
		mCharaButtonName = string.Empty;
		
		CreateSelectEraser(mScrollManager[0].GetNowAnchorNo() * 6);
		
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mStartButton.gameObject.SetActive(false);
		}
		
		secretTex.gameObject.SetActive(false);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
	}

	/// <summary>
	/// Ignored while a scene fade is running, as are the other navigation buttons.
	/// </summary>
	public void ClickStartButton()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}
		
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mSelectEraserNo = PuckStatusManager.GetUsePuckNo();
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.SINGLE_AREA_SELECT,LoadingManager.FADE_TYPE.OUT,false);
		}else{
			//ここで１Pも選択してない場合は初期化
			for(int i = 0; i < mPlayerNum; i++)
			{
				if(PuckStatusManager.GetMultiUseEraserNo(i) == -1)
				{
					PuckStatusManager.SetMultiUseEraserNo(i,0);
				}
			}

			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MULTI_STAGE_SELECT,LoadingManager.FADE_TYPE.OUT,false);
		}

		// When not continuing a saved run in single mode, the endless progress data is reset to 0.
		if(PlayerPrefs.GetInt("CONTINUE_FLG") == 0)
		{
			if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
			{
				//エンドレス用データ初期化
				GameSaveData.SaveEndlessNowData(0);
			}
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
	}

	public void ClickContinueButton()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN,LoadingManager.FADE_TYPE.OUT,false);

		// Restores the eraser number and colour saved under the SAVE_ERASER_TYPE and
		// SAVE_ERASER_COLOR_TYPE keys.
		PuckStatusManager.SetUsePuckNo(PlayerPrefs.GetInt("SAVE_ERASER_TYPE"));
		PuckStatusManager.SetUseEraserColor(PlayerPrefs.GetInt("SAVE_ERASER_COLOR_TYPE"));
		mSelectEraserNo = PuckStatusManager.GetUsePuckNo();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
	}
	
	public void ClickReturnButton()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

		// Both scene types lead back to the title scene.
		switch(mSceneType)
		{
		case SCENE_TYPE.STAGE_SELECT:
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT,false);
			break;
		case SCENE_TYPE.ENDLESS:
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT,false);
			break;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
	}
	
	public void ClickNormalPageButton()
	{
		mNormalPageObject.SetActive(true);
	
		mSelectEraserNo = 0;
		PuckStatusManager.SetUseEraserColor(0);
		CreateSelectEraser(0); 

		mStartButton.gameObject.SetActive(false);
		
		// In multiplayer, while some player is still choosing, the stage-select button is hidden
		// as well.
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && mSelectPlayerTurn != PLAYER_TYPE.NONE)
		{
			mStageSelectButton.gameObject.SetActive(false);
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02,false,0.0f);
	}

	/// <summary>
	/// Opens the point dialog and locks every scroll manager. In single mode, Update unlocks them
	/// again once the dialog reports closed.
	/// </summary>
	public void ClickMovieAdButton()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

		SingletonCustom<PointGetManager>.Instance.OpenDialog();

		for(int i = 0; i < mScrollManager.Length; i++)
		{
			mScrollManager[i].SetDisableFlg(true);
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
	}

	/// <summary>
	/// Confirms the release dialog and releases whichever eraser mSelectEraserNo currently holds.
	/// </summary>
	public void ClickYesButton()
	{
		mReleaseCheckObject.SetActive(false);
		ReleaseEraser();
	}
	
	public void ClickNoButton()
	{
		mReleaseCheckObject.SetActive(false);
	}

	/// <summary>
	/// Scales the help panel in over 0.5 s and locks scrolling until ClickHelp closes it.
	/// </summary>
	public void ClickHelpButton()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

		mHelpObj.SetActive(true);
        iTween.ScaleTo(mHelpObj, iTween.Hash(
            iTween.PARAM_LIST.X, 1f,
            iTween.PARAM_LIST.Y, 1f,
            iTween.PARAM_LIST.TIME, 0.5f,
            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
            )
        );
        mHelpBack.SetActive(true);

		for(int i = 0; i < mScrollManager.Length; i++)
		{
			mScrollManager[i].SetDisableFlg(true);
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
	}
	/// <summary>
	/// Shrinks the panel over 0.5 s. The coroutine waits the same 0.5 s before deactivating, so the
	/// shrink can be seen in full.
	/// </summary>
	public void ClickHelp()
	{
        iTween.ScaleTo(mHelpObj.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X, 0f,
            iTween.PARAM_LIST.Y, 0f,
            iTween.PARAM_LIST.TIME, 0.5f,
            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack
            )
        );
        StartCoroutine(_HelpClose());
	}

    private IEnumerator _HelpClose()
    {
        yield return new WaitForSeconds(0.5f);
		mHelpObj.SetActive(false);
		mHelpBack.SetActive(false);
		for(int i = 0; i < mScrollManager.Length; i++)
		{
			mScrollManager[i].SetDisableFlg(false);
		}	
    }
		
	/// <summary>
	/// Clears the help overlay and scroll locks on disable, so a help panel left open does not
	/// carry into the next enable.
	/// </summary>
	public void OnDisable()
	{
		mHelpObj.SetActive(false);
		mHelpBack.SetActive(false);
		for(int i = 0; i < mScrollManager.Length; i++)
		{
			mScrollManager[i].SetDisableFlg(false);
		}
	}

	public void ClickPuckFrame(int _no)
	{
		// The value received is one more than the eraser index it selects.
		--_no;

		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

		// A touch that has moved 50 or more units is treated as a scroll drag, not a click.
		if(SingletonCustom<TouchManager>.Instance.MoveLength(0) >= 50f)
		{
			return;
		}
		
		Debug.Log("ボタン番号 : "+_no);
		
		secretTex.gameObject.SetActive(false);
		
		// Colour-variant path. The colour is recorded both globally and, when a player is
		// choosing, for that player, and this happens before the unlock check.
		if(mCharaButtonName == "DifferentColorButton1"
		   || mCharaButtonName == "DifferentColorButton2")
		{
			PuckStatusManager.SetUseEraserColor(1);
			
			if(mSelectPlayerTurn != PLAYER_TYPE.NONE)
			{
				PuckStatusManager.SetMultiUseEraserColor((int)mSelectPlayerTurn,1);
			}
			
			if(GameSaveData.IsEraserUnlock(_no,GameSaveData.ERASER_COLOR_TYPE.COLOR1))
			{
				if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
				{
					PuckStatusManager.SetUsePuckNo(_no);				
					mStartButton.gameObject.SetActive(true);
				}else{
					SelectMultiCharacter(_no);
				}
			}else{
				if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
				{
					mStartButton.gameObject.SetActive(false);
				}
				// A locked colour variant shows secretTex. CreateSelectEraser also gives its
				// preview the highlight material.
				secretTex.gameObject.SetActive(true);
			}
		}
		else
		{
			PuckStatusManager.SetUseEraserColor(0);
			
			if(mSelectPlayerTurn != PLAYER_TYPE.NONE)
			{
				PuckStatusManager.SetMultiUseEraserColor((int)mSelectPlayerTurn,0);
			}
			
			if(GameSaveData.IsEraserUnlock(_no,GameSaveData.ERASER_COLOR_TYPE.NORMAL))
			{
				if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
				{
					PuckStatusManager.SetUsePuckNo(_no);				
					mStartButton.gameObject.SetActive(true);
				}else{
					SelectMultiCharacter(_no);
				}
			}else{
				if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
				{
					mStartButton.gameObject.SetActive(false);
				}

				//解除条件
				if(mSelectEraserNo == _no)
				{
					string releaseText = string.Empty;
					string releaseEnglishText = string.Empty;

					// Only the challenge-reward erasers 5, 11, …, 53 (the same set OnEnable
					// unlocks) have a hint. Other numbers leave releaseText empty.
					switch(mSelectEraserNo)
					{
					case 5:
						releaseText = "[パックマン]";
						releaseEnglishText = "[Pacman]";
						break;
					case 11:
						releaseText = "[マッピー]";
						releaseEnglishText = "[Mappy]";
						break;
					case 17:
						releaseText = "[ギャラクシアン]";
						releaseEnglishText = "[Galaxian]";
						break;
					case 23:
						releaseText = "[ディグダグ]";
						releaseEnglishText = "[Digdag]";
						break;
					case 29:
						releaseText = "[ギャラガ]";
						releaseEnglishText = "[Galaga]";
						break;
					case 35:
						releaseText = "[ワルキューレの冒険]";
						releaseEnglishText = "[Valkyrie]";
						break;
					case 41:
						releaseText = "[ドルアーガの塔]";
						releaseEnglishText = "[Druaga]";
						break;
					case 47:
						releaseText = "[ワギャンランド]";
						releaseEnglishText = "[WaganLand]";
						break;
					case 53:
						releaseText = "[ゼビウス]";
						releaseEnglishText = "[Xevious]";
						break;
					}

					// An empty text means the eraser has no challenge hint, so no dialog opens.
					if(releaseText != string.Empty)
					{
						if(Define.IsEnglishLanguage())
						{
							SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
								"When you clear Challenge Mode " + System.Environment.NewLine
								+ releaseEnglishText + System.Environment.NewLine
								+ "you can release an eraser");
						}else{
							SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
								"チャレンジモード" + System.Environment.NewLine
								+ releaseText + System.Environment.NewLine
								+ "をクリアすると" + System.Environment.NewLine
								+ "解放されます");
						}
					}
				}
			}
		}
		
		// Recorded even when the eraser is locked. This is what lets the second click show the
		// hint and ClickYesButton release it.
		mSelectEraserNo = _no;
		CreateSelectEraser(_no);
	}
	
	/// <summary>
	/// Also stores the clicked object, which SelectMultiCharacter uses to place the player icon.
	/// The string overload leaves the previous object in place.
	/// </summary>
	public void GetButtonName(GameObject _buttonObj)
	{
		mClickButtonObj = _buttonObj;
		mCharaButtonName = _buttonObj.name;
	}
	
	public void GetButtonName(string _buttonName)
	{
		mCharaButtonName = _buttonName;
	}
	
	/// <summary>
	/// Does nothing when no player is choosing (NONE).
	/// </summary>
	private void SelectMultiCharacter(int _no)
	{
		if(mSelectPlayerTurn != PLAYER_TYPE.NONE)
		{
			PuckStatusManager.SetMultiUseEraserNo((int)mSelectPlayerTurn,_no );
			
			// Moves the player's icon onto the clicked button, keeping the icon's own z, and
			// parents it under mPuckButton[_no] so it follows that button's transform.
			CalcManager.mCalcVector3 = mClickButtonObj.transform.position;
			CalcManager.mCalcVector3.z = mPlayerIcon[(int)mSelectPlayerTurn].transform.position.z;
			mPlayerIcon[(int)mSelectPlayerTurn].transform.position = CalcManager.mCalcVector3;
			mPlayerIcon[(int)mSelectPlayerTurn].transform.parent = mPuckButton[_no].transform;
			mPlayerIcon[(int)mSelectPlayerTurn].SetActive(true);
			
			// In free mode, a pick ends the turn (NONE). Another player button must be tapped
			// before the next pick.
			if(mFreeSelectFlg)
			{
				mSelectPlayerTurn = PLAYER_TYPE.NONE;
				ChangeTurn();

			}else{
				mEraserSelectFlg[(int)mSelectPlayerTurn] = true;
				mPlayerButton[(int)mSelectPlayerTurn].GetComponent<tk2dSpriteController>().ColorA = 1.0f;
				
				CalcManager.mCalcFloat = 0;
				// Scans from the last player down to 0, so mCalcInt ends on the lowest player who
				// has not chosen, and mCalcFloat counts them. For example, with 3 players and
				// flags [T,F,F]: i=2 sets 2, i=1 sets 1, the count is 2, and the turn passes to
				// index 1.
				for(int i = mPlayerNum - 1; i>= 0; i--)
				{
					if(!mEraserSelectFlg[i])
					{
						CalcManager.mCalcInt = i;
						++CalcManager.mCalcFloat;
					}
				}
				
				// With everyone chosen, the turn becomes NONE (-1).
				if((int)CalcManager.mCalcFloat == 0)
				{
					CalcManager.mCalcInt = -1;
				}
				
				mSelectPlayerTurn = (PLAYER_TYPE)CalcManager.mCalcInt;
				
				ChangeTurn();
			}
			
			// Once no one is left to choose, the stage-select button appears and free re-selection
			// is allowed.
			if(mSelectPlayerTurn == PLAYER_TYPE.NONE)
			{
				mStageSelectButton.gameObject.SetActive(true);
				mFreeSelectFlg = true;
			}
		}
	}
	
	public void UpdatePointNum()
	{
		mHavePoint.SetNumber(GameSaveData.GetEraserPoint().ToString(),-1,-1,NumberSpriteManager.FONT_TYPE.MAX);
	}

	/// <summary>
	/// Unlocks the normal colour of mSelectEraserNo, selects it, hides its lock and deducts the
	/// matching point costs.
	/// </summary>
	private void ReleaseEraser()
	{
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}

		GameSaveData.OpenEraser(mSelectEraserNo,GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		PuckStatusManager.SetUsePuckNo(mSelectEraserNo);
		PuckStatusManager.SetUseEraserColor(0);

		mPuckLockObj[mSelectEraserNo].SetActive(false);

		for(int i = 0; i < (int)SPECIAL_ERASER_TYPE.MAX; i++)
		{
			if(mSpecialEraser[i].no == mSelectEraserNo)
			{
				GameSaveData.ReduceEraserPoint(mSpecialEraser[i].point);
			}
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
		
		Debug.Log("消しゴム解除 "+mSelectEraserNo);
	}
	
	/// <summary>
	/// Sets the player count, hides the picker and enters the eraser-selection state. The 3- and
	/// 4-player handlers differ only in the count.
	/// </summary>
	public void Click2PlayerButton()
	{
		mPlayerNum = 2;
		mSelectPlayerNumObject.gameObject.SetActive(false);
		SetState(StateSelectEraserInit,StateSelectEraser);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);

		mEraserSelectPageAnchor.SetActive(true);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
	}
	
	public void Click3PlayerButton()
	{
		mPlayerNum = 3;
		mSelectPlayerNumObject.gameObject.SetActive(false);
		SetState(StateSelectEraserInit,StateSelectEraser);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);

		mEraserSelectPageAnchor.SetActive(true);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
	}
	
	public void Click4PlayerButton()
	{
		mPlayerNum = 4;
		mSelectPlayerNumObject.gameObject.SetActive(false);
		SetState(StateSelectEraserInit,StateSelectEraser);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);

		mEraserSelectPageAnchor.SetActive(true);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
	}

	/// <summary>
	/// After the turn changes, the preview is rebuilt for the current eraser so the new player's
	/// colour settings apply.
	/// </summary>
	public void Click1pButton()
	{
		SelectPlayer(PLAYER_TYPE.PLAYER_1);
		CreateSelectEraser(mSelectEraserNo);
	}
	
	public void Click2pButton()
	{
		SelectPlayer(PLAYER_TYPE.PLAYER_2);
		CreateSelectEraser(mSelectEraserNo);
	}
	
	public void Click3pButton()
	{
		SelectPlayer(PLAYER_TYPE.PLAYER_3);
		CreateSelectEraser(mSelectEraserNo);
	}
	
	public void Click4pButton()
	{
		SelectPlayer(PLAYER_TYPE.PLAYER_4);
		CreateSelectEraser(mSelectEraserNo);
	}
	
	/// <summary>
	/// In free mode any player can take the turn. Otherwise a player can be selected only if they
	/// already chose, or if they are the lowest player who has not.
	/// </summary>
	private void SelectPlayer(PLAYER_TYPE _playerType)
	{
		if(mFreeSelectFlg)
		{
			mSelectPlayerTurn = _playerType;
			ChangeTurn();
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
		}else{
			// Leaves mCalcInt at the lowest unchosen index at or below _playerType. For example,
			// with flags [T,F,F], tapping index 2 yields 1, so the tap is ignored. If all of them
			// have chosen, mCalcInt keeps its old value, but the first test below is then already
			// true.
			for(int i = (int)_playerType; i >= 0; i--)
			{
				if(!mEraserSelectFlg[i])
				{
					CalcManager.mCalcInt = i;
				}
			}
			
			if(mEraserSelectFlg[(int)_playerType] || (int)_playerType == CalcManager.mCalcInt)
			{
				//プレイヤーを変える
				mSelectPlayerTurn = _playerType;
				ChangeTurn();
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0.0f);
			}
		}
	}
	
	public void StateSelectPlayerNumInit()
	{

	}
	
	public void StateSelectPlayerNum()
	{

	}	
	
	/// <summary>
	/// In multiplayer, shows the first mPlayerNum player buttons, sets each of them to eraser 0,
	/// and marks player 1 as choosing.
	/// </summary>
	public void StateSelectEraserInit()
	{
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
		{
			for(int i = 0; i < mPlayerNum ; i++)
			{
				mPlayerButton[i].SetActive(true);
				
				PuckStatusManager.SetMultiUseEraserNo(i,0);
			}
			
			mTurnIcon[0].SetActive(true);
		}
	}
	
	public void StateSelectEraser()
	{
		//スタートボタンの拡縮
		PlayStartButtonAnime();
	}
	
	/// <summary>
	/// Shows only the current player's turn icon. NONE matches no index, so every icon is hidden.
	/// </summary>
	private void ChangeTurn()
	{
		for(int i = 0; i < mPlayerButton.Length; i++)
		{
			if(i == (int)mSelectPlayerTurn)
			{
				mTurnIcon[i].SetActive(true);
			}else{
				mTurnIcon[i].SetActive(false);
			}
		}
		
		// Raised on every turn change. Other code reads it through IsChangeSelectTurn and clears
		// it with SetChangeSelectTurn.
		mSelectTurnChangeFlg = true;

		for(int i = 0; i < mChangeColorEraser.Length; i++)
		{
			if(mChangeColorEraser[i])
			{
				mChangeColorEraser[i].ChangeColor();
				mChangeColorEraser[i].ChangeColorThumbnail();
			}
		}
	}
	
	private void PlayStartButtonAnime()
	{
		// The pulse runs only in free mode: on the start button in single mode, otherwise on the
		// stage-select button.
		if(mFreeSelectFlg)
		{
			if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
			{
				if(mStartButtonExpandFlg)
				{
					mStartButton.Scale += new Vector2(STARTBUTTON_SCALE_SPEED * Time.deltaTime,STARTBUTTON_SCALE_SPEED* Time.deltaTime) ;
					
					if(mStartButton.ScaleX > mStartButtonDefScale * STARTBUTTON_MAX_SCALE)
					{
						mStartButtonExpandFlg = false;
					}
				}else{
					mStartButton.Scale -= new Vector2(STARTBUTTON_SCALE_SPEED * Time.deltaTime,STARTBUTTON_SCALE_SPEED* Time.deltaTime) ;
					
					if(mStartButton.ScaleX < mStartButtonDefScale)
					{
						mStartButtonExpandFlg = true;
					}
				}
			}else{
				if(mStartButtonExpandFlg)
				{
					mStageSelectButton.Scale += new Vector2(STARTBUTTON_SCALE_SPEED * Time.deltaTime,STARTBUTTON_SCALE_SPEED* Time.deltaTime) ;
					
					if(mStageSelectButton.ScaleX > mStageSelectButtonDefScale * STARTBUTTON_MAX_SCALE)
					{
						mStartButtonExpandFlg = false;
					}
				}else{
					mStageSelectButton.Scale -= new Vector2(STARTBUTTON_SCALE_SPEED * Time.deltaTime,STARTBUTTON_SCALE_SPEED* Time.deltaTime) ;
					
					if(mStageSelectButton.ScaleX < mStageSelectButtonDefScale)
					{
						mStartButtonExpandFlg = true;
					}
				}
			}
		}
	}
	
	public static int GetPlayerNum()
	{
		return mPlayerNum;
	}
	
	public bool IsChangeSelectTurn()
	{
		return mSelectTurnChangeFlg;
	}
	
	public void SetChangeSelectTurn(bool _flg)
	{
		mSelectTurnChangeFlg = _flg;
	}
	
	public int GetTurnPlayer()
	{
		return (int)mSelectPlayerTurn;
	}
	
	public GameObject GetSelectEraserObject()
	{
		return mSelectEraserObj;
	}
	
	/// <summary>
	/// Replaces the preview. The template comes from group _no/6 and slot _no%6; for example,
	/// eraser 17 is group 2, slot 5.
	/// </summary>
	private void CreateSelectEraser(int _no)
	{
		if(mSelectEraserObj != null)
		{
			Destroy(mSelectEraserObj);
		}

		GameObject originObject = SingletonCustom<EraserObjectManager>.Instance.GetEraserObject((EraserObjectManager.GAME_TITLE_LIST)(_no / 6), _no % 6);
		
		mSelectEraserObj = (GameObject)Instantiate(originObject,originObject.transform.localPosition,originObject.transform.localRotation);

		// Any nonzero colour selection shows the colour-1 variant.
		if(PuckStatusManager.GetUseEraserColor() != 0)
		{
			mSelectEraserObj.GetComponent<EraserObject>().ChangeDifferentColor(GameSaveData.ERASER_COLOR_TYPE.COLOR1);
		}

		mSelectEraserObj.transform.parent = mSelectEraserAnchor.transform;
		mSelectEraserObj.transform.localPosition = Vector3.zero;
		mSelectEraserObj.transform.localRotation = originObject.transform.localRotation;

		//サイズ変更
		mSelectPuckManager.SetEraserScale(mSelectEraserObj.transform,_no);
		
		// The collider on the preview copy is turned off, so it takes no collider hits.
		mSelectEraserObj.GetComponent<MeshCollider>().enabled = false;
		
		if(mCharaButtonName == "DifferentColorButton1"
		   || mCharaButtonName == "DifferentColorButton2")
		{
			if(!GameSaveData.IsEraserUnlock(_no,GameSaveData.ERASER_COLOR_TYPE.COLOR1))
			{
				mSelectEraserObj.renderer.material = highlightCharaMat;
			}
		}
	}

	/// <summary>
	/// Copies the button and lock references of scroll anchor _no into this scene's arrays, sized
	/// to match. Null source entries stay null.
	/// </summary>
	private void SetButtonData(int _no)
	{
		mPuckButton = new PuckFrameButton[mScrollButtonAnchor[_no].mPuckButton.Length];
		mPuckLockObj = new GameObject[mScrollButtonAnchor[_no].mPuckLockObj.Length];
		mDifferentColorButton = new PuckFrameButton[mScrollButtonAnchor[_no].mDifferentColorButton.Length];
		mDifferentColorLock = new GameObject[mScrollButtonAnchor[_no].mDifferentColorLock.Length];

		for(int i = 0; i < mScrollButtonAnchor[_no].mPuckLockObj.Length; i++)
		{
			if(mScrollButtonAnchor[_no].mPuckLockObj[i])
			{
				mPuckLockObj[i] = mScrollButtonAnchor[_no].mPuckLockObj[i];
			}
		}
		
		for(int i = 0; i < mScrollButtonAnchor[_no].mPuckButton.Length; i++)
		{
			if(mScrollButtonAnchor[_no].mPuckButton[i])
			{
				mPuckButton[i] = mScrollButtonAnchor[_no].mPuckButton[i];
			}
		}
		
		for(int i = 0; i < mScrollButtonAnchor[_no].mDifferentColorButton.Length; i++)
		{
			if(mScrollButtonAnchor[_no].mDifferentColorButton[i])
			{
				mDifferentColorButton[i] = mScrollButtonAnchor[_no].mDifferentColorButton[i];
			}
		}
		
		for(int i = 0; i < mScrollButtonAnchor[_no].mDifferentColorLock.Length; i++)
		{
			if(mScrollButtonAnchor[_no].mDifferentColorLock[i])
			{
				mDifferentColorLock[i] = mScrollButtonAnchor[_no].mDifferentColorLock[i];
			}
		}
	}

	/// <summary>
	/// Hides the unlocked locks, then gives each button its index and this object as the receiver
	/// of its clicks.
	/// </summary>
	private void UpdateButtonData()
	{
		for(int i = 0; i < mPuckLockObj.Length; i++)
		{
			if(GameSaveData.IsEraserUnlock(i,GameSaveData.ERASER_COLOR_TYPE.NORMAL)
			  	&& mPuckLockObj[i])
			{
				mPuckLockObj[i].SetActive(false);
			}
		}
		
		for(int i = 0; i < mDifferentColorLock.Length; i++)
		{
			if(GameSaveData.IsEraserUnlock(i,GameSaveData.ERASER_COLOR_TYPE.COLOR1)
			   && mDifferentColorLock[i])
			{
				mDifferentColorLock[i].SetActive(false);
			}
		}

		for(int i = 0; i < mPuckButton.Length; i++)
		{
			if(mPuckButton[i])
			{
				mPuckButton[i].SetButtonNo(i);
				mPuckButton[i].SetSendTarget(this.gameObject);
			}
		}
		
		for(int i = 0; i < mDifferentColorButton.Length; i++)
		{
			if(mDifferentColorButton[i])
			{
				mDifferentColorButton[i].SetButtonNo(i);
				mDifferentColorButton[i].SetSendTarget(this.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Plays the cut-in for the current eraser's group (number/6) and slot (number%6).
	/// </summary>
	public void DebugCutInButton()
	{
		SingletonCustom<SkillCutInManager>.Instance.PlayCutIn(PuckStatusManager.GetUsePuckNo() / 6,PuckStatusManager.GetUsePuckNo() % 6);
	}
}
