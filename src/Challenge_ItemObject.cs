/*
 * Controls a spawned item. Each frame it clamps the item's horizontal velocity. After its first
 * collision with anything outside the ItemWall layer, it starts an iTween ping-pong value tween
 * that bobs a child object up and down. Touching a GoalCheck object removes the item through the
 * item manager.
 */
using UnityEngine;

public class Challenge_ItemObject : MonoBehaviour
{
	/// <summary>
	/// x and z speed are clamped to plus or minus 1.5, and y is left unclamped.
	/// </summary>
	private const float ITEM_MAX_VELOCITY = 1.5f;
	[SerializeField] private Transform powerUpObject;
	private bool moveFlg;
	private float itemMove = -0.12f;

	void Update()
	{
		if (moveFlg == true) {
			powerUpObject.localPosition = new Vector3(powerUpObject.localPosition.x, itemMove, powerUpObject.localPosition.z);
		}

		CalcManager.mCalcVector3 = rigidbody.velocity;
		// A velocity of (2.3, -1, -0.4) becomes (1.5, -1, -0.4).
		if (CalcManager.mCalcVector3.x < -ITEM_MAX_VELOCITY) {
			CalcManager.mCalcVector3.x = -ITEM_MAX_VELOCITY;
		} else if (CalcManager.mCalcVector3.x > ITEM_MAX_VELOCITY) {
			CalcManager.mCalcVector3.x = ITEM_MAX_VELOCITY;
		}

		if (CalcManager.mCalcVector3.z < -ITEM_MAX_VELOCITY) {
			CalcManager.mCalcVector3.z = -ITEM_MAX_VELOCITY;
		} else if (CalcManager.mCalcVector3.z > ITEM_MAX_VELOCITY) {
			CalcManager.mCalcVector3.z = ITEM_MAX_VELOCITY;
		}

		rigidbody.velocity = CalcManager.mCalcVector3;
	}

	/// <summary>
	/// iTween calls this on each tween update with the current value, which Update writes into the
	/// child's local y.
	/// </summary>
	void UpdateHandler(float value)
	{
		itemMove = value;
	}

	void OnCollisionEnter(Collision col)
	{
		if (moveFlg == false) {
			if (col.gameObject.layer != LayerMask.NameToLayer ("ItemWall")) {
				// The tween swings from -0.1 to 0.3 over 0.5 seconds and back, looping. moveFlg
				// keeps later collisions from starting a second tween.
				iTween.ValueTo (this.gameObject, iTween.Hash (iTween.PARAM_LIST.FROM, -0.1f, iTween.PARAM_LIST.TO, 0.3f, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad, "onupdate", "UpdateHandler"));
				moveFlg = true;
			}
		}

		if (col.gameObject.tag == "GoalCheck") {
			// The object's name is searched for a digit 0 to 3 to pick the index passed on. A name
			// without one skips removal.
			for(int i = 0; i < 4; i++)
			{
				if(gameObject.name.IndexOf(i.ToString()) >= 0)
				{
					SingletonCustom<Challenge_ItemManager>.Instance.DestroyItem(i);
					SingletonCustom<Challenge_ItemManager>.Instance.Init(i);
					break;
				}
			}
		}
	}
}
