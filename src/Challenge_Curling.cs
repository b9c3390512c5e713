using UnityEngine;
using System.Collections.Generic;
//==============================================
// タイトル：Curling
// 概　　要：Challenge06 判定OBJ
//==============================================
public class Challenge_Curling : MonoBehaviour
{
    private float STOP_SPEED = 0.05f;

    [SerializeField]
    private bool MAIN_PROCESSING;
    [SerializeField]
    private int CLEAR_POINT;
    public int[] GET_POINT;
    private int mTotalePoint = 0;
    private List<GameObject> mInObj = new List<GameObject>();
    public bool STOP_FLG;
    public Challenge_Curling[] mCurlingCircle;

    void Update()
    {
        if (MAIN_PROCESSING)
        {
            // A stock below zero means every shot has been thrown; scoring waits for that and for
            // all stones to settle.
            if (SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum() < 0)
            {
                if (IsAllStop())
                {
                    if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStop())
                    {
                        // The total is rebuilt from scratch on each pass, so the points are always
                        // taken from where the stones lie now.
                        mTotalePoint = 0;
                        mInObj.Clear();

                        for (int i = 0; i < mCurlingCircle.Length; i++)
                        {
                            for (int j = 0; j < mCurlingCircle[i].GetInObj().Count; j++)
                            {
                                // Because mInObj gathers every stone that has been counted, a
                                // stone lying in several overlapping rings scores only for the
                                // first ring in mCurlingCircle order.
                                if (CheckHitObj(mCurlingCircle[i].GetInObj()[j]))
                                {
                                    mInObj.Add(mCurlingCircle[i].GetInObj()[j]);
                                    // GET_POINT is indexed by ring, so it needs at least as many
                                    // entries as mCurlingCircle.
                                    mTotalePoint += GET_POINT[i];
                                }
                            }
                        }

                        Debug.Log("TotalePoint = " + mTotalePoint);
                        if (mTotalePoint >= CLEAR_POINT)
                        {
                            SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                        }
                    }
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        // The parent of the collider is the tracked object, so several child colliders of one
        // eraser add it only once.
        if (CheckHitObj(other.transform.parent.gameObject))
        {
            mInObj.Add(other.transform.parent.gameObject);
            Debug.Log("mInObj " + mInObj.Count + " : " + other.transform.parent.gameObject.GetHashCode());
        }
    }

    void OnTriggerExit(Collider other)
    {
        for (int i = mInObj.Count - 1; i >= 0; i--)
        {
            if (mInObj[i] == other.transform.parent.gameObject)
            {
                mInObj.RemoveAt(i);
                Debug.Log("mInObj " + i + " : " + other.transform.parent.gameObject.GetHashCode());
            }
        }
    }

    private bool IsAllStop()
    {
        for (int i = 0; i < mInObj.Count; i++)
        {
            // Returns false as soon as any tracked object is faster than STOP_SPEED; an empty list
            // returns true.
            if (Vector3.Distance(mInObj[i].rigidbody.velocity, Vector3.zero) > STOP_SPEED)
            {
                return false;
            }
        }
        return true;
    }

    private bool CheckHitObj(GameObject _inObj)
    {
        for (int i = 0; i < mInObj.Count; i++)
        {
            if (mInObj[i] == _inObj)
            {
                Debug.Log("if(mInObj[i].Equals(_inObj))");
                return false;          // まだ存在してるよ
            }
        }
        return true;                      // 存在してないよ
    }
    public List<GameObject> GetInObj()
    {
        return mInObj;
    }
}
