using UnityEngine;
using System.Collections;

public class GuideEffect : MonoBehaviour {

	//=========================================
	// 定数定義
	//=========================================
	private float FADE_TIME = 0.5f;

	//=========================================
	// 変数定義
	//=========================================
	// 接触したかどうか
	private bool mHitFlg = false;

	// 色設定用仮。
	Color mColor;

	//=========================================
	// メソッド
	//=========================================
	// Use this for initialization
	void Awake () {
		// アルファは0に。
		mColor.a = 0;
		// White with alpha 0, so the fade only lowers opacity.
		mColor.r = 1;
		mColor.g = 1;
		mColor.b = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// ぶつかったとき
	void OnCollisionEnter(Collision collider)
	{
		// Only the first contact fades the marker. Later hits are ignored even while it is fading.
		Debug.Log("Guide Effect > OnCollisionEnter");
		// 最初の接触
		if(mHitFlg == false)
		{
			// 接触
			mHitFlg = true;
			// 色を消す。(0.5秒でフェードアウト)
			iTween.ColorTo(this.gameObject, iTween.Hash(iTween.PARAM_LIST.COLOR, mColor,
														   iTween.PARAM_LIST.TIME, FADE_TIME,
														  iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));

			// フェードが終わったら、ゲームオブジェクトを非表示にする。
			StartCoroutine(DisableGuideEffect(FADE_TIME));
		}
	}

	/// <summary>
	/// ガイドエフェクトを非表示にする。
	/// </summary>
	/// <returns>The guide effect.</returns>
	IEnumerator DisableGuideEffect(float _waitTime = 0.0f)
	{
		// Waits as long as the fade so the object is hidden only after it has fully faded.
		yield return new WaitForSeconds(_waitTime);
		this.gameObject.SetActive(false);
	}
}
