/*
 * Builds the stage saved as the current selection and the eraser that stage uses, then serves as
 * the scene's single view of that stage. CreateStage must run before any method that forwards to
 * mStage, because mStage stays null until then. The clear and failed flags are written through the
 * setters and polled by Scene_MiniGame while the game runs.
 */
using UnityEngine;

public class MiniGame_MiniGameManager : SingletonCustom<MiniGame_MiniGameManager>
{
	public MiniGame_MiniGame[] mStagePref;
	private MiniGame_MiniGame mStage;
	private int mSelectNo = 0;

	public MiniGame_Player[] mPlayerPref;

	bool mGameClearFlg = false;
	bool mGameFailedFlg = false;

	[SerializeField]
	Transform mResultAnchor;

	/// <summary>
	/// Both prefabs come from the saved selection. With selection 2, mStagePref[2] is built, and
	/// the player prefab index is MiniGame_Data.mMiniGameData[2].mUseEraserNo. The eraser spawns at
	/// the new stage's mPlayerAnchor, so the stage must exist first.
	/// </summary>
	public void CreateStage ()
	{
		mSelectNo = Scene_MiniGame.GetSelectMiniGameNo ();

		mStage = (MiniGame_MiniGame)GameObject.Instantiate (mStagePref [mSelectNo], this.transform.position,
		                                        mStagePref [mSelectNo].transform.rotation);
		mStage.transform.parent = this.transform;

		mStage.STATE_CLEAR_CHECK ();

		MiniGame_PlayerManager.Instance.SetEraser( (MiniGame_Player)GameObject.Instantiate (mPlayerPref [GetPlayerUserNo()],
		                                                     mStage.mPlayerAnchor.transform.position,
		                                      mPlayerPref [GetPlayerUserNo()].transform.rotation));
	}

	public bool IsGameClear()
	{
		return mGameClearFlg;
	}

	public bool IsGameFailed()
	{
		return mGameFailedFlg;
	}

	public void SetGameClear(bool _flg)
	{
		mGameClearFlg = _flg;
	}

	public void SetGameFailed(bool _flg)
	{
		mGameFailedFlg = _flg;
	}

	public bool IsAllStop()
	{
		return mStage.IsAllStop();
	}

	public bool IsPlayerResetPos()
	{
		return mStage.PLAYER_RESET_POS;
	}

	/// <summary>
	/// Passing -1, the default, means the saved selection is used in place of an explicit mini game
	/// index.
	/// </summary>
	public int GetPlayerUserNo(int _no = -1)
	{
		if (_no == -1)
		{
			_no = Scene_MiniGame.GetSelectMiniGameNo ();
		}

		return MiniGame_Data.mMiniGameData [_no].mUseEraserNo;
	}

	public bool IsPlayerStayFlg()
	{
		return mStage.IsPlayerStay ();
	}

	public bool IsPlayerStayAddRigidbody()
	{
		return mStage.PLAYER_STAY_ADD_RIGIDBODY;
	}

	public bool IsDefenseMiniGameFinish()
	{
		return mStage.IsDefenseMiniGameFinish ();
	}

	public void OpenMiniGameResult()
	{
		mStage.OpenMiniGameResult (mResultAnchor.position);
	}

	public int GetResultNum()
	{
		return mStage.GetResultNum ();
	}

	public MiniGame_MiniGame GetMiniGame()
	{
		return mStage;
	}
}
