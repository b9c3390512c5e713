/*
 * Rises a fireball, then swaps it for an explosion and destroys the object. Each frame the
 * fireball moves up at a speed that falls linearly to zero over its start lifetime; afterwards the
 * explosion is replayed whenever it stops until its own start lifetime has passed.
 */
using UnityEngine;

public class FireworksExploEffect : MonoBehaviour
{
	ParticleSystem mFireBallEffect;
	public ParticleSystem mExploEffect;
	bool mPlayFlg = false;
	float mTime = 0;
	float mShotSpeed = 0;

	// Use this for initialization
	void Awake () {
		mTime = 0;
		mPlayFlg = false;
		mFireBallEffect = GetComponent<ParticleSystem>();
		mFireBallEffect.Play(false);
		mShotSpeed = Random.Range(1.0f, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		mTime += Time.deltaTime;
		if(mTime >= mFireBallEffect.startLifetime &&
		   !mPlayFlg)
		{
			mFireBallEffect.Stop(false);
			mExploEffect.Play();
			switch(Random.Range(0, 3)){
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
			}
			mPlayFlg = true;
			mTime = 0;
		}

		if(!mPlayFlg){
			// Example: speed 1.2 at half the lifetime moves 0.6 units per second.
			gameObject.transform.Translate(0, mShotSpeed * (1.0f -  mTime / mFireBallEffect.startLifetime) * Time.deltaTime, 0);
		}
		else{
			if(!mExploEffect.isPlaying){
				mExploEffect.Play();
				switch(Random.Range(0, 3)){
				case 0:
					break;
				case 1:
					break;
				case 2:
					break;
				}
			}
		}
		if(mTime >= mExploEffect.startLifetime &&
		   mPlayFlg)
		{
			Destroy(this.gameObject);
		}
	}
}
