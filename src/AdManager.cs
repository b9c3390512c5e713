/*
 * Wraps several ad and reward SDKs behind one persistent singleton that other game code reaches
 * through Instance. Awake registers, starts and pre-creates the native ad spots, and wires Tapjoy
 * events and Unity Ads. Start configures AdColony and binds its availability and reward callbacks.
 * Rewarded video results add eraser points, show a cut-in, and store a flag plus timestamp in
 * PlayerPrefs that IsVideoAdsEffectively reads to enforce a cooldown. Tapjoy rewards go through a
 * balance request followed by a spend of that same balance, with flags that keep a second request
 * from starting until the spend answers.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
    /// <summary>
    /// Set by the first Init call to run; it stays null until some AdManager has woken, so callers
    /// that read Instance earlier get null.
    /// </summary>
    private static AdManager instance = null;
    public static AdManager Instance {
        get { return instance; }
    }

    private string PREF_NOW_MOVIE_AD_NO = "PREF_NOW_MOVIE_AD_NO";

    public enum BANNER_POS {
        TOP,
        BOTTOM,
        MAX,
    }
    public enum ICON_AD_POS { RIGHT_BOTTOM, RIGHT_BOTTOM2, MAX }
    public enum iMOBILE_SPOT { RESULT }
    public enum ICON_AD_INDEX { START_UP }

    private bool mMovieAdShowFlg;
    private MOVIE_AD_TYPE mMovieAdShowNo;
    private int mNowMovieCheckNo;

    private enum MOVIE_AD_TYPE {
        UNITY_ADS,
        APPLIPROMOTION,
        MAX,
    }

    public string I_MOBILE_PUBLISHER_ID;
    public string I_MOBILE_MEDIA_ID;

    public string I_MOBILE_SPOT_IN_ID_0;
    public string I_MOBILE_SPOT_IN_ID_1;

    public string I_MOBILE_SPOT_BANNER_TOP_ID;
    public string I_MOBILE_SPOT_BANNER_BOTTOM_ID;

    public string I_MOBILE_SPOT_WALL_ID;

    /// <summary>
    /// Only stored here, through iMobileSetPercentage; nothing in this class reads it.
    /// </summary>
    public int I_MOBILE_PERCENTAGE = 0;

    private int miMobileBannerViewIdTop;
    private int miMobileBannerViewIdBottom;

    public string I_MOBILE_SPOT_ICON_ID_0;
    public string I_MOBILE_SPOT_ICON_ID_1;
    public string I_MOBILE_SPOT_ICON_ID_2;
    public string I_MOBILE_SPOT_ICON_ID_3;
    private int mIMobileIconSize;
    /// <summary>
    /// Four slots, one per icon spot ID field 0 to 3.
    /// </summary>
    private int[] miMobileIconViewId = new int[4];
    private float mIMobileIconScale;
    private bool[] mIsiMobileIcon = new bool[4];

    public string I_MOBILE_TEXTPOPUP_ID;

    private FelloAd mFelloAd;

    public string UNITY_ADS_ID;
    public bool UNITY_ADS_TEST = false;
    private bool mUnityAdsRedyFlg = false;

    public string APP_VERSION = "1.0.0";

    public string ADCOLONY_APP_ID = string.Empty;
    public string ADCOLONY_ZONE_ID = string.Empty;

    public string BEAD_ID;

    private bool mAdColonyReadyFlg = false;

    public GameObject mDialogObj;
    public GameObject mDialogBack;

    private IMobileIconParams mIconParams = new IMobileIconParams();

    private bool mTopBannerInitFlg = false;
    private bool mBottomBannerInitFlg = false;

    /// <summary>
    /// One flag per icon spot 0 to 3; StopIMobileIcon stops a spot only while its flag is true and
    /// then clears it.
    /// </summary>
    private bool[] mIsImIcon = new bool[4] { false, false, false, false, };

    public GameObject mBannerDropEraser;

    /// <summary>
    /// Static, so the stored size is shared across scenes and does not depend on which instance is
    /// alive.
    /// </summary>
    private static float mGameScreenWidth;

    void Awake() {
        Init();
    }

    /// <summary>
    /// The first instance registers every SDK once and survives scene loads; any later AdManager,
    /// for example one placed again in a reloaded scene, destroys its whole GameObject and touches
    /// no SDK.
    /// </summary>
    private void Init() {
        if (null == instance) {
            instance = this;
            DontDestroyOnLoad(gameObject);

            mTopBannerInitFlg = false;
            mBottomBannerInitFlg = false;

            // Each spot is registered before it is started, and each spot ID gets its own register
            // and start pair.
            IMobileSdkAdsUnityPlugin.register(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_0);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_IN_ID_0);
            IMobileSdkAdsUnityPlugin.register(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_1);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_IN_ID_1);

            IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_TOP_ID);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_BANNER_TOP_ID);
            IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_BOTTOM_ID);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_BANNER_BOTTOM_ID);

            IMobileSdkAdsUnityPlugin.register(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_WALL_ID);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_WALL_ID);

            IMobileSdkAdsUnityPlugin.registerFullScreen(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_TEXTPOPUP_ID);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_TEXTPOPUP_ID);

            // Registers this GameObject's name as the observer for the plugin's native callbacks,
            // so renaming the object changes which object it reports to.
            IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);

            // Both banner views are created once here and their view IDs kept; later code only
            // toggles visibility by ID. The top one is hidden at once, while the bottom one is
            // left in whatever state the show call gives it.
            miMobileBannerViewIdTop = IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_BANNER_TOP_ID, IMobileSdkAdsUnityPlugin.AdType.Inline, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.TOP, true);
            IMobileSdkAdsUnityPlugin.setVisibility(miMobileBannerViewIdTop, false);
            miMobileBannerViewIdBottom = IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_BANNER_BOTTOM_ID, IMobileSdkAdsUnityPlugin.AdType.Inline, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, true);

			IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_0);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_ICON_ID_0);
            IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_1);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_ICON_ID_1);
            IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_2);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_ICON_ID_2);
            IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_3);
            IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_ICON_ID_3);

            // GetComponentInChildren returns null when no child carries the component, and the
            // next line would then throw, stopping the rest of Init.
            mFelloAd = GetComponentInChildren<FelloAd>();

            mFelloAd.SetAdEnabled(true);
            mFelloAd.SetNotificationsEnabled(true);

            UnityBeadSDK mBeadAd = new UnityBeadSDK();
            mBeadAd.initializeBead480AD(BEAD_ID);

            // Connect success is the only thing that sets mTaojoyConnectSuccess, which gates the
            // offer wall and every reward request below.
            TapjoyUnity.Tapjoy.OnConnectSuccess += HandleOnConnectSuccess;
            TapjoyUnity.Tapjoy.OnConnectFailure += HandleOnConnectFailure;
            TapjoyUnity.Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
            TapjoyUnity.Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
            TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
            TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;

            // Unity Ads is initialized only on supported platforms; elsewhere PlayUnityAds and
            // PlayVideoAd see isInitialized as false and skip it.
            if (Advertisement.isSupported) {
                // 広告をプリキャッシュします。それにより、再生リクエストをより高速に行えます。
                Advertisement.allowPrecache = true;

                Advertisement.Initialize(UNITY_ADS_ID, UNITY_ADS_TEST);

            } else {
                Debug.Log("UnityAds Platform not supported");
            }

        } else if (this != instance) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs after Awake; it binds the two AdColony callbacks that drive mAdColonyReadyFlg and the
    /// reward handling.
    /// </summary>
    void Start() {
        AdColony.Configure(
            APP_VERSION, // App Version
            ADCOLONY_APP_ID, // AdColony app ID
            ADCOLONY_ZONE_ID); // AdColony adzone ID

        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
        AdColony.OnV4VCResult = UpdateCurrencyText;
    }

    /// <summary>
    /// Configures AdColony and checks again after one second, restarting itself as a new coroutine
    /// until OnAdAvailabilityChange sets mAdColonyReadyFlg.
    /// </summary>
    private IEnumerator _InitAdColony() {
        if (!mAdColonyReadyFlg) {
            AdColony.Configure(
                APP_VERSION, // App version
                ADCOLONY_APP_ID, // AdColony app ID
                ADCOLONY_ZONE_ID); // AdColony adzone ID

            Debug.Log("AdColony.Configure(APP_VERSION, ADCOLONY_APP_ID, ADCOLONY_ZONE_ID);");

            yield return new WaitForSeconds(1.0f);

            if (!mAdColonyReadyFlg) {
                StartCoroutine(_InitAdColony());
            }
        }
    }

    /// <summary>
    /// Plain static storage for a size that other code provides; the value stays 0 until it is set.
    /// </summary>
    public static void SetGameScreenWidth(float _width) {
        mGameScreenWidth = _width;
    }

    public static float GetGameScreenWidth() {
        return mGameScreenWidth;
    }

    private static float mGameScreenHeight;

    public static void SetGameScreenHeight(float _height) {
        mGameScreenHeight = _height;
    }
    public static float GetGameScreenHeight() {
        return mGameScreenHeight;
    }

    public void iMobileSetPercentage(int _percentage) {
        I_MOBILE_PERCENTAGE = _percentage;
    }

    /// <summary>
    /// Only 1 selects the second interstitial spot; 0 and any other value fall back to the first.
    /// </summary>
    public void ShowiMobileSpotIn(int _no = 0) {
        switch (_no) {
            case 0:
                IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_IN_ID_0);
                break;

            case 1:
                IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_IN_ID_1);
                break;

            default:
                IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_IN_ID_0);
                break;
        }
    }

    /// <summary>
    /// Toggles a banner view created in Init; MAX or any other value does nothing.
    /// </summary>
    public void ShowiMobileBanner(BANNER_POS _pos, bool _flg = true) {
        if (BANNER_POS.TOP == _pos) {
            IMobileSdkAdsUnityPlugin.setVisibility(miMobileBannerViewIdTop, _flg);
        } else if (BANNER_POS.BOTTOM == _pos) {
            IMobileSdkAdsUnityPlugin.setVisibility(miMobileBannerViewIdBottom, _flg);
        }
    }

    /// <summary>
    /// Every branch shows the same text pop-up spot, so _no has no effect.
    /// </summary>
    public void ShowiMobileTextPopUp(int _no = 0) {
        switch (_no) {
            case 0:
                IMobileSdkAdsUnityPlugin.show(I_MOBILE_TEXTPOPUP_ID);
                break;

            case 1:
                IMobileSdkAdsUnityPlugin.show(I_MOBILE_TEXTPOPUP_ID);
                break;

            default:
                IMobileSdkAdsUnityPlugin.show(I_MOBILE_TEXTPOPUP_ID);
                break;
        }
    }

    public void ShowiMobileSpotWall() {
        IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_WALL_ID);
    }

    public void ShowIMobileIcon(int _no, bool _flg) {
    }

    /// <summary>
    /// A _no outside 0 to 3 throws IndexOutOfRangeException at the array check, before the switch's
    /// default branch could be reached.
    /// </summary>
    public void StopIMobileIcon(int _no) {
        if (mIsImIcon[_no]) {
            switch (_no) {
                case 0:
                    IMobileSdkAdsUnityPlugin.stop(I_MOBILE_SPOT_ICON_ID_0);
                    break;
                case 1:
                    IMobileSdkAdsUnityPlugin.stop(I_MOBILE_SPOT_ICON_ID_1);
                    break;
                case 2:
                    IMobileSdkAdsUnityPlugin.stop(I_MOBILE_SPOT_ICON_ID_2);
                    break;
                case 3:
                    IMobileSdkAdsUnityPlugin.stop(I_MOBILE_SPOT_ICON_ID_3);
                    break;
                default:
                    break;
            }
            mIsImIcon[_no] = false;
        }
    }

    public void ShowIMobileIcon(int _no, float _x, float _y,int _num = 1, int _size = 55) {
        
    }

    /* ////////////// Unity Ads ////////////*/
    public void PlayUnityAds() {
        // Plays only when an ad is ready and the SDK is initialized; otherwise the call returns
        // silently.
        if (Advertisement.isReady() && Advertisement.isInitialized) {
            ShowOptions options = new ShowOptions();
            // Asks the SDK to pause the game while the video plays.
            options.pause = true;

            //動画再生後コールバックを指定します。
            options.resultCallback = result => {
                // Only a finished view rewards 100 points and starts the cooldown; skipped and
                // failed results are only logged.
                if (result == ShowResult.Finished) {
                    Debug.Log("UnityAds 再生終了");

                    GameSaveData.AddEraserPoint(100);
                    SingletonCustom<CutInManager>.Instance.ShowCutIn(100);

                    PlayerPrefs.SetInt("MOVIE_AD_FLG", 1);
                    DateTime now = System.DateTime.Now;
                    // The time is stored as the string form of DateTime.ToBinary, which
                    // IsVideoAdsEffectively parses back with Convert.ToInt64 and
                    // DateTime.FromBinary.
                    PlayerPrefs.SetString("MOVIE_AD_SAVE_TIME", now.ToBinary().ToString());
                    PlayerPrefs.Save();
                }
                if (result == ShowResult.Skipped) {
                    Debug.Log("UnityAds 動画スキップ");
                } 
                if (result == ShowResult.Failed) {
                    Debug.Log("UnityAds 再生失敗");
                }
            };
            //動画再生
            Advertisement.Show(null,options);
        }
    }

    ////////////// BeadAd ////////////
    public void ShowBead() {

        UnityBeadSDK mBeadAd = new UnityBeadSDK();
        mBeadAd.show480AD();
    }

    /// <summary>
    /// Unlike ShowiMobileBanner, TOP here toggles the mBannerDropEraser object instead of the top
    /// SDK banner; BOTTOM still toggles the SDK bottom view.
    /// </summary>
    public void ShowBanner(BANNER_POS _pos, bool _flg) 
    {
        switch (_pos) {
            case BANNER_POS.TOP:
                mBannerDropEraser.SetActive(_flg);
                break;
            case BANNER_POS.BOTTOM:
                IMobileSdkAdsUnityPlugin.setVisibility(miMobileBannerViewIdBottom, _flg);
                break;
            default:
                break;
        }
    }

    public bool IsShowBannerDropEraser() {
        return mBannerDropEraser.activeSelf;
    }

    public void ClickBannerDropEraser() {
        Debug.Log("ClickBannerDropEraser");
        Application.OpenURL("market://details?id=com.example.droperaser");
    }

    /// <summary>
    /// Tries AdColony first, then Unity Ads, and if neither is ready opens a dialog asking the
    /// player to try again later.
    /// </summary>
    public void PlayVideoAd() {
        // Both the SDK's own availability check and the flag set by OnAdAvailabilityChange must be
        // true.
        if (AdColony.IsVideoAvailable(ADCOLONY_ZONE_ID) && mAdColonyReadyFlg) {
            Debug.Log(gameObject.name + " triggered playing a video ad.");
            AdColony.ShowV4VC(false, ADCOLONY_ZONE_ID);
        } else if(Advertisement.isReady() && Advertisement.isInitialized) {
            PlayUnityAds();
        } else {
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("準備中です" + Environment.NewLine + "時間をおいてから" + Environment.NewLine + "お試しください", null, string.Empty,-1.0f);
        }
    }

    public void ShowShare(string _title, string _text) {
        AndroidSocialGate.StartShareIntent(_title, _text, string.Empty);
    }

    public void ShowShareLine(string _text) {
        System.Text.Encoding enc = System.Text.Encoding.UTF8;
        // The text is URL-escaped as UTF-8 and appended as the query of a LINE message URL opened
        // in the system browser or app.
        Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(_text, enc));
    }
    public void ShowShareTwitter(string _text) {
        // The fixed hashtag is appended before escaping, so it is encoded together with the
        // message text.
        Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(_text + " #ピクセルスーパースターズ"));
    }
    
    public void ShowShareTwitter(string _text, string _url) {
        SNSMessage.twitterMessage(_text, _url);
    }

    ///////////////// 風ポン ///////////////
    public void FelloActive(bool _flg) {
        mFelloAd.SetAdEnabled(_flg);
    }

    /// <summary>
    /// Converts a pixel size to density-independent units by dividing by the display density and
    /// rounding half up, for example 111 at density 2.0 gives 55.5 plus 0.5, which is truncated to
    /// 56. Uses Android JNI calls, so it needs an Android player.
    /// </summary>
    private static int getDensitySize(int size) {
        AndroidJavaObject DM = new AndroidJavaObject("android.util.DisplayMetrics");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject wm = activity.Call<AndroidJavaObject>("getWindowManager");
        AndroidJavaObject disp = wm.Call<AndroidJavaObject>("getDefaultDisplay");
        disp.Call("getMetrics", DM);

        float density = DM.Get<float>("density");
        return (int)((float)size / density + 0.5f);
    }

    /// <summary>
    /// Returns true when no reward cooldown is active. With the flag set, a reward saved 100
    /// seconds ago gives false; once 180 seconds have passed, the flag is cleared and true is
    /// returned. With the flag unset, it returns true at once.
    /// </summary>
    public bool IsVideoAdsEffectively() {
        if (PlayerPrefs.GetInt("MOVIE_AD_FLG") == 1) {
            // If the flag is 1 but the saved string is missing or not a number, Convert.ToInt64
            // throws here.
            DateTime saveTime = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("MOVIE_AD_SAVE_TIME")));
            TimeSpan span = DateTime.Now - saveTime;
            if (180.0f <= span.TotalSeconds) {
                PlayerPrefs.SetInt("MOVIE_AD_FLG", 0);
                PlayerPrefs.Save();
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Activates the dialog and scales it to full size over 0.5 seconds with an overshooting ease;
    /// the backdrop is shown at the same time.
    /// </summary>
    public void ShowDialog() {
        mDialogObj.SetActive(true);
        iTween.ScaleTo(mDialogObj, iTween.Hash(iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f,
                                                                                                iTween.PARAM_LIST.TIME, 0.5f,
                                                                                                iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
        mDialogBack.SetActive(true);
    }

    /// <summary>
    /// Starts the shrink animation, then lets _DialogClose hide the objects.
    /// </summary>
    public void ClickDialog() {
        iTween.ScaleTo(mDialogObj.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0.0f, iTween.PARAM_LIST.Y, 0.0f,
                                                                                            iTween.PARAM_LIST.TIME, 0.5f,
                                                                                            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
        StartCoroutine(_DialogClose());
    }

    IEnumerator _DialogClose() {
        // The wait matches the 0.5 second shrink, so the objects are deactivated only after the
        // animation ends.
        yield return new WaitForSeconds(0.5f);
        mDialogObj.SetActive(false);
        mDialogBack.SetActive(false);
    }

    // Tapjoy 
    public delegate void TapjoyCallMethod(int _point);
    /// <summary>
    /// Set only by HandleOnConnectSuccess; until then the offer wall and balance requests return
    /// without doing anything.
    /// </summary>
    private bool mTaojoyConnectSuccess = false;
    private TapjoyCallMethod mTapjoyCallMethod;
    /// <summary>
    /// True from the moment a positive balance is paid out until the spend response arrives;
    /// meanwhile GetRewardPoint ignores new requests.
    /// </summary>
    private bool mTaojoyRewardPointRequestWait = false;
    public void ShowTapjoyOfferWall() {
        if (!mTaojoyConnectSuccess) {
            return;
        }
        TapjoyUnity.Tapjoy.ShowOffers();
    }

    /// <summary>
    /// Stores the callback and asks Tapjoy for the balance; the payout happens later in
    /// HandleGetCurrencyBalanceResponse. A call made while a spend is pending is dropped, and its
    /// callback is not stored.
    /// </summary>
    public void GetRewardPoint(TapjoyCallMethod _method) {
        if (!mTaojoyConnectSuccess) {
            return;
        }
        if (!mTaojoyRewardPointRequestWait) {
            mTapjoyCallMethod = _method;
            TapjoyUnity.Tapjoy.GetCurrencyBalance();
        }
    }

    void HandleOnConnectSuccess() {
        Debug.Log("HandleOnConnectSuccess");
        mTaojoyConnectSuccess = true;
    }

    void HandleOnConnectFailure() {
        Debug.Log("HandleOnConnectFailure");
    }

    public void HandleGetCurrencyBalanceResponse(string currencyName, int balance) {
        Debug.Log("C#: HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);
        if (!mTaojoyConnectSuccess) {
            return;
        }

        // A zero balance, or a response with no stored callback, pays nothing, and the stored
        // callback, if any, is kept for the next positive response.
        if (0 < balance && null != mTapjoyCallMethod) {
            // 取得するポイントをリクエスト
            mTaojoyRewardPointRequestWait = true;
            // The callback receives the whole balance, for example 30 points; the same 30 is then
            // shown in the cut-in and spent on the server so it cannot be paid twice.
            mTapjoyCallMethod(balance);
            Debug.Log("balance = "+balance + ", HavePoint = "+GameSaveData.GetEraserPoint());

            SingletonCustom<CutInManager>.Instance.ShowCutIn(balance);
            // Cleared before the spend request, so each GetRewardPoint call pays out at most once.
            mTapjoyCallMethod = null;

            // もらったポイントを引く
            TapjoyUnity.Tapjoy.SpendCurrency(balance);
        }

    }

    /// <summary>
    /// Only logs; the stored callback stays set, so a later balance response can still use it.
    /// </summary>
    public void HandleGetCurrencyBalanceResponseFailure(string error) {
        Debug.Log("C#: HandleGetCurrencyBalanceResponseFailure: " + error);
    }

    // もらったポイントを引いたレスポンス
    public void HandleSpendCurrencyResponse(string currencyName, int balance) {
        Debug.Log("C#: HandleSpendCurrencyResponse: currencyName: " + currencyName + ", balance: " + balance);
        // Re-enables GetRewardPoint. A failed spend goes to HandleSpendCurrencyResponseFailure
        // instead, which leaves this flag true, so later balance requests keep being ignored.
        mTaojoyRewardPointRequestWait = false;
    }

    public void HandleSpendCurrencyResponseFailure(string error) {
        Debug.Log("C#: HandleSpendCurrencyResponseFailure: " + error);
    }

    /// <summary>
    /// Marks AdColony ready only for this game's zone. Any other change, including an unavailable
    /// zone, configures again, rebinds both callbacks and clears the ready flag.
    /// </summary>
    public void OnAdAvailabilityChange(bool available, string zoneIdChanged) {
        if (available && ADCOLONY_ZONE_ID == zoneIdChanged) {
            mAdColonyReadyFlg = true;
            Debug.Log("OnAdAvailabilityChange : true;");
        } else {
            AdColony.Configure(
            APP_VERSION, // App Version
            ADCOLONY_APP_ID, // AdColony app ID
            ADCOLONY_ZONE_ID); // AdColony adzone ID

            AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
            AdColony.OnV4VCResult = UpdateCurrencyText;
            mAdColonyReadyFlg = false;
            Debug.Log("OnAdAvailabilityChange : false;");

        }
    }

    // This is the callback that is called when the V4VC dialog closes.
    public void UpdateCurrencyText(bool success, string currencyName, int currencyAwarded) {

        Debug.Log("OnV4VCResult WAS JUST TRIGGERED.");
        Debug.Log("Was Successful: " + success);
        Debug.Log("--------------------------------");

        // Adds currencyAwarded whatever the success value is, then starts the same cooldown flag
        // and timestamp that PlayUnityAds writes.
        GameSaveData.AddEraserPoint(currencyAwarded);

        SingletonCustom<CutInManager>.Instance.ShowCutIn(currencyAwarded);

        PlayerPrefs.SetInt("MOVIE_AD_FLG", 1);
        DateTime now = System.DateTime.Now;
        PlayerPrefs.SetString("MOVIE_AD_SAVE_TIME", now.ToBinary().ToString());
        PlayerPrefs.Save();
    }
}
