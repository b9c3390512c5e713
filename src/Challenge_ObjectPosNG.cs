using UnityEngine;

public class Challenge_ObjectPosNG : MonoBehaviour {

    [SerializeField]
    private GameObject[]    mTargetObj;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () 
    {
        // Any listed object at or below this transform's height fails the stage, checked every
        // frame.
        for(int i = 0;i < mTargetObj.Length;i++)
        {
            if(mTargetObj[i].transform.position.y <= transform.position.y)
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameOnceFailed(true);
            }
        }
	}
}
