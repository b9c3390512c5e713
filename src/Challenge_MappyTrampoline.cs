/*
 * Bounces any body that leaves contact and plays a blend-shape flex. OnCollisionExit sets the
 * other body's x and z velocity to those of its velocity direction times 10, keeps its vertical
 * speed, and starts the animation if it is idle. Update drives the blend shape indexed by the
 * current type along a half sine over ANIMATION_TIME. The configured type is followed by one pass
 * of the other type, after which both shapes are reset and the animation goes idle.
 */
using UnityEngine;

public class Challenge_MappyTrampoline : MonoBehaviour {

	[SerializeField, Label("アニメーション")]
	private SkinnedMeshRenderer mAnimation;
	private enum ANIMATION_TYPE {
		BOTTOM,
		TOP,
		NONE
	}
	[SerializeField, Label("アニメーションタイプ")]
	private ANIMATION_TYPE mAnimationType;
	private ANIMATION_TYPE mNowAnimationType;
	[SerializeField, Label("アニメーションタイプ")]
	private float ANIMATION_TIME;
	private float mAnimationTime;

	// Use this for initialization
	void Start () {
		this.mNowAnimationType = ANIMATION_TYPE.NONE;
	}
	
	// Update is called once per frame
	void Update () {
		if (mNowAnimationType == ANIMATION_TYPE.NONE) {
			return;
		}

		mAnimationTime += Time.deltaTime;

		// Weight is 100·sin(π·t/T): 0 at the start, 100 at the halfway point and 0 again at T.
		// With T at 0.4 s, the weight at 0.1 s is about 71.
		mAnimation.SetBlendShapeWeight((int)mNowAnimationType, Mathf.Sin(Mathf.PI * (mAnimationTime / ANIMATION_TIME)) * 100);

		if (mAnimationTime >= ANIMATION_TIME) {
			if (this.mNowAnimationType == this.mAnimationType) {
				switch (this.mNowAnimationType) {
				case ANIMATION_TYPE.TOP:
					this.mNowAnimationType = ANIMATION_TYPE.BOTTOM;
					break;
				case ANIMATION_TYPE.BOTTOM:
					this.mNowAnimationType = ANIMATION_TYPE.TOP;
					break;
				}
			} else {
				for (int i = 0; i < 2; i++) {
					mAnimation.SetBlendShapeWeight(i, 0f);
				}
				this.mNowAnimationType = ANIMATION_TYPE.NONE;
			}
			this.mAnimationTime = 0f;
		}
	}

	void OnCollisionExit(Collision _col) {
		Debug.Log("跳ね返り");
		
		// For a velocity of (3,4,0), the direction times 10 is (6,8,0), and restoring y gives
		// (6,4,0).
		CalcManager.mCalcVector3 = Vector3.Normalize(_col.rigidbody.velocity) * 10f;
		CalcManager.mCalcVector3.y = _col.rigidbody.velocity.y; 
		_col.rigidbody.velocity = CalcManager.mCalcVector3;

		if (mNowAnimationType == ANIMATION_TYPE.NONE) {
			mNowAnimationType = mAnimationType;
		}
	}
}
