/*
 * Fades this text mesh to transparent when the player's eraser touches it, or, with STOP_FLG, only
 * once that eraser is stopped, then deactivates the object half a second later. IsErase reports
 * that the fade has begun.
 */
using UnityEngine;

public class Challenge_DeleteObj : MonoBehaviour {

	//	テキストメッシュ格納用
	TextMesh mTextMesh;
	//	エレサ停止時判定用
	[SerializeField] bool STOP_FLG;
	//	消えるサイン色用
	Color mColor;

	//	エレサ消滅フラグ
	bool mEraseFlg;
	//	エレサ消滅用時間
	float mEraseTime;

	// Use this for initialization
	void Start () {
		mTextMesh = transform.GetComponent<TextMesh>();
		// A render queue of 1000 puts the text in Unity's Background range, drawn before ordinary
		// geometry.
		mTextMesh.renderer.material.renderQueue = 1000;
		mColor = mTextMesh.color;
		mColor.a = 0;
		mEraseTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(mEraseFlg)
		{
			mEraseTime += Time.deltaTime;
			// The 0.25 s fade ends well before this 0.5 s cutoff, and the timer only starts
			// counting once mEraseFlg is set.
			if(mEraseTime > 0.5f)
			{
				gameObject.SetActive(false);
			}
		}
	}

	//	トリガー格納
	void OnTriggerStay(Collider other)
	{
		//	エレサ停止時オブジェクト破棄を有効にしていた場合
		if(STOP_FLG){
			if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER &&
				other.transform.parent.GetComponent<Challenge_Player>().IsStop())
			{
				//「フェードアウト
				iTween.ColorTo(gameObject, iTween.Hash(iTween.PARAM_LIST.COLOR,mColor,
											  		iTween.PARAM_LIST.TIME,0.25f,
														iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeInQuart));
				mEraseFlg = true;
			}}
		//	エレサ停止時オブジェクトを有効にしていない場合
		else {
				if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
					{
						//「フェードアウト
						iTween.ColorTo(gameObject, 
										iTween.Hash(iTween.PARAM_LIST.COLOR,mColor,
													iTween.PARAM_LIST.TIME,0.25f,
													iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeInQuart));
						mEraseFlg = true;
					}
				}
	}

	//「消滅判定の取得
	public bool IsErase()
	{	return mEraseFlg;	}
}
