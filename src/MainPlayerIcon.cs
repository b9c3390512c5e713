/*
 * Pulses the icon's x and y scale while the stress flag is set: in two half-sine phases it grows
 * above 1 and back, then shrinks below 1 and back, and it repeats for as long as the flag stays
 * true. SetStressFlg only stores the flag, and Update runs the phases and writes the scale through
 * the shared CalcManager.mCalcVector3.
 */
using UnityEngine;

public class MainPlayerIcon : MonoBehaviour {

	private enum STRESS_TYPE{
		NONE,
		UP,
		DOWN,
	};
	private STRESS_TYPE mStressType;
	private bool mStressFlg;
	private float mStressTime;

	[SerializeField]
	private float STRESS_SCALE = 0.5f;

	[SerializeField]
	private float STRESS_SPEED = 1.0f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		mStressTime += Time.deltaTime * STRESS_SPEED;
		// Clamping at PI makes sin end near 0, so each phase finishes at scale 1; with
		// STRESS_SPEED 1 a phase lasts about 3.14 seconds.
		if( mStressTime > Mathf.PI ) mStressTime = Mathf.PI;

		switch( mStressType ){
		case STRESS_TYPE.NONE:
			if( mStressFlg ){
				mStressTime = 0.0f;
				mStressType = STRESS_TYPE.UP;
			}
			break;
		case STRESS_TYPE.UP:
			// With STRESS_SCALE 0.5 the scale peaks at 1.5 when the time is PI/2.
			CalcManager.mCalcVector3.x = 
				CalcManager.mCalcVector3.y = 1.0f + Mathf.Sin( mStressTime ) * STRESS_SCALE;
			CalcManager.mCalcVector3.z = 1.0f;
			transform.localScale = CalcManager.mCalcVector3;
			if( mStressTime >= Mathf.PI ){
				mStressType = STRESS_TYPE.DOWN;
				mStressTime = 0.0f;
			}
			break;
		case STRESS_TYPE.DOWN:
			// Mirror of the UP phase: with STRESS_SCALE 0.5 the scale dips to 0.5 at PI/2.
			CalcManager.mCalcVector3.x = 
				CalcManager.mCalcVector3.y = 1.0f - Mathf.Sin( mStressTime ) * STRESS_SCALE;
			CalcManager.mCalcVector3.z = 1.0f;
			transform.localScale = CalcManager.mCalcVector3;
			if( mStressTime >= Mathf.PI ){
				mStressType = STRESS_TYPE.NONE;
				mStressTime = 0.0f;
			}
			break;
		}
	}

	/// <summary>
	/// Sets the stress flag.
	/// </summary>
	/// <param name="_flg">If set to <c>true</c> _flg.</param>
	public void SetStressFlg( bool _flg ){
		mStressFlg = _flg;
	}
}
