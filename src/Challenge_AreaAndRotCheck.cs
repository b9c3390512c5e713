/*
 * Clears the stage when the player's eraser has come to rest inside this trigger at an accepted
 * rotation. Only axes whose CHECK_ROT_ flag is set are tested, each against CHECK_ROT with the
 * tolerance in CHECK_ROT_RANGE, through CalcManager.ChackRange.
 */
using UnityEngine;

public class Challenge_AreaAndRotCheck : MonoBehaviour {
	public Vector3 CHECK_ROT;						// 検索角度
	public Vector3 CHECK_ROT_RANGE;					// 検索角度の範囲
	public bool CHECK_ROT_X;						// X軸炉を使用するかどうか
	public bool CHECK_ROT_Y;						// Y軸炉を使用するかどうか
	public bool CHECK_ROT_Z;						// Z軸炉を使用するかどうか

	void Update () {
	} // func

	 // コリジョンに入った
	void OnTriggerEnter( Collider other ){
	} // func

	// コリジョン内にいる間
	void OnTriggerStay( Collider other ){
		Debug.Log( "Stay : " + other.transform.parent.tag );
		if( other.transform.parent.tag == Scene_Challenge.TAG_PLAYER && other.transform.parent.GetComponent<Challenge_Player>().IsStop() ) {
			// A failing axis returns without clearing, so the test repeats every frame the stopped
			// eraser stays inside. With no axis flag set, stopping inside is enough.
			if( CHECK_ROT_X ){
				// Each axis passes within its CHECK_ROT_RANGE of its CHECK_ROT angle.
				if( !CalcManager.ChackRange( other.transform.parent.GetNegativeNumberRotation().x, CHECK_ROT.x, CHECK_ROT_RANGE.x ) ){
					return;
				}
			} // if
			if( CHECK_ROT_Y ){
				if( !CalcManager.ChackRange( other.transform.parent.GetNegativeNumberRotation().y, CHECK_ROT.y, CHECK_ROT_RANGE.y ) ){
					return;
				}
			} // if
			if( CHECK_ROT_Z ){
				if( !CalcManager.ChackRange( other.transform.parent.GetNegativeNumberRotation().z, CHECK_ROT.z, CHECK_ROT_RANGE.z ) ){
					return;
				}
			} // if
			SingletonCustom<Challenge_StageManager>.Instance.SetGameClear( true );
		}
	} // func

	// コリジョンから出る
	void OnTriggerExit( Collider other ){
	} // func
}
