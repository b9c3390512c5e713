/*
 * Fails the stage once through SetGameOnceFailed when the player touches this object. For
 * triggers, the tag and Challenge_Player are read from the collider's parent; for solid
 * collisions, from the hit transform itself. With STOP_CHECK_FLG set, contact counts only if the
 * player is already stopped at the moment of entry.
 */
using UnityEngine;

public class Challenge_PlayerNG : MonoBehaviour {

    public bool STOP_CHECK_FLG;

    void OnTriggerEnter (Collider other)
    {
        if(STOP_CHECK_FLG)
        {
            // Only entry is tested, because the Stay callbacks are empty. A player that comes in
            // moving and then stops inside does not fail here.
            if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER &&
            other.transform.parent.GetComponent<Challenge_Player>().IsStop())
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
            }
        }
        else
        {
            if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
            {
                Debug.Log("if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)");
                SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
            }
        }
    }

    void OnTriggerStay (Collider other)
    {
        
    }

    void OnTriggerExit (Collider other)
    {

    }

	void OnCollisionEnter (Collision _col)
    {
        if(STOP_CHECK_FLG)
        {
            if(_col.transform.tag == Scene_Challenge.TAG_PLAYER &&
            _col.transform.GetComponent<Challenge_Player>().IsStop())
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
            }
        }
        else
        {
            if(_col.transform.tag == Scene_Challenge.TAG_PLAYER)
            {
                Debug.Log("if(_col.transform.tag == Scene_Challenge.TAG_PLAYER) : " + _col.gameObject.name);
                SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
            }
        }
	}

    void OnCollisionStay (Collision _col)
    {

    }

    void OnCollisionExit (Collision _col)
    {

    }
}
