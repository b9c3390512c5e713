/*
 * Runs the single-player area select screen. Static helpers keep area state in PlayerPrefs, lock
 * overlays are hidden for unlocked areas, and a press on an unlocked area saves the start position
 * and switches to MAIN. Start hands this instance to each SingleAreaSelect_Button so presses reach
 * ClickButton, and Update shows the arrows that page a ScrollManager. SceneManager only
 * deactivates this screen when leaving it, so OnEnable repeats its unlock checks, help popup and
 * music choice on every visit, while Start runs once.
 */
using UnityEngine;
using System.Collections;

public class Scene_SingleAreaSelect : MonoBehaviour
{
    public SingleAreaSelect_Button[] mButton;

	public static readonly string PREF_SINGLE_AREA_SELECT_NO = "PREF_SINGLE_AREA_SELECT_NO";
    public static readonly string PREF_START_FIRST_AREA = "PREF_START_FIRST_AREA";
    public static readonly string PREF_SINGLE_AREA_UNLOCK = "PREF_SINGLE_AREA_UNLOCK";
    public GameObject mLeftArrow;
    public GameObject mRightArrow;
    public ScrollManager mScrollManager;
    public TextMesh[] mInfoText;
    public GameObject[] mLockObj;
    public GameObject mHelpObj;
    [SerializeField]
    private GameObject mHelpBack;
    private string PREF_SINGLE_STAGE_SELECT_HELP_OPEN = "PREF_SINGLE_STAGE_SELECT_HELP_OPEN";

    /// <summary>
    /// Saved at once; GetSelectAreaNo reads 0 when the key is missing.
    /// </summary>
    public static void SetSelectAreaNo(int _no)
    {
        PlayerPrefs.SetInt(PREF_SINGLE_AREA_SELECT_NO, _no);
        PlayerPrefs.Save();
    }
    
    public static int GetSelectAreaNo()
    {
        return PlayerPrefs.GetInt(PREF_SINGLE_AREA_SELECT_NO, 0);
    }

    /// <summary>
    /// Stored as 1 or 0. The getter returns false only for a stored 0 or a missing key, and any
    /// other stored number reads as true.
    /// </summary>
    public static void SetStartFirstAreaFlg(bool _flg)
    {
        if (_flg == true)
        {
            PlayerPrefs.SetInt(PREF_START_FIRST_AREA, 1);
        }
        else
        {
            PlayerPrefs.SetInt(PREF_START_FIRST_AREA, 0);
        }
        PlayerPrefs.Save();
    }
    public static bool GetStartFirstAreaFlg()
    {
        if (PlayerPrefs.GetInt(PREF_START_FIRST_AREA, 0) == 0)
        {
            return false;
        }
        else if (PlayerPrefs.GetInt(PREF_START_FIRST_AREA, 0) == 1)
        {
            return true;
        }
        return true;
    }

    //エリア開放状態をセット
    public static void SetAreaUnlockButton(int _no)
    {
        // The key is the base name with the number appended, so area 3 uses
        // PREF_SINGLE_AREA_UNLOCK3; this method only ever writes 1.
        PlayerPrefs.SetInt(PREF_SINGLE_AREA_UNLOCK + _no, 1);
        PlayerPrefs.Save();
    }

    //エリアがあいているか
    public static bool IsAreaUnlockButton(int _no)
    {
        bool ret = false;
        
        // True only for an exact 1; a missing key reads 0 and counts as locked.
        if (PlayerPrefs.GetInt(PREF_SINGLE_AREA_UNLOCK + _no, 0) == 1)
        {
            ret = true;
        }
        else if (PlayerPrefs.GetInt(PREF_SINGLE_AREA_UNLOCK + _no, 0) == 0)
        {
            ret = false;
        }

        return ret;
    }

    void OnEnable()
    {
        // Area 0 is marked unlocked on every enable, so the first area can always be chosen.
        SetAreaUnlockButton(0);

        // mLockObj[i] covers area i + 1. Overlays are only hidden, never re-shown, and the screen
        // object survives deactivation, so a hidden lock stays hidden.
        for (int _i = 0; _i < mLockObj.Length; _i++)
        {
            if (IsAreaUnlockButton(_i + 1) == true)
            {
                mLockObj[_i].SetActive(false);
            }
        }

        // The flag is saved before the popup appears, so the automatic help opens only on the
        // first visit while the pref is kept, even if the screen is left mid-animation.
        if (PlayerPrefs.GetInt(PREF_SINGLE_STAGE_SELECT_HELP_OPEN, 0) == 0)
        {
            PlayerPrefs.SetInt(PREF_SINGLE_STAGE_SELECT_HELP_OPEN, 1);
            PlayerPrefs.Save();

            mHelpObj.SetActive(true);
            // Scales the popup to 1 over 0.5 s with an overshoot ease; its backdrop is shown with
            // it and hidden with it in _HelpClose and OnDisable.
            iTween.ScaleTo(mHelpObj, iTween.Hash(iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f,
                                              iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));

            mHelpBack.SetActive(true);
        }

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

        
        // Returning from ERASER_SELECT keeps the music playing. From any other screen, BgmStop is
        // called with MAX_NUM and MENU starts looping. mPrevScene is already set by NextScene by
        // the time this runs.
        if (SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SCENE_TYPE.ERASER_SELECT) == false)
        {
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true);
        }
    }

	// Use this for initialization
	void Start () 
    {
	    // Runs once, because reactivation does not repeat Start.
	    for (int _i = 0; _i < mButton.Length; _i++)
	    {
	        mButton[_i].SetSendTarget(this);
	    }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Scrolling is disabled while a dialog is open.
        mScrollManager.SetDisableFlg(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog());
        
	    // The left arrow hides on anchor 0 and the right arrow only on anchor 1.
	    mLeftArrow.SetActive(!(mScrollManager.GetNowAnchorNo() == 0));
        mRightArrow.SetActive(!(mScrollManager.GetNowAnchorNo() == 1));
	}

    public void ClickButton(int _buttonNo)
    {
        // Ignored during a fade, and when the scroll has moved 50 or more, so a drag released over
        // a button selects nothing.
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true || mScrollManager.GetScrollLength() >= 50.0f) return;

        // A press on a locked area does nothing: no sound and no prefs change.
        if (IsAreaUnlockButton(_buttonNo) == true)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
            
            SingletonCustom<SceneManager>.Instance.NextScene(
                SceneManager.SCENE_TYPE.MAIN,
                LoadingManager.FADE_TYPE.OUT);
            // A 0 here keeps Scene_Title from offering the continue dialog; the final Save call
            // writes it.
            PlayerPrefs.SetInt("CONTINUE_FLG", 0);

			SetSelectAreaNo(_buttonNo);

            // Area 0 stores 0 and sets the first-area flag. Area n stores n × STAGE_NUM − 1, so
            // area 2 stores 2 × STAGE_NUM − 1, one below 2 × STAGE_NUM.
            if (_buttonNo == 0)
            {
                GameSaveData.SaveEndlessNowData(0);
                SetStartFirstAreaFlg(true);
            }
            else
            {
                GameSaveData.SaveEndlessNowData(_buttonNo * Define.STAGE_NUM - 1);
                SetStartFirstAreaFlg(false);
            }
            // Only a started area resets this count; a locked area's tap keeps it.
            PlayerPrefs.SetInt("AREA_CLEAR_NUM", 0);
            PlayerPrefs.Save();
        }
    }

    //タイトルボタン
    public void ClickTitleButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        SingletonCustom<SceneManager>.Instance.NextScene(
               SceneManager.SCENE_TYPE.TITLE,
               LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    public void ClickEraserSelectButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        SingletonCustom<SceneManager>.Instance.NextScene(
                 SceneManager.SCENE_TYPE.ERASER_SELECT,
                 LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    public void ClickLeftArrowButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Steps one anchor from the current one; Update hides each arrow at its edge.
        mScrollManager.ForcingMove(mScrollManager.GetNowAnchorNo() - 1);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    public void ClicRightArrowButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        mScrollManager.ForcingMove(mScrollManager.GetNowAnchorNo() + 1);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    public void ClickHelpButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;
        
        mHelpObj.SetActive(true);
        iTween.ScaleTo(mHelpObj, iTween.Hash(iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f,
                                          iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
    }

    public void ClickHelp()
    {
        // Shrinks the popup to 0 over 0.5 s. The coroutine waits the same 0.5 s before
        // deactivating, so the tween finishes first.
        iTween.ScaleTo(mHelpObj.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0.0f, iTween.PARAM_LIST.Y, 0.0f,
                                         iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
        StartCoroutine(_HelpClose());
    }

    private IEnumerator _HelpClose()
    {
        yield return new WaitForSeconds(0.5f);
        mHelpObj.SetActive(false);
        mHelpBack.SetActive(false);
    }

    public void OnDisable()
    {
        // Hides the popup and its backdrop, so the next visit starts without them.
        mHelpObj.SetActive(false);
        mHelpBack.SetActive(false);
    }
}
