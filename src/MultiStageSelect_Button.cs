using UnityEngine;

public class MultiStageSelect_Button : MonoBehaviour
{
	private Scene_MultiStageSelect mTarget = null;
	public GameObject mClearMark;

	private string NAME_BASE = "Button";
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetSendTarget(Scene_MultiStageSelect _target)
	{
		mTarget = _target;
	}

	/// <summary>
	/// The button number comes from the object name, e.g. "Button3" gives 3; a name without a
	/// number makes int.Parse throw.
	/// </summary>
	public void ClickButton()
	{
		mTarget.ClickButton (int.Parse(this.gameObject.name.Replace(NAME_BASE, string.Empty)));
	}
}
