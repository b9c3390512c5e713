/*
 * Marks the player's eraser as stopped while it sits in this trigger, either at once or after a
 * contact time; with LENGTH_FLG it instead declares the stage cleared when a stopped eraser lies
 * within HIT_LENGTH of this object's centre. Unless NOT_FINISH_INVISIBLE is set, the object hides
 * itself once the player manager reports the finish.
 */
using UnityEngine;

public class Challenge_DirectStop : MonoBehaviour {
	//	指定距離でストップチェックを行うかどうか
	public bool LENGTH_FLG;
	public float HIT_LENGTH;

	float mContactTime;
	bool mContactFlg;
	[SerializeField] bool TIME_CHECK_FLG;
	[SerializeField] float CHECK_TIME = -1;

	[SerializeField] bool RESET_VELOCITY;

	[SerializeField] bool NOT_FINISH_INVISIBLE;
	
	void Update () {
		// Once deactivated here, Update stops running, so the object stays hidden until other code
		// reactivates it.
		if(!NOT_FINISH_INVISIBLE)
		{
			gameObject.SetActive(!SingletonCustom<Challenge_PlayerManager>.Instance.GetFinishFlg());
		}

		if(mContactFlg)
		{
			// Contact time grows from the first OnTriggerStay until OnTriggerExit clears the flag,
			// also over frames that run no physics step.
			mContactTime += Time.deltaTime;
		}
		else{
			mContactTime = 0;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{

	}
	void OnTriggerExit(Collider other)
	{
		if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
		{
			mContactFlg = false;
		}
	}
	void OnTriggerStay(Collider other)
	{
		Debug.Log("Stay : "+other.transform.parent.tag);
		if(LENGTH_FLG)
		{
			//　エレサがストップ状態なら
			if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER && other.transform.parent.GetComponent<Challenge_Player>().IsStop()
				&& Vector3.Distance(transform.position, other.transform.parent.position) <= HIT_LENGTH) 
			{
				//「ゴールフラグの設定
				SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
			}
		}else{
			Debug.Log("Tag = "+other.transform.parent.tag);
			//　エレサなら
			if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
			{
				//	チェックしてる
				if(TIME_CHECK_FLG)
				{
					//	秒数経過したら
					if(mContactTime >= CHECK_TIME)
					{
						//	止まったフラグを立ち上げる
						other.transform.parent.GetComponent<Challenge_Player>().SetDirectStopFlg(true);
						if(RESET_VELOCITY){
							other.transform.parent.rigidbody.velocity = CalcManager.mVector3Zero;
							other.transform.parent.rigidbody.angularVelocity = CalcManager.mVector3Zero;
						}
					}
					// The flag is set after the check, so the first stay compares against a time
					// of 0: CHECK_TIME 1 needs about a second of contact, while the default -1
					// stops the eraser on the first stay.
					mContactFlg = true;
				}
				//	時間関係なし
				else{
					//	止まったフラグを立ち上げる
					other.transform.parent.GetComponent<Challenge_Player>().SetDirectStopFlg(true);
					if(RESET_VELOCITY)
					{
						other.transform.parent.rigidbody.velocity = CalcManager.mVector3Zero;
						other.transform.parent.rigidbody.angularVelocity = CalcManager.mVector3Zero;
					}
				}
			}
		}
	}
}
