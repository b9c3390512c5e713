using UnityEngine;

//==============================================
// タイトル：Challenge_GateBall
// 概　　要：Challenge17　ゲート玉判定処理
//==============================================
public class Challenge_GateBall : MonoBehaviour
{
    [SerializeField]
    private bool MAIN_PROCESS;
    [SerializeField]
    private bool GATE_PROCESS;

    public Challenge_GateBall [] mGate;
    public GameObject mTarget;
    private int mGateNo;

    [SerializeField]
    private bool STOP_FLG;
    private bool mPassFlg;
    public bool IsPass()
    {
        return mPassFlg;
    }

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (MAIN_PROCESS)
        {
            // Gates have to be passed in array order: reaching a later gate before the expected
            // one fails the stage, while passing the expected one moves mGateNo forward.
            for (int i = 0; i < mGate.Length; i++ )
            {
                if (mGate[i].IsPass())
                {
                    if (i > mGateNo)
                    {
                        SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                    }

                    if (i == mGateNo)
                    {
                        mGateNo++;
                    }
                }
            }

            // This is true once the target's x rotation falls between 45° and 315° while its z
            // rotation stays within 45° of upright. At that point the run is judged: all gates
            // passed clears it, otherwise it fails.
            if (!(mTarget.transform.GetNegativeNumberRotation().x < 45f) &&
                !(mTarget.transform.GetNegativeNumberRotation().x > 315f) &&
                (mTarget.transform.GetNegativeNumberRotation().z < 45f ||
                mTarget.transform.GetNegativeNumberRotation().z > 315f))
            {
                Debug.Log("mGateNo = " + mGateNo);

                if (mGateNo >= mGate.Length)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                }
                else
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Colliders are tested both on themselves and on their parent, so a player collider that
        // sits directly on the player or on a child of it both count.
        if (STOP_FLG)
        {
            if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
            {
                if (other.transform.parent.GetComponent<Challenge_Player>().IsStop())
                {
                    mPassFlg = true;
                }
            }
        }
        else
        {
            if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
            {
                mPassFlg = true;
            }
        }
        if (STOP_FLG)
        {
            if (other.transform.tag == Scene_Challenge.TAG_PLAYER)
            {
                if (other.transform.GetComponent<Challenge_Player>().IsStop())
                {
                    mPassFlg = true;
                }
            }
        }
        else
        {
            if (other.transform.tag == Scene_Challenge.TAG_PLAYER)
            {
                mPassFlg = true;
            }
        }

    }

}
