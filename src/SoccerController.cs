/*
 * In the eraser-select scene, makes the rigidbody kinematic at start so physics doesn't move it.
 */
using UnityEngine;

public class SoccerController : MonoBehaviour {

	void Start () {
		if(SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.ERASER_SELECT)){
			gameObject.rigidbody.isKinematic = true;
		}
	
	}
}
