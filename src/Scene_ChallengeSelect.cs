using UnityEngine;
using System.Collections;

public class Scene_ChallengeSelect : MonoBehaviour
{
    //-----------------------------------------------------
    // メンバ変数の宣言
    //-----------------------------------------------------

    // チャレンジに行く対象のボタン
    [SerializeField]
    private ChallengeSelect_ButtonAreaList[] mButtonAreaList;
    private ChallengeSelect_Button[] mButton;

    public GameObject[] mLeftArrow;
    public GameObject[] mRightArrow;

    // スクロールの管理
    public ScrollManager mScrollManager;
    public GameObject[] mLock;

    public GameObject mHelpObj;
    [SerializeField]
    private GameObject mHelpBack;

    // ヘルプを一度でも開いているか
    private string PREF_HELP_OPEN = "PREF_HELP_OPEN";

    [SerializeField]
    private NumberSpriteManager mHavePoint;

    [SerializeField]
    private tk2dSpriteController mSelectTitleLogo;

    private int CHALLENGE_UNLOCK_POINT = 5000;

    private string[] SELECT_TITLE_DIALOG_EN = new string[]
    {
        "[Pacman]"    + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[Mappy]"     + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[Galaxian]"  + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[Digdag]"    + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[Galaga]"    + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[Valkyrie]"  + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[Druaga]"    + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[WaganLand]" + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
        "[Xevious]"   + System.Environment.NewLine + "Do you try" + System.Environment.NewLine + "the challenge？",
    };

    private string[] SELECT_TITLE_DIALOG_JP = new string[]
    {
        "[パックマン]"         + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[マッピー]"           + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[ギャラクシアン]"     + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[ディグダグ]"         + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[ギャラガ]"           + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[ワルキューレの冒険]" + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[ドルアーガの塔]"     + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[ワギャンランド]"     + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
        "[ゼビウス]"           + System.Environment.NewLine + "のチャレンジに" + System.Environment.NewLine + "挑戦しますか？",
    };

    //-----------------------------------------------------
    // 動作処理
    //-----------------------------------------------------

    /// <summary>
    /// 起動直後の処理
    /// </summary>
    void Awake()
    {
        // This is a flat array of all stage buttons, where set i and slot j map to index i *
        // CHALLENGE_ONESET_NUM + j. Each area list must hold at least CHALLENGE_ONESET_NUM
        // buttons.
        mButton = new ChallengeSelect_Button[Challenge_Data.CHALLENGE_SET_NUM * Challenge_Data.CHALLENGE_ONESET_NUM];

        for (int i = 0; i < mButtonAreaList.Length; i++)
        {
            for (int j = 0; j < Challenge_Data.CHALLENGE_ONESET_NUM; j++)
            {
                mButton[i * Challenge_Data.CHALLENGE_ONESET_NUM + j] = mButtonAreaList[i].GetButtonList()[j];
            }
        }
    }

    void OnEnable()
    {
        // ヘルプを初めて開くならば、開く
        if (PlayerPrefs.GetInt(PREF_HELP_OPEN, 0) == 0)
        {
            PlayerPrefs.SetInt(PREF_HELP_OPEN, 1);
            PlayerPrefs.Save();

            mHelpObj.SetActive(true);
            iTween.ScaleTo(mHelpObj, iTween.Hash(iTween.PARAM_LIST.X         , 1.0f
                                               , iTween.PARAM_LIST.Y         , 1.0f
                                               , iTween.PARAM_LIST.TIME      , 0.5f
                                               , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack));

            mHelpBack.SetActive(true);
        }

        // mButton is filled in Awake, which runs before OnEnable, so the clear marks can be set
        // here.
        for (int i = 0; i < mButton.Length; i++)
        {
            mButton[i].ShowClearMark(Challenge_Data.GetChallengeClearData(i));
        }

        int _count = 0;

        // mLock[i] covers set i. It unlocks when that set has 5 or more clears after all its slots
        // are counted, or when it was bought earlier.
        for (int i = 0; i < mLock.Length; i++)
        {
            _count = 0;

            for (int j = 0; j < Challenge_Data.CHALLENGE_ONESET_NUM; j++)
            {
                if (Challenge_Data.GetChallengeClearData(i * Challenge_Data.CHALLENGE_ONESET_NUM + j) == true)
                {
                    _count++;
                }

                // The count check only applies on the last slot of a set. The purchase check alone
                // unlocks the set on any slot.
                if ((j == Challenge_Data.CHALLENGE_ONESET_NUM - 1 && _count >= 5) || Challenge_Data.IsUnlockChallenge(i) == true)
                {
                    mLock[i].SetActive(false);
                }
            }
        }

        // BGMだけ全て止める
        if (SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SCENE_TYPE.TITLE) == false)
        {
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);

            // BGMを再生
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0.0f, 0.5f, 1f);
        }

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
    }

    /// <summary>
    /// 起動直後の処理
    /// </summary>
    void Start()
    {
        // The send target is set in Start, so every button knows its scene before the first click
        // can reach it.
        for (int i = 0; i < mButton.Length; i++)
        {
            mButton[i].SetSendTarget(this);
        }

        mHavePoint.SetNumber(GameSaveData.GetEraserPoint().ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
    }

    /// <summary>
    /// 処理の更新
    /// </summary>
    void Update()
    {
        // Scrolling is disabled while any dialog or the help panel is open, so swipes do not move
        // the list behind them.
        mScrollManager.SetDisableFlg(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog() || mHelpObj.activeSelf || SingletonCustom<PointGetManager>.Instance.IsOpenDialog());

        for (int i = 0; i < mLeftArrow.Length; i++)
        {
            // Anchor 0 is the first page, so the left arrow is hidden there. The right arrow is
            // hidden on anchor CHALLENGE_SET_NUM, the last page.
            mLeftArrow[i].SetActive(!(mScrollManager.GetNowAnchorNo() == 0));
        }

        for (int i = 0; i < mRightArrow.Length; i++)
        {
            mRightArrow[i].SetActive(!(mScrollManager.GetNowAnchorNo() == Challenge_Data.CHALLENGE_SET_NUM));
        }

        // This redraws the point count every frame, so changes from unlocks or rewards show at
        // once.
        mHavePoint.SetNumber(GameSaveData.GetEraserPoint().ToString(), 0.3f, 10.0f, NumberSpriteManager.FONT_TYPE.MAX);

        // The A key multiplies the points by ten, starting at 1 from zero, and the R key resets
        // them to zero: debug keys, built into the editor only.
        #if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A) == true)
        {
            if (GameSaveData.GetEraserPoint() == 0)
            {
                GameSaveData.SetEraserPoint(1);
            }
            else
            {
                GameSaveData.SetEraserPoint(GameSaveData.GetEraserPoint() * 10);
            }
        }

        if (Input.GetKeyDown(KeyCode.R) == true)
        {
            GameSaveData.SetEraserPoint(0);
        }
        #endif
    }

    /// <summary>
    /// ボタンがクリックされた時に呼ばれる処理
    /// </summary>
    public void ClickButton(int _buttonNo)
    {
        // A drag of 50 or more counts as a scroll and not a tap, so the stage is not selected.
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true || mScrollManager.GetScrollLength() >= 50.0f)
        {
            return;
        }

        if (SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog() == true)
        {
            return;
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
        // The selection is saved before the dialog opens. Scene_Challenge reads it after
        // "ChangeOverChallengeScene".
        Scene_Challenge.SetSelectChallengeNo(_buttonNo);

        // The logo texture name is "Logo_" plus the button number, for example "Logo_3".
        mSelectTitleLogo.TextureName = "Logo_" + _buttonNo;

        if (Define.IsEnglishLanguage() == true)
        {
            // The dialog text is taken by button number, but each table has only nine entries, so
            // the index must be below nine.
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(SELECT_TITLE_DIALOG_EN[_buttonNo], new GameObject[] { gameObject, gameObject }, new string[] { "ChangeOverChallengeScene", "CloseSelectDialog" }, new string[] { "YES", "NO" }, -1.0f, -145.0f);
        }
        else
        {
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(SELECT_TITLE_DIALOG_JP[_buttonNo], new GameObject[] { gameObject, gameObject }, new string[] { "ChangeOverChallengeScene", "CloseSelectDialog" }, new string[] { "はい", "いいえ" }, -1.0f, -145.0f);
        }
    }

    public void ChangeOverChallengeScene()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE, LoadingManager.FADE_TYPE.OUT, false);
    }

    public void CloseSelectDialog()
    {
    }

    //-----------------------------------------------------
    // アクセスメソッド
    //-----------------------------------------------------

    // タイトルボタンがクリックされた時に呼ばれる処理
    public void ClickTitleButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true)
        {
            return;
        }

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
    }

    public void ClickLeftArrowButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true)
        {
            return;
        }

        if (mScrollManager.GetNowAnchorNo() > 0)
        {
            mScrollManager.ForcingMove(mScrollManager.GetNowAnchorNo() - 1);
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
    }

    public void ClicRightArrowButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true)
        {
            return;
        }

        if (mScrollManager.GetNowAnchorNo() < Challenge_Data.CHALLENGE_SET_NUM)
        {
            mScrollManager.ForcingMove(mScrollManager.GetNowAnchorNo() + 1);
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
    }

    public void ClickLeftArrowDButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true)
        {
            return;
        }

        // The double arrows jump five pages and clamp at the first page (0) and the last page
        // (CHALLENGE_SET_NUM).
        if (mScrollManager.GetNowAnchorNo() - 5 >= 0)
        {
            mScrollManager.ForcingMove(mScrollManager.GetNowAnchorNo() - 5);
        }
        else
        {
            mScrollManager.ForcingMove(0);
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
    }

    public void ClickRightArrowDButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true)
        {
            return;
        }

        if (mScrollManager.GetNowAnchorNo() + 5 < Challenge_Data.CHALLENGE_SET_NUM)
        {
            mScrollManager.ForcingMove(mScrollManager.GetNowAnchorNo() + 5);
        }
        else
        {
            mScrollManager.ForcingMove(Challenge_Data.CHALLENGE_SET_NUM);
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
    }

    public void ClickHelpButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true)
        {
            return;
        }

        mHelpObj.SetActive(true);
        iTween.ScaleTo(mHelpObj, iTween.Hash(iTween.PARAM_LIST.X         , 1.0f
                                           , iTween.PARAM_LIST.Y         , 1.0f
                                           , iTween.PARAM_LIST.TIME      , 0.5f
                                           , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack));

        mHelpBack.SetActive(true);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);
    }

    public void ClickHelp()
    {
        iTween.ScaleTo(mHelpObj.gameObject, iTween.Hash(iTween.PARAM_LIST.X         , 0.0f
                                                      , iTween.PARAM_LIST.Y         , 0.0f
                                                      , iTween.PARAM_LIST.TIME      , 0.5f
                                                      , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeInBack));
        // The panel is deactivated only after the 0.5 s shrink tween has finished.
        StartCoroutine(_HelpClose());
    }

    IEnumerator _HelpClose()
    {
        yield return new WaitForSeconds(0.5f);

        mHelpObj.SetActive(false);
        mHelpBack.SetActive(false);
    }

    public void OnDisable()
    {
        // The help panel is hidden whenever the scene is disabled, so it never shows on return
        // unless it is reopened.
        mHelpObj.SetActive(false);
        mHelpBack.SetActive(false);
    }

    public void ClickLockButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true || mScrollManager.GetScrollLength() >= 50.0f)
        {
            Debug.Log("return");
            return;
        }

        // At 5000 points or more, the area can be bought. Below that, the dialog offers the free
        // point offer.
        if (GameSaveData.GetEraserPoint() >= CHALLENGE_UNLOCK_POINT)
        {
            if (Define.IsEnglishLanguage() == true)
            {
                SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("You use 5000P, and" + System.Environment.NewLine + "do you open the area？", new GameObject[] { gameObject, null }, new string[] { "UnlockChallenge", string.Empty }, new string[] { "Yes", "No" }, -1.0f, 0.0f);
            }
            else
            {
                SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("5000Pを消費してエリア" + System.Environment.NewLine + "を開放しますか？", new GameObject[] { gameObject, null }, new string[] { "UnlockChallenge", string.Empty }, new string[] { "はい", "いいえ" }, -1.0f, 0.0f);
            }
        }
        else
        {
            if (Define.IsEnglishLanguage() == true)
            {
                SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("A point is insufficient." + System.Environment.NewLine + "Do you win the" + System.Environment.NewLine + "points free?", new GameObject[] { gameObject, null }, new string[] { "PlayVideAd", string.Empty }, new string[] { "Yes", "No" }, -1.0f, 0.0f);
            }
            else
            {
                SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("ポイントが足りません" + System.Environment.NewLine + "無料でポイントを" + System.Environment.NewLine + "獲得しますか？", new GameObject[] { gameObject, null }, new string[] { "PlayVideAd", string.Empty }, new string[] { "はい", "いいえ" }, -1.0f, 0.0f);
            }
        }
    }

    public void UnlockChallenge()
    {
        // Anchor 0 is a page with no lock, so the lock index is the anchor minus one. For example,
        // anchor 3 unlocks set 2.
        Challenge_Data.UnlockChallenge(mScrollManager.GetNowAnchorNo() - 1);
        GameSaveData.ReduceEraserPoint(CHALLENGE_UNLOCK_POINT);

        mLock[mScrollManager.GetNowAnchorNo() - 1].SetActive(false);

        if (Define.IsEnglishLanguage() == true)
        {
            // The 0.51 s delay lets the confirm dialog close first.
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialogDelay("I opened the area", null, string.Empty, -1.0f, 0.51f);
        }
        else
        {
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialogDelay("エリアを開放しました", null, string.Empty, -1.0f, 0.51f);
        }
    }

    public void PlayVideAd()
    {
        StartCoroutine(_OpenPointGetDialog());
    }

    /// <summary>
    /// ポイント獲得ダイアログ初期化処理
    /// </summary>
    public IEnumerator _OpenPointGetDialog()
    {
        // The wait lets the current dialog finish closing before the point dialog opens.
        yield return new WaitForSeconds(0.5f);

        SingletonCustom<PointGetManager>.Instance.OpenDialog();
    }
}
