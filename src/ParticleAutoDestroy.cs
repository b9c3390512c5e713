/*
 * Destroys its game object once its particle system has stopped.
 */
using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour {
	
	void Update ()
	{
		if(particleSystem.isStopped){
			Destroy(gameObject);
		}
	}
}
