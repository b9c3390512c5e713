/*
 * Runs a strike cut-in: the text scales up from zero, stays opaque, then fades out.
 * StartStrikeCutIn sets the timers that Update counts down and starts a delete effect coroutine.
 */
using UnityEngine;
using IT = iTween.PARAM_LIST;

public class StrikeCutIn : SingletonCustom<StrikeCutIn>
{
    public tk2dSpriteController mCutInText;
    private Vector3 mCutInTextDefPos;
    private Color mFadeColor;
    public float TEXT_EXPAND_TIME = 0.8f;
    public float FADE_DELAY = 0.5f;
    public float FADE_TIME = 0.5f;

    private bool mChangeColorFlg;
    private float mChangeColorDelay;
    private float mChangeColorTime;

    public ParticleSystem[] mApperEffect;

    public void Awake()
    {
        mFadeColor = Color.white;
        mFadeColor.a = 1.0f;
        mChangeColorFlg = false;
    }
    public void Update()
    {
        // Counts down every frame. The fade starts only once the flag is set and this delay has
        // run out.
        mChangeColorDelay -= Time.deltaTime;
        if (mChangeColorFlg)
        {
            if (mChangeColorDelay <= 0.0f)
            {
                mChangeColorTime -= Time.deltaTime;
                if (mChangeColorTime <= 0.0f)
                {
                    mCutInText.ColorA = 0.0f;
                    mChangeColorFlg = false;
                }
                else
                {
                    // Alpha is the fraction of FADE_TIME still left. At the defaults the fade
                    // begins at 0.8 + 0.5 = 1.3 s, gives 0.5 at 1.55 s and ends at 1.8 s.
                    mCutInText.ColorA = mChangeColorTime / FADE_TIME;
                }
            }
        }
    }

    public void STATE_STRIKE_CUT_IN()
    {
    }

    public void StartStrikeCutIn()
    {
        if(Scene_Main.mEndlessFlg)
        {
        }
        else
        {
            // The selected area number indexes mApperEffect, so it must be in range.
            mApperEffect[Main3DObjectManger.GetSelectAreaNo()].Play();
        }

        mCutInText.ColorA = 1.0f;
        mChangeColorTime = FADE_TIME;
        mChangeColorDelay = TEXT_EXPAND_TIME + FADE_DELAY;
        mChangeColorFlg = true;
        // Snaps the scale to zero first, so the following tween grows the text to full size over
        // TEXT_EXPAND_TIME.
        iTween.ScaleTo(mCutInText.gameObject, iTween.Hash(
            IT.X, 0,
            IT.Y, 0,
            IT.TIME, 0));
        iTween.ScaleTo(mCutInText.gameObject, iTween.Hash(
            IT.X, 1, 
            IT.Y, 1,
            IT.TIME, TEXT_EXPAND_TIME));
        // The coroutine gets the same TEXT_EXPAND_TIME + FADE_DELAY sum that delays the fade. Only
        // its area argument depends on the mode.
        if (Scene_Main.mEndlessFlg)
        {
            StartCoroutine(DirectionDeleteEffect.Instance._StartDeleteEffect(Scene_Main.GetEndlessAreaNum(), TEXT_EXPAND_TIME + FADE_DELAY));
        }
        else
        {
            StartCoroutine(DirectionDeleteEffect.Instance._StartDeleteEffect(Main3DObjectManger.GetSelectAreaNo(), TEXT_EXPAND_TIME + FADE_DELAY));
        }
    }
}
