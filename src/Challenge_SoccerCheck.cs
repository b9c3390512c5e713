/*
 * Clears the stage once an object tagged TAG_TARGET_OBJ has stayed in this trigger for CHECK_TIME
 * seconds, one by default. Leaving resets the timer, so the stay must be unbroken. SetGameClear is
 * then called every frame until the object leaves.
 */
using UnityEngine;

public class Challenge_SoccerCheck : MonoBehaviour {

    private bool mGoalFlg = false;
    private float mGoalTime = 0.0f;

    [SerializeField]
    private float   CHECK_TIME = 1.0f;

	// Update is called once per frame
	void Update () {
        if(mGoalFlg)
        {
            mGoalTime += Time.deltaTime;
            if(mGoalTime >= CHECK_TIME)
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mGoalFlg = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == Scene_Challenge.TAG_TARGET_OBJ)
        {
            mGoalFlg = false;
            mGoalTime = 0.0f;
        }
    }
}
