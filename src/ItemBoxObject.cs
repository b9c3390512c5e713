using UnityEngine;

/// <summary>
/// An item box that reports back when it reaches the goal.
/// </summary>
public class ItemBoxObject : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		// Only the "GoalCheck" tag counts; the collider must be non-trigger.
		if(col.gameObject.tag == ("GoalCheck"))
		{
			SingletonCustom<ItemManager>.Instance.DestroyItemBox();
		}
	}
}
