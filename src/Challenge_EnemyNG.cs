using UnityEngine;

//==============================================
// タイトル：Challenge_EnemyNG
// 概　　要：Challenge04 敵判定
//==============================================
public class Challenge_EnemyNG : MonoBehaviour
{
    private bool mNGFlg;
    private bool mTargetNGFlg;
    private float mNGTime;
    [SerializeField]
    private float CHECK_TIME;

    void Update()
    {

        // With CHECK_TIME above zero, contact must last that long before the stage reports a
        // failure, of the whole stage for the target object, else a once-failure; leaving the area
        // resets the timer.
        if (mNGFlg)
        {
            mNGTime += Time.deltaTime;
            if (mNGTime >= CHECK_TIME)
            {
                if (mTargetNGFlg)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                }
                else
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter : " + other.tag);
        if (other.tag == Scene_Challenge.TAG_ENEMY)
        {
            mNGFlg = true;
            // Zero or a negative CHECK_TIME fails the stage at the moment of contact.
            if (CHECK_TIME <= 0)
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
        if (other.tag == Scene_Challenge.TAG_ENEMY)
        {
            mNGFlg = false;
            mNGTime = 0;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        Debug.Log("OnTriggerEnter : " + other.transform.tag);
        // Touching the target object fails the whole stage, while touching an enemy only counts as
        // a once-failure.
        if (other.transform.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mNGFlg = true;
            mTargetNGFlg = true;
            if (CHECK_TIME <= 0)
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.transform.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mNGFlg = false;
            mTargetNGFlg = false;
            mNGTime = 0;
        }
    }
}
