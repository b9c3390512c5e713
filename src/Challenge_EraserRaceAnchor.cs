using UnityEngine;

//==============================================
// タイトル：Challenge_EraserRaceAnchor
// 概　　要：Challenge14 なな消しまあでぃ経路アンカー
//==============================================
public class Challenge_EraserRaceAnchor : MonoBehaviour
{
    private bool mStayFlg;
    private GameObject mStayObj;

    void LateUpdate()
    {
        // Cleared at the end of each frame and set again by OnTriggerStay, so every Update of the
        // frame sees the occupant from its physics step. If several enemies overlap, the last one
        // reported wins.
        mStayFlg = false;
        mStayObj = null;

    }

    public bool IsStay()
    {
        return mStayFlg;
    }

    public GameObject GetStayObj()
    {
        return mStayObj;
    }

    void OnTriggerStay(Collider _collider)
    {
        if (_collider.transform.parent.tag == Scene_Challenge.TAG_ENEMY)
        {
            mStayObj = _collider.transform.parent.gameObject;
            mStayFlg = true;
        }
    }
}
