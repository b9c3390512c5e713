/*
 * Sets the 3D camera's z to SCROLL_OFFSET past the player's eraser at Start, then each frame moves
 * the camera along its own up axis by part of the remaining z gap.
 */
using UnityEngine;

public class Challenge_CameraFlattery : MonoBehaviour {
	//	スクロール速度
	[SerializeField,Label("スクロール速度")] float SCROLL_SPEED = 1.0f;
	float SCROLL_OFFSET		= 2.0f;

	public void Start()
	{
		CalcManager.mCalcVector3 = SingletonCustom<Challenge_PlayerManager>.Instance.Get3DCamera().transform.position;
		CalcManager.mCalcVector3.z = SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.position.z + SCROLL_OFFSET;
		SingletonCustom<Challenge_PlayerManager>.Instance.Get3DCamera().transform.position = CalcManager.mCalcVector3;
	}

	/// <summary>
	/// Step = gap × SCROLL_SPEED × deltaTime, so a 0.5 gap at speed 1 over 0.02 s moves 0.01.
	/// </summary>
	void Update ()
	{
		//	SCROLL_SPEED倍で座標を計算
		SingletonCustom<Challenge_PlayerManager>.Instance.Get3DCamera().transform.Translate(0,
				(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.position.z + SCROLL_OFFSET -
				SingletonCustom<Challenge_PlayerManager>.Instance.Get3DCamera().transform.position.z) * SCROLL_SPEED * Time.deltaTime, 0);
	}
}
