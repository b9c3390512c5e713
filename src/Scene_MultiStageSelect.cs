/*
 * Stage selection menu. Start wires each button back to this component, so a click reports the
 * number in the button's object name. ClickButton saves that number to PlayerPrefs while
 * requesting the MAIN scene. The arrow buttons move the scroll view one anchor at a time, and
 * every handler returns at once while SceneManager reports a fade.
 */
using UnityEngine;
using System.Collections;

public class Scene_MultiStageSelect : MonoBehaviour
{
	public static readonly string PREF_MULTI_STAGE_SELECT_NO = "PREF_MULTI_STAGE_SELECT_NO";
	
	public static void SetSelectStageNo(int _no)
	{
		PlayerPrefs.SetInt (PREF_MULTI_STAGE_SELECT_NO, _no);
		PlayerPrefs.Save ();
	}
	
	public static int GetSelectStageNo()
	{
		return PlayerPrefs.GetInt (PREF_MULTI_STAGE_SELECT_NO, 0);
	}
	
	public MultiStageSelect_Button[] mButton;

	public GameObject mLeftArrow;
	public GameObject mRightArrow;
	public ScrollManager mScrollManager;

	public GameObject[] mLockObj;

	private ArrayList mUnlockArea;

	void OnEnable()
	{
		int i = 0;
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, true);

		// The menu BGM is stopped and restarted unless the previous scene was eraser select; in
		// that case the current BGM is left as it is.
		if (!SingletonCustom<SceneManager>.Instance.CheckPrevScene (SceneManager.SCENE_TYPE.ERASER_SELECT))
		{
			SingletonCustom<AudioManager>.Instance.BgmStop ();
			SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.MENU, true);
		}
	}

	// ボタンが持った値でシーンを切り替えられるようにする
	void Start ()
	{
		// Null slots are skipped. MultiStageSelect_Button turns an object named Button3 into 3 by
		// removing the prefix and parsing the rest.
		for (int i = 0; i < mButton.Length; i++ )
		{
			if (mButton[i] != null )
			{
				mButton[i].SetSendTarget(this);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void ClickButton(int _buttonNo)
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN,LoadingManager.FADE_TYPE.OUT);

		SetSelectStageNo (_buttonNo);
	}

	public void ClickTitleButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
	}

	public void ClickEraserSelectButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.ERASER_SELECT,LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
	}

	public void ClickLeftArrowButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		// There is no bounds check here: from the first anchor this passes -1, and ForcingMove
		// receives it as is. ClicRightArrowButton can likewise pass one past the last anchor.
		mScrollManager.ForcingMove (mScrollManager.GetNowAnchorNo() - 1);

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
	}

	public void ClicRightArrowButton()
	{
		if (SingletonCustom<SceneManager>.Instance.GetFadeFlg ())
		{
			return;
		}

		mScrollManager.ForcingMove (mScrollManager.GetNowAnchorNo() + 1);

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01);
	}

	public void OnDisable()
	{
	}
}
