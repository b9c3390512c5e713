/*
 * Plays the endless-mode clear result. Enabling it snaps the clear text to zero scale, expands it,
 * and shows the reached stage number in the display slot for the current endless area. OnEnable
 * reads mAreaNo from Scene_Main before ShowEndlessStageNum runs, and the reveal coroutine uses it
 * again later, so it must be a valid index into mStageNum. Timings use a fixed star index of 1, so
 * with the default fields the number appears at 1.8 s and the background shakes at 2.3 s.
 */
using UnityEngine;
using System.Collections;

public class ResultEndlessClearManager : MonoBehaviour {


	public GameObject mClearText;
	public ParticleSystem mClearTextApperEffect;
	public ParticleSystem mClearTextEffect;
	public GameObject mClearBack;
	public NumberSpriteManager[] mStageNum;

	private int mAreaNo;

	public float SCALE_TIME	= 0.5f;
	public float STAR_SCALE = 0.3f;
	public float SCALE_DELAY = 0.3f;
	public float DIRECTION_DELAY = 0.5f;
	public float CLEAR_TEXT_EXPAND_TIME = 1.0f;
	public float SHAKE_POWER = 5;

	public void OnEnable() {
		// A zero-time scale to 0 comes first, so the text expands from nothing each time the
		// object is enabled again.
		iTween.ScaleTo( mClearText.gameObject, iTween.Hash( iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, 0 ) );
		iTween.ScaleTo( mClearText.gameObject, iTween.Hash( iTween.PARAM_LIST.X, 1, iTween.PARAM_LIST.Y, 1, iTween.PARAM_LIST.TIME, CLEAR_TEXT_EXPAND_TIME ) );
		mClearTextApperEffect.Play();
		StartCoroutine( _ShowClearTextEffect( CLEAR_TEXT_EXPAND_TIME*0.8f ) );

		mAreaNo = Scene_Main.GetEndlessAreaNum();
		ShowEndlessStageNum();
	}

	public void ShowEndlessStageNum() {
		// The number is drawn invisible and at full scale, then shrinks to STAR_SCALE after the
		// delay; _ShowStageNum makes it opaque when that shrink starts.
		mStageNum[mAreaNo].SetNumber( Scene_Main.GetEndlessStageNum().ToString(), 3f, -1f, NumberSpriteManager.FONT_TYPE.MAX );
		mStageNum[mAreaNo].SetAlpha( 0f );

		iTween.ScaleTo( mStageNum[mAreaNo].gameObject, iTween.Hash( iTween.PARAM_LIST.X, 1f, iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, 0f ) );
		iTween.ScaleTo( mStageNum[mAreaNo].gameObject, iTween.Hash( iTween.PARAM_LIST.X, STAR_SCALE, iTween.PARAM_LIST.Y, STAR_SCALE, iTween.PARAM_LIST.TIME, SCALE_TIME, iTween.PARAM_LIST.DELAY, (1f)*SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear ) );

		StartCoroutine( _ShowStageNum( (1f)*SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY ));
		StartCoroutine( _ShowStarEffect( SCALE_TIME+(1f)*SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY ) );
	}

	public IEnumerator _ShowClearTextEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mClearTextEffect.Play();
	}

	public IEnumerator _ShowStageNum( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mStageNum[mAreaNo].SetAlpha( 1f );
	}

	public IEnumerator _ShowStarEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		iTween.ShakePosition( mClearBack, iTween.Hash( "amount", new Vector3(1.0f,1.0f,0)*SHAKE_POWER ) );
	}

	public void ClickTitleButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT, false );
	}

	public void ClickNextButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false );
	}

}
