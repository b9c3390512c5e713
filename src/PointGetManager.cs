using UnityEngine;
using System.Collections;

/// <summary>
/// The free-points dialog: a reward video, the offer wall and a close button. Points earned on the
/// offer wall are credited the next time the dialog opens.
/// </summary>
public class PointGetManager : SingletonCustom<PointGetManager> {

	[SerializeField]
	private GameObject mDialogObj;
	[SerializeField]
	private GameObject mTouchBack;

	// 閉じた状態で始める
	void Awake() {
		mDialogObj.SetActive(false);
		mTouchBack.SetActive(false);
	}

	public void OpenDialog() {
		// 小さい状態から拡大して表示
		mDialogObj.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		mDialogObj.SetActive(true);
		iTween.ScaleTo(mDialogObj, iTween.Hash(
			iTween.PARAM_LIST.X, 1f,
			iTween.PARAM_LIST.Y, 1f,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
		mTouchBack.SetActive(true);

		//オファーウォールで貯まったポイントを受け取る
		AdManager.Instance.GetRewardPoint(AddRewardPoint);
	}

	private void AddRewardPoint(int _point) {
		GameSaveData.AddEraserPoint(_point);
	}

	// Stays true until the close tween has finished.
	public bool IsOpenDialog() {
		return mDialogObj.activeSelf;
	}

	//動画広告ボタン
	private void ClickVideoButton() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		// A reward within the last 180 seconds blocks the next video.
		if (AdManager.Instance.IsVideoAdsEffectively()) {
			AdManager.Instance.PlayVideoAd();
		} else if (Define.IsEnglishLanguage()) {
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("Please wait a while" + System.Environment.NewLine + "before the next video", null, string.Empty, -1.0f);
		} else {
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("次の動画まで" + System.Environment.NewLine + "しばらくお待ちください", null, string.Empty, -1.0f);
		}
	}

	//オファーウォールボタン
	private void ClickOfferWallButton() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		AdManager.Instance.ShowTapjoyOfferWall();
	}

	//閉じるボタン
	private void ClickCloseButton() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		iTween.ScaleTo(mDialogObj, iTween.Hash(
			iTween.PARAM_LIST.X, 0.01f,
			iTween.PARAM_LIST.Y, 0.01f,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
		StartCoroutine(_DialogClose());
	}

	// The wait matches the shrink tween.
	IEnumerator _DialogClose() {
		yield return new WaitForSeconds(0.5f);
		mDialogObj.SetActive(false);
		mTouchBack.SetActive(false);
	}
}
