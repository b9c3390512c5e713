/*
 * Tracks one physical board object through a state machine from its base class. It starts in stop
 * check and enters stop once linear speed is at most 0.1 and angular speed at most 0.05. It
 * returns to stop check when either speed goes above 0.1. Touching a GoalCheck object while
 * stopped, checking or standing by moves it to the drop state and calls the overridable Drop hook,
 * which can fail the game or play a death effect. Objects flagged fall-NG fail the game when their
 * rotation leaves the allowed range during stop check.
 */
using UnityEngine;

public class Challenge_Object : StateBaseClass {
	enum OBJECT_TYPE
	{
		TAG_OBJ_NORMAL,
		TAG_OBJ_PLASTIC,
		TAG_OBJ_WOODEN,
		TAG_OBJ_METAL,
		TAG_OBJ_HEAVY,
		TAG_OBJ_LIGHT,
	};

	/// <summary>
	/// Entering stop needs angular speed at or below half this value, but leaving needs more than
	/// the full value. Angular jitter between 0.05 and 0.1 therefore does not flip a stopped object
	/// back.
	/// </summary>
	private float STOP_SPEED = 0.1f;

	// 落下したか判定する変数
	private bool mDropFlg;
	[Label("落下不可フラグ")] [SerializeField] private bool DROP_NG_FLG;
	[Label("落下時エフェクトフラグ")] [SerializeField] private bool DEATH_EFFECT_FLG;
	[Label("落下時エフェクト")] [SerializeField] private ParticleSystem mDeathEffect;
	[Label("転倒NGフラグ")] [SerializeField] private bool FALL_NG_FLG;
	[Label("倒れる判定")] [SerializeField] private Vector3 FALL_CHECK_ROT;
	[Label("オブジェクトタイプ")] [SerializeField] private OBJECT_TYPE mObjectType;
	[Label("接触により不可視化")] [SerializeField] private bool HIT_INVISIBLE;
	[Label("接触時エフェクトフラグ")] [SerializeField] private bool HIT_EFFECT_FLG;
	[Label("接触時エフェクト")] [SerializeField] private ParticleSystem mHitEffect;

	// Use this for initialization
	void Start () 
	{
		STATE_STOP_CHECK ();
	}

	void StateStandbyInit()
	{
	}
	
	void StateStandby()
	{
		Debug.Log ("Standby");
	}
	
	public bool IsStandby()
	{
		return IsState (StateStandby);
	}

	public void STATE_STOP_CHECK()
	{
		SetState (StateStopCheck, true);
	}
	
	void StateStopCheck()
	{
		//速度が止まったか判定
		if (CalcManager.Length (CalcManager.mVector3Zero, gameObject.rigidbody.velocity) <= STOP_SPEED &&
		    CalcManager.Length (CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity) <= STOP_SPEED * 0.5f) {
			SetState (StateStopInit, StateStop, false);
		}

		if (FALL_NG_FLG) {
			// An axis passes when its rotation is below FALL_CHECK_ROT or above 360 minus it. With
			// 30 on x, 20 and 345 pass but 40 fails. This runs only while in stop check, so a
			// stopped object is not tested.
			if (!((TransformExtension.GetNegativeNumberRotation (transform).x < FALL_CHECK_ROT.x || TransformExtension.GetNegativeNumberRotation (transform).x > 360f - FALL_CHECK_ROT.x) &&
			    (TransformExtension.GetNegativeNumberRotation (transform).y < FALL_CHECK_ROT.y || TransformExtension.GetNegativeNumberRotation (transform).y > 360f - FALL_CHECK_ROT.y) &&
			    (TransformExtension.GetNegativeNumberRotation (transform).z < FALL_CHECK_ROT.z || TransformExtension.GetNegativeNumberRotation (transform).z > 360f - FALL_CHECK_ROT.z))) {
				SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed (true);
			}
		}
	}
	
	public bool IsStopCheck()
	{
		return IsState (StateStopCheck);
	}
	
	void StateStopInit()
	{
		Debug.Log ("Stop");
	}
	
	void StateStop()
	{
		//速度が動いているか判定
        if (CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) > STOP_SPEED 
            || CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity) > STOP_SPEED)
		{
			SetState (StateStopCheck, true);
		}
	}
	
	public bool IsStop()
	{
		return IsState (StateStop);
	}

	void OnCollisionEnter(Collision col)
	{
		// Field contacts return early, so resting on the board never counts as a drop.
		if (col.gameObject.tag == "Field") {
			return;
		}

		if (col.gameObject.tag == "GoalCheck") {
			// Only these three states can drop, so an object already in the drop state is not
			// dropped twice.
			if (IsStopCheck () == true || IsStop () == true || IsStandby () == true) {

				SetState (StateDropInit, StateDrop, false);

				Drop ();

				if (DROP_NG_FLG == true) {
					Debug.Log ("if(DROP_NG_FLG)");
					SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed (true);
				}

				if (DEATH_EFFECT_FLG == true && mDeathEffect != null) {
					mDeathEffect.transform.parent = SingletonCustom<Challenge_PlayerManager>.Instance.transform;
					mDeathEffect.transform.position = transform.position;
					mDeathEffect.transform.rotation = Quaternion.Euler (new Vector3(-90f, 0f, 0f));
					mDeathEffect.Play();
				}
			}
		}
	}

	void OnTriggerEnter(Collider _col)
	{
		// Hiding happens only for player-tagged triggers when HIT_INVISIBLE is set.
		if (HIT_INVISIBLE == true && _col.tag == Scene_Challenge.TAG_PLAYER) {
			gameObject.SetActive (false);

			if(HIT_EFFECT_FLG == true){
				// The hit effect is placed under this object's parent before playing, so it is not
				// under the object just deactivated.
				mHitEffect.transform.parent = transform.parent;
				mHitEffect.Play ();
			}
		}
	}

	/// <summary>
	/// Empty hook called when the object drops; subclasses can override it.
	/// </summary>
	public virtual void Drop()
	{
	}

	void StateDropInit()
	{
	}
	
	void StateDrop()
	{
	}
	
	public bool IsDrop()
	{
		return IsState (StateDrop);
	}
}
