using UnityEngine;
using System.Collections.Generic;
//==============================================
// タイトル：Challenge_GetPoint
// 概　　要：Challenge09 判定OBJ
//==============================================
public class Challenge_GetPoint : MonoBehaviour
{

    private float STOP_SPEED = 0.05f;

    [SerializeField]
    private int GET_POINT;
    private List<GameObject> mInObj = new List<GameObject>();
    private int mInFlg;
    public bool STOP_FLG;
    // Use this for initialization
    void Awake()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerStay(Collider other)
    {
        // The first block adds any player-tagged collider whose parent has a rigidbody, which
        // already covers the cases the second block adds.
        if (other.tag == Scene_Challenge.TAG_PLAYER)
        {
            if (other.transform.parent.rigidbody)
            {
                if (CheckHitObj(other.gameObject))
                {
                    mInObj.Add(other.gameObject);
                }
            }
        }

        if (other.tag == Scene_Challenge.TAG_PLAYER)
        {
            if (other.transform.parent.rigidbody)
            {
                if (!other.transform.parent.GetComponent<Challenge_Player>())
                {
                    if (CheckHitObj(other.gameObject))
                    {
                        mInObj.Add(other.gameObject);
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!CheckHitObj(other.gameObject))
        {
            mInObj.Remove(other.gameObject);
        }
    }

    private bool CheckHitObj(GameObject _inObj)
    {
        for (int i = 0; i < mInObj.Count; i++)
        {
            if (mInObj[i] == _inObj)
            {
                return false;          // まだ存在してるよ
            }
        }
        return true;                      // 存在してないよ
    }
    public int GetPoint()
    {
        // Score is the number of distinct colliders inside the area multiplied by GET_POINT.
        return mInObj.Count * GET_POINT;
    }
}
