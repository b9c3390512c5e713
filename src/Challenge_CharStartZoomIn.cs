using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component has no effect.
/// </summary>
public class Challenge_CharStartZoomIn : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}//	Start
	
		// Update is called once per frame
	void Update ()
	{
	}//	Update
}
