/*
 * Holds the help page objects that Scene_Help steps through in order.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour {

	public GameObject[] mHelpList;

	public GameObject[] GetHelpList(){
		return (mHelpList);
	}

}
