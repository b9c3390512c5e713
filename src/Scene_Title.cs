/*
 * Drives the title screen as a StateBaseClass state. Init grants the starter eraser and a one-time
 * sign-in attempt with bonus points. Resume resets the sound icon, banner and continue dialog. The
 * Click handlers write PlayerPrefs flags and static settings on Scene_Main and Scene_PuckSelect,
 * then switch screens through SceneManager.NextScene. Every Click handler returns early while
 * SceneManager reports a fade. A stored CONTINUE_FLG of 1 turns single play into a continue
 * dialog, whose yes and no buttons pick MAIN or ERASER_SELECT.
 */
using UnityEngine;

public class Scene_Title : StateBaseClass
{
    [SerializeField]
    private tk2dButtonController mSoundButton;
    [SerializeField]
    private GameObject mContinueAnchor;
    [SerializeField]
    private TitleAnimation titleAnimation;

    private bool mStartFlg;
    [SerializeField]
    private tk2dButtonController googleButton;
    private string PREF_GOOGLEPLAY_ROGIN = "PREF_GOOGLEPLAY_ROGIN";
    public override void Init()
    {
        //はじめから１色消しゴム解放
        GameSaveData.OpenEraser(0, GameSaveData.ERASER_COLOR_TYPE.NORMAL);

        // The pref is saved before connecting, so the automatic sign-in attempt and the 3000-point
        // bonus happen at most once, whether or not the connection succeeds.
        if (PlayerPrefs.GetInt(PREF_GOOGLEPLAY_ROGIN, 0) == 0)
        {
            PlayerPrefs.SetInt(PREF_GOOGLEPLAY_ROGIN, 1);
            PlayerPrefs.Save();

            if (GameCenterManagerCustom.instance.IsConnect() == false)
            {
                GameCenterManagerCustom.instance.Connect();
            }
            GameSaveData.AddEraserPoint(3000);
        }

        titleAnimation.PlayAnimation();


        googleButton.gameObject.SetActive(true);

    }

    public override void Resume()
    {
        // The icon follows only the SE flag; ClickSoundButton flips BGM and SE together so they
        // stay matched.
        if (SingletonCustom<AudioManager>.Instance.GetSeFlg() == false) mSoundButton.TextureName = "btn_title_sound_off";
        else mSoundButton.TextureName = "btn_title_sound_on";
        
        titleAnimation.ChangeNormalState();


        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        mContinueAnchor.SetActive(false);

        // mStartFlg is false on this instance's first Resume, so ShowiMobileSpotIn(1) is skipped
        // then and called on every later Resume.
        if(mStartFlg == true)
        {
            AdManager.Instance.ShowiMobileSpotIn(1);
        }

        mStartFlg = true;
    }

    public void ClickSingleButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // GetInt with no default reads 0 for a missing key, so a first play goes straight to
        // ERASER_SELECT. Scene_SingleAreaSelect writes 0 when an area starts.
        if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1)
        {
            mContinueAnchor.SetActive(true);
        }
        else
        {
            SingletonCustom<SceneManager>.Instance.NextScene(
                 SceneManager.SCENE_TYPE.ERASER_SELECT,
                 LoadingManager.FADE_TYPE.OUT);

            // A fresh single start: endless start off, with ENDLESS_STAGE_FLG and SINGLE_MODE_FLG
            // both 1, saved at once.
            Scene_Main.SetEndlessStartFlg(false);
            PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
            PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
            PlayerPrefs.Save();
        }

        // Runs on both branches, so the continue-dialog path also leaves Scene_PuckSelect set to
        // ENDLESS.
        Scene_PuckSelect.SetSceneType(Scene_PuckSelect.SCENE_TYPE.ENDLESS);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    //ノーマル
    public void ClickNormalModeButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Same flow as ClickSingleButton; only the BUTTON_OK02 sound differs.
        if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1)
        {
            mContinueAnchor.SetActive(true);
        }
        else
        {
            SingletonCustom<SceneManager>.Instance.NextScene(
                 SceneManager.SCENE_TYPE.ERASER_SELECT,
                 LoadingManager.FADE_TYPE.OUT);

            Scene_Main.SetEndlessStartFlg(false);
            PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
            PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
            PlayerPrefs.Save();
        }

        Scene_PuckSelect.SetSceneType(Scene_PuckSelect.SCENE_TYPE.ENDLESS);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
    }

    //エンドレスボタン
    public void ClickMultiButton()
    {
        // Unlike the single buttons, there is no continue check, and SINGLE_MODE_FLG is written as
        // 0.
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        SingletonCustom<SceneManager>.Instance.NextScene(
                SceneManager.SCENE_TYPE.ERASER_SELECT,
                LoadingManager.FADE_TYPE.OUT);

        PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 0);
        PlayerPrefs.Save();
        Scene_Main.SetEndlessStartFlg(false);

        Scene_PuckSelect.SetSceneType(Scene_PuckSelect.SCENE_TYPE.ENDLESS);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
    }

    //チャレンジボタン
    public void ClickChallengeButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        SingletonCustom<SceneManager>.Instance.NextScene(
             SceneManager.SCENE_TYPE.CHALLENGE_SELECT,
             LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
    }

    //ミニゲームボタン
    public void ClickMiniGameButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Resets the selected mini-game to 0 before the switch.
        Scene_MiniGame.SetSelectMiniGameNo(0);
        SingletonCustom<SceneManager>.Instance.NextScene(
             SceneManager.SCENE_TYPE.MINI_GAME,
             LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
    }

    //ガチャボタン
    public void ClickGachaButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        SingletonCustom<SceneManager>.Instance.NextScene(
             SceneManager.SCENE_TYPE.GACHA,
             LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
    }

    //ヘルプボタン
    public void ClickHelpButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
        // The Scene_Help singleton shows help over the title without a scene switch.
        SingletonCustom<Scene_Help>.Instance.ShowHelp();
    }

    //ボリューム調整ボタン
    public void ClickSoundButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Both flags flip together and only the SE flag is read back. Off stops the BGM; on
        // restarts the TITLE BGM looping.
        SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
        SingletonCustom<AudioManager>.Instance.ReverseSeFlg();

        if (SingletonCustom<AudioManager>.Instance.GetSeFlg() == false)
        {
            mSoundButton.TextureName = "btn_title_sound_off";
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        }
        else
        {
            mSoundButton.TextureName = "btn_title_sound_on";
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true);
        }
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    //他アプリ紹介ボタン
    public void ClickAppButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Opens another app's store page; the screen does not change.
        Application.OpenURL("market://details?id=jp.co.dravito.lormerio.droperaser");
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    //シェアボタン
    public void ClickShareButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        int _data = 0;
        int _stageclear = 0;
        for (int i = 0; i < Define.STAGE_NUM; i++)
        {
            _data = GameSaveData.LoadStageData(i / Define.STAGE_NUM, i % Define.STAGE_NUM);
            if (_data > 0) _stageclear += _data;
        }

        // Posts a fixed title and a message with a store link through AdManager.ShowShare.
        AdManager.Instance.ShowShare("ピクセルスーパースターズ",
                                     "[ピクセルスーパースターズ]" + System.Environment.NewLine + System.Environment.NewLine +
                                     "弾いて！ぶつけて！突き落とせ！" + System.Environment.NewLine + 
                                     "『消しゴム落とし』が懐かしの人気キャラ達と夢のコラボレーション！" + System.Environment.NewLine + System.Environment.NewLine +
                                     "アプリURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.pixelsuperstars");
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    //Google +に接続/Google+ログイン
    public void ClickGooglePlusButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Only starts a connection; an existing one is left alone and no sound plays.
        if (GameCenterManagerCustom.instance.IsConnect() == false)
        {
            GameCenterManagerCustom.instance.Connect();
        }
    }

    //ランキングボタン
    public void ClickRankingButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Without a connection, the press starts sign-in instead of showing leaderboard 0, so the
        // user must press again once connected. The sound plays either way.
        if (GameCenterManagerCustom.instance.IsConnect() == true)
        {
            GameCenterManagerCustom.instance.ShowLeaderBoard(0);
        }
        else
        {
            GameCenterManagerCustom.instance.Connect();
        }
        
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    //コンティニューダイアログのYESボタン
    public void ClickYesButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;

        // Continue goes straight to MAIN with the endless start flag on, skipping eraser
        // selection.
        PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
        PlayerPrefs.Save();

        SingletonCustom<SceneManager>.Instance.NextScene(
               SceneManager.SCENE_TYPE.MAIN,
               LoadingManager.FADE_TYPE.OUT);

        Scene_Main.SetEndlessStartFlg(true);

        Scene_PuckSelect.SetSceneType(Scene_PuckSelect.SCENE_TYPE.ENDLESS);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
    }

    //コンティニューダイアログのNOボタン
    public void ClickNoButton()
    {
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg() == true) return;
        
        SingletonCustom<SceneManager>.Instance.NextScene(
               SceneManager.SCENE_TYPE.ERASER_SELECT,
               LoadingManager.FADE_TYPE.OUT);

        // Declining behaves like a fresh single start: ERASER_SELECT with the same flag values.
        Scene_Main.SetEndlessStartFlg(false);
        PlayerPrefs.SetInt("ENDLESS_STAGE_FLG", 1);
        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
        PlayerPrefs.Save();

        Scene_PuckSelect.SetSceneType(Scene_PuckSelect.SCENE_TYPE.ENDLESS);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
    }

    /// <summary>
    /// Debug helper: after the yes choice, opens ids 0 to 83 in both NORMAL and COLOR1.
    /// </summary>
    public void DebugEraserColorUnLockButton()
    {
        DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
        DialogManager.Instance.ShowSelectDialog("全ての消しゴムと色違いを解放します",
           delegate(bool result)
           {
               if (result == true)
               {
                   for (int i = 0; i < 84; i++)
                   {
                       GameSaveData.OpenEraser(i, GameSaveData.ERASER_COLOR_TYPE.COLOR1);
                       GameSaveData.OpenEraser(i, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
                   }
               }
           });
    }

    /// <summary>
    /// Debug helper: after confirmation, writes an encrypted 0 into PREF_PUCK_OPEN and
    /// PREF_DIFFERENT_COLOR1_UNLOCK for ids 0 to 83. The dialog text asks for an app restart.
    /// </summary>
    public void DebugEraserLockButton()
    {
        DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
        DialogManager.Instance.ShowSelectDialog("全ての消しゴムと色違いをロックします" + System.Environment.NewLine +
                                                "要アプリ再起動",
           delegate(bool result)
           {
               if (result == true)
               {
                   for (int i = 0; i < 84; i++)
                   {
                       GameSaveData.OpenEraser(i, GameSaveData.ERASER_COLOR_TYPE.COLOR1);
                       GameSaveData.OpenEraser(i, GameSaveData.ERASER_COLOR_TYPE.NORMAL);

                       PlayerPrefs.SetString("PREF_PUCK_OPEN" + i, EncDec.EncryptString(0.ToString(), "2DDBPANJJLUUT9Z9"));
                       PlayerPrefs.SetString("PREF_DIFFERENT_COLOR1_UNLOCK" + i, EncDec.EncryptString(0.ToString(), "2DDBPANJJLUUT9Z9"));
                   }
               }
           });
    }
}
