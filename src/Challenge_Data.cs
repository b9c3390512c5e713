/*
 * Holds the fixed table of challenges and the eraser colours, and stores each challenge's clear
 * flag and each set's unlock flag in PlayerPrefs as the int 1 or 0. GetPuckStatusChallenge links
 * the table to PuckStatusManager. The challenge chosen in Scene_Challenge names a game title, and
 * that title picks a puck status index. Both setters call PlayerPrefs.Save straight after writing.
 */
using UnityEngine;

/// <summary>
/// チャレンジのデータ. One challenge a game title: CHALLENGE_SET_NUM sets of CHALLENGE_ONESET_NUM,
/// challenge n in set n / CHALLENGE_ONESET_NUM. The clear and unlock records live in PlayerPrefs.
/// </summary>
public class Challenge_Data
{
	public const int CHALLENGE_SET_NUM		= 1;	//セット数
	public const int CHALLENGE_ONESET_NUM	= 9;	//１セットのチャレンジ数

	/// <summary>
	/// The key is this prefix followed by the number in decimal, so challenge 3 uses
	/// PREF_CHALLENGE_CLEAR3. A number never written reads back as the default 0.
	/// </summary>
	private static readonly string PREF_CHALLENGE_CLEAR		= "PREF_CHALLENGE_CLEAR";	//+チャレンジ番号
	/// <summary>
	/// Unlock keys are made the same way, from the set number, so set 0 uses
	/// PREF_CHALLENGE_UNLOCK0.
	/// </summary>
	private static readonly string PREF_CHALLENGE_UNLOCK	= "PREF_CHALLENGE_UNLOCK";	//+セット番号

	/// <summary>
	/// Same order as EraserObjectManager.GAME_TITLE_LIST.
	/// </summary>
	public enum GAME_TITLE
	{
		TITLE_0,
		TITLE_1,
		TITLE_2,
		TITLE_3,
		TITLE_4,
		TITLE_5,
		TITLE_6,
		TITLE_7,
		TITLE_8,
		/// <summary>
		/// MAX has the value 9, the count of titles, matching the nine entries of mChallengeData
		/// and ERASER_COLOR.
		/// </summary>
		MAX,
	};

	public class CHALLENGE_DATA
	{
		public float	mCameraPos;			//カメラの高さ
		public int		mClearType;			//クリア条件（Define.ClearType**）
		public string	mExplanationJPN;	//説明
		public string	mExplanationEN;
		public int		mStockNum;			//ストック数（負は無限、0はなし）
		public int		mUseEraserNo;		//使う消しゴム（ゲームタイトル番号）

		public CHALLENGE_DATA( float _cameraPos, int _clearType, string _explanationJPN, string _explanationEN, int _stockNum, int _useEraserNo )
		{
			mCameraPos = _cameraPos;
			mClearType = _clearType;
			mExplanationJPN = _explanationJPN;
			mExplanationEN = _explanationEN;
			mStockNum = _stockNum;
			mUseEraserNo = _useEraserNo;
		}
	}

	/// <summary>
	/// Indexed by challenge number. There are nine entries, CHALLENGE_SET_NUM ×
	/// CHALLENGE_ONESET_NUM, and entry i uses eraser i. All of them have camera height 10 and three
	/// stocks.
	/// </summary>
	public static CHALLENGE_DATA[] mChallengeData = new CHALLENGE_DATA[]{
		new CHALLENGE_DATA( 10.0f, Define.ClearType05_DropOut,		"ターゲットを全て落とそう",		"Drop all the targets.",			3, 0 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType06_Soccer,		"ボールをゴールに入れよう",		"Get the ball into the goal.",		3, 1 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType07_Switch,		"ターゲットを倒そう",			"Knock the targets over.",			3, 2 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType10_Kill,			"ターゲットを守ろう",			"Keep the targets safe.",			3, 3 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType11_GetPoint,		"ポイントを集めよう",			"Score the points.",				3, 4 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType13_Rot,			"ターゲットをまっすぐ立てよう",	"Stand the targets upright.",		3, 5 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType14_AllDelete,	"ターゲットを全て消そう",		"Clear all the targets.",			3, 6 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType15_BasketGather,	"ターゲットをカゴに入れよう",	"Put the targets in the basket.",	3, 7 ),
		new CHALLENGE_DATA( 10.0f, Define.ClearType16_Gather,		"ターゲットを全て集めよう",		"Gather all the targets.",			3, 8 ),
	};

	// 消しゴムの色（ゲームタイトル順）
	public static Color[] ERASER_COLOR = new Color[]{
		new Color( 1.0f, 1.0f, 0.0f, 1.0f ),
		new Color( 0.0f, 0.5f, 1.0f, 1.0f ),
		new Color( 1.0f, 0.0f, 0.0f, 1.0f ),
		new Color( 1.0f, 1.0f, 1.0f, 1.0f ),
		new Color( 0.0f, 1.0f, 0.0f, 1.0f ),
		new Color( 1.0f, 0.5f, 0.0f, 1.0f ),
		new Color( 1.0f, 0.8f, 0.2f, 1.0f ),
		new Color( 0.0f, 1.0f, 1.0f, 1.0f ),
		new Color( 0.6f, 0.6f, 0.6f, 1.0f ),
	};

	/// <summary>
	/// -1 means the eraser of the selected challenge. A title's challenge eraser plays as its first eraser.
	/// </summary>
	public static PuckStatus GetPuckStatusChallenge( int _no )
	{
		if( _no == -1 ){
			// A selected number outside 0..8 throws IndexOutOfRangeException here.
			_no = mChallengeData[ Scene_Challenge.GetSelectChallengeNo() ].mUseEraserNo;
		}
		// Example: _no 2 gives index 12. With -1 and selected challenge 4, mUseEraserNo is 4,
		// which gives index 24.
		return PuckStatusManager.GetPuckStatus( _no * 6 );
	}

	//クリアしたか
	public static bool GetChallengeClearData( int _no )
	{
		// Only a stored 1 counts as cleared, so a challenge never played reads false.
		return PlayerPrefs.GetInt( PREF_CHALLENGE_CLEAR + _no, 0 ) == 1;
	}

	public static void SetChallengeClearData( int _no, bool _flg )
	{
		PlayerPrefs.SetInt( PREF_CHALLENGE_CLEAR + _no, _flg ? 1 : 0 );
		// Save is called at once so the flag is written to disk without waiting for the app to
		// quit.
		PlayerPrefs.Save();
	}

	//ポイントで開放したか
	public static bool IsUnlockChallenge( int _no )
	{
		return PlayerPrefs.GetInt( PREF_CHALLENGE_UNLOCK + _no, 0 ) == 1;
	}

	public static void UnlockChallenge( int _no )
	{
		// Only 1 is ever written, so nothing in this class locks a set again.
		PlayerPrefs.SetInt( PREF_CHALLENGE_UNLOCK + _no, 1 );
		PlayerPrefs.Save();
	}
}
