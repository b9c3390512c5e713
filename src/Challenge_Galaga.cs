/*
 * Lets the player aim the eraser by dragging while it is on standby, and eases the aim back to
 * zero rotation after a drag stops. Each frame, unless the stage has ended or the game is paused,
 * the eraser's rotation is frozen and, on standby, copied from this object. A drag of at least 50
 * units sets this object's yaw from the drag direction and holds it for half a second. After that,
 * the rotation slerps toward identity at RESET_ROT_SPEED.
 */
using UnityEngine;

public class Challenge_Galaga : MonoBehaviour {

	[SerializeField, Label("回転リセット速度")]
	private float RESET_ROT_SPEED;
	private float mResetRotInterval;

	// Use this for initialization
	void Start () {
		SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().GetEraserEffect().SetVisibleAppearEffect(false);
		SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().GetEraserEffect().SetParentTurnEffect(transform);
		mResetRotInterval = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile() ||
			StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME)) {
			return;
		}

		SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().rigidbody.freezeRotation = true;

		if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStandby()) {
			SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.rotation = this.transform.rotation;

			if (SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.MOVE) == true &&
				SingletonCustom<TouchManager>.Instance.MoveLength() >= 50f) {

				Debug.Log("タップ");
				// This is the negated angle of the drag vector from the down point to the current
				// point. For example, a drag straight up gives atan2(1, 0) = π/2, so y = -π/2, and
				// the yaw below becomes -90 - 90 = -180°.
				CalcManager.mCalcVector3.y = -Mathf.Atan2(SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE).y - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN).y, SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE).x - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN).x);
				// An exactly rightward drag yields 0 and skips this assignment, so the previous
				// rotation is kept.
				if (CalcManager.mCalcVector3.y != 0f) {
		 			this.transform.rotation = Quaternion.Euler(0f, CalcManager.mCalcVector3.y * Mathf.Rad2Deg - 90f, 0f);					
				}
				// Every frame that qualifies as a drag restarts the half-second hold before the
				// reset slerp begins.
				this.mResetRotInterval = 0.5f;
			
			}
		}

		this.mResetRotInterval -= Time.deltaTime; 
		if (this.mResetRotInterval <= 0) {
			// Scaling by deltaTime * RESET_ROT_SPEED eases toward zero rotation. This runs on
			// every frame after the hold expires, whether or not the eraser is on standby.
			this.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * RESET_ROT_SPEED);
		}
	}
}
