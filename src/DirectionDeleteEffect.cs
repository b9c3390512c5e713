/*
 * A singleton that holds delete-effect particle systems; its coroutine only waits for the given
 * number of seconds and then ends.
 */
using UnityEngine;
using System.Collections;

public class DirectionDeleteEffect : SingletonCustom<DirectionDeleteEffect> {

	public ParticleSystem[] mDeleteEffect;

	public IEnumerator _StartDeleteEffect(int _effectNo , float _waitTime)
	{
		yield return new WaitForSeconds (_waitTime);

	}

	public void StartDeleteEffect(int _effectNo)
	{
	}


}
