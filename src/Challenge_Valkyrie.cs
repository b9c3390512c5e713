/*
 * One class serves two roles, chosen by MAIN_PROCESSING. A non-main instance steers toward
 * MOVE_ANCHOR once play starts and no cut-in is playing, and it stays incapacitated once its
 * Challenge_Object reports a drop. The main instance waits until the eraser has stopped and is not
 * dropping without a position reset. It then counts the incapacitated entries in mObject,
 * activates enemies in groups of four, and clears the stage when all are down.
 */
using UnityEngine;
using System;

public class Challenge_Valkyrie : MonoBehaviour {

	[SerializeField]
	private bool MAIN_PROCESSING;

	public Challenge_Valkyrie[] mObject;
	[SerializeField]
	private Transform MOVE_ANCHOR;
	[SerializeField]
	private float MOVE_SEED;
	[SerializeField]
	private Challenge_Object mChallengeObject;

	private bool mIncapacitated;
	[SerializeField]
	private float CHECK_ROT_RANGE;

	private int mIncapacitatedNum;

	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		if (SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile()) {

			if (this.rigidbody) {
				this.rigidbody.velocity = CalcManager.mVector3Zero;
			}
			return;
		}

		if (MAIN_PROCESSING) {
			// メイン処理
			if (!SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsEraserStop() ||
				(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsDrop() &&
				!SingletonCustom<Challenge_StageManager>.Instance.IsPlayerResetPos())) {
				return;
			} 

				Debug.Log("メイン処理のみ");

				mIncapacitatedNum = 0;
				for (int i = 0; i < mObject.Length; i++) {
					if (mObject[i].IsIncapacitated()) {
						mIncapacitatedNum++;
					}
				}
				// When the count is a multiple of four, the first count+4 entries are enabled: 0
				// down shows 4, 4 down shows 8, and 5 down changes nothing.
				if (mIncapacitatedNum % 4 == 0) {
					for (int i = 0; i < mIncapacitatedNum + 4; i++) {
						if (i >= mObject.Length) {
							break;
						}
						mObject[i].gameObject.SetActive(true);
					}
				}

				if (mIncapacitatedNum >= mObject.Length) {
					SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
				}

		} else {
			if (!this.mIncapacitated &&
				SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg() &&
				!SingletonCustom<Challenge_PlayerManager>.Instance.IsCutInPlayFlg()) {
				// 目的地に向けて徘徊する

				CalcManager.mCalcVector3 = Vector3.Normalize(MOVE_ANCHOR.position - transform.position);
				CalcManager.mCalcVector3.y = 0;
				
				// Velocity is reset toward the anchor only when its magnitude is below MOVE_SEED,
				// so faster knocks play out, and y keeps its current value.
				if (Vector3.Distance(this.rigidbody.velocity, CalcManager.mVector3Zero) < MOVE_SEED) {
					CalcManager.mCalcVector3 *= MOVE_SEED;
					CalcManager.mCalcVector3.y = this.rigidbody.velocity.y;
					this.rigidbody.velocity = CalcManager.mCalcVector3;
				}
				CalcManager.mCalcVector3 = transform.rotation.eulerAngles;
				CalcManager.mCalcVector3.y = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MOVE_ANCHOR.position - transform.position), 0.1f).eulerAngles.y;
				transform.rotation = Quaternion.Euler(CalcManager.mCalcVector3);

				if (mChallengeObject.IsDrop()) {
					this.mIncapacitated = true;
				}
			}
		}
	}

	public bool IsIncapacitated() {
		return this.mIncapacitated;
	}
}
