using UnityEngine;

/// <summary>
/// Fails the stage while the player's own eraser is at or below this transform's height.
/// </summary>
public class Challenge_PlayerPosNG : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.position.y <= transform.position.y)
        {
            SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
        }
	}
}
