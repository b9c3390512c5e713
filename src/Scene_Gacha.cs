/*
 * Runs a capsule-toy draw screen. Coroutines Fase0 to Fase4 animate the machine with iTween and
 * are started from button handlers and from the per-frame handle check. Start plays the intro.
 * ClickGachaStart checks the point balance and zooms in with Fase1, and GachaInCoin runs Fase2,
 * which enables swiping. tapDecision, called every frame from Update, turns drag distance into
 * handle rotation and starts Fase3 once the handle reaches 359.8 degrees; Fase3 builds the draw
 * table, charges points, fills a random capsule and opens it. ClickRetry runs Fase4, which closes
 * the capsule and calls ResetObject so the cycle can repeat. The flags swipeOn, zoomflg, helpflg
 * and GachaEndFlg decide which input is handled, and iTween callbacks reach this component by
 * method name.
 */
using UnityEngine;
using System;
using System.Collections;

public class Scene_Gacha : MonoBehaviour
{

    //ポイント関連
    [SerializeField]
	[Tooltip("ガチャを回すのに必要なポイントを０にする")]
	[Header("デバッグ用")]
	public bool _debug_PlayPoint0 = false;
	/// <summary>
	/// When _debug_getEraserChange is set, only the all-eraser branch of getEraserCreate uses
	/// _debug_getEraser in place of its random index; the new-eraser branch ignores it.
	/// </summary>
	[Tooltip("出現する消しゴムを固定する")]
	public bool _debug_getEraserChange;
	/// <summary>
	/// Used directly as an ERASER_LIST index, so it must be 0..53; it also skips the rule that
	/// keeps slot 5 from being drawn.
	/// </summary>
	public int _debug_getEraser;


	//スケール変更するモデルNo
	[SerializeField]
	[Header ("カプセルからはみ出るモデルのスケール指定")]
	[Tooltip ("スケールをかけるモデル番号")]
	public int[] ChangeScaleModelNo;
	//倍率
	[Tooltip ("スケール倍率")]
	public float[] ChangeScale;
	//向き変更ベクトル値
	[Tooltip ("向き変更")]
	public Vector3[] ChangeLot;
	//格納用
	int scaleNo = 0;


	//************************************************************
	//ガチャ１回に必要なポイント
	[SerializeField]
	[Header ("ガチャ１回に必要なポイント")]
	public int PLAY_POINT = 500;
	//************************************************************


	[SerializeField]
	[Header ("未所持消しゴムが確定で出現する確率")]
	[Tooltip ("この確率以外では全ての消しゴムから抽選されて選ばれます")]
	public float newEraserProbability = 15.0f;


	//背面のエフェクトの色を決める(タイトル順)（よく確認して）
	[SerializeField]
	[Header ("モデルの後ろに出るエフェクトの色指定")]
	[Tooltip ("タイトル毎のエフェクトカラー変更")]
	public Color[] backEffectColor = new Color[9];

	/// <summary>
	/// Indexed as title*6+slot for 9 titles of 6 slots each (9*6 = 54); GachaTableCreate refills it
	/// on every draw.
	/// </summary>
	GameObject[] ERASER_LIST = new GameObject[54];	//必要消しゴム全てを格納しておく場所
	/// <summary>
	/// Not-yet-owned erasers packed from index 0; only the first count returned by GachaTableCreate
	/// is valid, and later entries can still hold models from an earlier draw.
	/// </summary>
	GameObject[] NEW_ERASER_LIST = new GameObject[54];	//未所持消しゴムを格納する場所
	/// <summary>
	/// Parallel to NEW_ERASER_LIST: entry k is the ERASER_LIST index of NEW_ERASER_LIST[k], which
	/// doubles as the save-data number.
	/// </summary>
	int[] saveEraserNumber = new int[54];//取得出来る未所持消しゴムの番号を格納

	//ここから参照をロードする
	public GameObject[] capsule=new GameObject[4];
	/// <summary>
	/// The capsule that capsuleCreate activated, kept so that ResetObject can deactivate the same
	/// one.
	/// </summary>
	GameObject setCapsule;
	/// <summary>
	/// The two capsule halves, found by child name in capsuleCreate; Fase3, Fase4 and ResetObject
	/// all use them, so capsuleCreate must run first in each draw.
	/// </summary>
	GameObject[] capsuleLid=new GameObject[2];

	/// <summary>
	/// PlayerPrefs key that OnEnable reads to open the help automatically only on the first visit.
	/// </summary>
	string PREF_GACHA_HELP_OPEN = "PREF_GACHA_HELP_OPEN";

	[SerializeField]
	[Header ("GameObject設定")]
	public GameObject camera3D;
	public GameObject GameTitle;

	public GameObject coinInButton;
	public GameObject titleButton;
	public GameObject helpButton;
	public GameObject GachaStartButton;
	public GameObject pointGetButton;
	public GameObject retryButton;

	public GameObject topUI;
	public GameObject underUI;
	public GameObject helpWindow;
	public GameObject pointMinusText;

	/// <summary>
	/// Active only while a prize is shown (from Fase3 until Fase4); tapRotModel rotates the eraser
	/// only for touches that hit this object.
	/// </summary>
	public GameObject mHitCheck;

	public GameObject NewText;

	public GameObject arrowEffect;
	public GameObject rotArrowEffect;
	public GameObject capsuleOpenEffect;
	public GameObject backLightEffect;

	float intervalTime;

	public GameObject helpObj;
	public GameObject helpBack;
	public GameObject screenShotButton;
	public GameObject underImage;

	//ガチャ構成要素
	public GameObject gachapon;
	public GameObject gachaponRotRoot;
	public GameObject coin;
	public GameObject gachapon_hundle;
	public GameObject getBall;
	public GameObject hundle;
	public GameObject gachaWave;
	public GameObject backbrack;

	public GameObject gachaponBackCollider;

	/// <summary>
	/// Refreshed once a second from Update and each time OnEnable runs.
	/// </summary>
	public NumberSpriteManager havePoint;

	
	/// <summary>
	/// Set by ClickGachaStart; until then tapDecision ignores all touch input.
	/// </summary>
	bool zoomflg=false;
	/// <summary>
	/// True from the end of Fase2 until the handle completes its turn.
	/// </summary>
	bool swipeOn = false;	//スワイプ操作を受けるかどうか
	bool helpflg = false;//ヘルプ表示してるかどうか
	
	/// <summary>
	/// True between Fase3 and Fase4, which is when tapRotModel runs.
	/// </summary>
	bool GachaEndFlg = false;	//ガチャが終わったフラグ
	
	/// <summary>
	/// Set by GetEraserOpen when a draw unlocks something, and cleared by NewTextDel.
	/// </summary>
	bool NewFlg = false;//消しゴムが新規かどうか

	
	Vector3 tapPoint;	//プレイヤーがスワイプしてるポイント値保存
	Vector3 nowtapPoint;
	float range;	//タップ値の差分
	/// <summary>
	/// Target handle angle in degrees.
	/// </summary>
	float hundlerot;	//足したハンドルの回転値
	/// <summary>
	/// Angle read back from the handle transform after each frame; the next drag adds onto it.
	/// </summary>
	float nowhundlerot;		//ハンドルの現在の回転値
	/// <summary>
	/// Eased current handle angle; the turn finishes once it reaches 359.8.
	/// </summary>
	float hundleZ;		//回すハンドル

	float backBrackAlpha;	//背景消すのに
	int logoSelect;	//タイトルロゴを保存しとこう

	float TapTime = 0.0f;
	/// <summary>
	/// Presses on the handle since the draw began; a second press makes the handle finish on its
	/// own.
	/// </summary>
	int tapCount = 0;

	/// <summary>
	/// soundrot and soundrot2 count the sound marks already played in this turn, so each mark
	/// sounds once; ResetObject zeroes them.
	/// </summary>
	int soundrot = 0;
	int soundrot2 = 0;
	
	/// <summary>
	/// Prize instance, created in getEraserCreate and destroyed in ResetObject.
	/// </summary>
	GameObject GetEraser;	//ランダムで抽出した消しゴムを格納して使う
	GameObject setEraser;	//とりあえず各消しゴムをAddしたいから格納しとく
	

	/// <summary>
	/// ERASER_LIST index divided by 6; it selects both the logo sprite and the back effect color.
	/// </summary>
	int titleLogo;	//タイトルロゴ

	void Start ()
	{
		// Intro runs once; everything after it waits for button input.
		StartCoroutine("Fase0");
		pointGetButton.GetComponent<tk2dSprite> ().SetSprite ("btn_select_point_get");
	}

	void Update ()
	{		
		intervalTime += Time.deltaTime;
		// Point display refreshes about once a second, not every frame; at 60 fps about 60 deltas
		// of 0.0167 s add up first, and any remainder above 1.0 is dropped when the timer resets.
		if (intervalTime >= 1.0f) 
		{
			UpdatePointNum ();
			intervalTime = 0.0f;
		}

		tapDecision ();
	}



//ガチャポンが出てくる
IEnumerator Fase0()
	{
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.GACHA_ROT);
		//ガチャポンがせり出てくる
		iTween.ScaleTo (gachapon,iTween.Hash("scale", new Vector3 (1.0f,1.0f,1.0f), "islocal", true, "time", 2.4f, "easetype", iTween.EaseType.easeOutQuart));
		// Adds one and a half turns (540 degrees) on the rotation root while gachapon itself is
		// tweened back to zero rotation, so the two rotations sit on different transforms.
		iTween.RotateAdd(gachaponRotRoot,iTween.Hash("y",540.0f, "islocal", true, "time", 2.0f, "easetype", iTween.EaseType.easeOutQuart));
		iTween.RotateTo(gachapon,iTween.Hash("rotation",new Vector3 (0.0f,0.0f,0.0f), "islocal", true, "time", 2.4f, "easetype", iTween.EaseType.easeInOutBack));
		iTween.MoveTo (gachapon, iTween.Hash ("y", 0.0f, "islocal", true, "time", 2.4f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ShakePosition(gachapon,iTween.Hash("x", -0.3f, "y", -0.6f, "z" , -0.3f, "time",0.3f ,"onComplete", "ballShake"));
		
		//衝突判定を固定する
		iTween.ValueTo(gameObject, iTween.Hash("from", -2.28f,"to",0.0f, "time",2.4f, "onupdate", "colMove", "easetype", iTween.EaseType.easeInOutBack));

		//セットの効果音
		yield return new WaitForSeconds (0.5f);
		// Only this sound waits on the 0.5 s delay; all the tweens above start at once.
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.GACHA_SET);
		yield return new WaitForSeconds (1.7f);
	}

	//衝突判定を移動させる
	public void colMove(float z)
	{
		// Called each frame by the ValueTo in Fase0 with z easing from -2.28 to 0, so the back
		// collider follows the machine as it settles; x and y are forced to 0.
		gachaponBackCollider.transform.localPosition = new Vector3(0.0f,0.0f,z);
	}


	IEnumerator Fase1()
	{
		//引いてガチャの飾りに寄っていく（モーション）
		iTween.MoveTo (camera3D,iTween.Hash("position", new Vector3 (0.0f,5.7f,-10.5f), "islocal", true, "time",1.4f, "onComplete", "zoomEnd"));

		//少し待ってからコイン入れる矢印が上下する
		yield return new WaitForSeconds (0.2f);
		// The arrow shows 0.2 s after the zoom starts, and the coin button 0.8 s after that.
		arrowEffect.SetActive(true);
		yield return new WaitForSeconds (0.5f);
		
		//少し間をおいてからコインイン！
		yield return new WaitForSeconds (0.3f);
		Debug.Log ("矢印表示");
		coinInButton.SetActive (true);
	}

	IEnumerator Fase2()
	{

		//矢印消す
		arrowEffect.SetActive (false);
		// Both are hidden at once so the coin button can't be pressed again while the coin drops.
		coinInButton.SetActive (false);

		//コインイン固定
		iTween.MoveTo (coin, iTween.Hash ("position", new Vector3 (0.0f, 6.0f, -3.5f), "islocal", true, "time", 1.4f, "onComplete", "coinMove01"));
		yield return new WaitForSeconds (0.8f);
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.COIN_IN);
		yield return new WaitForSeconds (0.6f);
		// Second coin leg starts after 0.8 + 0.6 = 1.4 s, which is when the first 1.4 s move ends.
		iTween.MoveTo (coin, iTween.Hash ("position", new Vector3 (0.0f, 4.8f, -3.5f), "islocal", true, "time", 0.7f, "onComplete", "coinMove02" , "easetype", iTween.EaseType.easeInBack));

		//矢印現れる

		//少し待ってから
		rotArrowEffect.SetActive (true);
		// swipeOn turns on only 0.8 + 0.6 + 0.2 + 0.4 = 2.0 s into Fase2, so the handle can't be
		// turned while the coin is moving.
		yield return new WaitForSeconds (0.2f);

		yield return new WaitForSeconds (0.4f);
		

		//回せるように許可する
		swipeOn = true;
	}

	/// <summary>
	/// capsuleCreate must come before the lid tweens below because it sets capsuleLid;
	/// getEraserCreate also charges the points, so the charge happens when the handle completes,
	/// not when the start button is pressed.
	/// </summary>
	IEnumerator Fase3()
	{
		//カプセルの出現
		capsuleCreate();
		//消しゴムの出現
		getEraserCreate ();

		iTween.MoveTo (getBall, iTween.Hash ("position", new Vector3 (1.9f, 1.18f, -4.4f), "islocal", true, "time", 0.7f,"onComplete","ballfall" ,"easetype", iTween.EaseType.easeInOutBounce));
		iTween.RotateAdd (getBall, iTween.Hash ("z", 200.0f, "islocal", true, "time", 1.7f, "deray", 0.4f, "onComplete", "ballrot" , "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds (0.7f);
		iTween.MoveTo (getBall, iTween.Hash ("position", new Vector3 (0.0f, 1.18f, -4.4f), "islocal", true, "time", 3.4f,"onComplete","ballmove" , "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateAdd (getBall, iTween.Hash ("z", 200.0f, "islocal", true, "time", 3.4f, "onComplete", "ballrot" , "easetype", iTween.EaseType.easeOutQuad));
		// The wait matches the 3.4 s roll so the zoom move starts only after the ball stops.
		yield return new WaitForSeconds (3.4f);
		iTween.MoveTo (getBall, iTween.Hash ("position", new Vector3 (0.0f,5.5f, -7.3f), "islocal", true, "time", 0.7f,"onComplete","ballzoom" , "easetype", iTween.EaseType.easeOutExpo));
		backbrack.SetActive (true);
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "time", 0.7f, "onupdate", "backAlpha"));
		yield return new WaitForSeconds(0.7f);
		iTween.ShakePosition(getBall,iTween.Hash("x", -0.3f,"time",0.3f, "onComplete", "ballShake"));
		yield return new WaitForSeconds (0.3f);

		//カプセルを開ける
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BALL_OPEN);
		// A time of 0 makes the screenshot button appear at once.
		iTween.ScaleTo (screenShotButton, iTween.Hash ("scale", new Vector3 (1.0f, 1.0f, 1.0f),"islocal",true, "time", 0.0f));
		iTween.MoveTo (capsuleLid[0],iTween.Hash("position", new Vector3(0.1f,0.9f,0.0f),"islocal",true, "time",0.2f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.RotateTo (capsuleLid[0],iTween.Hash("rotation", new Vector3(12, 359, 0),"islocal",true, "time",0.4f,"onComplete","ballrot","easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo (capsuleLid[1],iTween.Hash("position", new Vector3(0.0f,-0.7f,-0.1f),"islocal",true, "time",0.2f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.RotateTo (capsuleLid[1],iTween.Hash("rotation", new Vector3(324, 330, 10),"islocal",true, "time",0.4f,"onComplete","ballrot","easetype",iTween.EaseType.easeOutElastic));
		
		iTween.RotateAdd (GetEraser, iTween.Hash ("z", 359.5f, "time", 1.3f ,"easetype", iTween.EaseType.easeOutExpo));

		// The eraser was created at 0.1 scale to fit inside the capsule and is set to full size as
		// the lid opens; ScaleChange then overrides scale and angle for models listed in
		// ChangeScaleModelNo.
		GetEraser.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
		ScaleChange (scaleNo);
		//エフェクト発生
		capsuleOpenEffect.SetActive(true);
		backLightEffect.SetActive(true);
		
		//フラグを戻してと
		GachaEndFlg = true;
		//回転できる
		mHitCheck.SetActive(true);
		
		//New表示するよ
		if (NewFlg) {
			// Started only when this draw unlocked something.
			StartCoroutine ("NewTextSet");
		}

		//タイトルを表示する
		StartCoroutine ("TitleLogoIn");

		StartCoroutine("UIIn");

		// The bottom banner comes back while the prize is shown; ClickGachaStart and ClickRetry
		// hide it again.
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true);
		Debug.Log("広告表示");
	}

	/// <summary>
	/// Reverses the opening from Fase3; ResetObject runs only after 1.3 + 0.7 = 2.0 s, so lids and
	/// ball finish moving before their transforms are snapped back.
	/// </summary>
	IEnumerator Fase4()
	{
		//フラグをあれしとく
		GachaEndFlg = false;
		//回転できなくする
		mHitCheck.SetActive(false);
		
		//カプセルを閉じる
		iTween.MoveTo (capsuleLid[0],iTween.Hash("position", new Vector3(-4.1f,0.9f,0.0f),"islocal",true, "time",1.3f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.RotateTo (capsuleLid[0],iTween.Hash("rotation", new Vector3(12, 359, 360),"islocal",true, "time",1.3f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo (capsuleLid[1],iTween.Hash("position", new Vector3(5.0f,-0.7f,-0.1f),"islocal",true, "time",1.3f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.RotateTo (capsuleLid[1],iTween.Hash("rotation", new Vector3(324, 330, -360),"islocal",true, "time",1.3f,"easetype",iTween.EaseType.easeOutElastic));
		
		iTween.MoveTo (getBall, iTween.Hash ("position", new Vector3 (0.0f,5.5f, -7.3f), "islocal", true, "time", 1.3f,"onComplete","ModelFeedOut" , "easetype", iTween.EaseType.easeOutElastic));
		iTween.MoveTo (GetEraser,iTween.Hash("position", new Vector3(1.7f,2.2f,-2.0f),"islocal",true, "time",1.3f, "onComplete", "ModelFeedOut"));

		StartCoroutine ("TitleLogoOut");

		//消す
		if (NewFlg) {
						StartCoroutine ("NewTextDel");
		}

		//エフェクトも閉じる
		capsuleOpenEffect.SetActive(false);
		backLightEffect.SetActive(false);

		yield return new WaitForSeconds (1.3f);

		//スクリーンショットボタン消しとく
		iTween.ScaleTo (screenShotButton, iTween.Hash ("scale", new Vector3 (0.0f, 0.0f, 1.0f),"islocal",true, "time", 0.0f, "easetype", iTween.EaseType.easeOutQuart));
		//背景消す
		iTween.ValueTo (gameObject,iTween.Hash("from" ,1.0f , "to", 0.0f ,"time", 0.7f, "onupdate", "backAlpha"));
		backbrack.SetActive (false);
		yield return new WaitForSeconds (0.7f);

		//初期値にリセットしとくか
		ResetObject ();
	}

	void backAlpha(float value)
	{
		// iTween callback; value runs 0..1 (or back) and becomes the alpha of a white tint.
		backbrack.GetComponent<tk2dSprite> ().color = new Vector4 (1.0f, 1.0f, 1.0f, value);
	}


	
	//カプセルを出現させる関数さ
	public void capsuleCreate()
	{
		//ガチャ固有の値なだけにガチャ関数に入れてもいいね
		int rand = UnityEngine.Random.Range (0, capsule.Length);

		//カプセル
		capsule [rand].SetActive (true);
		// rand comes from integer Random.Range, whose upper bound is excluded, so with the default
		// 4 capsules it is 0..3.
		setCapsule = capsule [rand];

		//ふた
		capsuleLid[0] = capsule[rand].transform.FindChild("gacha_ball_alpha").gameObject;
		//金色
		capsuleLid[1] = capsule[rand].transform.FindChild("gacha_ball_color").gameObject;
	}
	//ボールに入る消しゴムだよ
	public void getEraserCreate()
	{
		//抽選用に
		int rand = 0;
		int eraserCount = 0;
		
		//リストアップとかしようね
		int number = GachaTableCreate ();
		
		//ポイント引く

		if (_debug_PlayPoint0 == false) {
			// Points are charged here, after ClickGachaStart or ClickRetry checked the balance;
			// the debug flag skips both the check and the charge.
			GameSaveData.ReduceEraserPoint (PLAY_POINT);
		}

		//リストに確率＜指定した数だったらNEWを入れる
		if (newEraserProbability >= UnityEngine.Random.Range (0.0f, 100.0f) && number > 0) {		
						// With newEraserProbability at 15, a roll of 0..100 at or below 15 (about
						// 15% of draws) picks only from unowned erasers; when number is 0 because
						// everything is owned, the all-eraser branch is used.
						Debug.Log ("未取得消しゴムから選出!" + newEraserProbability + "%");
						rand = UnityEngine.Random.Range (0, number);
						GetEraser = (GameObject)Instantiate (NEW_ERASER_LIST [rand], new Vector3 (0, 0, 0), Quaternion.identity);
						// saveEraserNumber turns the packed index back into the ERASER_LIST index,
						// so the unlock, logo and scale steps all use the same number.
						GetEraserOpen (saveEraserNumber [rand]);
						// Example: index 14 gives title 14/6 = 2.
						titleLogo = saveEraserNumber [rand] / 6;
						GetEraser.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
						scaleNo = saveEraserNumber [rand];
				} else {
						Debug.Log ("全て消しゴムから選出");

			//余計なモデルだけ出なくする
						do {
								// Rerolls until the slot (rand % 6) is 0..4; indices 5, 11, ... 53
								// are never drawn, e.g. 23 % 6 = 5 is rejected.
								rand = UnityEngine.Random.Range (0, ERASER_LIST.Length);
						} while(rand % 6 == 5);

			if (_debug_getEraserChange == true) {
				rand =_debug_getEraser;

			}
			Debug.Log (rand);
						GetEraser = (GameObject)Instantiate (ERASER_LIST [rand], new Vector3 (0, 0, 0), Quaternion.identity);
						GetEraserOpen (rand);

						titleLogo = rand / 6;
						GetEraser.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
						scaleNo = rand;
				}

		// titleLogo is 0..8 here, so backEffectColor needs at least 9 entries.
		EffectColorChange (titleLogo);

		
		//レイヤーを指定
		GetEraser.layer = LayerMask.NameToLayer("gachapon");
		//親のオブジェクトの指定とかもいるね
		GetEraser.transform.parent = getBall.transform;
		//出したオブジェクトの値を指定しとく
		GetEraser.transform.localPosition = new Vector3(0,0,0);
		// Fixed display angle inside the ball; ScaleChange replaces it for listed models.
		GetEraser.transform.localEulerAngles = new Vector3(30,260,60);

	}

	public void EffectColorChange(int titleNo){
		// Sets the start color only, so only particles emitted after this call get the new color.
		backLightEffect.particleSystem.startColor = backEffectColor  [titleNo] ;
	}


	//ガチャの抽選テーブル作り
	public int GachaTableCreate()
	{
		// Rebuilds both lists from EraserObjectManager and the save data on every draw, so a piece
		// unlocked by the previous draw drops out next time; squenceCount equals i*6+j in every
		// branch.
		int squenceCount = 0;
		int getEraserCount = 0;

		// i is cast straight to GAME_TITLE_LIST, so title order in ERASER_LIST follows that enum's
		// numbers 0..8.
		for (int i = 0; i < 9; i++) {
			for (int j = 0; j <= 5; j++)
						{					
							//0〜5でくじ回す
							//5だと沢山が取れない消しゴムが出てくるので5だけ別にする
							//ついでに格納もしとく
							if(j == 5)
							{
				// Slot 5 is stored for the index mapping but never added to the unowned list.
				setEraser = SingletonCustom<EraserObjectManager>.Instance.GetEraserObject((EraserObjectManager.GAME_TITLE_LIST)i, j);
								ERASER_LIST[squenceCount] = setEraser;
								squenceCount++;
										
							}else{
				setEraser = SingletonCustom<EraserObjectManager>.Instance.GetEraserObject((EraserObjectManager.GAME_TITLE_LIST)i, j);
								ERASER_LIST[squenceCount] = setEraser;
					if(setEraser.GetComponent<EraserObject>().IsDifferentColor())
					{
						// A two-color model stays in the unowned list until its COLOR1 variant is
						// unlocked, so owning only NORMAL still keeps it eligible.
						if(GameSaveData.IsEraserUnlock(squenceCount, GameSaveData.ERASER_COLOR_TYPE.COLOR1))
						{
							//取得しているから何もしない
						}else{
							NEW_ERASER_LIST[getEraserCount] = setEraser;
							saveEraserNumber[getEraserCount] = squenceCount;
							getEraserCount++;
						}
						squenceCount++;
					}else{
						if(GameSaveData.IsEraserUnlock(squenceCount, GameSaveData.ERASER_COLOR_TYPE.NORMAL))
						{
							//取得しているから何もしない
						}else{
							NEW_ERASER_LIST[getEraserCount] = setEraser;
							saveEraserNumber[getEraserCount] = squenceCount;
							getEraserCount++;
						}
						squenceCount++;
					}
										
							}
			}
		}

		// Count of valid NEW_ERASER_LIST entries; 0 means every eligible eraser is owned.
		return getEraserCount;
	}
	//入手した消しゴムを解放しとく処理
	public void GetEraserOpen(int _No)
	{
		// Unlocks according to save state: a two-color model gives NORMAL first, then COLOR1 on a
		// repeat (and the instance is recolored to show it), then nothing; a one-color model gives
		// NORMAL once. NewFlg is set only when something is unlocked, and GetEraser must already
		// be instantiated.
		if(GetEraser.GetComponent<EraserObject> ().IsDifferentColor ()) {
			
			//ちゃんと違う色で上がるように
			//取得
			if (GameSaveData.IsEraserUnlock (_No, GameSaveData.ERASER_COLOR_TYPE.COLOR1)) {
				//全部揃ってるので何もしない
			} else if (GameSaveData.IsEraserUnlock (_No, GameSaveData.ERASER_COLOR_TYPE.NORMAL)) {
				//通常は持ってるから色が違う方を取得
				GetEraser.GetComponent<EraserObject> ().ChangeDifferentColor (GameSaveData.ERASER_COLOR_TYPE.COLOR1);
				NewFlg = true;
				GameSaveData.OpenEraser (_No, GameSaveData.ERASER_COLOR_TYPE.COLOR1);
			} else {
				//どっちも持ってないから取得する
				NewFlg = true;
				GameSaveData.OpenEraser (_No, GameSaveData.ERASER_COLOR_TYPE.NORMAL);	
			}
		} else {
			//全部通常色だと持ってない場合だけ取得
			if(GameSaveData.IsEraserUnlock(_No, GameSaveData.ERASER_COLOR_TYPE.NORMAL))
			{
				//取得
			}else{
				NewFlg = true;
				GameSaveData.OpenEraser(_No,GameSaveData.ERASER_COLOR_TYPE.NORMAL);
			}
		}
	}

	//出現した消しゴム
	public void ScaleChange(int _No)
	{
		// ChangeScale and ChangeLot are read with the same i, so all three arrays need the same
		// length; if a model number appears twice, the later entry wins.
		for(int i=0; i < ChangeScaleModelNo.Length;i++)
		{
			if(_No == ChangeScaleModelNo[i])
			{
				GetEraser.transform.localScale = new Vector3(ChangeScale[i], ChangeScale[i], ChangeScale[i]);
				GetEraser.transform.localEulerAngles =ChangeLot[i];
			}
		}
	}



	//スワイプ判定しとくか
	public void tapDecision()
	{
		if (TapTime >=0.5f) {
			
			TapTime = -1.0f;
		}
		

		//マルチタップ対策
		if (SingletonCustom<TouchManager>.Instance.GetTouchCount () < 2) {

			// Input is ignored while two or more touches are down, while help is flagged open, or
			// before ClickGachaStart has set zoomflg.
			if (helpflg) {
				//何もしない
			} else {
				//ズームが解けてるかどうか
				if (zoomflg) {


		//タップ値とったり
		if (swipeOn) {
			
			// Only the first two presses are taken; tapPoint is where drag distance is measured
			// from, and hundleZ restarts from the handle's current angle.
			if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg (TouchManager.TOUCH_TYPE.DOWN, 0) && tapCount<=1) {
				SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.HUNDLE_TOUCH);
				tapPoint = SingletonCustom<TouchManager>.Instance.GetTouchPos (TouchManager.TOUCH_TYPE.MAX, 0);
				hundleZ = hundle.transform.localEulerAngles.z;
				//エフェクトが消える
				rotArrowEffect.transform.localPosition=new Vector3(1000.0f,0,0);
				tapCount++;
				Debug.Log ("タップ" + tapCount + "回目");
			}
						//移動値は反映されるね
			if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg (TouchManager.TOUCH_TYPE.MOVE, 0) && tapCount<=1) {

							//スワイプしてるポイントの値を常に更新していく
							nowtapPoint = SingletonCustom<TouchManager>.Instance.GetTouchPos (TouchManager.TOUCH_TYPE.MAX, 0);
							//スワイプしてた値と現在スワイプしてる値を引き終わったら
							range = (tapPoint - nowtapPoint).magnitude * 0.3f;
				
							//計算する
							//↓この処理を一気に飛ばすのと
							//Float値を分ける
							hundlerot = range + nowhundlerot;
				
							//ドラッグ値が飛んでも最初のドラッグ値を入れるだけにしたから
							//計測した値をずっと保持させたくないので常時計算する
				
							//どっちに回すことも出来ないようにリミットかけよう
							if (hundle.transform.localEulerAngles.z < hundlerot) {

				// hundlerot is straight drag distance times 0.3 added to the angle already
				// reached, so drag direction doesn't matter and the target never falls below the
				// current angle; e.g. dragging 200 units from 90 gives 200*0.3 + 90 = 150.
				TapTime += Time.deltaTime;

				// Capping at 360 keeps the target above the 359.8 finish mark without passing a
				// full turn.
				if (hundlerot >= 360) {
					hundlerot = 360;
				}

							}
						}

			// A click plays at the 90, 180 and 270 marks; i = 0 never fires because soundrot < 0
			// is false, so there are at most 3 clicks per turn.
			for(int i = 0; i <= 3; i++)
					{
						if(nowhundlerot >= i*90 && soundrot < i)
						{
							SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.HUNDLE_TOUCH);
							soundrot++;
						}
					}

			// Same scheme at the 120 and 240 marks, giving at most 2 set sounds per turn.
			for(int i = 0; i <= 2; i++)
			{
				if(nowhundlerot >= i*120 && soundrot2 < i)
				{
					SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.GACHA_SET);
					soundrot2++;
				}
			}

			//回りきったら
			if (hundleZ >= 359.8f) {
				// Completion is judged on hundleZ, the eased angle, so the draw starts when the
				// handle itself reaches 359.8, not the finger.
				Debug.Log ("ハンドルを回し終わった。");
				//エフェクトなくす
				rotArrowEffect.SetActive(false);
				StartCoroutine ("Fase3");
				//スワイプ無効化
				swipeOn = false;
				// Cleared so the next draw starts from zero; nowhundlerot and the sound counters
				// are cleared later in ResetObject.
				hundlerot = 0;
				hundleZ = 0;
				TapTime = 0;
				SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.GACHA_BALL);
			} else {
				
				//回しきり前に自動回転
				if(tapCount >= 2 && hundlerot<359.8f)
				{
					// A second press doesn't drag; it sets the finish as the target so the handle
					// turns the rest of the way by itself.
					hundlerot = 359.8f;
					Debug.Log("最後まで自動回転");
				}
				
				//ハンドル回る
				if (hundleZ >= 360) {
					hundleZ = 359.8f;
				}

				// MoveTowards limits the turn to 150 degrees a second, so a full turn takes at
				// least 360/150 = 2.4 s.
				hundleZ = Mathf.MoveTowards (hundleZ,hundlerot, 150.0f*Time.deltaTime);
				hundle.transform.localEulerAngles = new Vector3 (0, 0, hundleZ);
				gachaWave.transform.localEulerAngles = new Vector3 (0, hundleZ, 0);
				
				// Read back from the transform, whose euler angles Unity reports in 0..360.
				nowhundlerot = hundle.transform.localEulerAngles.z;
				
				//離したとき
				if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg (TouchManager.TOUCH_TYPE.UP, 0)) {

					if(tapCount <= 1)
					{
						Debug.Log("ハンドル途中　エフェクト再表示");
						// The arrow hint comes back only if the finger lifts before the second
						// press.
						rotArrowEffect.transform.localPosition=new Vector3(0,3.6f,-5.8f);
					}
					TapTime = 0;

				} 
			}

		}


	//中身の消しゴムの出現させた時の判定
	if (GachaEndFlg) {
		//ガチャ球にIF判定加えて消しゴムを弄れるように
		tapRotModel ();
	}
				}
			}
		}
	}


		//最後の消しゴムの操作
	public void tapRotModel()
	{
		bool rotFlg = false;
		bool touchFlg = false;

		if (SingletonCustom<TouchManager>.Instance.TouchFlg (0)) {
			// Only touches that hit mHitCheck rotate the eraser.
			if(SingletonCustom<TouchManager>.Instance.CheckHitObject(mHitCheck, 0))
			{
				touchFlg=true;
			}
		}
		else{
			touchFlg = false;
		}

		if (touchFlg) {
			//パソコンやスマートフォンでプレイヤーが動かしたスピードで勝手に消しゴムを回す
			CalcManager.mCalcVector3.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
			CalcManager.mCalcVector3.y = -(SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x);
			CalcManager.mCalcVector3.z = 0;
			GetEraser.transform.Rotate(CalcManager.mCalcVector3,Space.World);
		}

		if (rotFlg && GetEraser != null) {
			GetEraser.transform.Rotate(new Vector3(0,0.1f,0) * Time.deltaTime,Space.World);
		}
	}


	//初期値に戻すよ
	public void ResetObject()
	{
		//各モデルの状態固定しなおし
		capsuleLid [0].transform.localPosition = new Vector3 (0, 0, 0);
		// Uses capsuleLid, setCapsule and GetEraser from the current draw, so it must follow
		// capsuleCreate and getEraserCreate.
		capsuleLid [0].transform.localEulerAngles = new Vector3 (0, 0, 0);
		capsuleLid [1].transform.localPosition = new Vector3 (0, 0, 0);
		capsuleLid [1].transform.localEulerAngles = new Vector3 (0, 0, 0);
		setCapsule.SetActive (false);
		getBall.transform.localPosition = new Vector3 (2.1f, 3.4f, -4.4f);
		getBall.transform.localEulerAngles = new Vector3 (0.0f, 0.0f, 73.5f);

		// Destroy takes effect at the end of the frame; GetEraser keeps pointing at the destroyed
		// object until the next draw replaces it.
		Destroy (GetEraser);
		
		hundle.transform.localEulerAngles = new Vector3 (0, 0, 0);
		gachaWave.transform.localEulerAngles = new Vector3 (0, 0, 0);

		//エフェクトの値も入れとく
		rotArrowEffect.transform.localPosition=new Vector3(0.0f,3.6f,-5.8f);
		
		// Coin is parked back at its start point for the next insert.
		coin.transform.localPosition = new Vector3 (12.44f, 12.56f, -4.4f);
		hundleZ = 0f;

		soundrot = 0;
		nowhundlerot = 0f;
		soundrot2 = 0;

		//リセットついでにエフェクトのOnも飛ばしとく
		arrowEffect.SetActive (true);
		// Re-shows the arrow and coin button, so a retry goes straight to the coin step without
		// Fase1 or a new zoom.
		coinInButton.SetActive (true);
	}
	public void ClickTitle()
	{
		// Each click handler returns early during a scene fade, so taps during a transition are
		// ignored.
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT);
	}

	public void ClickHelpButton()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}
		
		helpObj.SetActive( true );

		// Scales help up from whatever size it has to 1 over 0.5 s.
		iTween.ScaleTo( helpObj, iTween.Hash(
			iTween.PARAM_LIST.X , 1.0f, 
			iTween.PARAM_LIST.Y , 1.0f, 
			iTween.PARAM_LIST.TIME , 0.5f,
			iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack ) );

		helpBack.SetActive( true );
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01);
	}

	public void ClickHelp()
	{
		iTween.ScaleTo(helpObj.gameObject, iTween.Hash(
			iTween.PARAM_LIST.X, 0.0f,
			iTween.PARAM_LIST.Y, 0.0f,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
		// The close coroutine waits the same 0.5 s as the shrink before hiding the objects.
		StartCoroutine(_HelpClose());
	}

	IEnumerator _HelpClose()
	{
		yield return new WaitForSeconds(0.5f);
		
		helpObj.SetActive(false);
		helpBack.SetActive( false );
	}
	
	public void OnDisable()
	{
		// Hides help at once when this component is disabled, so it is never left open mid-tween.
		helpObj.SetActive( false );
		helpBack.SetActive( false );
	}

	public void ClickRewardCodeButton()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}
		
		SingletonCustom<AdvanceReservationsCodeManager> .Instance.OpenDialog();
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02);
	}

	public void ClickGachaStart()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}

		//消しゴム引く前にポイント数チェック
		if(GameSaveData.GetEraserPoint() >= PLAY_POINT || _debug_PlayPoint0 == true)
		{

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02);

		Debug.Log ("ガチャスタート！");
		// Clears the target angle and press count for a fresh turn; zoomflg lets tapDecision start
		// taking input.
		hundlerot = 0.0f;
		StartCoroutine ("Fase1");
		StartCoroutine ("UIOut");
		StartCoroutine ("pointMinusTextPop");
		zoomflg = true;
		tapCount = 0;

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false);
		Debug.Log("広告非表示");
		}else{
			// Shown when the balance is below PLAY_POINT; the last argument is passed as 8.0f.
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("ポイントが足りません！"+System.Environment.NewLine + System.Environment.NewLine+"１人用モードで遊ぶか"+System.Environment.NewLine +"Point GET!!で"+ System.Environment.NewLine+ "ポイントをためよう！", null, string.Empty,8.0f);
		}
	}
	//リトライも同様だよ
	public void ClickRetry()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}

		//消しゴム引く前にポイント数チェック
		if(GameSaveData.GetEraserPoint() >= PLAY_POINT|| _debug_PlayPoint0 == true)
		{
				
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02);
		
		// Retry starts from the shown prize: Fase4 closes and resets it, leaving the coin button
		// active without repeating Fase1.
		StartCoroutine ("Fase4");
		StartCoroutine ("UIOut");
		StartCoroutine ("pointMinusTextPop");
		tapCount = 0;

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false);
		Debug.Log("広告非表示");
		}else{
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("ポイントが足りません！"+System.Environment.NewLine + System.Environment.NewLine+"１人用モードで遊ぶか"+System.Environment.NewLine +"Point GET!!で"+ System.Environment.NewLine+ "ポイントをためよう！", null, string.Empty,8.0f);
		}
	}

	//スクリーンショットするボタンの処理だよ
	//引き算して撮影する
	public void ClickScreen()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}

		
		StartCoroutine(ScreenShot());
	}

	IEnumerator ScreenShot()
	{
		//UI消す
		underUI.SetActive (false);

		//消えるの待つ	
		yield return new WaitForSeconds(0.6f);
		
		//撮影OP
		yield return new WaitForEndOfFrame();

		//シェアを開く
		ScreenShotManager.Instance.ShowScreenShot(true , Screen.width , (int)(Screen.height / 3.0f * 2.2f) );//960 1704(最高値）
		
		//画像が生成されるまで待つ
		while( !ScreenShotManager.Instance.IsCompleteScreeShot() )
		{
			// Polls once a frame until the capture reports done.
			yield return null;
		}
		
		//UI出して
		underUI.SetActive (true);
		// The screenshot button is set back to full size when the UI returns.
		screenShotButton.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}

	public void ClickPointGet()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<PointGetManager>.Instance.OpenDialog();
	}

	//コインIN関数（FASE2のとこと被ったよ）
	void GachaInCoin()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.COIN_THROW);

		// The button is hidden right away so a second tap can't start Fase2 twice.
		StartCoroutine ("Fase2");
		coinInButton.SetActive (false);
	}

	//new文字のテキスト
	void NewTextAlpha(float value)
	{
	}

	IEnumerator NewTextSet()
	{

		// Pops from 0 to twice size, then settles to 1 over 0.6 s in all.
		NewText.transform.localScale = new Vector3(0.0f , 0.0f , 0.0f);
		NewText.SetActive (true);
				iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "time", 0.2f, "onupdate", "NewTextAlpha"));
				iTween.ScaleTo (NewText, iTween.Hash ("scale", new Vector3 (2.0f, 2.0f, 2.0f), "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutElastic));
		
				yield return new WaitForSeconds (0.3f);
		
				iTween.ScaleTo (NewText, iTween.Hash ("scale", new Vector3 (1.0f, 1.0f, 1.0f), "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds (0.3f);
	}
	IEnumerator NewTextDel()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f,"to",0.0f, "time",0.2f, "onupdate", "NewTextAlpha"));
		
		yield return new WaitForSeconds (0.4f);
		
		NewText.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
		NewText.SetActive (false);

		// Cleared only after the text is hidden, so the next GetEraserOpen starts from false.
		NewFlg = false;
	}

	//タイトルロゴ
	IEnumerator TitleLogoIn()
	{
		//tk2dタイトル画像を変える
		GameTitle.GetComponent<tk2dSprite>().SetSprite("Logo_"+titleLogo.ToString("D"));
		iTween.MoveTo (GameTitle, iTween.Hash ("x", 209f, "islocal", true, "time",0.3f, "easetype", iTween.EaseType.easeOutQuart));
	
		yield return new WaitForSeconds (0.3f);
	}
	IEnumerator TitleLogoOut()
	{
		iTween.MoveTo (GameTitle, iTween.Hash ("x", 800f, "islocal", true, "time",0.3f, "easetype", iTween.EaseType.easeOutQuart));

		yield return new WaitForSeconds (0.4f);
		
		// After sliding out, the logo snaps to its off-screen start position for the next
		// slide-in.
		GameTitle.transform.localPosition = new Vector3(-540.0f,497.0f,-567.0f);
	}
	
	//ポイント加減文字
	void pointMinusAlpha(float value)
	{
		pointMinusText.GetComponent<TextMesh> ().color = new Vector4 (1.0f, 0.0f, 0.0f, value);
	}
	IEnumerator pointMinusTextPop()
	{
		// The start position is saved and restored after the 0.7 s rise-and-fade, so each pop
		// starts from the same spot.
		Vector3 pos = pointMinusText.transform.localPosition;

		pointMinusText.SetActive (true);
		
		iTween.MoveTo (pointMinusText, iTween.Hash ("y", -200.0f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeOutQuart));
		iTween.ValueTo(gameObject, iTween.Hash("from",1.0f,"to",0.0f, "time",0.7f, "onupdate", "pointMinusAlpha"));
		
		yield return new WaitForSeconds (0.7f);
		
		pointMinusText.SetActive (true);
		
		pointMinusText.transform.localPosition = pos;

	}
	//ヘルプウィンドウ表示　フラグ管理　UIとかの制限
	IEnumerator helpWindowOpen()
	{
		helpWindow.SetActive (true);
		UIButtonFalse ();
		iTween.ScaleTo (helpWindow, iTween.Hash ("scale", new Vector3 (1.0f, 1.0f, 1.0f), "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutQuart));
		iTween.MoveTo (helpWindow, iTween.Hash ("x", 0f, "y", 0f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutQuart));
		
		yield return new WaitForSeconds (1.0f);
		// helpflg becomes true only after the 1 s open; while it is true, tapDecision takes no
		// input.
		helpflg = true;

	}
	IEnumerator helpWindowClose()
	{
		iTween.ScaleTo (helpWindow, iTween.Hash ("scale", new Vector3 (0.0f, 0.0f, 0.0f), "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutQuart));
		iTween.MoveTo (helpWindow, iTween.Hash ("x", 325f, "y", 621f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutQuart));
		
		yield return new WaitForSeconds (1.0f);
		helpWindow.SetActive(false);
		UIButtonActive ();
		// Buttons come back and the flag clears only once the 1 s close is done.
		helpflg = false;
	}

	//UIが上にいったり下にいったりボタンも切り替えたりするよ
	IEnumerator UIOut()
	{
		iTween.MoveTo (topUI, iTween.Hash ("y", 250f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutQuart));
		iTween.MoveTo (underUI, iTween.Hash ("y", -800f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutQuart));
		
		yield return new WaitForSeconds (1.0f);
			// After the first draw the start button is swapped for retry, so later rounds go
			// through ClickRetry.
			GachaStartButton.SetActive (false);
			retryButton.SetActive (true);
	}
	
	IEnumerator UIIn()
	{
		iTween.MoveTo (underUI, iTween.Hash ("y", 0f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutQuart));
		yield return new WaitForSeconds (1.0f);
	}
	
	public void UIButtonActive()
	{
		// Only the tk2dButton components are toggled, so the buttons stay visible while disabled.
		helpButton.GetComponent<tk2dButton> ().enabled = true;
		titleButton.GetComponent<tk2dButton> ().enabled = true;
		GachaStartButton.GetComponent<tk2dButton> ().enabled = true;
		pointGetButton.GetComponent<tk2dButton> ().enabled = true;
	}

	

	public void UIButtonFalse()
	{
		helpButton.GetComponent<tk2dButton> ().enabled = false;
		titleButton.GetComponent<tk2dButton> ().enabled = false;
		GachaStartButton.GetComponent<tk2dButton> ().enabled = false;
		pointGetButton.GetComponent<tk2dButton> ().enabled = false;
	}

	//Onされた瞬間にポイント＆状態もいつもの状態にしとかないと困っちゃう
	public void OnEnable()
	{
		//ポイント
		UpdatePointNum ();

		//ガラガラポンといっしょに出てくる受け皿の状態
		gachapon.transform.localPosition = new Vector3(0f, 5.0f, 0f);
		// Puts the machine in the small, raised, tilted pose that Fase0's tweens (scale to 1, y to
		// 0, rotation to 0) play from.
		gachapon.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		gachapon.transform.localEulerAngles = new Vector3(0f, 0f, -5f);

		//ヘルプの状態
		helpflg = false;

		coinInButton.SetActive (false);

		// Help opens automatically only when the key is still 0; it is set to 1 and saved before
		// the help is shown.
		if( PlayerPrefs.GetInt(PREF_GACHA_HELP_OPEN, 0) == 0)
		{
			PlayerPrefs.SetInt(PREF_GACHA_HELP_OPEN, 1);
			PlayerPrefs.Save();
			helpObj.SetActive(true);
			iTween.ScaleTo( helpObj, iTween.Hash(
				iTween.PARAM_LIST.X , 1.0f, 
				iTween.PARAM_LIST.Y , 1.0f, 
				iTween.PARAM_LIST.TIME , 0.5f,
				iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack ) );

			helpBack.SetActive( true );
		}

		// Hides the top banner and shows the bottom one for this screen.
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false);
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true);

	}

	public void UpdatePointNum()
	{
		// Writes the current point balance as a string; the -1 values and FONT_TYPE.MAX are passed
		// unchanged to NumberSpriteManager.
		havePoint.SetNumber (GameSaveData.GetEraserPoint ().ToString (),-1.0f, -1.0f ,NumberSpriteManager.FONT_TYPE.MAX);
	}
}
