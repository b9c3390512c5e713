using UnityEngine;
using System.Collections.Generic;

//==============================================
// タイトル：Challenge_BasketShoot
// 概　　要：Challenge03 最大シュート回数判定
//==============================================
public class Challenge_BasketShoot : MonoBehaviour
{

    [SerializeField]
    private int CLEAR_NUM;          // クリア必要回数

    private int mShootNum;          // 打った回数
    private List<GameObject> mObj = new List<GameObject>();         // 当たったOBJ
    private List<float> mHitTime = new List<float>();               // 当たった経過時間
    private float mTime;
    private bool mStopFlg;
    void Update()
    {
        if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStandby())
        {
            // Re-arming here lets each new shot add at most one to mShootNum, however many frames
            // the eraser rests in the trigger.
            mStopFlg = false;
        }

        if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopCheck())
        {
            SingletonCustom<Challenge_PlayerManager>.Instance.SetRestartWaitFlg(true);
        }

        // IN演出
        for (int i = 0; i < mObj.Count; i++)
        {
            // Each entry of mHitTime ages in step with the object at the same index in mObj, so
            // both lists must always be added to and removed from together.
            mHitTime[i] += Time.deltaTime;
            if (mHitTime[i] >= 0.1f)
            {
                // Dropping the rigidbody and reparenting to this basket makes the object that fell
                // in ride along with the basket instead of being simulated on its own.
                if (mObj[i].transform.parent.rigidbody)
                {
                    Destroy(mObj[i].transform.parent.rigidbody);
                }
                mObj[i].transform.parent = this.transform;
            }
        }

        if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopDecision())
        {
            // Failure fires once the shots already scored plus every shot still possible cannot
            // reach CLEAR_NUM; the +1 counts the shot in flight. Example: 1 scored, 2 in stock,
            // CLEAR_NUM 5 gives 1+2+1 = 4 < 5, so the stage fails.
            if (SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum() + 1 + mShootNum < CLEAR_NUM)
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
            }
            SingletonCustom<Challenge_PlayerManager>.Instance.SetRestartWaitFlg(false);
        }

        if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsDrop())
        {
            SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {

        // The player eraser is left out of mObj; it is scored in OnTriggerStay instead.
        if (CheckHitObj(other.gameObject) && other.transform.parent.tag != Scene_Challenge.TAG_PLAYER)
        {
            mObj.Add(other.gameObject);
            mHitTime.Add(0);
        }
    }

    void OnTriggerStay(Collider other)
    {

        if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
        {
            if (other.transform.parent.GetComponent<Challenge_Player>().IsStop())
            {
                if (!mStopFlg)
                {
                    mStopFlg = true;
                    // A shot only counts once the player eraser has come to rest inside the
                    // trigger.
                    mShootNum++;
                }

                if (mShootNum >= CLEAR_NUM)
                {
                    // On clear the player is disabled, stripped of its rigidbody and parented to
                    // the basket, so it stays in place and cannot trigger anything further.
                    other.transform.parent.GetComponent<Challenge_Player>().enabled = false;
                    if (other.transform.parent.rigidbody)
                    {
                        Destroy(other.transform.parent.rigidbody);
                    }
                    other.transform.parent.transform.parent = this.transform;
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        for (int i = 0; i < mObj.Count; i++)
        {
            if (mObj[i] == other.gameObject)
            {
                // After RemoveAt the next element slides into index i and is skipped; this only
                // holds while CheckHitObj keeps mObj free of duplicates.
                mObj.RemoveAt(i);
                mHitTime.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Returns true when the object is not yet tracked, so the call reads as "may be added".
    /// </summary>
    private bool CheckHitObj(GameObject _inObj)
    {
        for (int i = 0; i < mObj.Count; i++)
        {
            if (mObj[i] == _inObj)
            {
                return false;          // まだ存在してるよ
            }
        }
        return true;                      // 存在してないよ
    }
}
