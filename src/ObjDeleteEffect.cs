/*
 * Once Play is called, counts down five seconds each frame and then destroys its game object.
 */
using UnityEngine;

public class ObjDeleteEffect : MonoBehaviour {
	float mDestroyTime;
	public ParticleSystem mDeleteEffect;
	bool mPlayFlg = false;

	public void Awake()
	{
		mDestroyTime = 5.0f;
		mPlayFlg = false;
	}

	public void Update()
	{
		if(mPlayFlg)
		{
			mDestroyTime -= Time.deltaTime;
			if(mDestroyTime < 0)
			{
				Destroy(this.gameObject);
			}
		}
	}

	public void Play()
	{
		mPlayFlg = true;
		switch(Scene_Main.GetEndlessAreaNum())
		{
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		}
	}

	public void SetEffectMag(float _mag)
	{
		// Size and emission grow by half the magnification's excess over 1 while x and z scale
		// fully; _mag 3 doubles size and emission and triples x and z. Each call multiplies again.
		mDeleteEffect.startSize *= 1.0f + (_mag - 1.0f) * 0.5f;
		CalcManager.mCalcVector3 = mDeleteEffect.transform.localScale;
		CalcManager.mCalcVector3.x *= _mag;
		CalcManager.mCalcVector3.z *= _mag;
		mDeleteEffect.transform.localScale = CalcManager.mCalcVector3;
		mDeleteEffect.emissionRate *= 1.0f + (_mag - 1.0f) * 0.5f;
	}

	public ParticleSystem GetEffect()
	{
		return mDeleteEffect;
	}

	public void SetEffect(ParticleSystem _effect)
	{
		mDeleteEffect = _effect;
	}
}
