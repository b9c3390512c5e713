/*
 * Runs the turn-based flicking of erasers for single-player games against a computer-controlled
 * target and for local multiplayer games. Start loads settings and any saved progress from
 * PlayerPrefs. SetEraser then hands over the spawned erasers and builds the stock display. Once
 * SetGameStartFlg(true) is called, Update runs the current player's turn each frame: it reads
 * drags through TouchEraser, launches on release, draws the arrow and guide line, and calls
 * ChangeNextTurn when every eraser has settled or the timer runs out. ChangeNextTurn revives
 * erasers, charges stock, picks the next player and ends the game when at most one player still
 * has stock. Most of the math goes through CalcManager's shared static scratch fields, so each
 * step overwrites the values the previous step left there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// メイン用消しゴム操作マネージャー
/// プレイヤー用とターゲット用をまとめて管理する
/// </summary>
public class MainEraserManager : SingletonCustom<MainEraserManager> {


    // **************************************************
    // Enum
    // **************************************************
    /// <summary>
    /// プレイヤー種別
    /// </summary>
    public enum PLAYER_TYPE
    {
        /// <summary>
        /// The values double as indices into the per-player arrays, and ChangeNextTurn casts a loop
        /// index to this type to record the winner.
        /// </summary>
        PLAYER_1 = 0,   // ゲームを始めたプレイヤー
        PLAYER_2,       // ゲームを始めてねーやつ
        PLAYER_3,       // それな
        PLAYER_4,       // それな
        /// <summary>
        /// Start sets the winner to NONE, and it stays NONE until ChangeNextTurn records a player.
        /// </summary>
        NONE = -1,       // いない
    };

    /// <summary>
    /// 使用スキルフラグ
    /// </summary>
    public enum SKILL_USING_FLG
    {
        PLAYER_0 = 0,   // プレイヤー０
        PLAYER_1,       // プレイヤー１
        PLAYER_2,       // プレイヤー２
        PLAYER_3,       // プレイヤー３
        MAX,
    };

    /// <summary>
    /// Each player's value is stored in mSkillEnabledFlg and saved as its int value. NONE being -1
    /// matches the default that Start passes when it reads the SAVE_SKILL_FLG keys.
    /// </summary>
    public enum SKILL_LIST
    {
        NONE = -1,          // スキルなし
        SPEED_UP = 0,       // スピードアップ
    };


    // **************************************************
    // Constant
    // **************************************************
    // 定数定義
    private const float ERASER_MAX_SPEED = 0.07f;     // 最大消しゴム速度
    private const float ERASER_MIN_SPEED = 0.045f;     // 最小消しゴム速度
    /// <summary>
    /// Turns the squared, capped drag length into a launch velocity. Callers negate it so the
    /// eraser flies opposite to the drag. With a speed of 100 and a longer drag, 100 squared times
    /// this gives 4.5.
    /// </summary>
    private float PACK_SPEED = 0.00045f;          // 消しゴムの操作速さ
    /// <summary>
    /// The arrow grows from its default height by up to this many extra heights, so a full drag
    /// makes it six times as tall.
    /// </summary>
    private const float ARROW_SCALE = 5f;   // 矢印の長さの倍率
    private const int PLAYER_ERASER_NUM = 3;  // プレイヤーの消しゴムストック数
    private const int TARGET_ERASER_NUM = 1;  // ターゲットの消しゴムストック数
    /// <summary>
    /// Sizes the stock arrays and limits the stock: AddEraserStock clamps counts to one less than
    /// this, so the most a player can hold is 4.
    /// </summary>
    private const int MAX_ERASER_NUM = 5;     // 消しゴムのストックの最大数
    public const int MAX_PLAYER_NUM = 4;    // プレイヤーの最大人数
    /// <summary>
    /// These are the player and enemy indices in single mode; in multiplayer the same indices are
    /// simply the first two players.
    /// </summary>
    private const int PLAYER_NO = 0;        // プレイヤーの番号
    private const int ENEMY_NO = 1;         // ターゲット側の番号
    /// <summary>
    /// The number of seconds a launched turn may last before Update forces ChangeNextTurn. It is
    /// refilled on every launch and on every turn change.
    /// </summary>
    private const float TURN_TIME_LIMIT = 5;  // 消しゴムを動かせる時間
    private float TARGET_SPEED_MAX = 9.5f;    // ターゲットの消しゴム勢いの最大値
    private float TARGET_SPEED_MIN = 6.5f;    // ターゲットの消しゴム勢いの最小値
    /// <summary>
    /// The bound of the random yaw added to the enemy's scripted launch direction, in radians as
    /// fed to Mathf.Cos and Mathf.Sin.
    /// </summary>
    private float TARGET_DIR_TILT = 0.15707964f;    // ターゲットの消しゴム角度の補正角度
    private const float SPEED_UP_POWER = 2.0f;      // スピードアップ倍率
    /// <summary>
    /// A drag counts as a launch only when it is longer than the eraser's speed times this value.
    /// With a speed of 100 the drag must exceed 30; otherwise the release is ignored.
    /// </summary>
    private float CANCEL_POWER = 0.3f;      // 操作キャンセルとみなす移動量の倍率
    /// <summary>
    /// The trailing guide segment continues for half of this past the main line, which is 0.75
    /// units with the default value.
    /// </summary>
    private float GUIDE_LINE_REFRACTION_LENGTH = 1.5f;  // ガイドライン反射部分の長さ
    /// <summary>
    /// The length of the main guide line. GuideLineLengthen multiplies it, and repeated calls
    /// compound: at a factor of 2 it goes from 6 to 12 to 24.
    /// </summary>
    private float GUIDE_LINE_CHECK_LENGTH = 6f;         // ガイドラインの長さ

    // **************************************************
    // Member variable
    // **************************************************
    // 消しゴム(プレイヤー＋ターゲット)
    private MainObjectEraser[] mEraser = null;
    /// <summary>
    /// True while the current player holds a drag that TouchEraser started; Update clears it when
    /// the finger is released.
    /// </summary>
    private bool mTouchFlg = false;

    /// <summary>
    /// Stops Update from starting _MoveTargetEraser more than once per enemy turn; ChangeNextTurn
    /// clears it.
    /// </summary>
    private bool mEnemyMoveFlg = false;
    // 消しゴム展開用カメラ（配置用なので複数必要）
    public Camera[] m3DCamera = null;

    // ストック消しゴム
    public GameObject[] mStockEraserObj0 = null;
    public GameObject[] mStockEraserObj1 = null;
    public GameObject[] mStockEraserObj2 = null;
    public GameObject[] mStockEraserObj3 = null;
    GameObject[,] mStockEraser = null;

    // ストックの消しゴム数
    int[] mStockEraserNum = null;
    /// <summary>
    /// A grace period in seconds. After the touch count drops from two fingers to one, two-finger
    /// mode stays on this long before TouchEraser falls back to one-finger input.
    /// </summary>
    private const float RE_MULTITAP_CANSEL_TIME = 0.5f;  // マルチタップキャンセルする時間
    [SerializeField]
    private StockObjectManager[] stockObjectManager;

    /// <summary>
    /// Recomputed by Update on each frame of the current turn. It is true only when the turn eraser
    /// has stopped or dropped and every other eraser has dropped, is already flagged, or has
    /// stopped.
    /// </summary>
    private bool mAllEraserStopFlg = false;     // 全プレイヤーが停止しているか
    private bool mAllEraserDropFlg = false;     // 全プレイヤーが落下しているか

    private bool mGameStartFlg = false;     // ゲームスタートしてんのか
    private bool mGameClearFlg = false;     // ゲームクリアしたっぽいか

    private bool mGameOverFlg = false;   // 負けましたムフフ
    private bool mGameEndFlg = false;   // 全滅したっぽいか

    /// <summary>
    /// Set by the first STATE_ERASER_APPER call in single mode; after that, re-placing the player's
    /// eraser no longer costs a stock.
    /// </summary>
    private bool mSingleStartFlg = false;   // 初回起動スタートかどうか

    private int mLoopI = 0;
    //消しゴム操作UI
    public tk2dSlicedController mPuckArrow = null;
    /// <summary>
    /// Buf holds the arrow size from the inspector, captured once in Start. DefScale is that size
    /// rescaled for the active camera's field of view, which PuckArrowSetting recomputes every
    /// frame.
    /// </summary>
    private Vector2 mPuckArrowDefScale;
    private Vector2 mPuckArrowDefScaleBuf;

    private RaycastHit mGuideLineHitObj;
    //ガイドライン用オブジェクト
    public LineRenderer mGuideLine = null;
    public LineRenderer mGuideLineRefraction = null;
    /// <summary>
    /// The guide line's origin: the turn eraser's position, lifted slightly so the line draws above
    /// it.
    /// </summary>
    private Vector3 mGuideLineStartPos;
    private Vector3 mHitObjNormalVector;
    private Color mGuideLineColor;
    private float mGuideLineColorTime = 0f;

    // 強制移動(スクリーン座標系)
    private Vector3 mPuckScreenPos;
    private Vector3 mGuideHitScreenPos;

    //プレイヤーの人数
    private int mPlayerNum = 2;

    //各プレイヤーごとの落下消失判定（マルチ用）
    private bool[]  mDropFlg = null;
    //落下消失した消しゴム数（マルチ用）
    private int mDropEraserNum = 0;
    //ストックが無くなったプレイヤー数
    private int mEndEraserNum = 0;
    //現在のターン数
    private int mNowTurn = -1;
    //勝者
    private PLAYER_TYPE mWinPlayer = PLAYER_TYPE.NONE;

    // ターゲット的用消しゴムの勢いを求める為のアンカー
    public Transform mTargetDirAnchor = null;


    // 時間制限
    private float mTurnTime = 0;


    //タッチ開始位置
    private Vector3 mFirstTouchPos;
    //現在のタッチ位置
    private Vector3 mNowTouchPos;
    //マルチタッチキャンセル処理中に触った時のために使う
    private float mMultiTouchDeleteTime = 0f;

    public MainStageManager mMainStageManager = null;

    //	現在のストックの数
	private int mPlayerStockNum = PLAYER_ERASER_NUM;

    /// <summary>
    /// A particle effect that PlayAddStockEffect flies from the player's eraser to the stock
    /// display; DestroyEraserEffect hides it.
    /// </summary>
    public ParticleSystem mStockMoveEffect = null;

    /// <summary>
    /// A prefab instantiated once at the stock display when the fly-in finishes.
    /// </summary>
    public ParticleSystem mStockEffect = null;

    private LineRenderer mLineRenderer;

    //マルチタッチ用
    private bool mMultiTouchFlg;
    //移動方向・距離計算用
    private Vector3 multiTouchMoveDir;
    /// <summary>
    /// The direction and length of a two-finger drag, captured at release and used later by
    /// PlaySkillSpeedUp once the cut-in has finished.
    /// </summary>
    private float multiTouchMoveLength;

    /// <summary>
    /// The cut-in's playing state on the current and the previous frame. Update launches the skill
    /// flick on the frame the cut-in stops, when the previous value is true and the current one is
    /// false.
    /// </summary>
    private bool nowSkillCutInFlg;
    private bool prevSkillCutInFlg;

    /// <summary>
    /// Set when a two-finger flick is released. While it is set, Update ignores normal touch input
    /// and waits for the cut-in to end.
    /// </summary>
    private bool skillReadyFlg;

    /// <summary>
    /// True from a player or enemy skill launch until ChangeNextTurn. It doubles the enemy's launch
    /// speed, and IsUsingSkill reports it.
    /// </summary>
    private bool skillUsingFlg;
    // 消しゴムスキル
    private SKILL_LIST skillEnabledFlg = SKILL_LIST.NONE;

    /// <summary>
    /// Each player's enabled skill. A player can start a two-finger drag only while their entry is
    /// not NONE.
    /// </summary>
    private SKILL_LIST[] mSkillEnabledFlg = new SKILL_LIST[MAX_PLAYER_NUM];

    /// <summary>
    /// The launch speed and spin limit taken from the chosen eraser's status in single mode;
    /// multiplayer uses the per-player arrays below instead.
    /// </summary>
    private float mPuckSpeed;
    private float mEraserRot;
    //難易度で変更するサイズや勢い
    private float[] mMultiEraserSpeed = new float[MAX_PLAYER_NUM];
    private float[] mMultiEraserRot = new float[MAX_PLAYER_NUM];

    public EnemyArtificialIntelligence mArtificialIntelligence = null;
    [SerializeField]
    private MainPlayerIcon[] mMainPlayerIcon;    // ターン時にストレス演出するプレイヤーアイコン

    /// <summary>
    /// Used only in two-player mode. Each player's first touch must hit their own area object;
    /// mFirstTouchFlg marks players who have already launched and may touch anywhere.
    /// </summary>
    public GameObject[] mTouchAreaObj = new GameObject[2];
    private bool[] mFirstTouchFlg = new bool[2];

    /// <summary>
    /// Records that a player has launched at least once. It is saved for continues and exposed
    /// through the getter and setter.
    /// </summary>
    private bool[] mMoveFlg = new bool[MAX_PLAYER_NUM];

    // **************************************************
    // Event method
    // **************************************************
    void Start()
    {
        // These are the defaults for a fresh game; a single-mode continue overwrites them from
        // PlayerPrefs just below.
        mPlayerStockNum = PLAYER_ERASER_NUM;
        mNowTurn = -1;
        mEnemyMoveFlg = false;
        mGameStartFlg = false;

        if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            // The saved player stock plus one, so that the first STATE_ERASER_APPER call, which
            // takes one stock from every player, brings it back to the saved count. A saved 2
            // becomes 3 here and 2 again after placement.
            mPlayerStockNum = PlayerPrefs.GetInt("SAVE_ERASER_STOCK" + PLAYER_NO) + 1;
            mNowTurn = PlayerPrefs.GetInt("SAVE_PLAYER_TURN");
            mEnemyMoveFlg = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ENEMY_MOVEFLG"));
            mTurnTime = PlayerPrefs.GetFloat("SAVE_TURN_TIMECOUNT");
            mAllEraserStopFlg = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ALLERASER_STOPFLG"));
            mAllEraserDropFlg = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ALLERASER_DROPFLG"));
        }
        // The arrays are always sized for four players whatever mPlayerNum is, so indices 0 to 3
        // stay valid.
        mStockEraserNum = new int[MAX_PLAYER_NUM];
        mDropFlg = new bool[MAX_PLAYER_NUM];
        mStockEraser = new GameObject[MAX_PLAYER_NUM, MAX_ERASER_NUM];

		//エンドレスの場合ストックは3で固定
		if (Scene_Main.mEndlessFlg) {
			for (int i = 0; i < MAX_PLAYER_NUM; i++) {
				mStockEraserNum [i] = mPlayerStockNum;
			}
		}

        for (int i = 0; i < MAX_PLAYER_NUM; i++)
        {
            // Every player starts with the same stock; in single mode the enemy slot is then cut
            // to one.
            mStockEraserNum[i] = mPlayerStockNum;
            mDropFlg[i] = false;
            mMoveFlg[i] = false;

            // The per-player drop and move flags are restored on any continue, not only in single
            // mode.
            if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1)
            {
                mDropFlg[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ERASER_DROPFLG" + i));
                mMoveFlg[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ERASER_MOVEFLG" + i));
            }

            if (i == ENEMY_NO && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
            {
                mStockEraserNum[i] = TARGET_ERASER_NUM;
            }
        }

        // Skills start disabled. A single-mode continue restores them, using -1 (NONE) when a key
        // is absent.
        for (int i = 0; i < mSkillEnabledFlg.Length; i++)
        {
            mSkillEnabledFlg[i] = SKILL_LIST.NONE;
        }

        if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            for (int i = 0; i < mSkillEnabledFlg.Length; i++)
            {
                mSkillEnabledFlg[i] = (SKILL_LIST)PlayerPrefs.GetInt("SAVE_SKILL_FLG" + i, -1);
            }
        }

        mTouchFlg = false;
        mDropEraserNum = 0;
        mEndEraserNum = 0;

        // マルチタッチキャンセル猶予
        mMultiTouchDeleteTime = 0f;
        mMultiTouchFlg = false;

        mGameOverFlg = false;
        mGameClearFlg = false;
        mSingleStartFlg = false;

        mPlayerNum = 2;
        mWinPlayer = PLAYER_TYPE.NONE;

        // Captures the arrow's inspector size once, so PuckArrowSetting can rescale from it every
        // frame without the scaling compounding.
        mPuckArrowDefScaleBuf = mPuckArrow.Dimensions;
        // Single mode reads one eraser status, taken from the saved eraser type on a continue.
        // Multiplayer reads one status per player, based on each player's chosen eraser number.
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mPuckSpeed = PuckStatusManager.GetPuckStatus(-1).mSpeed;
            mEraserRot = PuckStatusManager.GetPuckStatus(-1).mRot;

            // 続きから
            if (PlayerPrefs.GetInt("CONTINUE_FLG") == 1)
            {
                mPuckSpeed = PuckStatusManager.GetPuckStatus(PlayerPrefs.GetInt("SAVE_ERASER_TYPE")).mSpeed;
                mEraserRot = PuckStatusManager.GetPuckStatus(PlayerPrefs.GetInt("SAVE_ERASER_TYPE")).mRot;
            }
        }
        else
        {
            for (int i = 0; i < mMultiEraserSpeed.Length; i++)
            {
                mMultiEraserSpeed[i] = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mSpeed;
                mMultiEraserRot[i] = PuckStatusManager.GetPuckStatus(PuckStatusManager.GetMultiUseEraserNo(i)).mRot;
            }
        }

        // The two-player touch-area lock starts released for both players.
        for (int i = 0; i < 2; i++)
        {
            mFirstTouchFlg[i] = false;
        }

        // Moves the AI object onto the current stage's position before any enemy turn.
        mArtificialIntelligence.transform.position = mMainStageManager.NowStageObject().transform.position;
    }

    /// <summary>
    /// ターン初期化処理
    /// </summary>
    public void ResetEraserManager()
    {
        // Resets only the first mPlayerNum players. In single mode only the enemy's stock is
        // refilled to one and the player's stock is left as it is; in multiplayer every player
        // goes back to mPlayerStockNum.
        for (int i = 0; i < mPlayerNum; i++)
        {
            mDropFlg[i] = false;

            if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
            {
                if (i == ENEMY_NO)
                {
                    mStockEraserNum[i] = TARGET_ERASER_NUM;
                }
            }
            else
            {
                mStockEraserNum[i] = mPlayerStockNum;
            }
        }

        // The turn goes to player 0 and the start flag is cleared, so SetGameStartFlg(true) is
        // needed again before Update does any work.
        mNowTurn = 0;
        mDropEraserNum = 0;
        mEndEraserNum = 0;
        mTouchFlg = false;
        mGameOverFlg = false;
        mGameClearFlg = false;
        mGameStartFlg = false;
        mGameEndFlg = false;
    }

    void Update()
    {
        // ポーズ中は動かさない
        if (StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME)) {
            return;
        }

        // スタートしてない時は動かさない
        if (!mGameStartFlg) {
            return;
        }

        // The game counts as cleared once it has ended with player 1 as the winner.
        mGameClearFlg = mGameEndFlg && mWinPlayer == PLAYER_TYPE.PLAYER_1;

        // After the game ends, only the clear flag keeps being updated and all turn handling
        // stops.
        if (mGameEndFlg)
        {
            return;
        }

        // バナー再表示
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);

        //消しゴム操作UIの処理
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            // The arrow shows only while the drag is past the cancel threshold. One-finger mode
            // measures the drag through TouchManager; two-finger mode measures between the stored
            // first and current midpoints. With a speed of 100 it appears once the drag exceeds
            // 30.
            if (!mMultiTouchFlg)
            {
                mPuckArrow.gameObject.SetActive(mTouchFlg && TouchManager.Instance.MoveLength(0) > mPuckSpeed * CANCEL_POWER);
            }
            else
            {
                mPuckArrow.gameObject.SetActive(mTouchFlg && TouchManager.Instance.Length(mNowTouchPos, mFirstTouchPos) > mPuckSpeed * CANCEL_POWER);
            }

        }
        else
        {
            // Multiplayer uses the current player's own speed for the threshold.
            if (!mMultiTouchFlg)
            {
                mPuckArrow.gameObject.SetActive(mTouchFlg && TouchManager.Instance.MoveLength(0) > mMultiEraserSpeed[mNowTurn] * CANCEL_POWER);
            }
            else
            {
                mPuckArrow.gameObject.SetActive(mTouchFlg && TouchManager.Instance.Length(mNowTouchPos, mFirstTouchPos) > mMultiEraserSpeed[mNowTurn] * CANCEL_POWER);
            }
        }

        // Leaves the index of the last active 3D camera in the shared CalcManager.mCalcInt; if no
        // camera is active, the earlier value remains.
        for (int i = 0; i < m3DCamera.Length; i++)
        {
            if (m3DCamera[i].gameObject.activeSelf)
            {
                CalcManager.mCalcInt = i;
            }
        }


        // Starts false each frame and is set only by the current-turn checks below.
        mAllEraserStopFlg = false;
        for (int i = 0; i < mPlayerNum; i++)
        {
            // Multiplayer highlights only the icon of the player whose turn it is.
            if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0)
            {
                mMainPlayerIcon[i].SetStressFlg(i == mNowTurn);
            }

            //現在のターンなら
            if (i == mNowTurn)
            {
                // 自分のターンに位置や勢い、角度を決めて、角度の補正をかけて消しゴムを動かす
                {
                    // Input is read only while the turn eraser waits in standby and no skill
                    // launch is pending.
                    if (mEraser[i].IsStandby() && !this.skillReadyFlg)
                    {
                        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG", 0) == 1)
                        {
                            // In single mode the coroutine drives the enemy slot after a
                            // one-second delay, and only the other slot reads touches.
                            if (i == ENEMY_NO && !mEnemyMoveFlg)
                            {
                                mEnemyMoveFlg = true;
                                StartCoroutine(_MoveTargetEraser(1.0f));
                            }
                            if (i != ENEMY_NO) TouchEraser(i);
                        }
                        else if (mPlayerNum == MAX_PLAYER_NUM/2)
                        {
                            //複数人数だったら的ーの範囲外をタップしても反応しない処理
                            if ((i == 0 && TouchManager.Instance.CheckHitObject(mTouchAreaObj[0], 0) && !mFirstTouchFlg[0]) ||(i == 1 && TouchManager.Instance.CheckHitObject(mTouchAreaObj[1], 0) && !mFirstTouchFlg[1]))
                            {
                                // Reached when player 0 or 1 has touched their own area and has
                                // not launched since their last re-placement.
                                TouchEraser(i);
                            }
                            else if(mFirstTouchFlg[i])
                            {
                                //一回目のタッチが範囲内でその後スライドで消した場合は範囲外に行ったとしても操作できる仕様
                                TouchEraser(i);
                            }
                        }
                        else
                        {
                            TouchEraser(i);
                        }
                    }
                    else if (mEraser[i].IsStandby() && this.skillReadyFlg)
                    {
                        // Tracks the cut-in across frames; the launch fires on the falling edge,
                        // which is the first frame after the cut-in stops playing.
                        prevSkillCutInFlg = this.nowSkillCutInFlg;
                        nowSkillCutInFlg = SingletonCustom<SkillCutInManager>.Instance.IsCutInPlaying();

                        if (!nowSkillCutInFlg && prevSkillCutInFlg)
                        {
                            // Launches with the drag captured at release, then swaps the pending
                            // flag for the in-use flag so this branch runs only once.
                            PlaySkillSpeedUp(i);

                            this.skillReadyFlg = false;
                            this.skillUsingFlg = true;
                        }
                    }
                    // While a drag is held, Update checks for the release, then resizes the arrow
                    // and redraws the guide line every frame.
                    if (mTouchFlg)
                    {
                        float speed, rot;

                        // Single mode uses its one status; multiplayer uses the current player's
                        // own values.
                        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
                        {
                            speed = mPuckSpeed;
                            rot = mEraserRot;
                        }
                        else
                        {
                            speed = mMultiEraserSpeed[mNowTurn];
                            rot = mMultiEraserRot[mNowTurn];
                        }

                        // タッチが終わったので端にいけるフラグが立っていない状態を確認して
                        // 操作できるように（スプライトをタッチ座標に動かして）
                        // 移動させるための勢いの計算（スタートからの差分を計算して、その２乗×間隔）
                        // 勢いに回転を補正する為に、一回の処理では何度回すか計算しておく
                        if (TouchManager.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP))
                        {
                            // The drag ends on release either way. Only a drag past the cancel
                            // threshold launches; otherwise two-finger mode is dropped and the
                            // eraser stays in standby.
                            mTouchFlg = false;
                            if (TouchManager.Instance.MoveLength(0) > speed * CANCEL_POWER && !mMultiTouchFlg || TouchManager.Instance.Length(mNowTouchPos, mFirstTouchPos) > speed * CANCEL_POWER && mMultiTouchFlg)
                            {
                                //指を動かしたプレイヤーを記録
                                if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && mPlayerNum == MAX_PLAYER_NUM/2)
                                {
                                    // Lifts the two-player touch-area lock for this player until
                                    // their eraser is placed again.
                                    mFirstTouchFlg[i] = true;
                                }
                                mMoveFlg[i] = true;

                                // Frees the physics constraints on every eraser, not only the
                                // launched one, so collisions can push the others.
                                for (int j = 0; j < mPlayerNum; j++)
                                {
                                    // 消しゴムのRigidbodyの制約を解除
                                    mEraser[j].rigidbody.constraints = 0;
                                }
                                
                                if (!mMultiTouchFlg && !this.skillReadyFlg)
                                {
                                    // A one-finger launch sets the velocity to the drag direction
                                    // times the squared drag length (capped at speed) times
                                    // -PACK_SPEED, so it points opposite the drag. Screen y
                                    // becomes world z, and y is zeroed to keep the eraser flat.
                                    // With a speed of 100 and a drag of 60, 3600 times 0.00045
                                    // gives 1.62.
                                    CalcManager.mCalcVector3 = TouchManager.Instance.MoveDir(0);
                                    CalcManager.mCalcVector3 *= Mathf.Pow((TouchManager.Instance.MoveLength(0) > speed)? speed : TouchManager.Instance.MoveLength(0), 2);
                                    CalcManager.mCalcVector3 *= -PACK_SPEED;
                                    CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
                                    CalcManager.mCalcVector3.y = 0;
                                    mEraser[mNowTurn].rigidbody.velocity = CalcManager.mCalcVector3;

                                    // 回転を補正して適用
                                    CalcManager.mCalcVector3.y = GetEraserRot() * -1 * rot;
                                    // The spin around the vertical axis is GetEraserRot's result
                                    // times -rot, clamped to the range from -rot to rot. For
                                    // example, 0.5 with a rot of 4 gives -2.
                                    if (CalcManager.mCalcVector3.y > rot)
                                    {
                                        CalcManager.mCalcVector3.y = rot;
                                    }
                                    else if (CalcManager.mCalcVector3.y < -rot)
                                    {
                                        CalcManager.mCalcVector3.y = -rot;
                                    }

                                    CalcManager.mCalcVector3.x = 0;
                                    CalcManager.mCalcVector3.z = 0;
                                    mEraser[mNowTurn].rigidbody.angularVelocity = CalcManager.mCalcVector3;
                                    // Moves the eraser into its stop-check state; the stop and
                                    // drop checks below wait on it before the turn can change.
                                    mEraser[mNowTurn].STATE_STOP_CHECK();
                                    SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP, false);
                                }
                                else if (mMultiTouchFlg && !this.skillReadyFlg)
                                {
                                    //カットイン再生
                                    if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
                                    {
                                        //タイトル番号と使用キャラ番号を計算
                                        SingletonCustom<SkillCutInManager>.Instance.PlayCutIn(PuckStatusManager.GetUsePuckNo() / 6, PuckStatusManager.GetUsePuckNo() % 6);
                                    }
                                    else
                                    {
                                        SingletonCustom<SkillCutInManager>.Instance.PlayCutIn(i);
                                    }

                                    Debug.Log("使用消しゴム番号 = " + PuckStatusManager.GetUsePuckNo());
                                    // A two-finger release does not move the eraser yet. It plays
                                    // the cut-in started just above, marks the skill as pending
                                    // and keeps the drag, and Update launches with
                                    // PlaySkillSpeedUp once the cut-in ends.
                                    this.skillReadyFlg = true;
                                    multiTouchMoveDir = (this.mNowTouchPos - this.mFirstTouchPos).normalized;
                                    multiTouchMoveLength = Vector3.Distance(this.mFirstTouchPos, this.mNowTouchPos);
                                }
                                // Any accepted release, whether normal or skill, refills the turn
                                // timer.
                                mTurnTime = TURN_TIME_LIMIT;
                            }
                            else
                            {
                                // A release that is too short also drops out of two-finger mode.
                                mMultiTouchFlg = false;
                            }

                        }

                        // The arrow's height is the default times 1 plus ARROW_SCALE times the
                        // drag ratio, capped at 1. Half the speed gives 3.5 times the default; a
                        // full or longer drag gives 6 times.
                        if (!mMultiTouchFlg)
                        {
                            mPuckArrow.DimensionsY = mPuckArrowDefScale.y + mPuckArrowDefScale.y * (ARROW_SCALE * ((TouchManager.Instance.MoveLength(0) <= speed) ? TouchManager.Instance.MoveLength(0) / speed : 1));
                        }
                        else
                        {
                            mPuckArrow.DimensionsY = mPuckArrowDefScale.y + mPuckArrowDefScale.y * (ARROW_SCALE * ((TouchManager.Instance.Length(mNowTouchPos, mFirstTouchPos) <= speed) ? TouchManager.Instance.Length(mNowTouchPos, mFirstTouchPos) / speed : 1));
                        }
                        ShowGuideLine();
                    }

                    // 自プレイヤーがストップか落下状態なら、他プレイヤーの状態を確認
                    {
                        // Logs which state the turn eraser is in each frame; nothing in this block
                        // changes state.
                        if (mEraser[i].IsStop())
                        {
                            Debug.Log("mEraser[i].IsStop() : " + i);
                        }
                        else if (mEraser[i].IsDrop())
                        {
                            Debug.Log("mEraser[i].IsDrop() : " + i);
                        }
                        else if (mEraser[i].IsStandby())
                        {
                            Debug.Log("mEraser[i].IsStandby() : " + i);
                        }
                        else if (mEraser[i].IsStopCheck())
                        {
                            Debug.Log("mEraser[i].IsStopCheck() : " + i);
                        }
                        else
                        {
                            Debug.Log("自分が停止か落ちた時 : " + i);
                        }
                    }
                    // The end-of-turn check, which runs once the turn eraser has stopped or
                    // fallen.
                    if (mEraser[i].IsStop() || mEraser[i].IsDrop())
                    {
                        Debug.Log("if(mEraser[i].IsStop() || mEraser[i].IsDrop())");
                        mAllEraserStopFlg = true;

                        // 自分が停止した時
                        if (mEraser[i].IsStop())
                        {
                            // A stopped turn eraser wins against any other eraser that fell during
                            // this turn. Each such drop is flagged once, so its word is not shown
                            // again.
                            for (int j = 0; j<mPlayerNum; j++)
                            {
                                //落下したプレイヤーがいたら
                                if (j != i && mEraser[j].IsDrop() && !mDropFlg[j])
                                {
                                    mDropFlg[j] = true;
                                    SingletonCustom<MainScreenManager>.Instance.ShowWord(i, MainScreenManager.WORD_TYPE.WIN);
                                }
                            }
                        }

                        // 自分が落下した時
                        if (mEraser[i].IsDrop() && !mDropFlg[i])
                        {
                            // The turn eraser fell, so it is flagged once and the lose word is
                            // shown.
                            mDropFlg[i] = true;
                            SingletonCustom<MainScreenManager>.Instance.ShowWord(mNowTurn, MainScreenManager.WORD_TYPE.LOSE);
                        }

                        // 全プレイヤーのチェック
                        for (int j = 0; j < mPlayerNum; j++)
                        {
                            // 自分以外のプレイヤー
                            if (j != mNowTurn)
                            {
                                // そのプレイヤーが現在のターンプレイヤーより前で落下していて
                                // 落下処理が完了していない場合全体状態偽に

                                // プレイヤーが落下していないなら全部が停止していないことになる
                                if (!mEraser[j].IsDrop() && !mDropFlg[j] && !mEraser[j].IsStop())
                                {
                                    // Another eraser that has neither dropped, been flagged nor
                                    // stopped is still moving, so the turn keeps waiting.
                                    mAllEraserStopFlg = false;
                                }
                            }
                        }

                        // 全消しゴムの停止が確認できていたら
                        // 交代処理を行う
                        if (mAllEraserStopFlg)
                        {
                            // The loop breaks because ChangeNextTurn moves mNowTurn; otherwise the
                            // loop could run the new player's turn in the same frame.
                            ChangeNextTurn();
                            break;
                        }
                    }

                    //落下してなければ
                    if (!mEraser[i].IsStandby() && PlayerPrefs.GetInt("CONTINUE_FLG") == 0)
                    {
                        // 自分のタイマー処理
                        mTurnTime -= Time.deltaTime;

                        // 制限時間を超えたら
                        if (mTurnTime <= 0)
                        {
                            // When time runs out, the turn changes even if erasers are still
                            // moving. The timer runs only on a fresh game, not after a continue,
                            // and only once the eraser has left standby.
                            ChangeNextTurn();
                            break;
                        }
                    }
                }
            }
        }
    }


    // **************************************************
    // Public method
    // **************************************************
    /// <summary>
    /// ターン交代処理
    /// </summary>
    private void ChangeNextTurn()
    {
        // Clears the per-turn skill and enemy-move flags, then lets ItemManager count the turn and
        // try to create an item box.
        skillUsingFlg = false;
        mEnemyMoveFlg = false;

        SingletonCustom<ItemManager>.Instance.AddItemBoxCreateCount();
        SingletonCustom<ItemManager>.Instance.CreateItemBox();

        // 現在のターンが落下してたら現在ストックが残ってるプレイヤー以外を復活
        if (mEraser[mNowTurn].IsDrop() && mDropFlg[mNowTurn])
        {
            for (int i = 0; i < mPlayerNum; i++)
            {
                // When the turn eraser itself fell, other erasers that fell but were never flagged
                // are put back at once with a revival word. In single mode, an enabled skill item
                // is reset first.
                if (i != mNowTurn && mEraser[i].IsDrop() && !mDropFlg[i])
                {
                    if (PlayerPrefs.GetInt("SINGLE_MODE_FLG", 0) == 1 && this.GetEnabledSkill(i) != SKILL_LIST.NONE)
                    {
                        SingletonCustom<ItemManager>.Instance.Init(i);
                    }
                    mEraser[i].STATE_APPER(0);

                    SingletonCustom<MainScreenManager>.Instance.ShowWord(i, MainScreenManager.WORD_TYPE.REVIVAL);
                }
            }
        }

        // Advances in turn order and wraps around, so player 1 of 2 goes to player 0.
        mNowTurn = (mNowTurn + 1) % mPlayerNum;

        mDropEraserNum = 0;
        mEndEraserNum = 0;

        // Counts flagged drops and resets their items, then counts players who are out of stock
        // and have a flagged drop. Every other player overwrites mWinPlayer, so the last one in
        // index order is kept.
        for (int i = 0; i < mPlayerNum; i++)
        {
            if (mEraser[i].IsDrop() && mDropFlg[i])
            {
                mDropEraserNum++;

                if (GetEnabledSkill(i) != SKILL_LIST.NONE)
                {
                    SingletonCustom<ItemManager>.Instance.Init(i);
                }
                SingletonCustom<ItemManager>.Instance.InitLifeUpItem(i);
            }

            // こいつ死んでるわ、って人
            if (mStockEraserNum[i] <= 0 && mDropFlg[i])
            {
                mEndEraserNum++;
                SingletonCustom<MainScreenManager>.Instance.ShowNoStock(i);
            }
            // まだ生きてるわ、って人はその人になります
            else
            {
                mWinPlayer = (PLAYER_TYPE)i;
            }
        }

        // ストックが残って者が一人になったら
        if (mEndEraserNum >= mPlayerNum - 1)
        {
            // The game is over once at most one player can still play; with two players, one
            // player out is enough. The effect teardown waits 2.5 seconds, and the turn icons are
            // hidden.
            mGameEndFlg = true;

            StartCoroutine(DestroyEraserEffect(2.5f));    // 少し待つ

            SingletonCustom<MainScreenManager>.Instance.HideTurnIcon(mPlayerNum);
            Debug.Log("１人以外ストックがなくなったらリザルトへ");
            return;
        }

        // 全員のソレが脱落したら
        if (mDropEraserNum >= mPlayerNum - 1)
        {
            // When all but one player have a flagged drop, each flagged player loses one stock,
            // has the flag cleared and the display updated. Every player with a stock of 0 or more
            // is then placed again, and their two-player touch-area lock is reset.
            for (int i = 0; i < mPlayerNum; i++)
            {
                // 落下したプレイヤーだったら（複数消えた場合に複数ストック分減算のため）
                if (mDropFlg[i] == true)
                {
                    mStockEraserNum[i]--;
                    stockObjectManager[i].UpdateStockNum(mStockEraserNum[i]);
                    mDropFlg[i] = false;

                    // プレイヤーだったら、ストックMAXのマークを消したい
                    SingletonCustom<MainScreenManager>.Instance.ShowMaxStockIcon(false);
                }


                // ストックが残ってるやつの所に置いてく
                if (mStockEraserNum[i] >= 0 && mDropFlg[i] == false)
                {
                    mEraser[i].STATE_APPER(0);
                    if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && mPlayerNum == MAX_PLAYER_NUM/2)
                    {
                        mFirstTouchFlg[i] = false;
                    }
                }
            }
        }
        // 現在のターンが脱落してたら
        // 自分がゲーム終了以外で脱落してたら次のプレイヤーターンへ
        // 脱落したプレイヤーは交代時に復帰してるため、ストックが残ってるプレイヤーを探す
        if (mEraser[mNowTurn].IsStop())
        {
            // 脱落してないやつのターン
            mEraser[mNowTurn].STATE_STANDBY(0);
            Debug.Log("mEraser[" + mNowTurn + "].STATE_STANDBY();");

            // Multiplayer announces the new player with a cut-in unless the game has ended.
            if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && !this.mGameEndFlg)
            {
                SingletonCustom<MainScreenManager>.Instance.ShowTurnCutIn(mNowTurn);
            }
        }
        else if (mEraser[mNowTurn].IsDrop() && mDropFlg[mNowTurn])
        {
            // The next player's eraser is still down, so the turn moves on one more place, and
            // that eraser is readied only if it has stopped.
            mNowTurn = (mNowTurn + 1) % mPlayerNum;

            if (mEraser[mNowTurn].IsStop())
            {
                // 脱落してないやつのターン
                mEraser[mNowTurn].STATE_STANDBY(0);
                Debug.Log("mEraser[" + mNowTurn + "].STATE_STANDBY();");

                if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && !this.mGameEndFlg)
                {
                    SingletonCustom<MainScreenManager>.Instance.ShowTurnCutIn(mNowTurn);
                }
            }

            Debug.Log("次のやつが落ちてるよ");
        }

        // Gives the new turn a fresh time limit.
        mTurnTime = TURN_TIME_LIMIT;

        Debug.Log("次ターンへ");
    }


    /// <summary>
    /// 消しゴムを配置(すでに配置されている場合は消しゴム削ります)
    /// </summary>
    public void STATE_ERASER_APPER()
    {
        // Places every active eraser and takes one stock from each. In single mode, every call
        // after the first gives the player's stock back, so only the first placement costs the
        // player a stock, while the enemy pays each time.
        for (int i = 0; i < mPlayerNum; i++)
        {
            mEraser[i].STATE_APPER(0);

            mStockEraserNum[i]--;

            if (mSingleStartFlg && i == PLAYER_NO)
            {
                mStockEraserNum[i]++;
            }

            stockObjectManager[i].UpdateStockNum(mStockEraserNum[i]);
        }
        // The flag is raised after the loop, so the first call still charges the player.
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mSingleStartFlg = true;
        }
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void PuckArrowSetting(Vector3 _pos)
    {        
        // Picks the last active 3D camera, then maps the eraser's position to that camera's screen
        // and into the main camera's world, which places the arrow over the eraser in UI space.
        CalcManager.mCalcInt = 0;
        for (int i = 0; i < m3DCamera.Length; i++)
        {
            if (m3DCamera[i].gameObject.activeSelf)
            {
                CalcManager.mCalcInt = i;
            }
        }

        CalcManager.mCalcVector3 = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[CalcManager.mCalcInt].WorldToScreenPoint(_pos));
        mPuckArrow.transform.position = CalcManager.mCalcVector3;
        // Scales the arrow inversely to the camera's field of view relative to
        // Define.CAMERA_DEF_SIZE; a view twice that size halves the arrow.
        mPuckArrowDefScale = mPuckArrowDefScaleBuf / (m3DCamera[CalcManager.mCalcInt].fieldOfView / Define.CAMERA_DEF_SIZE);

    }

    public void ShowGuideLine()
    { 
        // 射出予測線の表示
        CalcManager.mCalcInt = 0;
        for (int i = 0; i < m3DCamera.Length; i++)
        {
            if (m3DCamera[i].gameObject.activeSelf)
            {
                CalcManager.mCalcInt = i;
            }
        }
        mGuideLineColorTime += Time.deltaTime;
        mGuideLineColor.a = 0.2f + Mathf.Abs(Mathf.Cos(mGuideLineColorTime * 2)) * 0.6f;
        mGuideLineColor.a = 0f;   // 常に見えるようにする・見えなくしたい場合は0
        mGuideLine.SetColors(mGuideLineColor, mGuideLineColor);
        // The trailing segment fades from the line color to fully transparent.
        mGuideLineRefraction.SetColors(mGuideLineColor, mGuideLineColor * 0);

        mGuideLineStartPos = mEraser[mNowTurn].transform.position;
        mGuideLineStartPos.y += 0.05f;
        mGuideLine.SetPosition(0, mGuideLineStartPos);
        // The drag's angle in screen space, measured from touch-down to the current touch, or
        // between the two-finger midpoints.
        if (!mMultiTouchFlg)
        {
            CalcManager.mCalcVector3.y = Mathf.Atan2
                (
                    TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE).y - TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN).y, // Y
                    TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE).x - TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN).x     // X
                );
        }
        else
        {
            CalcManager.mCalcVector3.y = Mathf.Atan2
                (
                    mNowTouchPos.y - mFirstTouchPos.y, // Y
                    mNowTouchPos.x - mFirstTouchPos.x     // X
                );

        }
        // Turns the angle into a flat world direction, mapping screen x to world x and screen y to
        // world z, then flips it so the line points opposite the drag. A drag straight down gives
        // -90 degrees and a direction of (0,0,-1), which flips to (0,0,1).
        CalcManager.mCalcVector3.x = Mathf.Cos(CalcManager.mCalcVector3.y);
        CalcManager.mCalcVector3.z = Mathf.Sin(CalcManager.mCalcVector3.y);
        CalcManager.mCalcVector3.y = 0f;
        CalcManager.mCalcVector3 *= -1;
        mPuckScreenPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[CalcManager.mCalcInt].WorldToScreenPoint(mEraser[mNowTurn].transform.position));
        // The main line runs GUIDE_LINE_CHECK_LENGTH from the start. The second renderer continues
        // in the same direction for half of GUIDE_LINE_REFRACTION_LENGTH and is shown whenever the
        // main line is.
        mGuideLine.SetPosition(1, mGuideLineStartPos + (CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH));
        mGuideLineRefraction.gameObject.SetActive(mGuideLine.gameObject.activeSelf);
        mGuideLineRefraction.SetPosition(0, mGuideLineStartPos + (CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH));
        mGuideLineRefraction.SetPosition(1, mGuideLineStartPos + (CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH) + CalcManager.mCalcVector3 * GUIDE_LINE_REFRACTION_LENGTH * 0.5f);

        mGuideHitScreenPos = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[CalcManager.mCalcInt].WorldToScreenPoint(mGuideLineStartPos + (CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH)));

        // Turns the arrow to the UI-space angle from the guide line's end toward the eraser, plus
        // 90 degrees.
        mPuckArrow.transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan2(mPuckScreenPos.y - mGuideHitScreenPos.y, mPuckScreenPos.x - mGuideHitScreenPos.x) + 90);
    }

    /// <summary>
    /// 消しゴム用動的生成オブジェクトのセッター
    /// </summary>
	public void SetEraser(MainObjectEraser[] _eraser)
    {
        // Call this after SetPlayerNum: only the first mPlayerNum erasers get their player
        // numbers, and InitStockEraser reads mPlayerNum along with the stock counts that Start
        // prepared.
        mEraser = _eraser;
        // プレイヤーの番号はここで持たせておく
        for (int i = 0; i < mPlayerNum; i++)
        {
            mEraser[i].SetPlayerNo(i);
        }

        InitStockEraser();
    }

    /// <summary>
    /// 消しゴムオブジェクトを渡す
    /// </summary>
    /// <param name="_no">プレイヤー番号</param>
    public MainObjectEraser GetEraser(int _no)
    {
        return mEraser[_no];
    }

    public void SetPlayerNum(int _num)
    {
        mPlayerNum = _num;
    }

    public int GetPlayerNum()
    {
        return mPlayerNum;
    }
    /// <summary>
    /// ゲームオーバーフラグ.
    /// ストック消滅した時
    /// </summary>
    public bool GetGameOverFlg()
    {
        return mGameOverFlg;
    }

    /// <summary>
    /// ゲームクリアフラグ.
    /// </summary>
    public bool GetGameClearFlg()
    {
        return mGameClearFlg;
    }

    public void SetGameStartFlg(bool _flg)
    {
        mGameStartFlg = _flg;
    }

    /// <summary>
    /// ゲームスタートしてるか判定用
    /// </summary>
    public bool GetGameStartFlg()
    {
        return mGameStartFlg;
    }

    /// <summary>
    /// ガイドラインの長さを倍率で変更
    /// </summary>
    public void GuideLineLengthen(float _mag)
    {
        GUIDE_LINE_CHECK_LENGTH *= _mag;
    }

    /// <summary>
    /// ターン変更処理に使うターンを変更
    /// </summary>
    public void SetNowTurn(PLAYER_TYPE _player)
    {
        // The cast is direct, so passing NONE stores -1.
        mNowTurn = (int)_player;
    }

    /// <summary>
    /// 今誰のターンなのか
    /// </summary>
    public int GetNowTurn()
    {
        return mNowTurn;
    }

    /// <summary>
    /// 勝ったのは誰
    /// </summary>
    /// <returns>The getter win player.</returns>
    public PLAYER_TYPE GetWinPlayer()
    {
        return mWinPlayer;
    }

    public bool GetGameEndFlg()
    {
        return mGameEndFlg;
    }

    public void SetEraserMoveFlg(int _eraserNo,bool _flg)
    {
        mMoveFlg[_eraserNo] = _flg;
    }

    public bool GetEraserMoveFlg(int _eraserNo)
    {
        return mMoveFlg[_eraserNo];
    }

    public void SetEraserStandBy(int _eraserNo)
    {
        mEraser[_eraserNo].STATE_STANDBY(0);
    }

    public bool IsEraserStandBy(int _eraserNo)
    {
        return mEraser[_eraserNo].IsStandby();
    }


    /// <summary>
    /// 敵を動かす
    /// </summary>
    private IEnumerator _MoveTargetEraser(float _waitTime = 0)
    {
        // With a skill enabled, the enemy cut-in plays, using the enemy eraser number split into
        // the quotient and remainder of 5. The launch is marked as a skill, and the coroutine
        // waits two seconds before the normal delay.
        if (this.mSkillEnabledFlg[ENEMY_NO] != SKILL_LIST.NONE)
        {
            SingletonCustom<SkillCutInManager>.Instance.PlayCutInEnemy(this.mMainStageManager.GetEnemyEraserNo() / 5, this.mMainStageManager.GetEnemyEraserNo() % 5);
            this.skillUsingFlg = true;

            yield return new WaitForSeconds(2f);
        }
        
        yield return new WaitForSeconds(_waitTime);
        // Counts as a move and frees every eraser's constraints, just as a player launch does.
        mMoveFlg[ENEMY_NO] = true;
        for (int j = 0; j < mPlayerNum; j++)
        {
            // 消しゴムのRigidbodyの制約を解除
            mEraser[j].rigidbody.constraints = 0;
        }
        
        // ランダム処理
        if (GameSaveData.LoadEndlessNowData() < 55)
        {
            // Below 55 saved endless progress the launch is scripted. A roll from 0 to 100 that
            // falls under 70, or any skill launch, aims at the player's eraser with the max speed
            // factor; otherwise it aims at the target anchor with the min factor.
            CalcManager.mCalcInt = (int)(UnityEngine.Random.value * 100);

            if (CalcManager.mCalcInt < 70 || this.skillUsingFlg)
            {
                CalcManager.mCalcVector3 = mEraser[PLAYER_NO].transform.position;    // プレイヤー方向にキャラに応じた速度で射出
                CalcManager.mCalcFloat = (PuckStatusManager.GetPuckStatus(mMainStageManager.GetEnemyEraserNo(), true).mEnemySpeed) * ERASER_MAX_SPEED;
            }
            else
            {
                CalcManager.mCalcVector3 = mTargetDirAnchor.position;   // ターゲット方向にキャラに応じた速度で射出
                CalcManager.mCalcFloat = (PuckStatusManager.GetPuckStatus(mMainStageManager.GetEnemyEraserNo(), true).mEnemySpeed) * ERASER_MIN_SPEED;
            }
            // The direction from the enemy to the chosen point, scaled by the enemy speed factor
            // and doubled for a skill.
            CalcManager.mCalcVector3 = Vector3.Normalize(CalcManager.mCalcVector3 - mEraser[ENEMY_NO].transform.position) * CalcManager.mCalcFloat;
            CalcManager.mCalcVector3 *= (this.skillUsingFlg)? SPEED_UP_POWER : 1.0f;

            // 移動方向に補正をつけて消しゴムを動かす
            // 方向ベクトルに回転を補正して変更
            Vector3 rotateDir = CalcManager.mCalcVector3;
            // Rotates the velocity in the flat x-z plane by a random angle between
            // -TARGET_DIR_TILT and TARGET_DIR_TILT using the standard 2D rotation; the copy keeps
            // the unrotated components available while both new ones are computed.
            CalcManager.mCalcFloat = UnityEngine.Random.Range(-TARGET_DIR_TILT, TARGET_DIR_TILT);
            rotateDir.x = CalcManager.mCalcVector3.x * Mathf.Cos(CalcManager.mCalcFloat) - CalcManager.mCalcVector3.z * Mathf.Sin(CalcManager.mCalcFloat);
            rotateDir.z = CalcManager.mCalcVector3.x * Mathf.Sin(CalcManager.mCalcFloat) + CalcManager.mCalcVector3.z * Mathf.Cos(CalcManager.mCalcFloat);
            rotateDir.y = 0;
            mEraser[ENEMY_NO].rigidbody.velocity = rotateDir;

            // 消しゴムの回転をキャラに応じて設定
            CalcManager.mCalcVector3.y = PuckStatusManager.GetPuckStatus(mMainStageManager.GetEnemyEraserNo(), true).mEnemyRot;
            CalcManager.mCalcVector3.x = 0;
            CalcManager.mCalcVector3.z = 0;
            // The spin around y is the status rotation times -4, with no random part.
            mEraser[ENEMY_NO].rigidbody.angularVelocity = CalcManager.mCalcVector3 * -4;
        }
        else
        {
            // AIに思考させる
            mArtificialIntelligence.EnemyAction(mEraser[mNowTurn].gameObject, mEraser[PLAYER_NO].gameObject, PuckStatusManager.GetPuckStatus(mMainStageManager.GetEnemyEraserNo(), true).mEnemySpeed * ((this.skillUsingFlg)? SPEED_UP_POWER : 1f), PuckStatusManager.GetPuckStatus(mMainStageManager.GetEnemyEraserNo(), true).mEnemyRot, this.skillUsingFlg);
        }

        if (this.skillUsingFlg)
        {
            // A skill launch resets the enemy's item. The eraser then enters stop-check, so the
            // end-of-turn checks in Update can run.
            SingletonCustom<ItemManager>.Instance.Init(ENEMY_NO);
        }

        mEraser[ENEMY_NO].STATE_STOP_CHECK();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP, false);
    }

    /// <summary>
    /// ストック消しゴム初期化
    /// </summary>
    private void InitStockEraser()
    {

        // Clears all four stock displays and then rebuilds them. Single mode shows the player's
        // stock with the chosen eraser and color and forces the enemy to one stock. Multiplayer
        // gives each player mPlayerStockNum in a two-player game and one each with three or four,
        // and draws displays only for active players.
        for (int i = 0; i < MAX_PLAYER_NUM; i++)
        {
            stockObjectManager[i].DestroyStock();
            if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
            {
                if (i == PLAYER_NO)
                {
                    stockObjectManager[PLAYER_NO].SetStockNum(mStockEraserNum[PLAYER_NO], MAX_ERASER_NUM, PuckStatusManager.GetUsePuckNo(), PLAYER_NO, PuckStatusManager.GetUseEraserColor());
                }
                else if (i == ENEMY_NO)
                {
                    mStockEraserNum[i] = TARGET_ERASER_NUM;
                    stockObjectManager[ENEMY_NO].SetStockNum(mStockEraserNum[ENEMY_NO], MAX_ERASER_NUM, mMainStageManager.GetEnemyEraserNo(), ENEMY_NO, 0);
                }
            }
            else
            {
                switch(mPlayerNum)
                {
                    case 2:
				        mStockEraserNum[i] = mPlayerStockNum;
                        break;
                    case 3:
                        mStockEraserNum[i] = TARGET_ERASER_NUM;
                        break;
                    case 4:
                        mStockEraserNum[i] = TARGET_ERASER_NUM;
                        break;
                }
                if (mPlayerNum > i)
                {
                    stockObjectManager[i].SetStockNum(mStockEraserNum[i], MAX_ERASER_NUM, PuckStatusManager.GetMultiUseEraserNo(i), i, PuckStatusManager.GetMultiUseEraserColor(i));
                }
            }
        }

        SingletonCustom<MainScreenManager>.Instance.ShowPlayerIcon(mPlayerNum);
    }

    /// <summary>
    /// 一人目を動かす
    /// </summary>
    private void TouchEraser(int _playerNo)
    { 
        // 2本指以上でタッチされたら最初の位置を平均の位置にする
        if (TouchManager.Instance.CheckTouchDown() == true || TouchManager.Instance.CheckTouchDown(1))
        {
            // A new touch with two or more fingers enters two-finger mode only if this player has
            // a skill; its start point is the midpoint of the first two touches. A single finger
            // sets the start point only when no drag is already in progress.
            if(TouchManager.Instance.GetTouchCount() >= 2 && mSkillEnabledFlg[_playerNo] != SKILL_LIST.NONE)
            {
                mMultiTouchFlg = true;
                mFirstTouchPos = (TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0) + TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 1)) / 2f;
            }
            else if (!mTouchFlg)
            {
                mMultiTouchFlg = false;
                // タッチ開始フラグを立てる
                // この時の座標位置と現在のマウス座標を求める
                mFirstTouchPos = TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX);
            }
            mTouchFlg = true;
        }

        // 一本指だったらタッチエリアの移動判定
        if (TouchManager.Instance.GetTouchCount() < 2)
        {
            // With fewer than two fingers, two-finger mode lasts out the grace time and then falls
            // back. One-finger mode shows a white arrow and follows the touch.
            if (mMultiTouchFlg)
            {
                mMultiTouchDeleteTime -= Time.deltaTime;
                if (mMultiTouchDeleteTime < 0)
                {
                    mMultiTouchFlg = false;
                }
            }
            PuckArrowSetting(mEraser[_playerNo].transform.position);
            if (!mMultiTouchFlg)
            {
                mPuckArrow.ColorB = 1f;
                mPuckArrow.ColorG = 1f;
                mPuckArrow.ColorR = 1f;
                mNowTouchPos = TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX);
            }
        }

        // 二本指で毎回設定
        if (TouchManager.Instance.GetTouchCount() == 2 && mSkillEnabledFlg[_playerNo] != SKILL_LIST.NONE)
        {
            // With two fingers and a skill, the current point is the midpoint, the arrow is tinted
            // by halving its red and green, and the grace time is refilled, so briefly lifting one
            // finger does not cancel the skill drag.
            PuckArrowSetting(mEraser[_playerNo].transform.position);
            mNowTouchPos = (TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0) + TouchManager.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 1)) / 2f;
            mPuckArrow.ColorB = 1f;
            mPuckArrow.ColorG = 0.5f;
            mPuckArrow.ColorR = 0.5f;
            mMultiTouchDeleteTime = RE_MULTITAP_CANSEL_TIME;
        }
    }

    /// <summary>
    /// 止まった後少し待ってから消滅させる
    /// </summary>
    public IEnumerator DestroyEraserEffect(float _waitTime = 0)
    {
        // After the wait, single mode destroys the effects of erasers 0 and 1; the stock fly-in
        // effect is hidden in every mode.
        yield return new WaitForSeconds(_waitTime);

        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            for (int i = 0; i < 2; i++)
            {
                mEraser[i].DestroyEffect();
            }
        }
        mStockMoveEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// 消しゴムの回転
    /// </summary>
    float GetEraserRot()
    {
        // Uses the same last-active-camera pick to map the eraser into UI space. dirA is the flick
        // direction from the current touch back to the first, and dirB runs from the current touch
        // to the eraser. Their CalcManager.Vec2Cross result is returned, and callers multiply it
        // by -rot and clamp it.
        for (int i = 0; i < m3DCamera.Length; i++)
        {
            if (m3DCamera[i].gameObject.activeSelf)
            {
                CalcManager.mCalcInt = i;
            }
        }
        // 今投げた方向
        Vector3 dirA = (this.mFirstTouchPos - this.mNowTouchPos).normalized;
        // 投げた消しゴムから目線（ターン消しゴムの位置から見た目線方向）
        Vector3 dirB = (SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[CalcManager.mCalcInt].WorldToScreenPoint(mEraser[mNowTurn].gameObject.transform.position)) - this.mNowTouchPos).normalized;
        // 外積の大きさ
        CalcManager.mCalcFloat = CalcManager.Vec2Cross(dirA, dirB);
        return CalcManager.mCalcFloat;
    }

    /// <summary>
    /// ゲームを続きから開始した時用のデータのセーブ
    /// </summary>
    public void SaveGameInfo()
    {
        // Writes the keys that Start reads on a continue, for the first mPlayerNum players. The
        // turn time is stored only if some player has launched.
        for (int i = 0; i < mPlayerNum; i++)
        {
            PlayerPrefs.SetInt("SAVE_ERASER_STOCK" + i, mStockEraserNum[i]);
            PlayerPrefs.SetInt("SAVE_ERASER_MOVEFLG" + i, System.Convert.ToInt32(mMoveFlg[i]));
            PlayerPrefs.SetInt("SAVE_ERASER_DROPFLG" + i, System.Convert.ToInt32(mDropFlg[i]));

            // プレイヤーが消しゴムを動かした時
            if (mMoveFlg[i])
            {
                PlayerPrefs.SetFloat("SAVE_TURN_TIMECOUNT", mTurnTime);
            }
        }
        PlayerPrefs.SetInt("SAVE_PLAYER_TURN", mNowTurn);
        PlayerPrefs.SetInt("SAVE_ENEMY_MOVEFLG", System.Convert.ToInt32(mEnemyMoveFlg));
        PlayerPrefs.SetInt("SAVE_START_FLG", System.Convert.ToInt32(mGameStartFlg));
        PlayerPrefs.SetInt("SAVE_ALLERASER_STOPFLG", System.Convert.ToInt32(mAllEraserStopFlg));
        PlayerPrefs.SetInt("SAVE_ALLERASER_DROPFLG", System.Convert.ToInt32(mAllEraserDropFlg));
        PlayerPrefs.SetFloat("SAVE_STATUS_SPEED", mPuckSpeed);
        PlayerPrefs.SetFloat("SAVE_STATUS_ROT", mEraserRot);

        // Saves the skills for all four slots as ints, with NONE stored as -1.
        for (int i = 0; i < mSkillEnabledFlg.Length; i++)
        {
            PlayerPrefs.SetInt("SAVE_SKILL_FLG" + i, (int)mSkillEnabledFlg[i]);
            Debug.Log("p " + i + " skill " + mSkillEnabledFlg[i]);
        }
    }

    public void AddEraserStock(PLAYER_TYPE _player, int _increment)
    {
        // Adds without any lower bound, then clamps from above to MAX_ERASER_NUM - 1, so a stock
        // of 3 plus 2 becomes 4.
        mStockEraserNum[(int)_player] += _increment;

        // 最大値を超えないように超えてたら調整
        if (mStockEraserNum[(int)_player] >= MAX_ERASER_NUM)
        {
            mStockEraserNum[(int)_player] = MAX_ERASER_NUM - 1;
        }

        // Only the player's max-stock icon is tracked: it shows at 4 and is hidden below that.
        if ((int)_player == PLAYER_NO)
        {
            if (mStockEraserNum[PLAYER_NO] >= MAX_ERASER_NUM - 1)
            {
                SingletonCustom<MainScreenManager>.Instance.ShowMaxStockIcon(true);
            }
            else
            {
                SingletonCustom<MainScreenManager>.Instance.ShowMaxStockIcon(false);
            }
        }

        stockObjectManager[(int)_player].UpdateStockNum(mStockEraserNum[(int)_player]);
    }

    public void SetSkill(SKILL_LIST _skill)
    {
        // A single shared skill value, separate from the per-player array that drives touch input
        // and launches.
        this.skillEnabledFlg = _skill;
    }

    public void SetSkill(int _no, SKILL_LIST _skill)
    {
        this.mSkillEnabledFlg[_no] = _skill;
    }

    public void AddStock(int _no, SKILL_LIST _skill)
    {
        // Has the same effect as SetSkill(_no, _skill): it stores the skill and leaves the stock
        // counts untouched.
        this.mSkillEnabledFlg[_no] = _skill;
    }

    public SKILL_LIST GetEnabledSkill()
    {
        return this.skillEnabledFlg;
    }

    public SKILL_LIST GetEnabledSkill(int _no)
    {
        return this.mSkillEnabledFlg[_no];
    }

    public bool IsUsingSkill()
    {
        return skillUsingFlg;
    }

    private void PlaySkillSpeedUp(int _no)
    {
        float speed, rot;

        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            speed = mPuckSpeed;
            rot = mEraserRot;
        }
        else
        {
            speed = mMultiEraserSpeed[mNowTurn];
            rot = mMultiEraserRot[mNowTurn];
        }

        // Uses the same launch math as a one-finger flick, but with the two-finger drag captured
        // at release. SPEED_UP doubles the factor, so a capped length of 100 gives 10000 times
        // 0.0009, a speed of 9; NONE keeps the normal factor.
        CalcManager.mCalcVector3 = multiTouchMoveDir;
        CalcManager.mCalcVector3 *= Mathf.Pow((multiTouchMoveLength > speed)? speed : multiTouchMoveLength, 2);
        if (this.mSkillEnabledFlg[_no] == SKILL_LIST.NONE)
        {
            CalcManager.mCalcVector3 *= -PACK_SPEED;
        }
        else if (this.mSkillEnabledFlg[_no] == SKILL_LIST.SPEED_UP)
        {
            CalcManager.mCalcVector3 *= -PACK_SPEED * SPEED_UP_POWER;
        }
        CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
        CalcManager.mCalcVector3.y = 0;
        mEraser[mNowTurn].rigidbody.velocity = CalcManager.mCalcVector3;

        // 回転を補正して適用
        CalcManager.mCalcVector3.y = GetEraserRot() * -1 * rot;
        if (CalcManager.mCalcVector3.y > rot)
        {
            CalcManager.mCalcVector3.y = rot;
        }
        else if (CalcManager.mCalcVector3.y < -rot)
        {
            CalcManager.mCalcVector3.y = -rot;
        }

        CalcManager.mCalcVector3.x = 0;
        CalcManager.mCalcVector3.z = 0;
        mEraser[mNowTurn].rigidbody.angularVelocity = CalcManager.mCalcVector3;
        mEraser[mNowTurn].STATE_STOP_CHECK();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SKILL01, false);

        // Ends the two-finger grace period and resets this player's item once the skill is spent.
        mMultiTouchDeleteTime = 0f;

        SingletonCustom<ItemManager>.Instance.Init(_no);
    }

    public void PlayAddStockEffect()
    {
        //消しゴム演出投げる前に誰のターンか調べる
        for (int i = 0; i < m3DCamera.Length; i++)
        {
            if (m3DCamera[i].gameObject.activeSelf)
            {
                CalcManager.mCalcInt = i;
            }
        }

        //ストック演出
        Material material;
        // Uses the normal character material when the color index is 0 and the alternative
        // material otherwise, with the used eraser number split into the quotient and remainder of
        // 6.
        if (PuckStatusManager.GetUseEraserColor() == 0)
        {
            material = SingletonCustom<CharacterMaterialManager>.Instance.GetCharacterMaterial(
                (CharacterMaterialManager.GAME_TITLE_LIST)(PuckStatusManager.GetUsePuckNo() / 6),
                PuckStatusManager.GetUsePuckNo() % 6);
        }
        else
        {
            material = SingletonCustom<CharacterMaterialManager>.Instance.GetCharacterDifferentMaterial(
                (CharacterMaterialManager.GAME_TITLE_LIST)(PuckStatusManager.GetUsePuckNo() / 6),
                PuckStatusManager.GetUsePuckNo() % 6);
        }
        mStockMoveEffect.renderer.material = material;

        // Starts the particles over the player's eraser in UI space and tweens them to the stock
        // display over one second with an ease-in; iTween then calls CompleteAddStockEffect on
        // this object.
        mStockMoveEffect.transform.position = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[CalcManager.mCalcInt].WorldToScreenPoint(mEraser[PLAYER_NO].transform.position));
        mStockMoveEffect.gameObject.SetActive(true);
        mStockMoveEffect.Play();


        iTween.MoveTo(mStockMoveEffect.gameObject, iTween.Hash(
            iTween.PARAM_LIST.POSITION, stockObjectManager[PLAYER_NO].transform.position,
            iTween.PARAM_LIST.TIME, 1f,
            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInQuad,
            iTween.PARAM_LIST.CALL_END_METHOD, "CompleteAddStockEffect", "oncompletetarget", this.gameObject
        ));
    }

    private void CompleteAddStockEffect()
    {
        // Clears the boss-death flag, stops the particles, refreshes the stock display from the
        // current count and spawns the burst effect there. The max icon is only turned on here,
        // never off.
        Scene_Main.SetBossDeathFlg(false);

        mStockMoveEffect.Stop();
        stockObjectManager[PLAYER_NO].UpdateStockNum(mStockEraserNum[PLAYER_NO]);
        Instantiate(mStockEffect.gameObject, stockObjectManager[PLAYER_NO].transform.position, mStockEffect.transform.rotation);

        if (mStockEraserNum[PLAYER_NO] >= MAX_ERASER_NUM - 1)
        {
            SingletonCustom<MainScreenManager>.Instance.ShowMaxStockIcon(true);
        }
    }
    // for debug button
    // ==============================
    public void DebugNextAreaButton()
    {
        // Works in single mode only: it ends the game as a player 1 win and schedules the same
        // effect teardown as a normal ending.
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mGameEndFlg = true;
            mWinPlayer = PLAYER_TYPE.PLAYER_1;

            StartCoroutine(DestroyEraserEffect(2.5f));    // 少し待つ
        }
    }
    public void DebugAdd5AreaButton()
    {
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mGameEndFlg = true;
            mWinPlayer = PLAYER_TYPE.PLAYER_1;

            StartCoroutine(DestroyEraserEffect(2.5f));    // 少し待つ

            // Also advances the saved endless value, by 3 when it is zero and by 4 otherwise.
            if (GameSaveData.LoadEndlessNowData() == 0)
            {
                GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 3);
            }
            else
            {
                GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 4);
            }
        }
    }
    public void DebugAdd10AreaButton()
    {
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mGameEndFlg = true;
            mWinPlayer = PLAYER_TYPE.PLAYER_1;

            StartCoroutine(DestroyEraserEffect(2.5f));    // 少し待つ

            // Also advances the saved endless value, by 8 when it is zero and by 9 otherwise.
            if (GameSaveData.LoadEndlessNowData() == 0)
            {
                GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 8);
            }
            else
            {
                GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 9);
            }
        }
    }
    public void DebugSkillButton()
    {
        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            // For each player without an active item, any old item is destroyed and a new one is
            // created half a unit below the eraser. Single mode covers slots 0 and 1; multiplayer
            // covers every active player.
            for (int i = 0; i < 2; i++)
            {
                if (!SingletonCustom<ItemManager>.Instance.IsItemActiveFlg(i))
                {
                    SingletonCustom<ItemManager>.Instance.DestroyItem(i);
                    SingletonCustom<ItemManager>.Instance.CreateItem(i, new Vector3(mEraser[i].transform.position.x, mEraser[i].transform.position.y - 0.5f, mEraser[i].transform.position.z), true);
                }
            }
        }
        else
        {
            for (int i = 0; i < mPlayerNum; i++)
            {
                if (!SingletonCustom<ItemManager>.Instance.IsItemActiveFlg(i))
                {
                    SingletonCustom<ItemManager>.Instance.DestroyItem(i);
                    SingletonCustom<ItemManager>.Instance.CreateItem(i, new Vector3(mEraser[i].transform.position.x, mEraser[i].transform.position.y - 0.5f, mEraser[i].transform.position.z), true);
                }
            }
        }
    }
}
