/*
 * Sweeps a spotlight by moving its target object with iTween to random points around this object,
 * and aims the light at the target every frame. A new point is chosen each time the previous
 * move's time runs out.
 */
using UnityEngine;

public class Challenge_SpotLight : SingletonCustom<Challenge_SpotLight>
{
	[SerializeField] private Vector2 STOP_RANGE;
	[SerializeField] private GameObject mSpotTarget;
	[SerializeField] private Light mSpotLight;
	[SerializeField] private float MOVE_SPEED;
	[SerializeField] private float RESET_LENGTH;
	private Vector3 mMovePos;
	private float mMoveTime;
	
	void Start()
	{
		SetSpotTarget ();
	}
	
	void Update ()
	{
		mMoveTime -= Time.deltaTime;
		if (mMoveTime < 0f) {
			SetSpotTarget();
		}
		
		mSpotLight.transform.LookAt (mSpotTarget.transform);
	}
	
	private void SetSpotTarget()
	{
		// Points within ±STOP_RANGE are drawn until one lies at least RESET_LENGTH from the
		// target's current position, so every move covers a visible distance.
		do{
			CalcManager.mCalcVector3.x = Random.Range (-STOP_RANGE.x, STOP_RANGE.x);
			CalcManager.mCalcVector3.z = Random.Range (-STOP_RANGE.y, STOP_RANGE.y);
			CalcManager.mCalcVector3.y = 0f;
			mMovePos = CalcManager.mCalcVector3;
		}while(Vector3.Distance(CalcManager.mVector3Zero, mMovePos + transform.position - mSpotTarget.transform.position) < RESET_LENGTH);
		// Move time is distance over MOVE_SPEED: 6 units at speed 2 gives 3 seconds, which is also
		// when Update picks the next point.
		mMoveTime = Vector3.Distance (CalcManager.mVector3Zero, mMovePos + transform.position - mSpotTarget.transform.position) / MOVE_SPEED;
		
		//絶対座標に変換
		mMovePos.x += transform.position.x;
		mMovePos.z += transform.position.z;
		// The target keeps its current height, and only x and z are tweened.
		mMovePos.y = mSpotTarget.transform.position.y;
		
		iTween.MoveTo (mSpotTarget, iTween.Hash (iTween.PARAM_LIST.X, mMovePos.x, iTween.PARAM_LIST.Z, mMovePos.z, iTween.PARAM_LIST.TIME, mMoveTime, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine));
	}
}
