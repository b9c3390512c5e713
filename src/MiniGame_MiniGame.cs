/*
 * Decides when the selected mini-game is cleared, and handles the in-game screenshot and share
 * buttons. STATE_CLEAR_CHECK reads the clear type of the selected mini-game and installs one
 * per-frame check through SetState. Each check reads the target and object arrays. When its
 * condition holds, it tells MiniGame_MiniGameManager the game is cleared, and most checks then
 * drop to a null state. The home-run check and PointCheck_HomerunEraser both write mResultNum,
 * which the result screen reads later. Init must run before a screenshot is taken, because it
 * allocates the capture texture.
 */
using UnityEngine;
using System.Collections;

public class MiniGame_MiniGame : StateBaseClass {
	#region OBJECT
	/* プレイヤーのアンカー */
	public GameObject mPlayerAnchor;
	/* クリア判定を行うオブジェクト */
	public MiniGame_Object[] mTarget;
	public MiniGame_Object[] mObject;
	#endregion

	#region SERIALIZABLE_WORK
	[SerializeField]
	/* クリアの条件とするオブジェクトの数(初期化で読み込んだ数がクリア条件) */
	private int QUOTA_FALL_NUM = -1;
	
	/* クリア条件:回転 */
	public Vector3 mFallRot;
	/* 現在落ちたオブジェクトのカウント */
	private int mFallNum;
	
	public bool PLAYER_RESET_POS;
	
	private Texture2D mScreenShotTex;
	
	[SerializeField]
	private bool PLAYER_STAY;
	public bool PLAYER_STAY_ADD_RIGIDBODY;
	#endregion

	[SerializeField]
	private Vector3 mCheckRot;

	[SerializeField]
	/* ゲームの結果 */
	private MiniGame_Result mResultObj;
	/// <summary>
	/// -1 marks an out in the home-run game; PointCheck_HomerunEraser only overwrites values of
	/// zero or more.
	/// </summary>
	private int mResultNum;
	
	[SerializeField]
	private Transform mCheckAnchor;

	/* 初期化処理関数 */
	public override void Init()
	{
		base.Init();

		// Example: with three targets and the field left at -1, the quota becomes 3.
		if (QUOTA_FALL_NUM == -1)
		{
			#region SETRIALIZABLE_WORK
			QUOTA_FALL_NUM = mTarget.Length;
			#endregion
		}

		// Sized to the current screen so ScreenShot can read the whole frame into it.
		mScreenShotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);

	}
	
	/// <summary>
	/// Clear type 0, or any value outside 1 to 7, installs no check, so such a game is never
	/// cleared here.
	/// </summary>
	public void STATE_CLEAR_CHECK()
	{
		switch (MiniGame_Data.mMiniGameData[(Scene_MiniGame.GetSelectMiniGameNo())].mClearType)
		{
		case 0:
			break;
		case 1:
			SetState(StateMiniGameECHomeRunEraser, true);
			break;
		case 2:
			SetState(StateDestroyMiniGameEC, true);
			break;
		case 3:
			SetState(StateFallMiniGameEC, true);
			break;
		case 4:
			SetState(StateFallOutMiniGameEC, true);
			break;
		case 5:
			SetState(StateGetPointMiniGameEC, true);
			break;
		case 6:
			SetState(StateRotMiniGameEC, true);
			break;
		case 7:
			SetState(StateAllDeleteMiniGameEC, true);
			break;
		}
	}

	void StateMiniGameECHomeRunEraser()
	{
		// A drop or stopping short of the check anchor marks an out; both tests run every frame
		// while this state is active.
		if (SingletonCustom<MiniGame_PlayerManager>.Instance.GetMyEraser().IsDrop())
		{
			mResultNum = -1;
		}
		// Short means a z below the anchor's z, judged only once the eraser has stopped, so a
		// moving eraser can still cross the line.
		if (SingletonCustom<MiniGame_PlayerManager>.Instance.GetMyEraser().transform.position.z < mCheckAnchor.position.z && SingletonCustom<MiniGame_PlayerManager>.Instance.GetMyEraser().IsStop())
		{
			mResultNum = -1;
		}
	}
	void StateSoccerMiniGameEC()
	{
	}
	
	void StateDestroyMiniGameEC()
	{
		// Clears only once every target reports IsDrop; an empty target array clears on the first
		// call.
		for (int i=0; i<mTarget.Length; i++ )
		{
			if (mTarget[i].IsDrop() == false)
			{
				return;
			}
		}
		SingletonCustom<MiniGame_MiniGameManager>.Instance.SetGameClear(true);
		SetState( null, true );
	}
	
	void StateFallMiniGameEC()
	{
		// Counting waits until every object has settled, so targets still tumbling are not judged.
		if (IsAllStop() == false)
		{
			return;
		}
		mFallNum = 0;
		for (int i=0; i<mTarget.Length; i++ )
		{
			Debug.Log("Rot = "+ mTarget[i].transform.GetNegativeNumberRotation());
			Debug.Log("Check = "+ mFallRot);
			// A target is skipped as upright only when x, y and z all lie inside the mFallRot
			// band; failing any one axis counts it as fallen. Example with mFallRot.x at 30: x of
			// 10 or 350 passes, while 180 fails and counts.
			if (mTarget[i].transform.GetNegativeNumberRotation().x < mFallRot.x || mTarget[i].transform.GetNegativeNumberRotation().x > 360.0f - mFallRot.x)
			{
				if (mTarget[i].transform.GetNegativeNumberRotation().y < mFallRot.y || mTarget[i].transform.GetNegativeNumberRotation().y > 360.0f - mFallRot.y)
				{
					if (mTarget[i].transform.GetNegativeNumberRotation().z < mFallRot.z)
					{
						continue;
					}
					else if (mTarget[i].transform.GetNegativeNumberRotation().z > 360.0f - mFallRot.z)
					{
						continue;
					}
				}
			}
			mFallNum++;
			Debug.Log("mFallNum = "+mFallNum);
		}

		// mFallNum is rebuilt from zero on each call, so a target that rights itself stops
		// counting.
		if (mFallNum >= QUOTA_FALL_NUM)
		{
			SingletonCustom<MiniGame_MiniGameManager>.Instance.SetGameClear(true);
			SetState( null, true );
		}
	}

	public void StateGetPointMiniGameEC()
	{
	}

	/* MiniGame処理関数 */
	void StateFallOutMiniGameEC()
	{
		// Reports a clear when all targets have settled and none has been deactivated; this check
		// leaves its state installed afterwards.
		if (IsTargetAllStop() && IsTargetAllActive() == true)
		{
			SingletonCustom<MiniGame_MiniGameManager>.Instance.SetGameClear(true);
		}
	}
	
	void StateRotMiniGameEC()
	{
		if (IsAllStop() == false)
		{
			return;
		}
		for (int i=0; i<mTarget.Length; i++ )
		{
			// Same band test as the fall check, but any target outside the mCheckRot band on any
			// axis returns before the clear.
			if (mTarget[i].transform.GetNegativeNumberRotation().x < mCheckRot.x || mTarget[i].transform.GetNegativeNumberRotation().x > 360.0f-mCheckRot.x)
			{
				if (mTarget[i].transform.GetNegativeNumberRotation().y < mCheckRot.y || mTarget[i].transform.GetNegativeNumberRotation().y > 360.0f-mCheckRot.y)
				{
					if (mTarget[i].transform.GetNegativeNumberRotation().z < mCheckRot.z)
					{
						continue;
					}
					else if (mTarget[i].transform.GetNegativeNumberRotation().z > 360.0f - mCheckRot.z)
					{
						continue;
					}
				}
			}
			return;
		}

		SingletonCustom<MiniGame_MiniGameManager>.Instance.SetGameClear(true);
		SetState( null, true );
	}
	
	void StateAllDeleteMiniGameEC()
	{
		// Waits for both the objects and the player's eraser to stop, then requires every target
		// to be inactive.
		if (IsAllStop() == false || SingletonCustom<MiniGame_PlayerManager>.Instance.IsPlayerStop() == false)
		{
			return;
		}
		for (int i=0; i<mTarget.Length; i++ )
		{
			if (mTarget[i].gameObject.activeSelf == true)
			{
				return;
			}
		}
		
		SingletonCustom<MiniGame_MiniGameManager>.Instance.SetGameClear(true);
		SetState( null, true );
	}
	
	public bool IsTargetAllActive()
	{
		for (int i=0; i<mTarget.Length; i++ )
		{
			if (mTarget[i].gameObject.activeSelf == false)
			{
				return false;
			}
		}
		return true;
	}
	
	public bool IsTargetAllStop()
	{
		for (int i=0; i<mTarget.Length;i++ )
		{
			// A target counts as settled if it has dropped or stopped; either one is enough.
			if (mTarget[i].IsDrop() == false && mTarget[i].IsStop() == false)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsAllStop()
	{
		// Walks mObject rather than mTarget; the player manager reads this, through the manager,
		// to decide when a turn has ended.
		for (int i=0; i<mObject.Length; i++ )
		{
			if (mObject[i].IsDrop() == false && mObject[i].IsStop() == false)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsPlayerStay()
	{
		return PLAYER_STAY;
	}
	
	public bool IsDefenseMiniGameFinish()
	{
		// Outside the fall-out check there is no extra condition, so the game may end on stock
		// alone.
		if ( true == IsState(StateFallOutMiniGameEC) )
		{
			// Same test as StateFallOutMiniGameEC, so the player manager waits until that clear
			// check could have fired.
			return IsTargetAllStop() && IsTargetAllActive();
		}
		
		return true;
	}

	public void		OpenMiniGameResult( Vector3 _resultPos )
	{
		// Positions the result before activating it, so it never shows at its old place.
		mResultObj.transform.position = _resultPos;
		mResultObj.gameObject.SetActive( true );
		mResultObj.OpenMiniGameResult();
	}

	public int GetResultNum()
	{
		return mResultNum;
	}

	public int SetResultNum(int _resultNum)
	{
		// Returns the stored value, so callers can assign and read it in one expression.
		return mResultNum = _resultNum;
	}

	//スクリーンショットボタンを押したとき
	public void ClickScreenShotButton()
	{
		// Pauses play first, so the player manager ignores touches while the capture is taken and
		// shown.
		SetPauseFlg(PAUSE_LEVEL.GAME);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false);
		StartCoroutine(ScreenShot());
	}

	IEnumerator ScreenShot()
	{
		// Waits for the frame to finish rendering so the capture holds the complete image; the
		// second wait lets the capture settle before the preview is shown.
		yield return new WaitForEndOfFrame();
		
		//スクリーンショットを撮る
		string path = ScreenShotManager.Instance.ScreenShot(ref mScreenShotTex, "JPG");
		
		yield return new WaitForEndOfFrame();
		
		//スクリーンショットを表示している間の表示設定
		ScreenShotManager.Instance.ShowScreenShot(true,-1,-1);
	}


	//プレイ画面のツイートボタンを押したとき
	public void ClickTwitterButton()
	{
		// Ignored while a scene fade is running.
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}
		
		// Picks the share text by language; both branches build the same message, with a blank
		// line after the title and another before the download line.
		if(Define.IsEnglishLanguage()){
            AdManager.Instance.ShowShareTwitter("[DropEraser]"+System.Environment.NewLine+System.Environment.NewLine
				+ "Flick! Hit! Push!"+System.Environment.NewLine
				+ "Let's play application in good old DropEraser!"+System.Environment.NewLine+System.Environment.NewLine
				+ "AppURL : https://play.google.com/store/apps/details?id=com.example.droperaser");
		}else{
			AdManager.Instance.ShowShareTwitter("[消しゴム落とし]"+System.Environment.NewLine+System.Environment.NewLine
                + "弾いて！ぶつけて！突き落とせ！"+System.Environment.NewLine
				+ "懐かしの消しゴム落としをアプリで遊ぼう！"+System.Environment.NewLine+System.Environment.NewLine
				+ "アプリURL : https://play.google.com/store/apps/details?id=com.example.droperaser");
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false);
	}

	//プレイ画面のラインボタンを押したとき
	public void ClickLineButton()
	{
		// Sends the same message as the other share button to a different share target.
		if(Define.IsEnglishLanguage()){
			AdManager.Instance.ShowShareLine("[DropEraser]"+System.Environment.NewLine+System.Environment.NewLine
				+ "Flick! Hit! Push!"+System.Environment.NewLine
				+ "Let's play application in good old DropEraser!"+System.Environment.NewLine+System.Environment.NewLine
				+ "AppURL : https://play.google.com/store/apps/details?id=com.example.droperaser");
		}else{
			AdManager.Instance.ShowShareLine("[消しゴム落とし]"+System.Environment.NewLine+System.Environment.NewLine
            	+ "弾いて！ぶつけて！突き落とせ！"+System.Environment.NewLine
				+ "懐かしの消しゴム落としをアプリで遊ぼう！"+System.Environment.NewLine+System.Environment.NewLine
				+ "アプリURL : https://play.google.com/store/apps/details?id=com.example.droperaser");
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false);
	}
}
