using UnityEngine;

/// <summary>
/// Stage clear once the player has stopped and every target reports it was erased; with an empty
/// list, clear comes on the first stop.
/// </summary>
public class Challenge_AllDelete : MonoBehaviour {
	public Challenge_DeleteObj[] mTarget;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if( !SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStop() ){ return; }
		for( int i = 0; i < mTarget.Length; i ++ ){
			if( !mTarget[ i ].IsErase() ){
				return;
			}
		}
		SingletonCustom<Challenge_StageManager>.Instance.SetGameClear( true );
	} // func
}
