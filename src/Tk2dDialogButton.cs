using UnityEngine;

/// <summary>
/// One button of a Tk2dDialogManager dialog. The manager names it BUTTON_BASE_NAME + its index, and
/// the tk2dButton on it sends ClickDialogButton here.
/// </summary>
public class Tk2dDialogButton : MonoBehaviour {

	[SerializeField] private TextMesh mButtonText;
	[SerializeField] private tk2dSlicedController mButtonFrame;

	public void SetButtonText(string _text){
		mButtonText.text = _text;
	}

	//ボタンの横幅
	public float GetWidth(){
		return mButtonFrame.DimensionsX;
	}

	// The index is read back from the object name, e.g. "DialogButton1" gives 1.
	private void ClickDialogButton(){
		SingletonCustom<Tk2dDialogManager>.Instance.ClickButton(int.Parse(gameObject.name.Substring(Tk2dDialogManager.BUTTON_BASE_NAME.Length)));
	}
}
