using UnityEngine;
using System.Collections;

public class Challenge_Result : MonoBehaviour {

	public GameObject mClearAnchor;
	public GameObject mFailedAnchor;
	public tk2dSpriteController mClearMark;				//クリア（負け）判定
	public tk2dSpriteController mFailedMark;
	public GameObject mOpenErasrDialogBack;				//チャレンジクリアで消しゴムオープンのバック

	public tk2dButtonController mEveryPlayRecordButton;	//Everyplayレコードボタン

	bool mClearFlg;				//チャレンジの戦果判定
	float mTime;				//演出調整用ﾀｲﾏｰ

	bool mIconAdFlg;	//iMobileアイコン広告表示フラグ

	private readonly static string PREF_OPEN_ERASER		= "PREF_OPEN_ERASER";

	//演出調整用変数
	private float FADE_IN_TIME = 0.25f;

	string[] UNLOCK_ERASER_NAME = {
		"パックマン",
		"マッピー",
		"ギャラクシアン",
		"ディグダグ",
		"ギャラガ",
		"ワルキューレの冒険",
		"ドルアーガの塔",
		"ワギャンランド",
		"ゼビウス"
	};

	public void Update () {								//フレーム毎の処理

		mTime += Time.deltaTime;						//タイマー更新
		if( mTime < 0.6f){								//0.6秒より前なら
			return;										//何もせず返す
		}

		//戦果"New"マーク表示
		if( mClearFlg == true && mClearMark.ColorA < 1f ){	//クリアだった時="New"マーク表示
			mClearMark.ColorA = (mTime - 0.6f) / FADE_IN_TIME;
			if(mClearMark.ColorA > 1.0f){
				mClearMark.ColorA = 1.0f;
			}		
		}else{												//負けだった時="You Lose"表示
			mFailedMark.ColorA = (mTime - 0.6f) / FADE_IN_TIME;
			if(mFailedMark.ColorA > 1.0f){
				mFailedMark.ColorA = 1.0f;
			}
		}

		//iMobileアイコン広告表示/非表示
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() || SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog() ){	//シーン切り替え中 or ダイアログ表示中
			if(mIconAdFlg == true){	//アイコン広告表示中なら
				CloseImobileIconAd();	//iMobileアイコン広告非表示
			}
		} else {						//表示していないor表示OK
			if(mIconAdFlg == false){	//アイコン広告非表示中なら
				ShowImobileIconAd();	//iMobileアイコン広告表示		
			}
		}
	}

	//============================================================
	//	チャレンジクリア演出
	//============================================================
	public void ChallengeClear(){						//チャレンジをクリアした時の演出
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_CLEAR,false,0.0f,1.0f,1.0f);
		Color test = Color.white;
		test.a = 0.0f;
		mClearMark.ColorA = 0.0f;

		iTween.ScaleFrom(mClearMark.gameObject,iTween.Hash(iTween.PARAM_LIST.X,3.0f,
			iTween.PARAM_LIST.Y,3.0f,
			iTween.PARAM_LIST.TIME,0.5f,
			iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeInQuart,
			iTween.PARAM_LIST.DELAY,0.6f));

		mClearFlg = true;								//クリアしたかフラグON
		mClearAnchor.SetActive (true);					//クリア時の親掲示

		//クリア時の処理
		Challenge_Data.SetChallengeClearData (Scene_Challenge.GetSelectChallengeNo (), true);
		for (int i = 0; i < Challenge_Data.CHALLENGE_ONESET_NUM; i++) {
			if(Challenge_Data.GetChallengeClearData( i ) && PlayerPrefs.GetInt(PREF_OPEN_ERASER+i,0) == 0){			//対応消しゴムオープンフラグが立っていない時
				PlayerPrefs.SetInt( PREF_OPEN_ERASER+i, 1 );								//チャレンジで消しゴムオープンflgを立てる
				PlayerPrefs.Save();															//保存

				mOpenErasrDialogBack.SetActive(true);										//背景表示
				StartCoroutine(ShowOpenEraserDialog(i,1.35f));								//対応するオープンエレーサーメッセージを出す
			}
		}
		//初回クリア時レビューダイアログ
		if( PlayerPrefs.GetInt("SAVE_REVIEW_FLG"+GameSaveData.gsSaveNo) == 0){		//アプリ未評価の時

			PlayerPrefs.SetInt( "SAVE_CHALLENGE_REVIEW_COUNT"+GameSaveData.gsSaveNo, PlayerPrefs.GetInt( "SAVE_CHALLENGE_REVIEW_COUNT"+GameSaveData.gsSaveNo )+1);		//クリア回数記録
			PlayerPrefs.Save();															//保存
			if(PlayerPrefs.GetInt( "SAVE_CHALLENGE_REVIEW_COUNT"+GameSaveData.gsSaveNo ) == 5 || PlayerPrefs.GetInt( "SAVE_CHALLENGE_REVIEW_COUNT"+GameSaveData.gsSaveNo )%15 == 0){		//クリア５回目or15回ごと
				ShowReview();															//レビュー促し
			}
		}

		//広告表示
		ShowImobileIconAd();													//iMobileアイコン広告表示
		StartCoroutine(_ShowAd());												//アプリ内課金アピール広告表示
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, true);			//アドマネージャのバナー
	}

	public IEnumerator ShowOpenEraserDialog(int _no, float _time = 0.0f){
		yield return new WaitForSeconds(_time);			//指定秒待つ

		//消しゴムが開放された旨をを表示
		SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
			"ロゴ消しゴム" + System.Environment.NewLine +
			"【" + UNLOCK_ERASER_NAME[_no] + "】" + System.Environment.NewLine +
			"が使えるように" + System.Environment.NewLine +
			"なりました!", null);	

		//背景オフ
		mOpenErasrDialogBack.SetActive(false);		//背景オフ
	}

	public void ShowReview(){							//レビュー画面表示
		//評価してくれたらボーナスを説明
		string str = "ピクセルスーパースターズをプレイしていただきありがとうございます！" + System.Environment.NewLine +
			"もしよろしければこのアプリの評価をお願いします！" + System.Environment.NewLine +
			"今ならレビューで2000Pをプレゼント！";

		#if UNITY_ANDROID
			str = "ピクセルスーパースターズをプレイしていただきありがとうございます！" + System.Environment.NewLine +
				"もしよろしければこのアプリの評価をお願いします！" + System.Environment.NewLine +
				"今ならレビューで2000Pをプレゼント！";
		#endif

		if(Define.IsEnglishLanguage()){
			DialogManager.Instance.SetLabel("Rate Now", "No, Thanks", "Close");
		}else{
			DialogManager.Instance.SetLabel("今すぐ評価！", "評価しない", "Close");
		}

		DialogManager.Instance.ShowSelectDialog(str, 
			delegate(bool result)
			{	
				if (result) {
					#if UNITY_ANDROID
						Application.OpenURL("market://details?id=com.example.erasergame");	//アプリを開く
					#endif
					PlayerPrefs.SetInt( "SAVE_REVIEW_FLG"+GameSaveData.gsSaveNo, 1);			//アプリ評価済みflgON
					PlayerPrefs.Save();															//保存
					GameSaveData.AddEraserPoint(2000);											//レビュー報酬2000P加算
				}
			}
		);
	}

	//============================================================
	//	チャレンジ失敗演出
	//============================================================
	public void ChallengeFailed(){						//チャレンジに失敗した時の演出

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_FAILED,false,0.0f,1.0f,1.0f);
		mFailedMark.ColorA = 0.0f;
		Color test = Color.white;
		test.a = 0.0f;
		
		iTween.ScaleFrom(mFailedMark.gameObject,iTween.Hash(iTween.PARAM_LIST.X,3.0f,
			iTween.PARAM_LIST.Y,3.0f,
			iTween.PARAM_LIST.TIME,0.5f,
			iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeInQuart,
			iTween.PARAM_LIST.DELAY,0.6f));
		mClearFlg = false;								//クリアしたかフラグOFF
		mFailedAnchor.SetActive (true);					//失敗時の親掲示

		//広告表示
		ShowImobileIconAd();													//iMobileアイコン広告表示
		StartCoroutine(_ShowAd());												//アプリ内課金アピール広告表示
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, true);							//アドマネージャのバナー
	}

	//============================================================
	//	ボタンタップ
	//============================================================
	public void ClickTitleButton(){						//"Title"ボタンタップ
	
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg () ){ return; }		//フェードON中なら返す

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false );		//タイトルへ
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 ,false,0.0f,1.0f,1.0f);					//リトライ音
		SingletonCustom<AudioManager>.Instance.SeStop( AudioManager.SE_INDEX.SCHOOL_CHIME );
		CloseImobileIconAd();												//iMobileアイコン広告表示/非表示
	}
	public void ClickRetryButton(){						//リトライボタンタップ
	
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg () ){ return; }				//フェードON中なら返す

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE, LoadingManager.FADE_TYPE.OUT, false );		//チャレンジへ
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 ,false,0.0f,1.0f,1.0f);					//リトライ音
		SingletonCustom<AudioManager>.Instance.SeStop( AudioManager.SE_INDEX.SCHOOL_CHIME );
		Scene_Challenge.gsChallengeRetry = true;											//チャレンジリトライflgON
		CloseImobileIconAd();												//iMobileアイコン広告表示/非表示
	}
	public void ClickTwitterButton(){					//Twitterボタンタップ

		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg () ){ return; }				//フェードON中なら返す
		AdManager.Instance.ShowShareTwitter(
			"[ピクセルスーパースターズ]" + System.Environment.NewLine + System.Environment.NewLine +
			"弾いて！ぶつけて！突き落とせ！" + System.Environment.NewLine +
			"『消しゴム落とし』が懐かしの人気キャラ達と夢のコラボレーション！" + System.Environment.NewLine + System.Environment.NewLine,
			"アプリURL : https://play.google.com/store/apps/details?id=com.example.erasergame");		//Twitterに投稿
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 ,false,0.0f,1.0f,1.0f);					//ボタン押下音

	}
	public void ClickLineButton(){						//Lineボタンタップ
		AdManager.Instance.ShowShareLine(
			"[ピクセルスーパースターズ]" + System.Environment.NewLine + System.Environment.NewLine +
			"弾いて！ぶつけて！突き落とせ！" + System.Environment.NewLine +
			"『消しゴム落とし』が懐かしの人気キャラ達と夢のコラボレーション！" + System.Environment.NewLine + System.Environment.NewLine + 
			"アプリURL : https://play.google.com/store/apps/details?id=com.example.erasergame"
			);		//Lineに投稿
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 ,false,0.0f,1.0f,1.0f);					//ボタン押下音

	}
	public void ClickChallengeButton(){			//チャレンジセレクトボタンタップ

		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg () ){ return; }									//フェードON中なら返す

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 ,false,0.0f,1.0f,1.0f);					//ボタン押下音
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE_SELECT, LoadingManager.FADE_TYPE.OUT, false);	//チャレンジセレクトへ
		CloseImobileIconAd();												//iMobileアイコン広告表示/非表示
	}

	public void ClickNextButton(){						//次へボタンタップ
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg () ){ return; }									//フェードON中なら返す

		if( (Scene_Challenge.GetSelectChallengeNo () + 1) % Challenge_Data.CHALLENGE_ONESET_NUM == 0 &&
			AreaOpen ((Scene_Challenge.GetSelectChallengeNo () / Challenge_Data.CHALLENGE_ONESET_NUM)) == false){	//次のチャレンジへ進む時にエリアオープン否なら
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE_SELECT, LoadingManager.FADE_TYPE.OUT, false);	//チャレンジセレクトへ
		} else {
			if (Scene_Challenge.GetSelectChallengeNo () < Challenge_Data.CHALLENGE_ONESET_NUM * Challenge_Data.CHALLENGE_SET_NUM - 1) {	//ラストチャレンジならチャレンジセレクトへ
				Scene_Challenge.SetSelectChallengeNo (Scene_Challenge.GetSelectChallengeNo () + 1);		//次のチャレンジへ進む（チャレンジNOを１加算）
				SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.CHALLENGE, LoadingManager.FADE_TYPE.OUT, false);	//チャレンジへ
			} else {
				SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.CHALLENGE_SELECT, LoadingManager.FADE_TYPE.OUT, false);	//チャレンジセレクトへ
			}
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 ,false,0.0f,1.0f,1.0f);					//ボタン押下音
		SingletonCustom<AudioManager>.Instance.SeStop( AudioManager.SE_INDEX.SCHOOL_CHIME );
		CloseImobileIconAd();												//iMobileアイコン広告表示/非表示
	}

	public bool AreaOpen(int _no) {										//指定エリアが解放されたか判定
		int clearCount = 0;													//指定エリアの解放数
		for (int i = 0; i < Challenge_Data.CHALLENGE_ONESET_NUM; i++) {		//指定エリア全５チャレンジ分繰り返す
			if( Challenge_Data.GetChallengeClearData( _no*Challenge_Data.CHALLENGE_ONESET_NUM+i ) == true ){	//指定チャレンジをクリアしていたら
				clearCount++;													//チャレンジクリア数を加算
			}
			if (i == Challenge_Data.CHALLENGE_ONESET_NUM-1 && clearCount >= 5) {	//ラストチャレンジをチェックし、規定クリア数を達成してたら
				return true;														//エリアオープン
			}
		}
		return false;														//エリアオープンしていない
	}

	void ShowImobileIconAd(){											//iMobileアイコン広告表示
		AdManager.Instance.ShowIMobileIcon( (int)AdManager.ICON_AD_POS.RIGHT_BOTTOM, 0.3f, 0.24f, 1, 55 );	//右下
		AdManager.Instance.ShowIMobileIcon( (int)AdManager.ICON_AD_POS.RIGHT_BOTTOM2, 0.5f, 0.24f, 1, 55 );	//右下下

		mIconAdFlg = true;														//アイコン広告表示フラグON
	}
	void CloseImobileIconAd(){											//iMobileアイコン広告非表示
		for(int i=0; i<(int)AdManager.ICON_AD_POS.MAX;i++){							//全アイコンを
			AdManager.Instance.ShowIMobileIcon(i, false);							//非表示
		}
		mIconAdFlg = false;														//アイコン広告表示フラグOFF
	}

	IEnumerator _ShowAd(){								//広告表示

		//１．５秒待つ
		if(gameObject.activeSelf){
			yield return new WaitForSeconds(1.5f);
		}
		
		//スポット広告表示
		if(gameObject.activeSelf){
			AdManager.Instance.iMobileSetPercentage(10);							//課金因子設定
			AdManager.Instance.ShowiMobileSpotIn((int)AdManager.iMOBILE_SPOT.RESULT);	//リザルトスポット
		}
	}
}
