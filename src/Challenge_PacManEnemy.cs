using UnityEngine;

/// <summary>
/// Holds no behavior of its own.
/// </summary>
public class Challenge_PacManEnemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
