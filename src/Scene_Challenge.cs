/*
 * Runs one challenge play as a state machine on StateBaseClass. Init places the camera and sets up
 * audio and banners. The states then go from stage creation through an optional camera pull-back,
 * the help dialog and the start effect, to the end check and a clear or failure result. The chosen
 * challenge number and a retry flag are kept in PlayerPrefs, so they survive the scene reload that
 * retry performs. On a retry the help dialog and the start effect are skipped. Once a result is
 * decided, mGameEndFlg blocks pause and tells ScreenShot to bring the result panel back.
 */
using UnityEngine;
using System.Collections;

public class Scene_Challenge : StateBaseClass
{
    /// <summary>
    /// Scene_ChallengeSelect stores the chosen challenge index under this PlayerPrefs key. Init and
    /// StateHelpWaitInit read it to index Challenge_Data.mChallengeData.
    /// </summary>
    static public readonly string PREF_SELECT_CHALLENGE_NO = "PREF_SELECT_CHALLENGE_NO";

    public Camera m3DCamera;
    public Vector3 m3DCameraPntBackUp;
    /// <summary>
    /// Length of the camera tween back to its start. StateStartCameraDirection waits for the same
    /// span of mStateTime before moving on.
    /// </summary>
    private float CAMERA_DIRECTION_TIME = 1.0f;
    private float CAMERA_DIRECTION_DELAY_TIME = 1.5f;
    /// <summary>
    /// Height added above the player's eraser to get the camera's starting point for the pull-back.
    /// </summary>
    private float CAMERA_DIRECTION_HEIGHT = 0.5f;
    /// <summary>
    /// Camera position saved in StateCreateStage before the camera jumps to the eraser. The tween
    /// returns to it.
    /// </summary>
    private Vector3 m3DCameraStartPos;

    public GameObject mPauseObject;
    public Challenge_Result mResultObject;
    public Challenge_Start mStartDirection;
    /// <summary>
    /// True once a clear or failure result is decided. It blocks pause and decides whether
    /// ScreenShot shows the result panel again.
    /// </summary>
    private bool mGameEndFlg;

    public GameObject mScreenShotButton;
    public tk2dButtonController mEveryPlayRecordButton;

    // ターゲットオブジェクトのタグ
    static public readonly string TAG_TARGET_OBJ = "TargetObj";
    // プレイヤーのタグ
    static public readonly string TAG_PLAYER     = "MyPack";
    // エネミーのタグ
    static public readonly string TAG_ENEMY      = "EnemyObj";

    // 再挑戦フラグ
    static private readonly string PREF_CHALLENGE_RETRY = "PREF_CHALLENGE_RETRY";

    /// <summary>
    /// 選択したチャレンジ番号を設定
    /// </summary>
    static public void SetSelectChallengeNo(int _no)
    {
        PlayerPrefs.SetInt(PREF_SELECT_CHALLENGE_NO, _no);
        // Saved at once so the value is stored before the scene switch, after which Init reads it.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 選択したチャレンジ番号を取得
    /// </summary>
    /// <returns></returns>
    static public int GetSelectChallengeNo()
    {
        // Defaults to 0, the first challenge, when nothing has been stored.
        return PlayerPrefs.GetInt(PREF_SELECT_CHALLENGE_NO, 0);
    }

    /// <summary>
    /// 再挑戦フラグの設定
    /// </summary>
    static public bool gsChallengeRetry
    {
        // Stored as 1 or 0 because PlayerPrefs has no bool type. Any stored value other than 1
        // reads as false.
        get { return PlayerPrefs.GetInt(PREF_CHALLENGE_RETRY, 0) == 1; }
        set { PlayerPrefs.SetInt(PREF_CHALLENGE_RETRY, value ? 1 : 0); PlayerPrefs.Save(); }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    override public void Init()
    {
        // カメラのポジション変更
        CalcManager.mCalcVector3 = m3DCamera.transform.localPosition;
        // Only the height comes from the challenge data; x and z keep the camera's scene position.
        CalcManager.mCalcVector3.y = Challenge_Data.mChallengeData[GetSelectChallengeNo()].mCameraPos;
        m3DCamera.transform.localPosition = CalcManager.mCalcVector3;

        // グローバルカメラから自分の3Dカメラの設定を取得
        SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect(m3DCamera);

        // BGMだけ全て止める
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);

        // 状態を設定
        SetState(StateCreateStage, true);

        // BGMを再生
        SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.CHALLENGE, true, 0.0f, 0.5f, 1f);

        // ゲームが終わっているかフラグ
        mGameEndFlg = false;

        // During play the top banner is hidden and the bottom banner is shown. ScreenShot brings
        // the top banner back only when IsShowBannerDropEraser was true.
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

        AdManager.Instance.FelloActive(false);
    }

    /// <summary>
    /// ステージ生成
    /// </summary>
    public void StateCreateStage()
    {
        // ステージクラスを生成
        SingletonCustom<Challenge_StageManager>.Instance.CreateStage();
        // プレイヤークラスを生成
        SingletonCustom<Challenge_PlayerManager>.Instance.Set3DCamera(m3DCamera);
        SingletonCustom<Challenge_PlayerManager>.Instance.APPEAR_ERASER();


        // 対象まで引いていく
        if (SingletonCustom<Challenge_StageManager>.Instance.IsCameraDirection() == true)
        {
            // The camera's start is saved and the camera jumps to CAMERA_DIRECTION_HEIGHT above
            // the eraser, so the next state can tween it back out.
            CalcManager.mCalcVector3 = SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.position;
            CalcManager.mCalcVector3.y += CAMERA_DIRECTION_HEIGHT;
            m3DCameraStartPos = m3DCamera.transform.position;
            m3DCamera.transform.position = CalcManager.mCalcVector3;

            SetState(StateStartCameraDirectionInit, StateStartCameraDirection, false);
            mIntervalTime = CAMERA_DIRECTION_DELAY_TIME;
        }
        else if (gsChallengeRetry == true)
        {
            mIntervalTime = 1.0f;
            SetState(StateCheckGameEndInit, StateCheckGameEnd, false);

            // Cleared here, so only the single reload after ClickRetryButton skips the help
            // dialog.
            gsChallengeRetry = false;
        }
        else
        {
            // Normal entry goes to the challenge's help dialog.
            mIntervalTime = 0.5f;
            SetState(StateHelpWaitInit, StateHelpWait, false);
        }
    }

    /// <summary>
    /// カメラ誘導初期化処理
    /// </summary>
    private void StateStartCameraDirectionInit()
    {
        // Moves the camera from the eraser back to m3DCameraStartPos over CAMERA_DIRECTION_TIME
        // seconds, using a quartic ease-out.
        iTween.MoveTo(m3DCamera.gameObject, iTween.Hash(iTween.PARAM_LIST.X         , m3DCameraStartPos.x
                                                      , iTween.PARAM_LIST.Y         , m3DCameraStartPos.y
                                                      , iTween.PARAM_LIST.Z         , m3DCameraStartPos.z
                                                      , iTween.PARAM_LIST.TIME      , CAMERA_DIRECTION_TIME
                                                      , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutQuart ));
    }

    private void StateStartCameraDirection()
    {
        // Once mStateTime reaches the tween length, this takes the same retry-or-help branch as
        // StateCreateStage, including clearing the retry flag.
        if (mStateTime >= CAMERA_DIRECTION_TIME)
        {
            if (gsChallengeRetry == true)
            {
                mIntervalTime = 1.0f;
                SetState(StateCheckGameEndInit, StateCheckGameEnd, false);

                gsChallengeRetry = false;
            }
            else
            {
                mIntervalTime = 0.5f;
                SetState(StateHelpWaitInit, StateHelpWait, false);
            }
        }
    }

    /// <summary>
    /// ヘルプ待ち初期化処理
    /// </summary>
    public void StateHelpWaitInit()
    {
        // Shows the selected challenge's explanation in the current language. ClickHelpOK on this
        // object is named as the dialog's OK handler.
        if (Define.IsEnglishLanguage() == true)
        {
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(Challenge_Data.mChallengeData[GetSelectChallengeNo()].mExplanationEN, gameObject, "ClickHelpOK");
        }
        else
        {
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(Challenge_Data.mChallengeData[GetSelectChallengeNo()].mExplanationJPN, gameObject, "ClickHelpOK");
        }
    }

    /// <summary>
    /// ヘルプ待ち処理
    /// </summary>
    public void StateHelpWait()
    {
    }

    /// <summary>
    /// ヘルプ終了処理
    /// </summary>
    public void ClickHelpOK()
    {
        // Help closed; play moves on to the start effect.
        mIntervalTime = 0.5f;
        SetState(StateStartDirectionInit, StateStartDirection, false);
    }

    /// <summary>
    /// STATE開始演出初期化処理
    /// </summary>
    public void StateStartDirectionInit()
    {
    }

    /// <summary>
    /// STATE開始演出処理
    /// </summary>
    public void StateStartDirection()
    {
        // This state runs once: it starts the effect and switches to the end check in the same
        // call.
        mStartDirection.STATE_START();

        SetState(StateCheckGameEndInit, StateCheckGameEnd, false);
        mIntervalTime = 1.0f;
    }

    /// <summary>
    /// チェック初期化処理
    /// </summary>
    public void StateCheckGameEndInit()
    {
        mGameEndFlg = false;
        // Play is allowed to begin here, on both the normal path and the retry path.
        SingletonCustom<Challenge_PlayerManager>.Instance.SetGameStartFlg(true);
    }

    /// <summary>
    /// チェック処理
    /// </summary>
    public void StateCheckGameEnd()
    {
        // ゲームに一度でも失敗したら失敗結果を見せる
        if (SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile() == true)
        {
            // A single failure ends the game as failed at once, without waiting for the eraser to
            // settle.
            mGameEndFlg = true;
            SetState(StateGameFailed, true);
            mIntervalTime = 1.0f;
        }
        //　失敗かクリアならばゲーム終了待ちへ
        else if (SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() == true || SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() == true)
        {
            // A pending clear or failure is settled in StateGameEndWait, which waits for the
            // eraser to stop moving before it decides.
            SetState(StateGameEndWait, true);
        }
    }

    /// <summary>
    /// ゲーム終了待ち
    /// </summary>
    public void StateGameEndWait()
    {
        // 動いていたら時間リセット
        if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStop() == false &&
            SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsDrop() == false &&
            SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStandby() == false)
        {
            // Because time resets while the eraser is moving, the checks below count only settled
            // time: 1.9 s for a clear and 1.5 s for a failure.
            mStateTime = 0.0f;
        }

        if (SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() == true)
        {
            // Clear is checked before failure, so when both are reported the result is a clear.
            if (mStateTime >= 1.9f)
            {
                mGameEndFlg = true;
                SetState(StateGameClear, true);
            }
        }
        else if (SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() == true)
        {
            if (mStateTime >= 1.5f)
            {
                mGameEndFlg = true;
                SetState(StateGameFailed, true);
            }
        }
        else
        {
            // If neither a clear nor a failure still holds, play returns to the end check.
            mGameEndFlg = false;
            SetState(StateCheckGameEnd, true);
        }
    }

    /// <summary>
    /// ゲーム失敗時の処理
    /// </summary>
    public void StateGameFailed()
    {
        Debug.Log("StateGameFailed");

        // The screenshot button is hidden once the result panel is shown.
        mScreenShotButton.SetActive(false);
        mResultObject.gameObject.SetActive(true);
        mResultObject.ChallengeFailed();

        // 次の処理はなし
        SetState(null, true);
    }

    /// <summary>
    /// ゲームクリア時の処理
    /// </summary>
    public void StateGameClear()
    {
        Debug.Log("StateGameClear");

        mScreenShotButton.SetActive(false);
        mResultObject.gameObject.SetActive(true);
        mResultObject.ChallengeClear();

        // 次の処理はなし
        SetState(null, true);
    }

    public void ClickPauseButton()
    {
        // Pause is ignored once a result has been decided.
        if (mGameEndFlg == true)
        {
            return;
        }

        mPauseObject.SetActive(true);
        Debug.Log("mPauseObject.SetActive(true)");

        // ポーズに入る
        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
    }


    public void ClickScreenShotButton()
    {
        // The game is paused for the capture, and the result panel is hidden so it is not
        // captured.
        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);

        // The icons 0 and 1 are hidden only when the result panel was showing.
        if (mResultObject.gameObject.activeSelf == true)
        {
            AdManager.Instance.ShowIMobileIcon(0, false);
            AdManager.Instance.ShowIMobileIcon(1, false);
        }

        mResultObject.gameObject.SetActive(false);

        StartCoroutine(ScreenShot());
    }

    IEnumerator ScreenShot()
    {
        bool _bannerFlg = false;
        // Records whether the top banner should be shown again after the capture.
        _bannerFlg = AdManager.Instance.IsShowBannerDropEraser();

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        // Waiting for the end of the frame lets the frame with the hidden banner finish rendering
        // before the capture starts.
        yield return new WaitForEndOfFrame();
        ScreenShotManager.Instance.ShowScreenShot();

        // Polls once per frame until ScreenShotManager reports that the capture is complete.
        while (ScreenShotManager.Instance.IsCompleteScreeShot() == false)
        {
            yield return null;
        }

        if (_bannerFlg == true)
        {
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, true);
        }

        // The result panel comes back only if the game had already ended.
        if (mGameEndFlg == true)
        {
            mResultObject.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // base.Update drives the state machine. The Escape key, which is also the Android back
        // button, opens pause.
        base.Update();

        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            ClickPauseButton();
        }
    }

    public void ClickRetryButton()
    {
        // A retry is ignored only when the result is up and a scene fade is running at the same
        // time.
        if (mGameEndFlg == true && SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true)
        {
            return;
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0.0f);

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.CHALLENGE, LoadingManager.FADE_TYPE.OUT, false);

        AdManager.Instance.ShowIMobileIcon(0, false);
        AdManager.Instance.ShowIMobileIcon(1, false);

        // Set after NextScene. Because it lives in PlayerPrefs, the reloaded scene's
        // StateCreateStage sees it, skips the help dialog and clears it.
        gsChallengeRetry = true;
    }
}
