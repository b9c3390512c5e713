using UnityEngine;
using System.Collections.Generic;

//==============================================
// タイトル：Challenge_EraserRace
// 概　　要：Challenge14 なな消しまあでぃ判定OBJ
//==============================================
public class Challenge_EraserRace : MonoBehaviour
{
    [SerializeField]
    private bool CLEAR_AREA;
    [SerializeField]
    private bool MIDDLE_AREA;
    [SerializeField]
    private Challenge_EraserRace mClearArea;
    private bool mPlayerMiddleFlg;
    private List<GameObject> mEnemy = new List<GameObject>();
    void OnTriggerEnter(Collider other)
    {
        if (CLEAR_AREA)
        {
            // A goal only counts when the eraser crosses moving in +z, after it has passed the
            // middle area moving in -z.
            if (other.transform.parent.rigidbody.velocity.z > 0)
            {
                if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
                {
                    if (mPlayerMiddleFlg)
                    {
                        SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                    }
                }
                else
                {
                    // An opponent reaching the goal fails the stage only if it passed the middle
                    // area first.
                    if (CheckGoalEnemy(other.transform.parent.gameObject))
                    {
                        SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                    }
                }
            }
            return;
        }

        if (MIDDLE_AREA)
        {
            if (other.transform.parent.rigidbody.velocity.z < 0)
            {
                // The middle area switches the clear area on and records who came through. Every
                // eraser passing goes into mEnemy, the player included, but a player is handled by
                // its tag before that list is consulted.
                mClearArea.gameObject.SetActive(true);
                if (other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
                {
                    mClearArea.SetPlayerMiddleFlg(true);
                }
                mClearArea.AddEnemyObj(other.transform.parent.gameObject);
            }
            return;
        }
    }

    public void SetPlayerMiddleFlg(bool _flg)
    {
        mPlayerMiddleFlg = _flg;
    }

    public void AddEnemyObj(GameObject _obj)
    {
        mEnemy.Add(_obj);
    }

    private bool CheckGoalEnemy(GameObject _obj)
    {
        for (int i = 0; i < mEnemy.Count; i++)
        {
            if (mEnemy[i] == _obj)
            {
                return true;
            }
        }
        return false;
    }
}
