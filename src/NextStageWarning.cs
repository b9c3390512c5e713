/*
 * Plays a stage warning as a chain of states, starting from the paused state that Init sets.
 * StartWarningDirection begins with a fade-in of the background, then an animation phase where the
 * enlarged text fades in and shakes. A fade-out follows, where everything grows to double size and
 * fades away. Frame pieces under a top and a bottom anchor slide sideways through the first two
 * phases and move vertically in the last. Each phase hands over once mStateTime, used as seconds
 * in the current state, reaches its duration.
 */
using UnityEngine;
using IT = iTween.PARAM_LIST;

public class NextStageWarning : StateBaseClass
{
    const float INIT_FRAME_ALPHA = 0.8f;
    [SerializeField] tk2dSpriteController warningText;       // 警告のテキスト

    [SerializeField] tk2dSpriteController warningTextBig;    // 警告のテキスト（拡大）
    [SerializeField] Transform[] frameAnchor;                // 枠の上下のアンカー
    [SerializeField] Transform[] frameMovePos;               // 枠を動かす位置
    [SerializeField] Transform[] frameEndPos;                // 枠を最終到達位置
    /// <summary>
    /// Filled in Init from the anchors' children; an anchor with more than six children would
    /// overflow these arrays.
    /// </summary>
    tk2dSpriteController[] frameTop = new tk2dSpriteController[6];       // 枠の上
    tk2dSpriteController[] frameBottom = new tk2dSpriteController[6];    // 枠の下
    /// <summary>
    /// Child count of the last anchor handled in Init. The alpha loops use it for both frameTop and
    /// frameBottom, so both anchors need the same number of children.
    /// </summary>
    int frameNum;
    Vector3[] frameDefPos = new Vector3[2];                 // 枠のデフォルト位置

    [SerializeField] tk2dSpriteController backGround;       // 背景

    [SerializeField] float FADEIN_TIME = 1.0f;              // フェードインの時間
    [SerializeField] float ANIMATION_TIME = 2.0f;           // アニメーション時間
    [SerializeField] float FADEOUT_TIME = 1.0f;             // フェードアウトの時間
    [SerializeField] float TEXT_APPEAR_TIME = 0.5f;         // テキストが表示される時間

    [SerializeField] float BACK_ALPHA = 0.5f;               // 背景の透明度
    [SerializeField] float TEXT_BIG_ALPHA = 0.5f;           // 拡大テキストの透明度

    [SerializeField] float TEXT_BIG_SHAKE_POS = 10.0f;      // 拡大テキストのシェイク量

    public override void Init()
    {
        SetState(StatePause, true);

        for (int i = 0; i < frameAnchor.Length; i++)
        {
            int cnt = 0;
            foreach (Transform child in frameAnchor[i])
            {
                // Anchor 0 is taken as the top row and anchor 1 as the bottom row.
                if (i == 0)
                {
                    frameTop[cnt] = child.GetComponent<tk2dSpriteController>();
                }
                else if (i == 1)
                {
                    frameBottom[cnt] = child.GetComponent<tk2dSpriteController>();
                }
                cnt += 1;
            }
            frameNum = cnt;
        }

        // Saved so StateFadeInInit can put the anchors back before each run.
        for (int i = 0; i < frameAnchor.Length; i++)
        {
            frameDefPos[i] = frameAnchor[i].position;
        }
    }

    // 警告演出の開始
    public void StartWarningDirection()
    {
        SetState(StateFadeInInit, StateFadeIn, false);
    }

    // 演出初期化
    void StateFadeInInit()
    {
        warningText.ColorA = 1.0f;
        warningTextBig.ColorA = 0.0f;
        // Y scale starts at zero, and the ScaleTo below opens the text to full height over
        // TEXT_APPEAR_TIME.
        warningText.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
        warningTextBig.transform.localScale = Vector3.one;
        warningTextBig.ColorA = 0.0f;
        backGround.ColorA = 0.0f;

        for (int i = 0; i < frameAnchor.Length; i++)
        {
            frameAnchor[i].transform.position = frameDefPos[i];
            frameAnchor[i].transform.localScale = Vector3.one;
        }

        for (int i = 0; i < frameNum; i++)
        {
            frameTop[i].ColorA = INIT_FRAME_ALPHA;
            frameBottom[i].ColorA = INIT_FRAME_ALPHA;
        }

        AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BOSS_WARNING, false, 0f, 1f, 1f);

        for (int i = 0; i < frameAnchor.Length; i++)
        {
            // The slide lasts FADEIN_TIME + ANIMATION_TIME, 3 s at the defaults, so it spans both
            // the fade-in and the animation phase.
            iTween.MoveTo(frameAnchor[i].gameObject, iTween.Hash(
                IT.X,       frameMovePos[i].position.x,
                IT.TIME,    FADEIN_TIME + ANIMATION_TIME,
                IT.EASE_TYPE, iTween.EaseType.easeOutCubic));
        }

        iTween.ScaleTo(warningText.gameObject, iTween.Hash(
            IT.Y,       1.0f,
            IT.TIME,    TEXT_APPEAR_TIME));
    }

    // 演出終了
    void StateFadeOutInit()
    {
        // Text, enlarged text and frame anchors all grow to double size over the same FADEOUT_TIME
        // that StateFadeOut uses for the alpha fade.
        iTween.ScaleTo(warningText.gameObject, iTween.Hash(
            IT.X,       2.0f,
            IT.Y,       2.0f,
            IT.TIME,    FADEOUT_TIME));

        iTween.ScaleTo(warningTextBig.gameObject, iTween.Hash(
            IT.X,       2.0f,
            IT.Y,       2.0f,
            IT.TIME,    FADEOUT_TIME));

        for (int i = 0; i < frameAnchor.Length; i++)
        {
            iTween.ScaleTo(frameAnchor[i].gameObject, iTween.Hash(
                IT.X,       2.0f,
                IT.Y,       2.0f,
                IT.TIME,    FADEOUT_TIME));
        }

        for (int i = 0; i < frameAnchor.Length; i++)
        {
            iTween.MoveTo(frameAnchor[i].gameObject, iTween.Hash(
                IT.Y,       frameEndPos[i].position.y,
                IT.TIME,    FADEOUT_TIME));
        }
    }

    // 演出のフェードアウト
    void StateFadeOut()
    {
        // Each alpha falls linearly from its start value. At the defaults and mStateTime 0.5, the
        // background is (1 - 0.5) × 0.5 = 0.25, the text 0.5 and the frames 0.3.
        backGround.ColorA = (1.0f - mStateTime / FADEOUT_TIME) * BACK_ALPHA;
        warningText.ColorA = 1.0f - mStateTime / FADEOUT_TIME;
        warningTextBig.ColorA = TEXT_BIG_ALPHA - mStateTime / FADEOUT_TIME;

        for (int i = 0; i < frameNum; i++)
        {
            frameTop[i].ColorA = INIT_FRAME_ALPHA - mStateTime / FADEOUT_TIME;
            frameBottom[i].ColorA = INIT_FRAME_ALPHA - mStateTime / FADEOUT_TIME;
        }

        // The last frame can overshoot FADEOUT_TIME, so the text and frames are set to exactly
        // zero before returning to the paused state.
        if (mStateTime >= FADEOUT_TIME)
        {
            warningText.ColorA = 0.0f;
            for (int i = 0; i < frameNum; i++)
            {
                frameTop[i].ColorA = 0.0f;
                frameBottom[i].ColorA = 0.0f;
            }

            SetState(StatePause, true);
        }
    }

    // 演出のフェードイン
    void StateFadeIn()
    {
        // Rises linearly and is capped at BACK_ALPHA. At the defaults it reaches 0.5 at 0.5 s and
        // holds there until the state changes at 1.0 s.
        backGround.ColorA = mStateTime / FADEIN_TIME;

        if (backGround.ColorA >= BACK_ALPHA)
        {
            backGround.ColorA = BACK_ALPHA;
        }

        if (mStateTime >= FADEIN_TIME)
        {
            SetState(StateAnimationInit, StateAnimation, false);
        }
    }

    // 演出の表示(初期化部)
    void StateAnimationInit()
    {
        // The shake lasts ANIMATION_TIME + FADEOUT_TIME, so it carries on through the fade-out.
        iTween.ShakePosition(warningTextBig.gameObject, iTween.Hash(
            IT.AMOUNT,       new Vector3(TEXT_BIG_SHAKE_POS, TEXT_BIG_SHAKE_POS, 0.0f),
            IT.TIME,         ANIMATION_TIME + FADEOUT_TIME));
    }

    // 演出の表示
    void StateAnimation()
    {
        // Ramps at the FADEIN_TIME rate. At the defaults the cap of 0.5 is reached at 0.5 s, and
        // the phase ends at 2.0 s.
        warningTextBig.ColorA = mStateTime / FADEIN_TIME;

        if (warningTextBig.ColorA >= TEXT_BIG_ALPHA)
        {
            warningTextBig.ColorA = TEXT_BIG_ALPHA;
        }

        if (mStateTime >= ANIMATION_TIME)
        {
            SetState(StateFadeOutInit, StateFadeOut, false);
        }
    }

}
