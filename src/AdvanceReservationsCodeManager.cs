/*
 * Lets the player type a reservation code into a pop-up dialog and, if it matches one of the fixed
 * codes, adds the matching eraser points once per device. OpenDialog snaps the dialog to a tiny
 * scale, activates it and the touch guard, then tweens it to full size. ClickReturnButton tweens
 * the dialog back down, and a coroutine hides both objects after the same half second.
 * ClickGetButton checks a PlayerPrefs flag, then empty input, then passes the text to
 * CheckInvitationCode, which shows the reward dialog, grants the points and sets the flag itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class AdvanceReservationsCodeManager : SingletonCustom<AdvanceReservationsCodeManager> {

	[SerializeField, Label("入力コード")]
	private Text mInvitationCode;

	[SerializeField, Label("ダイアログ")]
	private GameObject mDialogObj;

	[SerializeField, Label("タッチガード")]
	private GameObject mTouchBack;

	const string GET_REWARD = "GET_REWARD";
	/// <summary>
	/// INVITATION_CODE and GET_REWARD_POINT are parallel arrays: a match at index i grants
	/// GET_REWARD_POINT[i], so the second code gives 3000 points. Both arrays must keep the same
	/// length.
	/// </summary>
	private readonly string[] INVITATION_CODE = new string[] { "pixel_sat_201509", "pixel_box_201509" };
	private readonly int[] GET_REWARD_POINT = new int[] { 2000, 3000 };
	
	public void OpenDialog() {
		// The shared CalcManager vector is used as scratch space: x and y start at 0.01 and z
		// stays 1, so the pop-up grows from almost nothing.
		CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
		CalcManager.mCalcVector3.x = 0.01f;
		CalcManager.mCalcVector3.y = 0.01f;
		CalcManager.mCalcVector3.z = 1f;
		mDialogObj.transform.localScale = CalcManager.mCalcVector3;

		iTween.ScaleTo(this.mDialogObj,
			iTween.Hash(iTween.PARAM_LIST.X,
				0.01f,
				iTween.PARAM_LIST.Y,
				0.01f,
				iTween.PARAM_LIST.TIME,
				0.0f)
			);
		
		// The object is activated only after its scale is already tiny, so it never appears at
		// full size for a frame before the grow tween.
		this.mDialogObj.SetActive(true);

		iTween.ScaleTo(this.mDialogObj,
			iTween.Hash(iTween.PARAM_LIST.X,
				1f,
				iTween.PARAM_LIST.Y,
				1f,
				iTween.PARAM_LIST.TIME,
				0.5f,
				iTween.PARAM_LIST.EASE_TYPE,
				iTween.EaseType.easeOutBack)
			);
		this.mTouchBack.SetActive(true);
	}

		// Update is called once per frame
	void Update () {
	
	}

	private void ClickReturnButton() {
		Debug.Log("ClickReturnButton");
		iTween.ScaleTo(this.mDialogObj.gameObject,
            iTween.Hash(iTween.PARAM_LIST.X,
			0.01f,
            iTween.PARAM_LIST.Y,
			0.01f,
            iTween.PARAM_LIST.TIME,
			0.5f,
			iTween.PARAM_LIST.EASE_TYPE,
			iTween.EaseType.easeInBack)
		);

		// The coroutine waits the same 0.5 s as the shrink tween, so the dialog is deactivated
		// only once it has finished shrinking.
		StartCoroutine(_DialogClose());

		//音再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
	}

	IEnumerator _DialogClose() {
		yield return new WaitForSeconds(0.5f);
		mDialogObj.SetActive(false);
		this.mTouchBack.SetActive(false);
	}

	private void ClickGetButton() {
		Debug.Log("ClickGetButton");
		//音再生
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);

		// Checks run in this order: already claimed, then empty text, then code match. A stored
		// claim blocks even a correct code.
		if (this.IsGetReward()) {
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("報酬は既に受け" + Environment.NewLine + "取り済みです", null, string.Empty, -1f);
		} else if (this.mInvitationCode.text == string.Empty) {
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("コードを入力して下さい"
																, null
																, string.Empty
																, 9f
                                                                );
		} else {
			// On a match, CheckInvitationCode has already shown the reward dialog and granted the
			// points, so only a failure needs a message here.
			if (this.CheckInvitationCode(this.mInvitationCode.text) == false) {
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("コードが間違っています"
																	, null
																	, string.Empty
																	, 9f
																	);
			} 
		}
	}

	bool CheckInvitationCode(string _invitationCode) {
		for (int i = 0; i < INVITATION_CODE.Length; i++) {
			if (_invitationCode == INVITATION_CODE[i]) {
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("事前予約報酬として" + Environment.NewLine + GET_REWARD_POINT[i] + "Pを" + System.Environment.NewLine + "受け取りました!"
														, null
														, string.Empty
														, -1f
                                                        );
				// GetReward stores 1 under GET_REWARD, so IsGetReward blocks any later claim on
				// this device, including a claim with the other code.
				GameSaveData.AddEraserPoint(GET_REWARD_POINT[i]);
				this.GetReward();

				return true;
			}
		}
		return false;
	}

	bool IsGetReward() {
		// A missing key reads as 0, so a fresh install counts as not yet claimed.
		return PlayerPrefs.GetInt(GET_REWARD, 0) == 1 ? true : false;
	}
	void GetReward() {
		PlayerPrefs.SetInt(GET_REWARD, 1);
	}
}
