/*
 * Holds a stage's spawn anchors for each player count, its camera position and its per-round
 * materials, and hands them to callers.
 */
using UnityEngine;

public class Main_Stage : MonoBehaviour {

	public Vector3 mCameraPos;

	[SerializeField] private Renderer[]				deskRenderer			= null;								// stage_gimmick_desk_02に乗ってる床

	/// <summary>
	/// One anchor per player; GetCreateEraserTransform picks the array that matches the player
	/// count.
	/// </summary>
	public Transform[]	createAnchor2Player	= new Transform[2];
	public Transform[]	createAnchor3Player	= new Transform[3];
	public Transform[]	createAnchor4Player	= new Transform[4];

	[SerializeField] private Material[]				deskMaterial				= new Material[3];							// stage_gimmick_desk_02に乗ってる床
	[SerializeField] private Material[]				floorMaterial				= new Material[3];							// ステージ
	[SerializeField] private Material[]				InstructionCardMaterial		= new Material[3];			// ステージ

	//---------------------------------
	// 説明：生成アンカーの取得
	// 引数：プレイヤー人数
	//---------------------------------
	public Transform GetCreateEraserTransform( int _PlayerNum, int _PlayerNo ){
		// Example: 3 players and player 1 return createAnchor3Player[1]; any count other than 2, 3
		// or 4 logs a message and returns null, so callers must handle null.
		switch( _PlayerNum ){
		case 2:	return createAnchor2Player[ _PlayerNo ];
		case 3:	return createAnchor3Player[ _PlayerNo ];
		case 4:	return createAnchor4Player[ _PlayerNo ];
		default:	Debug.Log( "プレイヤーの人数が正しくありません" );	return null;
		}
	}

	//---------------------------------
	// 説明：カメラ座標を取得
	// 引数：
	//---------------------------------
	public Vector3 GetCameraPos(){
		return mCameraPos;
	}


	//---------------------------------
	// 説明：移動する机の材質を設定（各エリア専用。ジャンル回転の部分とは別）
	// 引数：
	//---------------------------------
	public void SetDeskMaterial( int roundNo ){
	}

	//---------------------------------
	// 説明：床の材質を取得
	// 引数：
	//---------------------------------
	public Material GetFloorMaterial( int roundNo ){
		// roundNo indexes floorMaterial directly, so with the default size of 3 it must be 0 to 2
		// unless the array is resized in the inspector.
		return floorMaterial[ roundNo ];
	}
}
