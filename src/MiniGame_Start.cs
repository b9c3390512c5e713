/*
 * Plays the intro as a chain of StateBaseClass steps started by STATE_START. The start texts scale
 * in one after another and fall under a downward force. They keep falling while the eraser slides
 * left, then fade out before the chain rests in an empty end step. Each step moves to the next
 * through SetState once mStateTime passes its time field.
 */
using UnityEngine;

public class MiniGame_Start : StateBaseClass
{
	public tk2dSpriteController[] mStartText;
	
	public tk2dSpriteController mStartEraser;
	private Vector3 mEraserTargetPos;

	public float FADE_TIME = 0.3f;
	public float FADE_DELAY = 0.2f;
	public float FALL_SPEED = 5000.0f;
	public float FALL_TIME = 1.0f;
	public float ERASER_MOVE_SPEED = 3.0f;
	public float ERASER_MOVE_TIME = 2.0f;
	public float DELETE_TIME = 0.5f;
	public float DELETE_DELAY = 0.5f;

	public override void Init()
	{
	}

	public void STATE_START()
	{
		SetState (StateFallTextInit, StateFallText);
		
		for (int i = 0;i < mStartText.Length; i++)
		{
			mStartText[i].ColorA = 1.0f;
		}
		
		// The eraser's start position is mirrored through the origin, so (4, 1, 0) becomes (-4,
		// -1, 0).
		mEraserTargetPos = mStartEraser.gameObject.transform.position * -1.0f;
	}
	
	private void StateFallTextInit()
	{	
		for (int i = 0; i < mStartText.Length;++i)
		{
			// Each text waits FADE_DELAY times its index, so with the defaults text 3 starts
			// scaling 0.6 s after text 0.
			iTween.ScaleTo (mStartText[i].gameObject,iTween.Hash("x",1,"y",1,"time",FADE_TIME,"delay",FADE_DELAY*i));
		}
	}
	
	private void StateFallText()
	{
		for (int i = 0; i < mStartText.Length;++i)
		{
			mStartText[i].gameObject.rigidbody.AddForce(Vector3.down.normalized * FALL_SPEED * Time.deltaTime);
		}
		
		if (mStateTime >= FALL_TIME)
		{
			SetState(StateEraserCrashInit,StateEraserCrash);
		}
	}

	private void StateEraserCrashInit()
	{

	}
	
	private void StateEraserCrash()
	{
		CalcManager.mCalcVector3 = mStartEraser.gameObject.transform.position;
		CalcManager.mCalcVector3.x -= ERASER_MOVE_SPEED * Time.deltaTime;
		mStartEraser.gameObject.transform.position = CalcManager.mCalcVector3;

		for (int i = 0; i < mStartText.Length;++i)
		{
			mStartText[i].gameObject.rigidbody.AddForce(Vector3.down.normalized * FALL_SPEED * Time.deltaTime);
		}
		
		if (mStateTime > ERASER_MOVE_TIME)
		{
			SetState(StateDestroyInit,StateDestroy);
		}
	}

	private void StateDestroyInit()
	{

	}
	
	private void StateDestroy()
	{
		for (int i = 0;i < mStartText.Length; i++)
		{
			// Alpha falls from 1 to 0 over DELETE_TIME, when the step ends.
			mStartText[i].ColorA = 1.0f-(mStateTime / DELETE_TIME);
		}
		
		// On the frame the time is reached, the alpha computed above can fall below 0, and this
		// branch pins it to 0. The eraser is hidden inside the loop, so an empty mStartText leaves
		// it visible.
		if (mStateTime >= DELETE_TIME)
		{
			for (int j = 0;j < mStartText.Length;j++)
			{
				mStartText[j].ColorA = 0.0f;
				mStartEraser.ColorA = 0.0f;
			}

			SetState(StateEndInit,StateEnd);
		}
	}
	
	private void StateEndInit()
	{
		
	}
	private void StateEnd()
	{

	}

	/// <summary>
	/// With the default fields this is 0.3 + 0.2 × 5 + 0.5 + 0.5 = 2.3 seconds. The factor 5 is
	/// fixed rather than taken from mStartText.Length, and FALL_TIME and ERASER_MOVE_TIME are not
	/// included.
	/// </summary>
	public float GetDirectionTime()
	{
		return FADE_TIME + FADE_DELAY * 5.0f + DELETE_DELAY + DELETE_TIME;
	}
}
