using UnityEngine;

/// <summary>
/// Target or obstacle of a mini game, after Challenge_Object: stop check, stop, and drop on the
/// goal check.
/// </summary>
public class MiniGame_Object : StateBaseClass
{
	private float STOP_SPEED = 0.1f;	//停止判定の速さ

	void Start()
	{
		SetState( StateStopCheck, true );
	}

	void StateStopCheck()
	{
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) <= STOP_SPEED &&
		    CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity ) <= STOP_SPEED * 0.5f ){
			SetState( StateStop );
		}
	}

	void StateStop()
	{
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) > STOP_SPEED
		    || CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity ) > STOP_SPEED ){
			SetState( StateStopCheck, true );
		}
	}

	public bool IsStop()
	{
		return IsState( StateStop );
	}

	void StateDrop()
	{
	}

	public bool IsDrop()
	{
		return IsState( StateDrop );
	}

	void OnCollisionEnter( Collision col )
	{
		if( col.gameObject.tag == "GoalCheck" && !IsDrop() ){
			SetState( StateDrop, true );
		}
	}
}
