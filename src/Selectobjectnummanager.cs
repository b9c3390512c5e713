/*
 * Stores the object count the player picks (2, 3 or 4) and raises a flag on each pick, which other
 * code polls and clears with SetButtonDownFlg(false). Enabling shows a bottom banner and resets
 * the state.
 */
using UnityEngine;

public class SelectObjectNumManager : MonoBehaviour
{
	private int mObjectNum;			// 選択中のObject数
	private bool mButtonDownFlg;

	public SelectObjectNumManager(){}

	/// <summary>
	/// Each enable resets the count to 2 and clears the flag, so a press from an earlier visit is
	/// not read again.
	/// </summary>
	public void OnEnable()
	{
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
		mObjectNum		= 2;
		mButtonDownFlg	= false;
	}

	public void ClickObjTwoButton()
	{
		mObjectNum		= 2;
		mButtonDownFlg = true;
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f );
	}

	public void ClickObjThreeButton()
	{
		mObjectNum		= 3;
		mButtonDownFlg = true;
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f );
	}

	public void ClickObjFourButton()
	{
		mObjectNum		= 4;
		mButtonDownFlg = true;
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f, 1.0f, 1.0f );
	}

	public int GetObjectNum()
	{
		return mObjectNum;
	}

	/// <summary>
	/// Stays true until SetButtonDownFlg(false) is called, since nothing here clears it.
	/// </summary>
	public bool IsButtonDown()
	{
		return mButtonDownFlg;
	}

	public void SetButtonDownFlg( bool _flg )
	{
		mButtonDownFlg = _flg;
	}
}
