using UnityEngine;

/// <summary>
/// Eraser button of the eraser select. Its tk2dButton sends ClickButton to this object, which tells
/// the target which button (by object) and which eraser (1-based) was picked.
/// </summary>
public class PuckFrameButton : MonoBehaviour
{
	private int			mButtonNo;		//消しゴム番号
	private GameObject	mSendTarget;	//送る対象

	public void SetButtonNo( int _no )
	{
		mButtonNo = _no;
	}

	public void SetSendTarget( GameObject _target )
	{
		mSendTarget = _target;
	}

	/// <summary>
	/// The button's name goes first, since the target picks normal or second colour by it.
	/// </summary>
	public void ClickButton()
	{
		mSendTarget.SendMessage( "GetButtonName", gameObject );
		mSendTarget.SendMessage( "ClickPuckFrame", mButtonNo + 1 );
	}
}
