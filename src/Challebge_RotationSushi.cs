/*
 * Stage goal check for a trigger zone where the player's eraser must come to rest CLEAR_NUM times.
 * Other objects that enter are registered with a timer. After half a second inside, each loses its
 * parent's rigidbody and is parented under this zone. A static landing count, reset in Awake,
 * rises once per stop inside the zone. Reaching CLEAR_NUM with the eraser stopped inside clears
 * the stage. The manager's restart wait flag is held true from stop check until stop decision. At
 * that point the stage fails if the stock can no longer bring the count up to CLEAR_NUM.
 */
using UnityEngine;
using System.Collections.Generic;

public class Challebge_RotationSushi : MonoBehaviour {
	[SerializeField]
	private int CLEAR_NUM = 3;
	List<GameObject> mObj = new List<GameObject>();
	List<float> mHitTime = new List<float>();
	float mTime = 0.0f;
	bool mStopFlg = false;

	static int mShootNum = 0;

	void Awake(){
		mShootNum = 0;
	}

	void Update(){
		if( SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopCheck() ){
			SingletonCustom<Challenge_PlayerManager>.Instance.SetRestartWaitFlg( true );
			mStopFlg = false;
		}

		for( int i = 0; i < mObj.Count; i ++ ){
			mHitTime[ i ] += Time.deltaTime;
			if( mHitTime[ i ] >= 0.5f ){
				if( mObj[ i ].transform.parent.rigidbody ){
					Destroy( mObj[ i ].transform.parent.rigidbody );
				}
				mObj[ i ].transform.parent = transform;
			}
		}

		if( SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopDecision() ){
			// Example with CLEAR_NUM 3: a stock of 0 and one landing give 0 + 1 + 1 = 2, which is
			// below 3, so the stage fails.
			if( SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum() + 1 + mShootNum < CLEAR_NUM ){
				SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed( true );
			}
			SingletonCustom<Challenge_PlayerManager>.Instance.SetRestartWaitFlg( false );
		}
	}

	void OnTriggerEnter( Collider other ){
		// 対象オブジェクトと登録済みじゃなければ
		if( CheckHitObj( other.gameObject ) && other.transform.parent.tag != Scene_Challenge.TAG_PLAYER ){
			Debug.Log( "Fix" );
			mObj.Add( other.gameObject );
			mHitTime.Add( 0.0f );
		}
	}

	void OnTriggerStay( Collider other ){
		if( other.transform.parent.tag == Scene_Challenge.TAG_PLAYER ){
			if( other.transform.parent.GetComponent<Challenge_Player>().IsStop() && !mStopFlg ) {
				mStopFlg = true;
				mShootNum ++;
			}
			if( mShootNum >= CLEAR_NUM && other.transform.parent.GetComponent<Challenge_Player>().IsStop()  ){
				other.transform.parent.GetComponent<Challenge_Player>().enabled = false;
				if( other.transform.parent.rigidbody ){
					Destroy( other.transform.parent.rigidbody );
				}
				other.transform.parent.parent = transform;
				SingletonCustom<Challenge_StageManager>.Instance.SetGameClear( true );
			}
		}

	}
	
	void OnTriggerExit( Collider other ){
		Debug.Log( "Challenge_ObjectFix : Exit : " + other.gameObject );
		for( int i = 0; i < mObj.Count; i ++ ){
			if( mObj[ i ] == other.gameObject ){
				mObj.RemoveAt( i );
				mHitTime.RemoveAt( i );
			}
		}
	}

	private bool CheckHitObj( GameObject _inObj ){
		for( int i = 0; i < mObj.Count; i ++ ){
			if( mObj[ i ] == _inObj ){
				return false;
			}
		}
		return true;
	}

}
