/*
 * Plays one particle system whose material is chosen by index from mNumberMaterial, with a
 * settable start delay.
 */
using UnityEngine;

public class NumberExpandEffect : MonoBehaviour {
	public ParticleSystem mEffect;
	public Material[] mNumberMaterial;

	public void Play()
	{
		mEffect.Play();
	}

	public void SetDelay(float _delay)
	{
		mEffect.startDelay = _delay;
	}

	public void SetNumber(int _num)
	{
		mEffect.renderer.material = mNumberMaterial[_num];
	}
}
