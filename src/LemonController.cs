/*
 * Gathers this object's direct children at start. In the eraser select scene it makes their
 * physics kinematic; elsewhere it detaches them to the scene root. On destroy, it destroys any of
 * them still alive.
 */
using UnityEngine;

public class LemonController : MonoBehaviour {

	public GameObject[] objs;

	// Use this for initialization
	void Start () {
		//シーンを調べる
		if(SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.ERASER_SELECT)){	//消しゴムセレクト
			//子オブジェクトの数を調べる
			objs = new GameObject[transform.childCount];
			//objsに子オブジェクトを取り込む
			for(int ii = 0; ii < objs.Length; ii++){
				objs[ii] = transform.GetChild(ii).gameObject;
			}

			//子オブジェクトたちのisKinematicをtrueにする(物理演算を受けないに変更)
			for(int ii = 0; ii < objs.Length; ii++){
				// Expects every child to have a Rigidbody.
				objs[ii].rigidbody.isKinematic = true;
			}

		}	
		else{//ゲーム中の場合は親の影響に受けないように
			//子オブジェクトの数を調べる
			objs = new GameObject[transform.childCount];
			//objsに子オブジェクトを取り込む
			for(int ii = 0; ii < objs.Length; ii++){
				objs[ii] = transform.GetChild(ii).gameObject;
			}
			
			//子オブジェクトたちの親子関係を切る
			for(int ii = 0; ii < objs.Length; ii++){
				//親への参照をnullで上書きして親子関係を解除する
				objs[ii].transform.parent = null;	
			}
		}
	}
	
	void OnDestroy () {
		// Detached children no longer go away with their former parent, so they are destroyed
		// here; Unity's equality reports already-destroyed children as null.
		for(int ii = 0; ii < objs.Length; ii++){
			if(objs[ii] != null){		//まだ生きていたら
				Destroy(objs[ii]);
			}
		}
	}
}
