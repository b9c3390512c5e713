/*
 * Each time the object is enabled, picks one of five loading sprites by a weighted random roll.
 */
using UnityEngine;

public class LoadingObject : MonoBehaviour {

	[SerializeField]
	private tk2dSpriteController mSprite;

	private int mCreateRand;
	private int[] CREATE_PERCENT = {70,80,85,88,100};

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		mCreateRand = Random.Range(0,100);
		Debug.Log("mCreateRand = " + mCreateRand);
		
		for(int i = 0;i < CREATE_PERCENT.Length;i++)
		{
			// The roll is 0–99 and the thresholds are cumulative with <=, so 0–70 gives sprite 0,
			// 71–80 gives 1, 81–85 gives 2, 86–88 gives 3 and 89–99 gives 4.
			if(mCreateRand <= CREATE_PERCENT[i])
			{
				Debug.Log("Create No = " + i);
				mSprite.TextureName = "loading_obj_" + i;
				break;
			}
		}

	}



}
