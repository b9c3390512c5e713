/*
 * On wake, shifts this object by a random offset of up to ±RANDOM_RANGE.x on x and ±RANDOM_RANGE.y
 * on z, leaving its height unchanged.
 */
using UnityEngine;

public class Challenge_PosRandom : MonoBehaviour {

	[SerializeField] private Vector2 RANDOM_RANGE;

	// Use this for initialization
	void Awake () {
		CalcManager.mCalcVector3.x = Random.Range (-RANDOM_RANGE.x, RANDOM_RANGE.x);
		CalcManager.mCalcVector3.z = Random.Range (-RANDOM_RANGE.y, RANDOM_RANGE.y);
		CalcManager.mCalcVector3.y = 0f;
		transform.position += CalcManager.mCalcVector3;
	}
}
