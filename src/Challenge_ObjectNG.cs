/*
 * Fails the stage when an object tagged TAG_TARGET_OBJ stays in contact for CHECK_TIME seconds.
 * Leaving resets the timer. A CHECK_TIME of zero or less fails at once on entry: through
 * SetGameOnceFailed for triggers, through SetGameFailed for solid collisions.
 */
using UnityEngine;

public class Challenge_ObjectNG : MonoBehaviour {

    private bool mNGFlg = false;
    /// <summary>
    /// Seconds of unbroken contact. For example, CHECK_TIME 1.5 at 60 frames per second is reached
    /// after about 90 frames. SetGameOnceFailed is then called again every frame while contact
    /// lasts.
    /// </summary>
    private float mNGTime = 0.0f;

    [SerializeField]
    private float   CHECK_TIME;

	// Update is called once per frame
	void Update () {
        if(mNGFlg)
        {
            mNGTime += Time.deltaTime;
            if(mNGTime >= CHECK_TIME)
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter : " + other.tag);
        if(other.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mNGFlg = true;
            if(CHECK_TIME <= 0.0f)
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mNGFlg = false;
            mNGTime = 0.0f;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        Debug.Log("OnTriggerEnter : " + other.transform.tag);
        if(other.transform.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mNGFlg = true;
            if(CHECK_TIME <= 0.0f)
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        if(other.transform.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mNGFlg = false;
            mNGTime = 0.0f;
        }
    }
}
