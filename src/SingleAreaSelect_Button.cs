/*
 * Forwards a press to Scene_SingleAreaSelect, with an area number taken from its own name.
 */
using UnityEngine;

public class SingleAreaSelect_Button : MonoBehaviour
{
    private Scene_SingleAreaSelect mTarget;
    private string NAME_BASE = "Button";
    public GameObject mClearMark;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    public void SetSendTarget(Scene_SingleAreaSelect _target)
    {
        mTarget = _target;
    }

    public void ClickButton()
    {
        // Button2 gives 2; a name with any other text makes int.Parse throw.
        mTarget.ClickButton(int.Parse(gameObject.name.Replace(NAME_BASE, string.Empty)));
    }
}
