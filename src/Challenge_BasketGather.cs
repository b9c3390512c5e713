/*
 * Singleton trigger that counts the distinct target-tagged objects currently inside it.
 * OnTriggerStay adds an object once, because CheckHitObj returns true only when it is not yet
 * listed. OnTriggerExit removes it, and GetGatherNum reports the list size.
 */
using UnityEngine;
using System.Collections.Generic;

public class Challenge_BasketGather : SingletonCustom<Challenge_BasketGather> {
	private List<GameObject> mInObj = new List<GameObject>();
	void Awake(){
		Debug.Log( "Challenge_BasketGather" );
		mInObj.Clear();
	} // func

	void OnTriggerStay( Collider other ){
		if( other.tag == Scene_Challenge.TAG_TARGET_OBJ && CheckHitObj( other.gameObject ) ){
			Debug.Log( "Gather" );
			mInObj.Add( other.gameObject );
		}
	} // func

	void OnTriggerExit( Collider other ){
		if( other.tag == Scene_Challenge.TAG_TARGET_OBJ ){
			for( int i = 0; i < mInObj.Count; i ++ ){
				if( mInObj[ i ] == other.gameObject ){
					mInObj.RemoveAt( i );
				}
			}
		}
	}

	// 引数に渡されたGameObjectが登録済みかどうかを調べる
	private bool CheckHitObj( GameObject _inObj ){

		for( int i = 0; i < mInObj.Count; i ++ ){
			if( mInObj[ i ] == _inObj ){
				return false;
			}
		}
		return true;
	}

	public int GetGatherNum(){
		return mInObj.Count;
	}
}
