using UnityEngine;

public class _GachaDebugScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Debug button handler: every click adds 5000 eraser points.
	/// </summary>
	public void ClickPointPrus()
	{
		GameSaveData.AddEraserPoint(5000);

	}



	public void ClickOpenReset()
	{
	}

}
