/*
 * Runs the start-of-game sequence as a chain of StateBaseClass states. STATE_START makes the start
 * texts fully opaque and enters the fall state. There, an iTween value from 0 to 1 feeds textScale
 * through UpdateHandler, and StateFallText applies it to every text each frame. After FALL_TIME,
 * the eraser moves left until ERASER_MOVE_TIME has passed. StateDestroyInit then chooses who plays
 * first, StateDestroy fades the texts out over DELETE_TIME, and the chain ends in the idle
 * StateEnd.
 */
using UnityEngine;

public class GameStart : StateBaseClass {

	public tk2dSpriteController[] mStartText;
	public Transform mStartEraser;

	public float SCALE_TIME = 0.3f;
	public float FADE_DELAY = 0.2f;
	public float FALL_SPEED = 5000.0f;
	public float FALL_TIME = 1.0f;
	public float ERASER_MOVE_SPEED = 3.0f;
	public float ERASER_MOVE_TIME = 2.0f;
	public float DELETE_TIME=0.5f;
	public float DELETE_DELAY=0.5f;
	/// <summary>
	/// Latest value pushed by the iTween callback; StateFallText reads it each frame.
	/// </summary>
	float textScale;


	// Use this for initialization
	public override void Init ()
	{
	}

	public void  STATE_START()
	{
		SetState (StateFallTextInit , StateFallText , false);
		for (int i = 0; i < mStartText.Length; i ++) {
			mStartText[i].ColorA = 1.0f;
			mStartText[i].gameObject.SetActive(true);
		}

	}

	void StateFallTextInit()
	{
		// iTween calls UpdateHandler by name through "onupdate"; easeOutBack overshoots past 1
		// before settling, so the text briefly grows beyond full size.
		iTween.ValueTo(
			gameObject ,
			iTween.Hash(iTween.PARAM_LIST.FROM, 0  ,
			            iTween.PARAM_LIST.TO, 1 ,
			            iTween.PARAM_LIST.TIME , SCALE_TIME,
			            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
			            "onupdate" , "UpdateHandler"));

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.START01, false , 0 , 1 , 1.0f);
	}
	
	void  StateFallText()
	{
		// The switch is checked before the scale is applied, so this frame still gets the current
		// textScale.
		if (mStateTime >= FALL_TIME) {
			SetState (StateEraserCrashInit , StateEraserCrash , false);
		}

		for (int i = 0; i < mStartText.Length; i ++) {
			mStartText[i].SetScale(textScale);
		}
	}

	/// <summary>
	/// Stats the eraser crash init.
	/// </summary>
	void StateEraserCrashInit()
	{
		
	}

	/// <summary>
	/// 文字が飛び散る処理
	/// </summary>
	void  StateEraserCrash()
	{
		CalcManager.mCalcVector3 = mStartEraser.position;
		// Movement is scaled by frame time; with the defaults, 3.0 units/s for 2.0 s is about 6
		// units.
		CalcManager.mCalcVector3.x -= ERASER_MOVE_SPEED * Time.deltaTime;
		mStartEraser.position = CalcManager.mCalcVector3;

		if (mStateTime > ERASER_MOVE_TIME) {
			SetState (StateDestroyInit , StateDestroy , false);
		}
	}

	/// <summary>
	/// Stats the destroy init.
	/// </summary>
	void  StateDestroyInit()
	{
		// With SINGLE_MODE_FLG at 1, player 1 starts, but only in the MAIN scene; any other value
		// picks a random player.
		if (PlayerPrefs.GetInt ("SINGLE_MODE_FLG") == 1) {
			if(SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.MAIN) == true){
				SingletonCustom<MainEraserManager>.Instance.SetNowTurn(MainEraserManager.PLAYER_TYPE.PLAYER_1);
				SingletonCustom<MainEraserManager>.Instance.SetEraserStandBy(0);
			}
		} else {
			// Random.Range with ints excludes the upper bound, so with 2 players the result is 0
			// or 1.
			CalcManager.mCalcInt = Random.Range(0 , SingletonCustom<MainEraserManager>.Instance.GetPlayerNum());
			SingletonCustom<MainEraserManager>.Instance.SetNowTurn((MainEraserManager.PLAYER_TYPE)CalcManager.mCalcInt);
		
			SingletonCustom<MainEraserManager>.Instance.SetEraserStandBy(CalcManager.mCalcInt);
		}

		// The turn cut-in appears only when the flag is exactly 0, so values other than 0 and 1
		// get a random turn with no cut-in.
		if( PlayerPrefs.GetInt ("SINGLE_MODE_FLG") == 0) {
			SingletonCustom<MainScreenManager>.Instance.ShowTurnCutIn(
				SingletonCustom<MainEraserManager>.Instance.GetNowTurn());
		}
	}

	/// <summary>
	/// Stats the destroy.
	/// </summary>
	void StateDestroy()
	{
		for (int i = 0; i < mStartText.Length; i ++) {
			// Fades over DELETE_TIME, then is snapped to 0.
			mStartText[i].ColorA = 1 - (mStateTime / DELETE_TIME);
		}
		if (mStateTime >= DELETE_TIME)
		{
			for (int i = 0; i < mStartText.Length; i ++) {
				mStartText[i].ColorA = 0;
			}

			SetState (StateEndInit, StateEnd , false);
		}
	}

	void StateEndInit()
	{
	}

	void  StateEnd()
	{

	}

	void UpdateHandler(float value)
	{
		textScale = value;
	}

	public float GetDirectionTime(){
		// With the defaults: 0.3 + 0.2 × 5 + 0.5 + 0.5 = 2.3 seconds.
		return (SCALE_TIME + (FADE_DELAY * 5) + DELETE_DELAY + DELETE_TIME);
	}
}
