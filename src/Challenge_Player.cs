/*
 * Controls the player's eraser puck in challenge mode as a state machine built on StateBaseClass,
 * moving through appear, standby, stop-check, stop and drop states. Init must run first: it
 * creates the effect and eraser model children, sets the mass, and caches the trail lengths that
 * later states switch on and off. Each stop-check frame compares the rigidbody's linear and
 * angular speed with STOP_SPEED, or forces a stop on a timer, and the public Is* queries let
 * manager classes read the result. Collision callbacks start the drop on a GoalCheck hit, award
 * the speed-up skill from items, and slow the puck when it touches an enemy while a skill is in
 * use.
 */
using UnityEngine;
using System.Collections;

public class Challenge_Player : StateBaseClass
{
    //------------------------------------------------------------
    // 定数
    //------------------------------------------------------------
    private const int SLOW_MOTION_TIME = 60;
    private const float SLOW_TIME_SCALE = 0.1f;


    /// <summary>
    /// Applies to both the linear and the angular speed magnitude.
    /// </summary>
    private float STOP_SPEED = 0.05f;								// 停止チェック
    private float DROP_INTERVAL = 2.0f;								// 落下間隔
    private float APPER_TIME = 0.30f;								// 表示時間

    /// <summary>
    /// Stop-check forces a stop after this many seconds even if the puck is still moving.
    /// </summary>
    private float DIRECT_STOP_TIME = 3.0f;                          // 直接停止する時間

    //------------------------------------------------------------
    // 変数
    //------------------------------------------------------------
    private GameObject[] mCreateAnchor;								// 生成位置
    /// <summary>
    /// Index into mCreateAnchor of the last respawn anchor, advanced cyclically by ResetPuck.
    /// </summary>
    private int mCreateNum;											// 生成数
    [SerializeField]
    private EraserEffect[] mEraserEffectPref;						// 消しゴムエフェクト
    private EraserEffect mEraserEffect;								// 消しゴムエフェクト

    private bool mDeathFlg;											// 死亡フラグ
    private bool mChangeTurnFlg;									// ターン切り替えフラグ

    /// <summary>
    /// Trail lengths read from the effect in Init, so trails can be hidden by setting them to 0 and
    /// later restored.
    /// </summary>
    private float[] mTrailEffectTime;								// 残像エフェクト時間

    /// <summary>
    /// False until the first ResetPuck, which only plays the appear effect and does not move the
    /// puck.
    /// </summary>
    private bool mEraserResetFlg;									// リセットフラグ

    private bool SE_FLG;											// SE再生フラグ
    [SerializeField]
    private GameObject[] mEraserObjectPref;							// 消しゴムオブジェクト
    private GameObject mEraserObject;								// 消しゴムオブジェクト
    private GameObject mCreateObject;								// 生成オブジェクト
    private Vector3 mEraserCreatePos;								// 消しゴム生成位置
    private Quaternion mEraserCreateRot;							// 消しゴム生成時角度

    private float mStopTime;                                        // 停止時間

    private float mDropTime;                                        // 落下時間

    private bool mDirectStopFlg;                                    // 直接停止するフラグ
    private float mDirectStopTime;                                  // 直接停止する時間

    private bool mSlowMotionFlg;                                    // スローモーションするフラグ
    private int mSlowMotionCnt;                                     // スローモーション有効時間
    /// <summary>
    /// Limits the enemy-contact slowdown to once per standby cycle, because StateStandbyInit clears
    /// it.
    /// </summary>
    private bool mSlowMotionActiveFlg;                              // スローモーションフラグ

    //------------------------------------------------------------
    // 実装
    //------------------------------------------------------------

    // 初期化
    public override void Init()
    {
        mDeathFlg = false;
        mChangeTurnFlg = false;

        mEraserResetFlg = false;

        // The effect prefab is chosen by the effect number of the status returned for -1, while
        // the mass below uses the player's own user number.
        mEraserEffect = (EraserEffect)Instantiate(mEraserEffectPref[Challenge_Data.GetPuckStatusChallenge(-1).mEffectNo], transform.position, Quaternion.identity);
        mEraserEffect.transform.parent = transform;
        mEraserEffect.Init(Challenge_StageManager.Instance.GetPlayerUserNo(), true);
        mEraserEffect.SetDeathEffectColor(Challenge_Data.ERASER_COLOR[Challenge_StageManager.Instance.GetPlayerUserNo()]);

        gameObject.rigidbody.velocity = Vector3.zero;
        gameObject.rigidbody.mass = Challenge_Data.GetPuckStatusChallenge(Challenge_StageManager.Instance.GetPlayerUserNo()).mMass;

        // The model comes from the eraser number of the selected challenge and keeps the prefab's
        // rotation. The player tag lets enemy collisions recognise it.
        mEraserObject = (GameObject)Instantiate(mEraserObjectPref[Challenge_Data.mChallengeData[Scene_Challenge.GetSelectChallengeNo()].mUseEraserNo], transform.position, mEraserObjectPref[Challenge_Data.mChallengeData[Scene_Challenge.GetSelectChallengeNo()].mUseEraserNo].transform.rotation);
        mEraserObject.transform.parent = transform;
        mEraserObject.tag = Scene_Challenge.TAG_PLAYER;

        mDirectStopFlg = false;
        mDirectStopTime = 0.0f;

        // The array is sized to the trail count, so every later loop over GetTrailNum can index
        // it. Trails start at length 0 and stay hidden until stop-check restores them.
        mTrailEffectTime = new float[mEraserEffect.GetTrailNum()];

        for (int i = 0; i < mEraserEffect.GetTrailNum(); i++)
        {
            mTrailEffectTime[i] = mEraserEffect.GetTrailTime(i);
            mEraserEffect.SetTrailTime(i, 0.0f);
        }
    }

    private void Update()
    {
        base.Update();

        // While a GAME-level pause is on, the skill effect is left in its current state.
        if (StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME))
        {
            return;
        }

        // Keeps the skill effect in step with the manager's enabled skill: it starts once when a
        // skill is enabled and stops when there is none.
        if (Challenge_PlayerManager.Instance.GetEnabledSkill() != Challenge_PlayerManager.SKILL_LIST.NONE)
        {
            if (!mEraserEffect.IsPlayingSkillEffect())
            {
                mEraserEffect.PlaySkillEffect();
            }
        }
        else
        {
            mEraserEffect.StopSkillEffect();
        }
    }

    // 表示状態
    public void STATE_APPER(float _waitTime = 0)
    {
        SetState(StateApperInit, StateApper);
        // The wait time is stored in the base class's mIntervalTime. Death and turn-change flags
        // are cleared so the managers see a fresh turn.
        mIntervalTime = _waitTime;
        mDeathFlg = false;
        mChangeTurnFlg = false;

        // 効果音
        AudioManager.Instance.SeStop(AudioManager.SE_INDEX.ERASER_ROT);
    }
    private void StateApperInit()
    {
        rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;

        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.ERASER_APPER);

        // Trails are hidden during the respawn so the move to a new anchor draws no streak.
        for (int i = 0; i < mEraserEffect.GetTrailNum(); i++)
        {
            mEraserEffect.SetTrailTime(i, 0.0f);
        }
    }
    private void StateApper()
    {
        // After 0.3 s in this state the puck is repositioned, and control passes straight to
        // standby.
        if (mStateTime > APPER_TIME)
        {
            ResetPuck();

            // 通常状態へ
            SetState(StateStandbyInit, StateStandby);
        }
    }
    public bool IsApper() { return IsState(StateApper); }

    // 滞留状態
    public void STATE_STANDBY(float _waitTime = 0)
    {
        SetState(StateStandbyInit, StateStandby);
        mIntervalTime = _waitTime;
        mDeathFlg = false;
        mChangeTurnFlg = false;
    }
    private void StateStandbyInit()
    {
        // A new turn clears the forced-stop timer and re-arms the one-time enemy slowdown.
        mDirectStopFlg = false;
        mDirectStopTime = 0.0f;

        mSlowMotionActiveFlg = false;
    }
    private void StateStandby()
    {

        if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
        {
            mEraserEffect.PlayTurnEffect();
        }
        else
        {
            mEraserEffect.PlayTurnEffect();
        }
    }
    public bool IsStandby() { return IsState(StateStandby); }

    // ストップチェック
    public void STATE_STOP_CHECK()
    {
        // The timer is cleared before entering the state, so the 3-second limit and the stage's
        // move time limit count from the shot.
        mDirectStopTime = 0.0f;
        mDirectStopFlg = false;

        SetState(StateStopCheckInit, StateStopCheck);
    }
    private void StateStopCheckInit()
    {
        // Shows the trails again, with the lengths cached in Init, while the puck moves.
        for (int i = 0; i < mEraserEffect.GetTrailNum(); i++)
        {
            mEraserEffect.SetTrailTime(i, mTrailEffectTime[i]);
        }
    }
    private void StateStopCheck()
    {
        mDirectStopTime += Time.deltaTime;

        // Example: with a stage move limit of 1.5 the flag is set at 1.5 s. With a limit of 0 or
        // less only the 3-second rule applies.
        if (mDirectStopTime >= DIRECT_STOP_TIME)
        {
            mDirectStopFlg = true;
        }

        if (Challenge_StageManager.Instance.GetMoveTimeLimit() > 0.0f)
        {
            if (mDirectStopTime >= Challenge_StageManager.Instance.GetMoveTimeLimit())
            {
                mDirectStopFlg = true;
            }
        }

        // The puck counts as stopped only when both the linear and the angular speed are at or
        // below 0.05, or when a forced stop is flagged.
        if ((CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) <= STOP_SPEED && CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity) <= STOP_SPEED) ||
            mDirectStopFlg)
        {
            mEraserEffect.StopAfterEffect();

            // A puck already dropping through a goal stays in the drop state instead of moving to
            // stop.
            if (!IsDrop())
            {
                // ストップへ
                mStopTime = 0.0f;

                SetState(StateStopInit, StateStop);
            }
        }
        else
        {
            // The after-effect strength is twice the speed, so a speed of 3 gives 6.
            mEraserEffect.PlayAfterEffect(CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) * 2.0f);
        }
    }
    public bool IsStopCheck() { return IsState(StateStopCheck); }

    // ストップ
    private void StateStopInit() { Debug.Log("StateStopInit"); }
    private void StateStop()
    {
        mStopTime += Time.deltaTime;

        Debug.Log("player ストップへ");

        // Unless the stage forbids it, a puck that starts moving again above the threshold goes
        // back to stop-check, but only if its stop was not forced.
        if (!Challenge_StageManager.Instance.IsNotAgainStopCheck())
        {
            if (CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) > STOP_SPEED || CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity) > STOP_SPEED)
            {
                if (!mDirectStopFlg)
                {
                    Debug.Log("player ストップチェックへ : " + gameObject.rigidbody.velocity);

                    mStopTime = 0.0f;
                    SetState(StateStopCheck, true);
                }
            }
        }
    }
    public bool IsStop() { return IsState(StateStop); }

    /// <summary>
    /// These queries add a dwell time in the stop state: 0.05 s counts as stopped after, 0.25 s
    /// counts as a settled decision.
    /// </summary>
    public bool IsStopAfter() { return IsState(StateStop) && mStopTime >= 0.05f; }

    public bool IsStopDecision() { return IsState(StateStop) && mStopTime >= 0.25f; }
    public float GetStopTime() { return mStopTime; }

    // 消しゴムストップ
    public bool IsEraserStop() 
    {
        // Uses the same thresholds as stop-check but ignores state and forced stops.
        if (CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) <= STOP_SPEED && CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.angularVelocity) <= STOP_SPEED)
        {
            return true;
        }

        return false;
    }

    // 死亡状態
    private void StateDeathInit() { mDeathFlg = true; }
    private void StateDeath() { Debug.Log("My Death"); }
    /// <summary>
    /// The flag is set only by StateDeathInit and cleared by STATE_APPER and STATE_STANDBY.
    /// </summary>
    public bool IsDeath() { return mDeathFlg; }

    // ターン交替状態
    private void StateChangeTurnInit() { }
    private void StateChangeTurn() { Debug.Log("My ChangeTurn"); }
    public bool IsChangeTurn() { return mChangeTurnFlg; }
    public void STATE_CHANGE_TURN() { SetState(StateChangeTurnInit, StateChangeTurn); }

    // 落下
    private void StateDropInit() { }
    private void StateDrop()
    {
        Debug.Log("Drop : ");

        mDropTime += Time.deltaTime;
    }
    /// <summary>
    /// The drop counts as decided after 0.25 s in the drop state. mDropTime is cleared by every
    /// entry into the state, both here and in OnCollisionEnter.
    /// </summary>
    public bool IsDropDecision() { return IsState(StateDrop) && mDropTime >= 0.25f; }
    public bool IsDrop() { return IsState(StateDrop); }
    public void STATE_DROP()
    {
        // DROP_INTERVAL goes into the base class wait time before the state switches.
        mIntervalTime = DROP_INTERVAL;

        mDropTime = 0.0f;

        SetState(StateDropInit, StateDrop);
    }

    // 消しゴムリセット
    private void ResetPuck()
    {
        // The first call only marks the puck as placed and plays the appear effect quickly. Every
        // later call moves the puck to the next anchor.
        if (mEraserResetFlg)
        {
            mDirectStopFlg = false;
            mDirectStopTime = 0.0f;

            // When the stage keeps stopped erasers, the current pose is saved before the puck is
            // moved, so a copy can be left there.
            if (Challenge_StageManager.Instance.IsPlayerStayFlg())
            {
                mEraserCreatePos = transform.position;
                mEraserCreateRot = transform.rotation;
            }
            // The anchors cycle: with 3 anchors the index goes 0→1→2→0, so the first move lands on
            // anchor 1. SetCreateAnchor must have supplied a non-empty array, because a length of
            // 0 makes the modulo throw DivideByZeroException.
            mCreateNum = (mCreateNum + 1) % mCreateAnchor.Length;
            transform.position = mCreateAnchor[mCreateNum].transform.position;
            transform.rotation = mCreateAnchor[mCreateNum].transform.rotation;

            // Clearing both velocities keeps the moved puck from carrying its old motion to the
            // new anchor.
            gameObject.rigidbody.velocity = Vector3.zero;
            gameObject.rigidbody.angularVelocity = Vector3.zero;

            if (Challenge_StageManager.Instance.IsPlayerStayFlg())
            {
                if (Challenge_StageManager.Instance.IsPlayerStayAddRigidbody())
                {
                    // ストップした位置置き場作成
                    GameObject holderObject = new GameObject();
                    holderObject.transform.position = mEraserCreatePos;
                    holderObject.transform.rotation = mEraserCreateRot;
                    holderObject.transform.parent = transform.parent;
                    holderObject.name = gameObject.name;
                    holderObject.AddComponent<Rigidbody>();
                    holderObject.rigidbody.mass = rigidbody.mass;
                    holderObject.rigidbody.angularDrag = rigidbody.angularDrag;

                    // ストップした位置に消しゴム作成
                    mCreateObject = (GameObject)Instantiate(mEraserObject, mEraserCreatePos, mEraserCreateRot);
                    mCreateObject.transform.parent = holderObject.transform;
                    // The copy keeps the model's local offset inside the holder, and its local
                    // scale is set to the model's world scale.
                    mCreateObject.transform.localPosition = mEraserObject.transform.localPosition;
                    mCreateObject.transform.localRotation = mEraserObject.transform.localRotation;
                    mCreateObject.transform.localScale = mEraserObject.transform.lossyScale;

                    // Unity needs a convex MeshCollider for a mesh collider that moves with a
                    // non-kinematic Rigidbody.
                    if (mCreateObject.GetComponent<MeshCollider>())
                    {
                        mCreateObject.GetComponent<MeshCollider>().convex = true;
                    }
                }
                else
                {
                    // Without the Rigidbody option the copy is a bare model under the puck's
                    // parent. Its collider is still made convex.
                    mCreateObject = (GameObject)Instantiate(mEraserObject, mEraserCreatePos, mEraserCreateRot);
                    mCreateObject.transform.localScale = mEraserObject.transform.lossyScale;
                    mCreateObject.transform.parent = transform.parent;

                    if (mCreateObject.GetComponent<MeshCollider>())
                    {
                        mCreateObject.GetComponent<MeshCollider>().convex = true;
                    }
                }
            }

            // The appear effect waits 0.35 s after a real reset but only 0.02 s on the first call.
            StartCoroutine(PlayApperEffect(0.35f));
        }
        else
        {
            mEraserResetFlg = true;
            StartCoroutine(PlayApperEffect(0.02f));
        }
    }
    public IEnumerator PlayApperEffect(float _waitTime = 0)
    {
        yield return new WaitForSeconds(_waitTime);

        mEraserEffect.PlayAppearEffect();
    }

    private void OnCollisionEnter(Collision col)
    {
        // Field contacts return at once, so touching the floor plays no crash effect or hit sound.
        if (col.gameObject.tag == "Field")
        {
            return;
        }

        if (col.gameObject.tag == "GoalCheck")
        {
            // A GoalCheck hit counts only in stop-check, stop or standby. It enters the drop state
            // without setting mIntervalTime, unlike STATE_DROP.
            if (IsStopCheck() || IsStop() || IsStandby())
            {
                mEraserEffect.StopAfterEffect();
                mDropTime = 0.0f;

                SetState(StateDropInit, StateDrop);

                mEraserEffect.PlayDeathEffect();

                // 効果音
                AudioManager.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
            }
        }

        // The contact point is the first contact of the collision, and the hit sound plays only
        // when the effect reports that it played.
        if (mEraserEffect.PlayCrashEffect(col.contacts[0].point))
        {
            // 効果音
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.ERASER_HIT);
        }

        if (col.gameObject.tag == "Item")
        {
            Challenge_ItemManager.Instance.PlayItemGetEffect(col.transform.position);

            Challenge_ItemManager.Instance.DestroyItem();

            // Picking up an item always grants the SPEED_UP skill.
            Challenge_PlayerManager.Instance.SetSkill(Challenge_PlayerManager.SKILL_LIST.SPEED_UP);

            // 効果音
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.ITEM_GET01);
            AudioManager.Instance.SePlay(AudioManager.SE_INDEX.ITEM_GET02);
        }
    }

    private void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag == Scene_Challenge.TAG_ENEMY)
        {
            // While a skill is in use during stop-check, the first enemy contact cuts the velocity
            // by 30%, for example from 10 to 7, and mSlowMotionActiveFlg stops any repeat until
            // the next standby.
            if (Challenge_PlayerManager.Instance.IsUsingSkill() && IsStopCheck() && !mSlowMotionActiveFlg)
            {
                mSlowMotionFlg = true;

                rigidbody.velocity *= 0.7f;

                mSlowMotionActiveFlg = true;
            }
        }
    }

    private void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Field")
        {
            return;
        }
    }

    public void Death()
    {
        // Plays the death effect and sound and sets the wait interval, but leaves the current
        // state unchanged.
        mEraserEffect.PlayDeathEffect();

        // 効果音
        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);

        mEraserEffect.StopAfterEffect();
        mIntervalTime = DROP_INTERVAL;
    }

    public StateBaseClass.StateMethod GetStateMethod()
    {
        return GetState();
    }

    public void DestroyEffect()
    {
        mEraserEffect.DestroyEffect();
    }

    public EraserEffect GetEraserEffect()
    {
        return mEraserEffect;
    }

    public void SetCreateAnchor(GameObject[] _createAnchor) { mCreateAnchor = _createAnchor; }

    public void SetDirectStopFlg(bool _flg) { mDirectStopFlg = _flg; }

    public float GetStateTime() { return mStateTime; }

    public void SetVisibleTrailEffect(bool _flg)
    {
        // True restores the trail lengths cached in Init, and false hides the trails by setting
        // them to 0.
        if (_flg)
        {
            for (int i = 0; i < mEraserEffect.GetTrailNum(); i++)
            {
                mEraserEffect.SetTrailTime(i, mTrailEffectTime[i]);
            }
        }
        else
        {
            for (int i = 0; i < mEraserEffect.GetTrailNum(); i++)
            {
                mEraserEffect.SetTrailTime(i, 0.0f);
            }
        }
    }

    public void SetParentTurnEffect(Transform _parent) { mEraserEffect.SetParentTurnEffect(_parent); }
}
