/*
 * Runs in one of two modes, chosen per instance by MAIN_PROCESSING. The main instance waits until
 * the player's eraser is stopped or on standby, then clears the stage once every invader in
 * mObject reports IsIncapacitated. Every other instance is an invader. After the game start flag
 * is set, each invader drives its rigidbody toward MOVE_ANCHOR and turns toward it, until it
 * latches itself out of play.
 */
using UnityEngine;

public class Challenge_InvasionDefense : MonoBehaviour {

    [SerializeField]
    private bool MAIN_PROCESSING = false;
    public  Challenge_InvasionDefense[] mObject;

    [SerializeField]
    private Transform   MOVE_ANCHOR;
    [SerializeField]
    private float       MOVE_SEED;
    [SerializeField]
    private Challenge_Object    mChallengeObject;

    /// <summary>
    /// Latched: nothing here sets it back to false, so an invader that has fallen stops moving and
    /// turning for good.
    /// </summary>
    private bool        mIncapacitated = false;

    [SerializeField]
    private float       CHECK_ROT_RANGE;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(MAIN_PROCESSING)
        {
            if(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStop() ||
                SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStandby())
            {
                // A single active invader makes the main instance return and try again next frame.
                // An empty mObject lets clear fire as soon as the eraser stops.
                for(int i = 0;i < mObject.Length;i++)
                {
                    if(!mObject[i].IsIncapacitated())
                    {
                        return;
                    }
                }
                
                SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
            }
        }
        else
        {
            if(mIncapacitated)
            {
                return;
            }

            if(!SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg())
            {
                return;
            }

            CalcManager.mCalcVector3 = Vector3.Normalize(MOVE_ANCHOR.position - transform.position);
            CalcManager.mCalcVector3.y = 0.0f;
            // Velocity is refilled only when its speed falls below MOVE_SEED, so faster motion
            // from hits is kept. For example, with MOVE_SEED 2 and a speed of 1.5, velocity is
            // reset to 2 along the flattened anchor direction.
            if(Vector3.Distance(rigidbody.velocity, CalcManager.mVector3Zero) < MOVE_SEED)
            {
                rigidbody.velocity = CalcManager.mCalcVector3 * MOVE_SEED;
                Debug.Log("rigidbody.velocity = " + rigidbody.velocity);
            }

            CalcManager.mCalcVector3 = transform.rotation.eulerAngles;
            // Only yaw is eased, 10 percent of the way toward the anchor each frame. Pitch and
            // roll keep their current values, so tipping over stays measurable in the check below.
            CalcManager.mCalcVector3.y = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MOVE_ANCHOR.position - transform.position), 0.1f).eulerAngles.y;
            transform.rotation = Quaternion.Euler(CalcManager.mCalcVector3);

            if(mChallengeObject.IsDrop() || CalcManager.ChackRange(transform.GetNegativeNumberRotation().z, 180.0f, CHECK_ROT_RANGE))
            {
                Debug.Log("GetNegativeNumberRotation().z = " + transform.GetNegativeNumberRotation().z);
                mIncapacitated = true;
            }
        }
	}

    public bool IsIncapacitated()
    {
        return mIncapacitated;
    }
}
