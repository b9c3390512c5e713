/*
 * Plays the start message as a chain of states. STATE_START shows the texts and starts the text
 * stage, where an iTween value drives textScale through UpdateHandler. After FALL_TIME the eraser
 * slides left, then the texts fade out, then an empty end state remains. Each stage switches on
 * the elapsed state time in mStateTime.
 */
using UnityEngine;

public class Challenge_Start : StateBaseClass {
	
	public tk2dSpriteController[] mStartText;		//スタートテキスト
	public Transform mStartEraser;					//スタート時のエレーサー
	float textScale;					//テキストスケール

	//演出調整用
	public float SCALE_TIME = 0.3f;						//テキスト拡大時間
	public float FADE_DELAY = 0.2f;						//テキストフェードの間隔
	public float FALL_SPEED = 5000.0f;					//テキスト落下時の移動速度
	public float FALL_TIME = 1f;						//テキストフォール演出の時間
	public float ERASER_MOVE_SPEED = 3.0f;				//消しゴムが移動するスピード
	public float ERASER_MOVE_TIME = 2.0f;				//消しゴムが移動する時間
	public float DELETE_TIME = 0.5f;					//消去演出にかかる時間
	public float DELETE_DELAY = 0.5f;					//消去演出の間隔

	public override void Init (){						//初期化
	}

	//ステートにデータを代入
	public void STATE_START(){							//スタートメッセージ演出
		// Registers an init method and an update method, and the texts are made fully opaque and
		// visible.
		SetState(StateFallTextInit, StateFallText, false);	//ステート変更

		//フェード解除
		for (int i = 0; i < mStartText.Length; i++) {
			mStartText[i].ColorA = 1.0f;
			mStartText[i].gameObject.SetActive (true);
		}
	}

	//テキスト拡大演出初期化
	void StateFallTextInit(){
		// iTween calls UpdateHandler by name with a value from 0 to 1; easeOutBack briefly
		// overshoots past 1 before settling.
		iTween.ValueTo(gameObject, iTween.Hash(iTween.PARAM_LIST.FROM, 0, 			//テキストサイズ拡大
		                                       iTween.PARAM_LIST.TO, 1, 
		                                       iTween.PARAM_LIST.TIME, SCALE_TIME, 
		                                       iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
		                                       "onupdate", "UpdateHandler"));

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.START01,false,0.0f,1.0f,1.0f);
	}
	
	//テキスト落下演出
	void StateFallText(){							//テキスト落下演出
		
		if( mStateTime >= FALL_TIME )
		{
			// After the switch, the scale loop below still runs once this frame.
			SetState (StateEraserCrashInit, StateEraserCrash, false);	//FALL_TIMEを超えたら、エレーサー衝突演出のステートに変更する
		}
		
		for( int i=0;i<mStartText.Length;i++ )
		{
			mStartText[i].SetScale(textScale);
		}
	}

	//エレーサー衝突演出初期化
	void StateEraserCrashInit(){

	}

	//エレーサー衝突演出
	void StateEraserCrash(){						//エレーサー衝突演出
		
		CalcManager.mCalcVector3 = mStartEraser.position;	//エレーサーの位置座標を変更する
		// Moves by speed times frame time, so the distance does not depend on frame rate; the
		// defaults give about 3 × 2 = 6 units.
		CalcManager.mCalcVector3.x -= ERASER_MOVE_SPEED*Time.deltaTime;
		mStartEraser.position = CalcManager.mCalcVector3;
		if(mStateTime > ERASER_MOVE_TIME){
			SetState(StateDestroyInit,StateDestroy,false);
		}
	}

	//消滅演出初期化
	void StateDestroyInit(){

	}

	//消滅演出
	void StateDestroy(){							//フェードアウト演出
		for( int i=0;i<mStartText.Length;i++ )
		{
			// The fade runs over DELETE_TIME and ends with it, at alpha 0.
			mStartText[i].ColorA = 1.0f - mStateTime/DELETE_TIME;
		}
		
		// The last frame can push alpha below zero, so it is pinned to 0 before moving on.
		if( mStateTime >= DELETE_TIME )
		{
			for( int i=0;i<mStartText.Length;i++ )
			{
				mStartText[i].ColorA = 0.0f;
				
			}
			SetState (StateEndInit, StateEnd, false);
		}
	}

	void StateEndInit(){

	}
	
	//演出終了
	void StateEnd(){
	}

	//演出終了までの時間を返す
	public float GetDirectionTime(){
		// Defaults give 0.3 + 0.2×5 + 0.5 + 0.5 = 2.3 seconds.
		return SCALE_TIME + FADE_DELAY*5f + DELETE_DELAY + DELETE_TIME;
	}

	//-----------------------------------
	
	private void UpdateHandler(float value)
	{
		textScale = value;
	}
}
