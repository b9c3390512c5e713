using UnityEngine;

public class Challenge_GoOverCheck : MonoBehaviour
{
    public bool LENGTH_FLG;
    public float HIT_LENGTH;
    public bool STOP_FLG;
    [SerializeField]
    private float CLEAR_TIME = -1;
    private float mClearTime;
    private bool mClearFlg;
    [SerializeField]
    private float CLEAR_NEED_NUM;
    private int mClearNum;
    [SerializeField]
    private bool DROP_NG;

    /// <summary>
    /// mSameCheck holds the stock count of the last scored shot, so one shot scores only once
    /// across trigger and collision callbacks. It starts at -3 to differ from any stock value on
    /// the first shot.
    /// </summary>
    private int mSameCheck = -3;

    void Update()
    {

        if (!SingletonCustom<Challenge_PlayerManager>.Instance.IsStockInfinity())
        {
            if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsDrop() ||
                 SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopAfter())
            {
                // Failure fires once the passes so far plus the remaining stock and the current
                // shot cannot reach CLEAR_NEED_NUM; this is skipped while stock is infinite.
                if (mClearNum + SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum() + 1 < CLEAR_NEED_NUM)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                }
            }
        }

        if (DROP_NG)
        {
            if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsDrop())
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
            }
        }

        // mClearFlg is set in OnCollisionStay. The player must then stay stopped or on standby on
        // this object for CLEAR_TIME seconds, and any exit resets the timer.
        if (mClearFlg)
        {
            if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStop() ||
                SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStandby()
                )
            {
                mClearTime += Time.deltaTime;
                if (mClearTime >= CLEAR_TIME)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!LENGTH_FLG)
        {
            if (!STOP_FLG)
            {
                if (mSameCheck != SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum())
                {
                    if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
                    {
                        mClearNum++;
                        if (mClearNum >= CLEAR_NEED_NUM)
                        {
                            SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                        }
                        mSameCheck = SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum();
                    }
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.transform.parent.tag != Scene_Challenge.TAG_PLAYER)
        {
            return;
        }

        if (LENGTH_FLG)
        {
            if (other.transform.parent.GetComponent<Challenge_Player>().IsStop() ||
                other.transform.parent.GetComponent<Challenge_Player>().IsStandby())
            {
                // LENGTH_FLG clears only when the resting player's centre lies within HIT_LENGTH
                // of this object's centre.
                if (Vector3.Distance(transform.position, other.transform.parent.position) <= HIT_LENGTH)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                }
            }
        }
        else
        {
            if (STOP_FLG)
            {
                if (other.transform.parent.GetComponent<Challenge_Player>().IsStop() ||
                    other.transform.parent.GetComponent<Challenge_Player>().IsStandby())
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                }
            }
            else
            {
                if (mSameCheck != SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum())
                {
                    mClearNum++;
                    if (mClearNum >= CLEAR_NEED_NUM)
                    {
                        SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                    }
                    mSameCheck = SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum();

                }
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (!LENGTH_FLG)
        {
            if (!STOP_FLG)
            {
                if (mSameCheck != SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum())
                {
                    if (other.transform.tag == Scene_Challenge.TAG_PLAYER)
                    {
                        mClearNum++;
                        if (mClearNum >= CLEAR_NEED_NUM)
                        {
                            SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                        }
                        mSameCheck = SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum();
                    }
                }
            }
        }
    }

    void OnCollisionStay(Collision other)
    {
        if (other.transform.tag != Scene_Challenge.TAG_PLAYER)
        {
            return;
        }
        if (LENGTH_FLG)
        {
            if (Vector3.Distance(transform.position, other.transform.position) <= HIT_LENGTH)
            {
                if (other.transform.GetComponent<Challenge_Player>().IsStop() ||
                    other.transform.GetComponent<Challenge_Player>().IsStandby())
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                }
            }
            else
            {
                // Drifting beyond HIT_LENGTH cancels any timed clear in progress.
                mClearFlg = false;
                mClearTime = 0.0f;
            }
        }
        else
        {
            Debug.Log("Tag = " + other.transform.tag);

            if (STOP_FLG)
            {
                if (other.transform.GetComponent<Challenge_Player>().IsStop() ||
                    other.transform.GetComponent<Challenge_Player>().IsStandby())
                {
                    // A CLEAR_TIME of zero or less clears at once, and the default of -1 does the
                    // same.
                    if (CLEAR_TIME <= 0.0f)
                    {
                        SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                    }
                    else
                    {
                        // The timer starts only on the first frame of contact, so staying in
                        // contact does not restart it.
                        if (!mClearFlg)
                        {
                            mClearTime = 0.0f;
                            mClearFlg = true;
                        }
                    }
                }


            }
            else
            {
                if (mSameCheck != SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum())
                {
                    mClearNum++;
                    if (mClearNum >= CLEAR_NEED_NUM)
                    {
                        SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                    }
                    mSameCheck = SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum();

                }
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        // Leaving contact with any collider resets the timed clear, not only the player.
        mClearFlg = false;
        mClearTime = 0.0f;
    }
}
