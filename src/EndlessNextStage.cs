/*
 * Plays the between-stages banner in endless mode, driven by the state machine in StateBaseClass.
 * START_DIRECTION either sends the run to nextStageWarning or places the two "next" texts and
 * stage numbers at their start positions and begins fade-in. During fade-in, StateFadeInInit
 * slides the items to their anchors while StateFadeIn raises alpha from 0 to 1. StateFadeOut then
 * lowers alpha back to 0 and returns to StatePause, where Init also leaves the object, so
 * START_DIRECTION can run again.
 */
using UnityEngine;

public class EndlessNextStage : StateBaseClass {

	public tk2dSpriteController[] mNextText;	//次へテキスト2つ

	public NumberSpriteManager[] mStageNum;
	public tk2dSpriteController mAreaBack;
	
	/// <summary>
	/// Supplies only the starting x of the sliding items; each item keeps its own y and z.
	/// </summary>
	public Transform mMoveAnhor;
	public Transform mAreaTextAnchor;
	public Transform mStageNumAnchor;
	
	[SerializeField]private NextStageWarning nextStageWarning;
	/// <summary>
	/// Used both as the iTween slide duration and as the length of the alpha ramp, so both finish
	/// together.
	/// </summary>
	public float FADE_IN_TIME = 1.0f;
	public float DIRECTION_DELAY = 0.5f;
	public float FADE_OUT_TIME = 1.0f;
	/// <summary>
	/// Alpha the items are given when shown, before the fade-in state sets them from elapsed time.
	/// </summary>
	public float DEF_ALPHA = 0.5f;
	
	/// <summary>
	/// Init this instance.
	/// 初期化。１回だけ呼ばれる。
	/// </summary>
	public override void Init ()
	{
		SetState (StatePause , true);
	}
	
	/// <summary>
	/// Resume this instance.
	/// 一時停止から再開する時の処理。
	/// </summary>
	public override void Resume ()
	{
		
	}
	
	/// <summary>
	/// Start_s the D IRECTION.
	/// 関数名が変かな。。。
	/// </summary>
	public void  START_DIRECTION(int _areaNum , int _stageNum)
	{
		// A stage number that is an exact multiple of Define.STAGE_NUM, including 0, gets the
		// warning instead of the banner.
		if (_stageNum % Define.STAGE_NUM != 0) {
			// CalcManager.mCalcVector3 is a shared scratch vector; each item keeps its own y and z
			// and only its x is moved.
			CalcManager.mCalcVector3 = mMoveAnhor.position;
			CalcManager.mCalcVector3.y = mNextText[0].transform.position.y;
			CalcManager.mCalcVector3.z = mNextText[0].transform.position.z;
			mNextText[0].transform.position = CalcManager.mCalcVector3;
			
			CalcManager.mCalcVector3.y = mStageNum[0].transform.position.y;
			CalcManager.mCalcVector3.z = mStageNum[0].transform.position.z;
			mStageNum[0].transform.position = CalcManager.mCalcVector3;
			
			// Mirrors x across this object's x, so the second pair starts on the opposite side;
			// for example, with this object at x 0 and the anchor at -5, the start is 5.
			CalcManager.mCalcVector3.x = transform.position.x + (transform.position.x - CalcManager.mCalcVector3.x);
			mStageNum[1].transform.position = CalcManager.mCalcVector3;
			
			// mNextText[1] uses the mirrored x from the step above, paired with its own y and z.
			CalcManager.mCalcVector3.y = mNextText[1].transform.position.y;
			CalcManager.mCalcVector3.z = mNextText[1].transform.position.z;
			mNextText[1].transform.position = CalcManager.mCalcVector3;
			
			for (int i = 0 ; i < mNextText.Length ; i++) {
				mNextText[i].gameObject.SetActive (true);
				mNextText[i].ColorA = DEF_ALPHA;
			}
			
			
			for(int i = 0 ; i < mStageNum.Length ; i++){
				mStageNum[i].gameObject.SetActive(true);
				// Areas 0, 1 and 2 all select the blue font; any other area number leaves the
				// current font.
				switch(_areaNum){
				case 0:
					mStageNum[i].SetFont(NumberSpriteManager.FONT_TYPE.TYPE_BLUE);
					break;
				case 1:
					mStageNum[i].SetFont(NumberSpriteManager.FONT_TYPE.TYPE_BLUE);
					break;
				case 2:
					mStageNum[i].SetFont(NumberSpriteManager.FONT_TYPE.TYPE_BLUE);
					break;
				}
				mStageNum[i].SetNumber(_stageNum.ToString(),-1.0f,-1.0f,NumberSpriteManager.FONT_TYPE.MAX);
				mStageNum[i].SetAlpha(DEF_ALPHA);
			}
			
			mAreaBack.gameObject.SetActive (true);
			
			
			// The init method runs the slide and sound; StateFadeIn then runs as the update step.
			SetState (StateFadeInInit, StateFadeIn, false);
		} else {
			nextStageWarning.StartWarningDirection();
		}
			
	}
	
	/// <summary>
	/// States the fade in init.
	/// </summary>
	private void  StateFadeInInit()
	{
		for(int i = 0 ; i < mNextText.Length ; i ++){
			// Only X is tweened, and both "next" texts head to the same anchor x, so the mirrored
			// starts meet there.
			iTween.MoveTo(mNextText[i].gameObject , iTween.Hash(iTween.PARAM_LIST.X , mAreaTextAnchor.position.x, iTween.PARAM_LIST.TIME , FADE_IN_TIME , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutCubic));
		}
		for(int i = 0 ; i < mStageNum.Length ; i ++){
			iTween.MoveTo(mStageNum[i].gameObject , iTween.Hash(iTween.PARAM_LIST.X , mStageNumAnchor.position.x, iTween.PARAM_LIST.TIME , FADE_IN_TIME , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutCubic));
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.NEXT_AREA , false , 0 , 1 , 1.0f);
	}
	
	/// <summary>
	/// State the fade in.
	/// </summary>
	private void  StateFadeIn()
	{
		for(int i = 0 ; i < mNextText.Length ; i ++){
			// Alpha is elapsed time over duration; for example, with FADE_IN_TIME 1.0, 0.25 s in
			// gives 0.25.
			mNextText[i].ColorA = mStateTime / FADE_IN_TIME;
		}
		
		for(int i = 0 ; i < mStageNum.Length ; i ++){
			mStageNum[i].SetAlpha(mStateTime / FADE_IN_TIME);
		}
		
		mAreaBack.ColorA = mStateTime / FADE_IN_TIME;
		
		// Fade-in ends once FADE_IN_TIME has passed, at the end of the ramp, and the values are then
		// snapped to exactly 1.
		if (mStateTime >= FADE_IN_TIME) {
			for(int i = 0 ; i < mNextText.Length ; i ++){
				mNextText[i].ColorA = 1.0f;
			}
			for(int i = 0 ; i < mStageNum.Length ; i ++){
				mStageNum[i].SetAlpha(1.0f);
			}
			mAreaBack.ColorA = 1.0f;
			
			SetState (StateFadeOutInit, StateFadeOut , false);
			mIntervalTime = DIRECTION_DELAY;
		}
	}
	
	/// <summary>
	/// States the fade out init.
	/// </summary>
	private void  StateFadeOutInit()
	{
	}
	
	/// <summary>
	/// States the fade out.
	/// </summary>
	private void  StateFadeOut()
	{
		for(int i = 0 ; i < mNextText.Length ; i ++){
			// Inverse ramp; with FADE_OUT_TIME 1.0, 0.5 s in gives 0.5.
			mNextText[i].ColorA = 1 - (mStateTime / FADE_OUT_TIME);
		}
		
		for(int i = 0 ; i < mStageNum.Length ; i ++){
			mStageNum[i].SetAlpha(1 - (mStateTime / FADE_OUT_TIME));
		}
		
		mAreaBack.ColorA = 1 - (mStateTime / FADE_OUT_TIME);
		
		// Values are snapped to exactly 0, since the last frame's ramp can fall below it.
		if (mStateTime >= FADE_OUT_TIME) {
			for(int i = 0 ; i < mNextText.Length ; i ++){
				mNextText[i].ColorA = 0.0f;
			}
			for(int i = 0 ; i < mStageNum.Length ; i ++){
				mStageNum[i].SetAlpha(0.0f);
			}
			mAreaBack.ColorA = 0.0f;
			
			// Returning to StatePause leaves the object idle until START_DIRECTION is called
			// again.
			SetState (StatePause , true);
		}
	}
	
	/// <summary>
	/// Idle state that does nothing per frame.
	/// </summary>
	public void  StatePause()
	{
	}
}
