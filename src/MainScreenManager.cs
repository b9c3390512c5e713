/*
 * Drives the main game's overlay: per-player words that pop in and fade, a turn cut-in that fades
 * in, holds and fades out, turn markers, the area number, no-stock markers, player icons and the
 * max-stock icon. Other code calls the Show and Hide methods, and Update animates the words and
 * the cut-in from the timers and alpha those methods set. Start must run before ShowWord or
 * HideWord, because it sizes the word arrays to mWordObj. Several methods branch on the
 * PlayerPrefs key SINGLE_MODE_FLG, with 1 meaning single-player and 0 meaning multiplayer.
 */
using UnityEngine;

public class MainScreenManager : SingletonCustom<MainScreenManager> {

	/// <summary>
	/// Seconds a word stays fully opaque after ShowWord; with ALPHA_SPEED 5 the fade then takes 0.2
	/// seconds, so a word shows for about 1.2 seconds.
	/// </summary>
	const float INTERVAL_TIME = 1.0f;
	/// <summary>
	/// Alpha change per second for the word fade and both cut-in fades; at 5 a full fade takes 0.2
	/// seconds.
	/// </summary>
	const float ALPHA_SPEED = 5.0f;

	/// <summary>
	/// ワードのデータ
	/// </summary>
	public struct WORD_DATA{
		/// <summary>
		/// Shown when Define.IsEnglishLanguage is false; ShowWord reads word_en otherwise.
		/// </summary>
		public string word_jp;
		public string word_en;

		//---------------------------------
		// 説明：引数付きコンストラクタ
		// 引数：日本語名、英語名
		//---------------------------------
		public WORD_DATA( string _wordJP, string _wordEN ){
			word_jp = _wordJP;
			word_en = _wordEN;
		}
	};

	//--------------------------------------------
	// ワードのタイプ
	//--------------------------------------------
	public enum WORD_TYPE{
		/// <summary>
		/// Chooses the table ShowWord draws from: winWordData, loseWordData or revivalWordData.
		/// </summary>
		WIN = 0,		// 勝利
		LOSE,			// 敗北
		REVIVAL,		// 復活
	};

	public GameObject[] mTurnObj;				// ターン時のターンマーク（プレイヤーの数分保持。使うのは現在ターンのプレイヤーの分だぞい）
	public GameObject[] mWordObj;				// 各プレイヤーの台詞
	public GameObject mAreaTextAnchor;		// エリアテキストのアンカー
	public NumberSpriteManager mAreaNum;	// 現在エリアの数値
	public GameObject mTurnCutInObj;		// ターンの開始時に出てくるカットイン
	/// <summary>
	/// Sprites of the cut-in; while it runs, Update gives each of them the shared cut-in alpha
	/// every frame.
	/// </summary>
	public tk2dSpriteController[] mTurnCutInParts;

	/// <summary>
	/// Set by ShowTurnCutIn and cleared once the fade-out brings the alpha to 0 or below; Update
	/// animates the cut-in only while it is true.
	/// </summary>
	private bool mTurnCutInFlg;
	/// <summary>
	/// Hold timer for the cut-in: it starts at 1, counts down at 1.5 per second once the cut-in is
	/// fully faded in, and the fade-out begins when it reaches 0.
	/// </summary>
	private float mIntervalTurnCutIn;
	private float mTurnCutInAlpha;

	public GameObject[] mNoStockObj;		// 「ストックなし」を表示するオブジェクト（プレイヤーの数分保持。使うのは現在ターンのプレイヤーの分だぞい）

	public GameObject[] mPlayerIconObj;		// 各プレイヤーのアイコン（自分を明示させるために、ターンに応じて位置を変える必要があるので、論理でそうするとき用）
	public GameObject mMaxStockIconObj;		// MAXストックアイコン

	/// <summary>
	/// Indexed by the player's eraser number divided by 6, so it needs one collection for each
	/// group of six eraser numbers.
	/// </summary>
	[SerializeField] private tk2dSpriteCollectionData[]	characterSpriteCollection	= null;		// キャラクター

	/// <summary>
	/// Parallel to mWordObj by player index; Update and ShowWord read them together.
	/// </summary>
	private bool[] mWordFlg;				// ワード表示中フラグ
	private float[] mWordIntervalTime;		// ワード表示の残り時間
	private float[] mWordAlpha;				// ワードのアルファ値

	/// <summary>
	/// 勝利時に出るワード
	/// </summary>
	public static WORD_DATA[] winWordData = new WORD_DATA[]{
		new WORD_DATA( "いえーい！" , "Good!"),
		new WORD_DATA( "ばんざーい！" , "Good!"),
		new WORD_DATA( "やったぜー！" , "Good!"),
		new WORD_DATA( "やりー！" , "Good!"),
		new WORD_DATA( "わっしょい" , "Great!"),
		new WORD_DATA( "ナイス！" , "Great!"),
		new WORD_DATA( "余裕ー♪" , "Great!"),
		new WORD_DATA( "計算どおり！" , "I won!"),
		new WORD_DATA( "調子いいぜ♪" , "I won!"),
		new WORD_DATA( "まだまだだね！" , "I won!"),
		new WORD_DATA( "負けないぜ！" , "I won!"),
		new WORD_DATA( "当然の結果！" , "I won!"),
		new WORD_DATA( "修行がたりん！" , "I won!"),
		new WORD_DATA( "しゃああああああ" , "I won!"),
		new WORD_DATA( "やったね！" , "I won!"),
		new WORD_DATA( "うっしゃぁぁーー！！" , "I won!"),
		new WORD_DATA( "ニヤニヤ" , "I won!"),
		new WORD_DATA( "まったね～～" , "I won!"),
		new WORD_DATA( "ピース！" , "I won!"),
		new WORD_DATA( "なっはっは" , "I won!"),
		new WORD_DATA( "らくしょー♪" , "I won!"),
		new WORD_DATA( "余裕でしょ♪" , "I won!"),
		new WORD_DATA( "弱すぎ！" , "I won!"),
		new WORD_DATA( "どんなもんだ！" 	, "I won!"),
		new WORD_DATA( "出直してこい！"		, "I won!"),
		new WORD_DATA( "ニヤニヤ"				, "I won!"),
	};

	/// <summary>
	/// 敗北時に出るワード
	/// </summary>
	public static WORD_DATA[] loseWordData = new WORD_DATA[]{
		new WORD_DATA( "あーあ…" , "hmm…"),
		new WORD_DATA( "くやしい！" , "hmm…"),
		new WORD_DATA( "ここまでか…" , "hmm…"),
		new WORD_DATA( "ちくしょう！" , "hmm…"),
		new WORD_DATA( "やられたー" , "hmm…"),
		new WORD_DATA( "バカなーー！" , "I lost…"),
		new WORD_DATA( "次は本気だす！" , "I lost…"),
		new WORD_DATA( "残念…" , "I lost…"),
		new WORD_DATA( "覚えてろ！" , "I lost…"),
		new WORD_DATA( "うそだーー！" , "I lost…!"),
		new WORD_DATA( "まだまだー！" , "I lost…!"),
		new WORD_DATA( "そんなぁ～" , "I lost…!"),
		new WORD_DATA( "ウソだ！！！！！" , "I lost…!"),
		new WORD_DATA( "ムキイィィィ" , "I lost…!"),
		new WORD_DATA( "ずりぃーー" , "I lost…!"),
		new WORD_DATA( "あうぅ…" , "I lost…!"),
		new WORD_DATA( "うわああああぁぁ" , "I lost…!"),
		new WORD_DATA( "まじかよ…" , "I lost…!"),
		new WORD_DATA( "練習したのに…" , "I lost…!"),
		new WORD_DATA( "あ～う～～" , "I lost…!"),
		new WORD_DATA( "OHHHH!!" , "I lost…!"),
		new WORD_DATA( "あうち" , "I lost…!"),
		new WORD_DATA( "あちゃー" , "I lost…!"),
		new WORD_DATA( "ゲッ……" , "I lost…!"),
		new WORD_DATA( "つよすぎ！！" , "I lost…!"),
		new WORD_DATA( "はぁ、、、" , "I lost…!"),
		new WORD_DATA( "ぐはぁ" , "I lost…!"),
	};

	/// <summary>
	/// 復活時に出るワード
	/// </summary>
	public static WORD_DATA[] revivalWordData = new WORD_DATA[]{
		new WORD_DATA( "復活だー☆" , "Revival!"),
		new WORD_DATA( "復活！" , "Revival!"),
	};

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// All three arrays take mWordObj's length so every method can index them by the same
		// player number.
		mWordFlg = new bool[mWordObj.Length];
		mWordIntervalTime = new float[mWordObj.Length];
		mWordAlpha = new float[mWordObj.Length];
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		// ワードを隠す処理
		for( int p = 0; p < mWordObj.Length; p++ ){
			// Words that aren't showing are skipped and left untouched.
			if( mWordFlg[p] == false ) continue;

			mWordIntervalTime[p] -= Time.deltaTime;
			// Alpha only starts to fall once the opaque hold time has dropped below 0.
			if( mWordIntervalTime[p] < 0 ){
				mWordAlpha[p] -= Time.deltaTime * ALPHA_SPEED;
				// At 60 fps alpha drops about 0.083 per frame, so after roughly 0.2 seconds it
				// goes below 0 and the word is hidden and its flag cleared.
				if( mWordAlpha[p] < 0 ){
					mWordFlg[p] = false;
					mWordObj[p].SetActive( false );
				}
			}
			// The color is written every frame, including the frame that hides the word, to the
			// sliced sprite and to every child, so each child needs a TextMesh.
			mWordObj[p].GetComponent<tk2dSlicedSprite>().color = new Color( 1.0f, 1.0f, 1.0f, mWordAlpha[p] );
			foreach( Transform child in mWordObj[p].transform ){
				child.gameObject.GetComponent<TextMesh>().color = new Color( 1.0f, 1.0f, 1.0f, mWordAlpha[p] );
			}

		}

		// ターンカットインの処理
		if( mTurnCutInFlg ){
			// フェードイン
			if( mIntervalTurnCutIn >= 1.0f ){
				// The fade-in runs only while the hold timer is still at its starting value of 1,
				// before the hold begins.
				mTurnCutInAlpha += Time.deltaTime * ALPHA_SPEED;
				Debug.Log( "フェードイン" );
			}

			// 飛ぶまで待つ
			if( mTurnCutInAlpha >= 1.0f )
			{
				// Once alpha reaches 1 the timer falls at 1.5 per second, so the hold lasts about
				// 0.67 seconds, and the fade-in stops as soon as the timer is below 1.
				mIntervalTurnCutIn -= Time.deltaTime * 1.5f;
				Debug.Log( "カットイン表示" );
			}

			// フェードアウト
			if( mIntervalTurnCutIn <= 0.0f ){
				// When alpha drops below 1 the hold branch stops, but the timer stays at or below
				// 0, so this branch keeps going until alpha reaches 0; the whole cut-in takes
				// about 0.2 + 0.67 + 0.2 seconds.
				mTurnCutInAlpha -= Time.deltaTime * ALPHA_SPEED;
				Debug.Log( "フェードアウト" );
			}

			// 飛びきったら終わり
			if( mTurnCutInAlpha <= 0.0f ){
				mTurnCutInFlg = false;
				mTurnCutInObj.SetActive( false );
			}

			// Every part gets the same alpha, including on the last frame, when it may be just
			// below 0.
			for( int mIndex = 0; mIndex < mTurnCutInParts.Length; mIndex++ ){
				mTurnCutInParts[mIndex].ColorA = mTurnCutInAlpha;
			}
		}
	}

	/// <summary>
	/// ターンを回すマークを表示する
	/// </summary>
	public void ShowTurnIcon( int _nowTurn ){
		// Single-player mode uses only marker 0, shown only on turn 0; for example, turn 2 hides
		// it.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
			if (_nowTurn == 0){
				mTurnObj[0].SetActive (true);
			}else{
				mTurnObj[0].SetActive (false);
			}
		}else{
			// In multiplayer only the marker at _nowTurn is active; a turn outside the array
			// leaves every marker hidden.
			for( int mIndex = 0; mIndex < mTurnObj.Length; mIndex++ ){
				if( mIndex == _nowTurn ){
					mTurnObj[mIndex].SetActive( true );
				}else{
					mTurnObj[mIndex].SetActive( false );
				}
			}
		}
	}

	/// <summary>
	/// ターンを回すマークを非表示にする
	/// </summary>
	/// <param name="_totalPlayerNum">総プレイヤーの数</param>
	public void HideTurnIcon( int _totalPlayerNum ){
		// _totalPlayerNum must not exceed mTurnObj.Length; markers past it keep their current
		// state.
		for( int mIndex = 0; mIndex < _totalPlayerNum; mIndex++ ){
			mTurnObj[mIndex].SetActive( false );
		}
	}

	/// <summary>
	/// 今何エリアか数値表示
	/// </summary>
	/// <param name="_areaNum">エリアナンバー</param>
	public void SetNowAreaNum( int _areaNum ){
		// The area number appears only in single-player mode; in multiplayer the whole anchor is
		// hidden.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
			mAreaTextAnchor.SetActive( true );
			mAreaNum.SetNumber( _areaNum.ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX );
		}else{
			mAreaTextAnchor.SetActive( false );
		}
	}

	/// <summary>
	/// ワードを表示させる
	/// </summary>
	/// <param name="_playerNo">プレイヤーナンバー</param>
	/// <param name="_word">ワードタイプ</param>
	public void ShowWord( int _playerNo, WORD_TYPE _word ){
		// Resetting the timer and alpha here also restarts a word that is already showing or
		// fading.
		mWordFlg[_playerNo] = true;
		mWordIntervalTime[_playerNo] = INTERVAL_TIME;
		mWordObj[_playerNo].SetActive( true );
		mWordAlpha[_playerNo] = 1.0f;

		// Each child picks its own random entry, so several children under one word object can
		// show different words.
		foreach( Transform child in mWordObj[_playerNo].transform ){
			switch( _word ){
			case WORD_TYPE.WIN:
				// Random.Range with ints excludes the upper bound, so the index always falls
				// inside the table.
				CalcManager.mCalcInt = Random.Range( 0, winWordData.Length );
				if( Define.IsEnglishLanguage() == false )
				{
					child.GetComponent<TextMesh>().text = winWordData[CalcManager.mCalcInt].word_jp;
				}else{
					child.GetComponent<TextMesh>().text = winWordData[CalcManager.mCalcInt].word_en;
				}
				break;
			case WORD_TYPE.LOSE:
				CalcManager.mCalcInt = Random.Range( 0, loseWordData.Length );
				if( Define.IsEnglishLanguage() == false )
				{
					child.GetComponent<TextMesh>().text = loseWordData[CalcManager.mCalcInt].word_jp;
				}else{
					child.GetComponent<TextMesh>().text = loseWordData[CalcManager.mCalcInt].word_en;
				}
				break;
			case WORD_TYPE.REVIVAL:
				CalcManager.mCalcInt = Random.Range( 0, revivalWordData.Length );
				if( Define.IsEnglishLanguage() == false )
				{
					child.GetComponent<TextMesh>().text = revivalWordData[CalcManager.mCalcInt].word_jp;
				}else{
					child.GetComponent<TextMesh>().text = revivalWordData[CalcManager.mCalcInt].word_en;
				}
				break;
			default:	break;
			}
		}

		// In single-player mode the children of word object 1 get their rotation reset, whatever
		// _playerNo was passed.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ){
			foreach( Transform child in mWordObj[1].transform ){
				child.localEulerAngles = Vector3.zero;
			}
		}

		//拡大表示
		mWordObj [_playerNo].transform.localScale = new Vector3 (1f, 0f, 1f);	
		// From zero height the word grows to full height over 0.5 seconds with the easeOutBack
		// overshoot, which ends before the fade starts at 1 second.
		iTween.ScaleTo (mWordObj[_playerNo],iTween.Hash("y",1,
			"time",0.5f ,
			"easetype",iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// ワードを非表示にする
	/// </summary>
	public void HideWord(){
		// Clears every flag as well as deactivating, so Update stops fading these words at once.
		for( int p = 0; p < mWordObj.Length; p++ ){
			mWordFlg[p] = false;
			mWordObj[p].SetActive( false );
		}
	}

	/// <summary>
	/// 自分のターン来たよカットイン
	/// </summary>
	public void ShowTurnCutIn( int _playerNo ){
		// Calling this while a cut-in runs restarts it, because the timer and alpha are reset at
		// the end.
		mTurnCutInFlg = true;
		tk2dSprite playerNoText = mTurnCutInObj.transform.FindChild("PlayerNo").GetComponent<tk2dSprite>();
		playerNoText.SetSprite( "text_player_"+_playerNo );
		// Only x of the player-number label changes; y and z keep its current local position.
		CalcManager.mCalcVector3 = playerNoText.transform.localPosition;
		// Eraser numbers with remainder 5 when divided by 6 put the label at x -150, all others at
		// -100.
		if (PuckStatusManager.GetMultiUseEraserNo( _playerNo ) % 6 == 5){
			CalcManager.mCalcVector3.x = -150;
		}else{
			CalcManager.mCalcVector3.x = -100;
		}
		playerNoText.transform.localPosition = CalcManager.mCalcVector3;

		mTurnCutInObj.transform.FindChild("Back").GetComponent<tk2dSprite>().SetSprite("turn_cutin_"+_playerNo);
		// Set before the SetSprite calls below, so the sprite names are looked up in this
		// character's collection.
		mTurnCutInObj.transform.FindChild ("Chara").GetComponent<tk2dSprite> ().Collection = characterSpriteCollection[PuckStatusManager.GetMultiUseEraserNo( _playerNo ) / 6];

		string df = string.Empty;
		if (PuckStatusManager.GetMultiUseEraserColor( _playerNo ) != 0)
			df = "_df";

		// Example: eraser number 17 gives eraseNum 5 and charaNo 2, so the character uses
		// characterSpriteCollection[2] and sprite charaTex_2_5, or charaTex_2_5_df when the eraser
		// color is not 0.
		int eraseNum = PuckStatusManager.GetMultiUseEraserNo( _playerNo ) % 6;
		int charaNo = PuckStatusManager.GetMultiUseEraserNo( _playerNo ) / 6;

		//カットイン文字入っているかどうかで使い分け
		if (eraseNum != 0)
			mTurnCutInObj.transform.FindChild ("Chara").GetComponent<tk2dSprite> ().SetSprite ("charaTex_" + charaNo + "_" +0);
		else
			mTurnCutInObj.transform.FindChild ("Chara").GetComponent<tk2dSprite> ().SetSprite ("charaTex_" + charaNo + "_" +1);

		mTurnCutInObj.transform.FindChild ("Chara").GetComponent<tk2dSprite> ().SetSprite ("charaTex_" + charaNo + "_" +
		                                                                                   eraseNum + df);
		// With alpha 0 and the timer at 1, the next Update starts in the fade-in branch.
		mTurnCutInObj.SetActive( true );
		mIntervalTurnCutIn = 1.0f;
		mTurnCutInAlpha = 0.0f;
	}

	/// <summary>
	/// ストックなしを表示
	/// </summary>
	/// <param name="_playerNo">プレイヤーナンバー</param>
	public void ShowNoStock( int _playerNo ){
		// Only in multiplayer mode; no method in this class hides the marker again.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ){
			mNoStockObj[_playerNo].SetActive( true );
		}
	}

	/// <summary>
	/// プレイヤーアイコンを表示
	/// </summary>
	public void ShowPlayerIcon( int _playerNum ){
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ){
			// Activates the first _playerNum icons and leaves the rest as they are; _playerNum
			// must not exceed mPlayerIconObj.Length.
			for(int mIndex = 0; mIndex < _playerNum; mIndex++ ){
				mPlayerIconObj[mIndex].SetActive( true );
			}
		}
	}

	/// <summary>
	/// MAXストックアイコン表示
	/// </summary>
	public void ShowMaxStockIcon( bool _flg ){
		mMaxStockIconObj.SetActive( _flg );
	}
}
