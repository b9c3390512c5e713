/*
 * Keeps one root object per game screen as its child and switches between them. NextScene records
 * the target and starts a LoadingManager fade. DestroyScene then LoadScene hide or destroy the
 * current screen and show or instantiate the next one from Resources, in that order, since
 * DestroyScene acts on mNowScene before LoadScene moves it on. MAIN, CHALLENGE, GACHA and
 * MINI_GAME screens are destroyed when left; all others are deactivated and reused.
 */
using UnityEngine;

public class SceneManager : SingletonCustom<SceneManager>
{
    /// <summary>
    /// Values are indexes into mSceneObject, mSceneObjectPref and LOAD_SCENE_NAME, so each value
    /// before MAX needs a resource name at the same position. MAX sizes the arrays and, in
    /// LoadScene, means use mNextScene.
    /// </summary>
    public enum SCENE_TYPE
    {
        TITLE = 0,
        MAIN,
        ERASER_SELECT,
        CHALLENGE_SELECT,
        CHALLENGE,
        MULTI_STAGE_SELECT,
        SINGLE_AREA_SELECT,
        GACHA,
        MINI_GAME,
        MAX,
    }

    public LoadingManager mLoadingManager;
    private SCENE_TYPE mPrevScene;
    private SCENE_TYPE mNowScene;
    private SCENE_TYPE mNextScene;
    /// <summary>
    /// Live screen root per SCENE_TYPE; null means not created yet or destroyed on leaving.
    /// </summary>
    private GameObject[] mSceneObject;
    private GameObject[] mSceneObjectPref;
    public Transform mDialogAnchor;
    public GameObject mDialogManagerPref;
    public bool mDialogCreateFlg;
    [SerializeField]
    private GameObject mOtherManagerAnchorPref;
    /// <summary>
    /// Created once from mOtherManagerAnchorPref on the first NextScene to a screen other than
    /// TITLE.
    /// </summary>
    private GameObject mOtherManagerAnchor;

    /// <summary>
    /// Resources paths in SCENE_TYPE order; ERASER_SELECT, index 2, loads Scene_PuckSelect.
    /// </summary>
    private string[] LOAD_SCENE_NAME = new string[]
    {
        "Scene_Title",
        "Scene_Main",
        "Scene_PuckSelect",
        "Scene_ChallengeSelect",
        "Scene_Challenge",
        "Scene_MultiStageSelect",
        "Scene_SingleAreaSelect",
        "Scene_Gacha",
        "Scene_MiniGame"
    };

    void Start()
    {
        mSceneObject = new GameObject[(int)SCENE_TYPE.MAX];
        mSceneObjectPref = new GameObject[(int)SCENE_TYPE.MAX];

        mPrevScene = mNowScene = mNextScene = SCENE_TYPE.TITLE;

        // Startup goes to the title without creating the other-manager anchor, because NextScene
        // skips it for TITLE.
        NextScene(SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false);
        mDialogCreateFlg = false;
    }

    void Update()
    {
        if (mLoadingManager.GetFadeFlg() == true) return;

        // Unity reports the Android back button as Escape.
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            AdManager.Instance.ShowBead();
            return;
        }
    }

    public void NextScene(SCENE_TYPE _scene, LoadingManager.FADE_TYPE _type = LoadingManager.FADE_TYPE.OUT, bool _NonLoadingScene = false)
    {
        // A request made during a fade is dropped, not queued, so the first of two quick taps
        // wins.
        if (mLoadingManager.GetFadeFlg() == true) return;

        // A UnityEngine.Object also tests false once destroyed, so a destroyed anchor would be
        // rebuilt here.
        if (!mOtherManagerAnchor && _scene != SCENE_TYPE.TITLE)
        {
            mOtherManagerAnchor = (GameObject)Instantiate(mOtherManagerAnchorPref, transform.parent.position, Quaternion.identity);
            mOtherManagerAnchor.transform.parent = transform.parent;
        }

        mNextScene = _scene;

        // A screen with a kept root, or a caller-marked non-loading switch, passes 0 as the third
        // fade argument; a screen that must be instantiated passes 15.
        if (mSceneObject[(int)_scene] || _NonLoadingScene == true)
        {
            mLoadingManager.STATE_FADE(_type, true, 0.0f);
        }
        else
        {
            mLoadingManager.STATE_FADE(_type, true, 15.0f);
        }

        StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
        // mNowScene is still the screen being left, and LoadScene updates it only later, so a new
        // screen's OnEnable can already use CheckPrevScene.
        mPrevScene = mNowScene;
    }

    public void DestroyScene(SCENE_TYPE _scene = SCENE_TYPE.MAX)
    {
        if (mSceneObject[(int)mNowScene] != null)
        {
            // The screen's root is destroyed, and unused assets and managed memory are released.
            // Other screens stay in mSceneObject, so on return their OnEnable runs again but Start
            // does not.
            if (mNowScene == SCENE_TYPE.MAIN || mNowScene == SCENE_TYPE.CHALLENGE
                || mNowScene == SCENE_TYPE.GACHA || mNowScene == SCENE_TYPE.MINI_GAME)
            {
                Destroy(mSceneObject[(int)mNowScene]);
                mSceneObject[(int)mNowScene] = null;

                Debug.Log("Resources.UnloadUnusedAssets()");
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
            else
            {
                mSceneObject[(int)mNowScene].SetActive(false);
            }
        }
    }

    public void LoadScene(SCENE_TYPE _scene = SCENE_TYPE.MAX)
    {
        if (_scene == SCENE_TYPE.MAX)
        {
            _scene = mNextScene;
        }

        // Every load hides both banners and icon slots 0 to 3; screens re-show what they need in
        // OnEnable, as Scene_SingleAreaSelect does.
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
        AdManager.Instance.FelloActive(true);
        for (int _i = 0; _i < 4; _i++)
        {
            AdManager.Instance.ShowIMobileIcon(_i, false);
        }

        if (mSceneObject[(int)_scene] != null)
        {
            mSceneObject[(int)_scene].SetActive(true);
        }
        else
        {
            if (mSceneObjectPref[(int)_scene] == null)
            {
                mSceneObjectPref[(int)_scene] = (GameObject)Resources.Load(LOAD_SCENE_NAME[(int)_scene]);
            }

            mSceneObject[(int)_scene] = Instantiate(mSceneObjectPref[(int)_scene], transform.position, Quaternion.identity) as GameObject;
            mSceneObject[(int)_scene].transform.parent = transform;

            // Tests mNowScene, still the screen being left. The prefab is dropped only when that
            // screen is outside the four destroyed types; otherwise it stays cached for the next
            // instantiate.
            if (mNowScene != SCENE_TYPE.MAIN && mNowScene != SCENE_TYPE.CHALLENGE
                && mNowScene != SCENE_TYPE.GACHA && mNowScene != SCENE_TYPE.MINI_GAME
                && mSceneObjectPref[(int)_scene] != null)
            {
                mSceneObjectPref[(int)_scene] = null;
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }

        SingletonCustom<Tk2dDialogManager>.Instance.DirectDialogClose();
        // Set after activation, so CheckNowScene still reports the old screen while the new one's
        // OnEnable runs.
        mNowScene = mNextScene;
    }

    public void ApplicationQuit()
    {
        Debug.Log("ApplicationQuit");
    }

    public bool GetFadeFlg()
    {
        return mLoadingManager.GetFadeFlg();
    }

    public bool CheckNowScene(SCENE_TYPE _scene)
    {
        return mNowScene == _scene;
    }

    public bool CheckPrevScene(SCENE_TYPE _scene)
    {
        return mPrevScene == _scene;
    }
}
