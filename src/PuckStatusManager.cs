/*
 * Stores and looks up which puck and eraser each player uses, and supplies that puck's stats from
 * a fixed table. GetPuckStatus turns a puck number into a table index and returns the shared
 * PuckStatus in that slot. The single-player puck number and eraser color are saved to
 * PlayerPrefs, as is each of the four multiplayer eraser numbers. Multiplayer eraser colors are
 * held only in a static array, so they start at 0 and are not saved between runs.
 */
using UnityEngine;

/// <summary>
/// One row of puck stats. The constructor fills all six fields at once, and the table in
/// PuckStatusManager builds every row this way.
/// </summary>
public class PuckStatus : MonoBehaviour 
{
	public float mMass;
	public float mSpeed;
	public float mRot;
	public float mEnemyRot;
	public float mEnemySpeed;
	public int mEffectNo;

	//ステータス設定
	public PuckStatus( float _mass, float _speed, float _rot, float _enemyRot, float _enemySpeed, int _effectNo )
	{
		// Arguments come in the order mass, speed, rot, enemyRot, enemySpeed, effectNo, matching
		// the table rows. Speed is assigned before mass here, but that order has no effect.
		mSpeed = _speed;
		mMass = _mass;
		mRot = _rot;
		mEnemyRot = _enemyRot;
		mEnemySpeed = _enemySpeed;
		mEffectNo = _effectNo;
	}
}
/// <summary>
/// Every member is static, so callers use the class directly and do not need a scene instance.
/// </summary>
public class PuckStatusManager : MonoBehaviour 
{
	// DATA KEY
	private static string PREF_PACK_TYPE = "PREF_PACK_TYPE";
	private static string PREF_ERASER_COLOR_TYPE = "PREF_ERASER_COLOR_TYPE";

	/// <summary>
	/// Players 0 to 3 map to these four keys in the multiplayer eraser methods.
	/// </summary>
	private static string ERASER_TYPE_PLAYER1 = "ERASER_TYPE_PLAYER1";
	private static string ERASER_TYPE_PLAYER2 = "ERASER_TYPE_PLAYER2";
	private static string ERASER_TYPE_PLAYER3 = "ERASER_TYPE_PLAYER3";
	private static string ERASER_TYPE_PLAYER4 = "ERASER_TYPE_PLAYER4";

	// ステータス用定数
	// 速度
	public static float PUCK_SPEED_MIN = 100.0f;
	public static float PUCK_SPEED_MAX = 200.0f;
	// 威力
	public static float PUCK_POWER_MIN = 1.0f;
	public static float PUCK_POWER_MAX = 10.0f;
	// 停止
	public static float PUCK_STOCK_MIN = 150.0f;
	public static float PUCK_STOCK_MAX = 200.0f;


	/// <summary>
	/// One color per player for players 0 to 3. It is never written to PlayerPrefs, so values reset
	/// to 0 when the static data is reset.
	/// </summary>
	private static int[] mMultiColorType = new int[4];

	/// <summary>
	/// The members are numbered 0 to 5 in declaration order, so reordering them changes every
	/// stored number.
	/// </summary>
	public enum SPECIAL_ABILITY
	{
		NONE,				//なし
		SPIN_SHOT,			//スピンショット
		MINIMUM,			//最小サイズ
		INVALIDITY_WARP,	//ワープ断絶
		BREAK_CLYSTAL,		//クリスタル破壊
		HEAL_STOCK,			//ストック回復
	}

	//HARDモード用の消しゴム種類のキー
	private static string PREF_HARD_ERASER_TYPE = "PREF_HARD_ERASER_TYPE";

	//「質量、速さ、回転、相手回転、相手速度、エフェクト」の6個設定できるようになっている。
	private static PuckStatus[] mPuckStatus = new PuckStatus[] { 
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//0
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//1
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//2
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//3
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//4
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//5
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//6
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//7
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//8
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//9
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//10
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//11
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//12
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//13
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//14
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//15
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//16
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//17
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//18
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//19
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//20
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//21
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//22
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//23
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//24
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//25
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//26
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//27
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//28
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//29
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//30
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//31
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//32
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//33
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//34
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//35
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//36
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//37
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//38
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//39
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//40
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//41
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//42
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//43
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//44
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//45
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//46
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//47
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//48
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//49
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//50
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//51
		new PuckStatus( 0.2f,  150.0f, 25.0f, 5.0f, 100.0f, 0 ), 	//52
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//53
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//54
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//55
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//56
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//57
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//58
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//59
		new PuckStatus( 0.15f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ),	//60
		new PuckStatus( 0.15f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ), 	//61
		new PuckStatus( 0.2f,  150.0f, 50.0f, 0.0f, 125.0f, 0 ),	//62
		new PuckStatus( 0.2f,  150.0f, 50.0f, 5.0f, 100.0f, 0 ), 	//63
		new PuckStatus( 0.2f,  150.0f, 50.0f, 0.0f, 125.0f, 0 ),	//64
		new PuckStatus( 0.1f,  150.0f, 50.0f, 50.0f, 150.0f, 0 ) 	//65
	};

	// CHARAさん情報
	public static PuckStatus GetPuckStatus(int _no = -1, bool _enemy = false)
	{
		// -1 stands for "use the saved selection", so the number comes from PlayerPrefs instead of
		// the caller.
		if (_no == -1) {
			_no = GetUsePuckNo ();
		}

		// もし敵なら
		if (_enemy) {
			// Maps the number into blocks of six table slots, using the first five of each block.
			// For example, 7 gives 7/5*6 + 7%5 = 6 + 2 = 8, and 9 gives 10. Slots 5, 11, 17 and so
			// on are never reached by enemy lookups.
			_no = _no / 5 * 6 + _no % 5;
		}
				
		// There is no range check, so the final index must lie within the 66 rows (0 to 65) or the
		// array access throws. The same instance goes to every caller, so changing its fields
		// changes the stats for every later lookup.
		return mPuckStatus [_no];
	}

	// 現在装備してるCHARA
	public static int GetUsePuckNo()
	{
		// Returns 0 until a puck number has been saved.
		return PlayerPrefs.GetInt (PREF_PACK_TYPE, 0);
	}

	public static void SetUsePuckNo( int _no )
	{
		PlayerPrefs.SetInt (PREF_PACK_TYPE, _no);
		// Saving right away keeps the choice even if the game exits without a normal shutdown.
		PlayerPrefs.Save ();
	}

	// 使用中の消しゴムの色
	public static int GetUseEraserColor()
	{
		// Returns 0 until a color has been saved.
		return PlayerPrefs.GetInt (PREF_ERASER_COLOR_TYPE, 0);
	}

	public static void SetUseEraserColor( int _type )
	{
		PlayerPrefs.SetInt (PREF_ERASER_COLOR_TYPE, _type);
		// As with the puck number, the color is saved immediately.
		PlayerPrefs.Save ();
	}

	public static int GetMultiUseEraserNo(int _playerNo)
	{
		// Player numbers outside 0 to 3 match no case, so they return this 0.
		int type = 0;

		switch (_playerNo) {
		case 0:
			type = PlayerPrefs.GetInt (ERASER_TYPE_PLAYER1, 0);
			break;
		case 1:
			type = PlayerPrefs.GetInt (ERASER_TYPE_PLAYER2, 0);
			break;
		case 2:
			type = PlayerPrefs.GetInt (ERASER_TYPE_PLAYER3, 0);
			break;
		case 3:
			type = PlayerPrefs.GetInt (ERASER_TYPE_PLAYER4, 0);
			break;
		}
		return type;
	}
	public static void SetMultiUseEraserNo( int _playerNo, int _eraserNo )
	{
		// A player number outside 0 to 3 writes nothing, but Save below still runs.
		switch (_playerNo) {
		case 0:
			PlayerPrefs.SetInt (ERASER_TYPE_PLAYER1, _eraserNo);
			break;
		case 1:
			PlayerPrefs.SetInt (ERASER_TYPE_PLAYER2, _eraserNo);
			break;
		case 2:
			PlayerPrefs.SetInt (ERASER_TYPE_PLAYER3, _eraserNo);
			break;
		case 3:
			PlayerPrefs.SetInt (ERASER_TYPE_PLAYER4, _eraserNo);
			break;
		}
		PlayerPrefs.Save ();
	}

	public static int GetMultiUseEraserColor(int _playerNo)
	{
		// This is the in-memory value only, and it is 0 until it is set. The index must be 0 to 3
		// or the array access throws.
		return mMultiColorType[_playerNo];
	}

	public static void SetMultiUseEraserColor( int _playerNo, int _colorType )
	{
		// Only the current run keeps this value, unlike the eraser number, which is saved.
		mMultiColorType[_playerNo] = _colorType;
	}

}
