/*
 * Spawns one or two randomly chosen firework prefabs as children, each offset up to 1.5 units
 * sideways in x, then sets mIntervalTime to a random value between 0.15 and 0.5.
 */
using UnityEngine;

public class FireworksEffect : StateBaseClass {
	public GameObject[] mFireworksEffectPref;
	GameObject mFireworksEffect;
	int mCreateNum = 0;

	// Use this for initialization
	void Start () {
		SetState(ShotOffFireworks, true);
	}

	public void ShotOffFireworks()
	{
		mCreateNum = Random.Range(1, 3);
		for(int i = 0; i < mCreateNum; i++){
			CalcManager.mCalcVector3 = transform.position;
			CalcManager.mCalcVector3.x += Random.Range(-1.5f, 1.5f);
			// Random.Range(0,3) needs at least three prefabs; the rotation is taken from a
			// separately drawn prefab.
			mFireworksEffect = Instantiate(mFireworksEffectPref[Random.Range(0,3)],
											CalcManager.mCalcVector3,
											mFireworksEffectPref[Random.Range(0,3)].transform.rotation)as GameObject;
			mFireworksEffect.transform.parent = this.transform;
			switch(Random.Range(0, 3)){
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
			}
		}

		mIntervalTime = Random.Range(0.15f, 0.5f);
	}
}
