/*
 * Adds a constant force each physics step to player bodies inside this trigger, after first
 * lifting their speed to an optional floor.
 */
using UnityEngine;

public class Challenge_Acceleration : MonoBehaviour {

	//	加速量
	[SerializeField] Vector3 ACCEL_SPEED;

	//	勢いの最低値限界
	[SerializeField] float SPEED_LOW_LIMIT = -1;

	//	物理演算中の所持オブジェクト情報
	void OnTriggerStay(Collider other) {
		//	親がプレイヤーだった場合
		if(other.transform.parent && other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
		{
			// A limit of -1 turns the floor off; otherwise a slower body keeps its direction but
			// gets exactly the limit's speed, e.g. velocity (0,0,0.5) with limit 2 becomes
			// (0,0,2).
			if(SPEED_LOW_LIMIT != -1 && Vector3.Distance(Vector3.zero, other.transform.parent.rigidbody.velocity) < SPEED_LOW_LIMIT)
			{
				other.transform.parent.rigidbody.velocity = Vector3.Normalize(other.transform.parent.rigidbody.velocity) * SPEED_LOW_LIMIT;
			}
			//	加速させる
			other.transform.parent.rigidbody.AddForce(ACCEL_SPEED);
		}
		//	プレイヤーだった場合
		if(other.tag == Scene_Challenge.TAG_PLAYER && other.rigidbody)
		{
			if(SPEED_LOW_LIMIT != -1 && Vector3.Distance(Vector3.zero, other.rigidbody.velocity) < SPEED_LOW_LIMIT)
			{
				other.rigidbody.velocity = Vector3.Normalize(other.rigidbody.velocity) * SPEED_LOW_LIMIT;
			}
			//	加速させる
			other.rigidbody.AddForce(ACCEL_SPEED);
			Debug.Log("OnTriggerStay");
		}
	}
}
