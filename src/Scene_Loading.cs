using UnityEngine;

public class Scene_Loading : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		// Switches to Scene_Main as soon as this scene wakes.
		Application.LoadLevel("Scene_Main");

	}

}
