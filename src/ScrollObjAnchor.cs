using UnityEngine;

/// <summary>
/// Scroll page of the eraser select: its buttons and lock covers, indexed by eraser number, read
/// by Scene_PuckSelect. Empty slots stay null.
/// </summary>
public class ScrollObjAnchor : MonoBehaviour
{
	public PuckFrameButton[]	mPuckButton;			//消しゴムボタン
	public GameObject[]			mPuckLockObj;			//消しゴムのロック
	public PuckFrameButton[]	mDifferentColorButton;	//色違いボタン
	public GameObject[]			mDifferentColorLock;	//色違いのロック
}
