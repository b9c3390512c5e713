/*
 * Shows queued texts as toasts, one at a time. Each fades in over FADE_TIME up to FADE_ALPHA,
 * holds for FADE_INTERVAL, then fades out. ShowToast appends texts to the queue, and Update drives
 * the fade and moves on to the next text.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToastManager : SingletonCustom<ToastManager> {

    private enum FADE_STATE{
        IN=0,
        OUT,
    };

    private FADE_STATE mFadeState;
    public float FADE_TIME;
    public float FADE_ALPHA;
    public float FADE_INTERVAL;
    public SpriteRenderer mBackFade;
    public TextMesh mToastText;
    private Color mColor;

    private List<string> mTextList;
    private float mFadeTime;
    private float mIntervalTime;
    
	// Use this for initialization
	void Awake () {
        mTextList = new List<string>();
        mColor = mBackFade.color;
        mIntervalTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Counts down every frame. A toast is held on screen because the fade is skipped while
        // this is still positive.
        mIntervalTime -= Time.deltaTime;
        if(mTextList.Count>0&&mIntervalTime<=0){
            mFadeTime+=Time.deltaTime;
            switch(mFadeState){
                case FADE_STATE.IN:
                    mColor.a = (mFadeTime/FADE_TIME)*FADE_ALPHA;
                    if(mFadeTime>=FADE_TIME){
                        mFadeTime = 0;
                        mColor.a = FADE_ALPHA;
                        mFadeState = FADE_STATE.OUT;
                        // Starts the hold between fade-in and fade-out.
                        mIntervalTime = FADE_INTERVAL;
                    }
                    break;
                case FADE_STATE.OUT:
                    mColor.a = (1-mFadeTime/FADE_TIME)*FADE_ALPHA;
                    if(mFadeTime>=FADE_TIME){
                        mFadeTime = 0;
                        mColor.a = 0;
                        mTextList.RemoveAt(0);
                        // With the queue empty the state stays OUT, and ShowToast later resets it
                        // to IN.
                        if(mTextList.Count>0){
                            mFadeState = FADE_STATE.IN;
                            mToastText.text = mTextList[0];
                        }
                    }
                    break;
            }
            mBackFade.color = mColor;
            // Rescales alpha to 0..1 so the text reaches full opacity while the background stops
            // at FADE_ALPHA. Example: with FADE_ALPHA 0.6 at the midpoint of the fade-in, the
            // background is 0.3 and the text is 0.5.
            mColor.a = mColor.a / FADE_ALPHA;
            mToastText.color = mColor;
        }
	}
    public void ShowToast(string _text){
        // Only an idle queue shows the text at once. Otherwise the text waits until earlier toasts
        // finish fading out.
        if(mTextList.Count==0){
            mToastText.text = _text;
            mFadeState = FADE_STATE.IN;
        }
        mTextList.Add(_text);
    }
}
