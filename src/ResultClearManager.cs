/*
 * Plays the stage-clear result. Enabling the object expands the clear text and starts its effects,
 * and SetClearRank then animates one star per rank point and stores the rank. All timings are
 * chained from the public fields, so the first star starts once the clear text has finished
 * expanding plus DIRECTION_DELAY, and each further star follows SCALE_DELAY later.
 */
using UnityEngine;
using System.Collections;

public class ResultClearManager : MonoBehaviour {

	public tk2dSprite[] mRankSprite;
	public ParticleSystem[] mRankEffect;
	public GameObject[] mStarMoveAnchor;

	public GameObject mClearBack;
	public GameObject mClearText;
	public ParticleSystem mClearTextApperEffect;
	public ParticleSystem mClearTextEffect;

	public float SCALE_TIME	= 0.5f;
	public float STAR_SCALE = 0.3f;
	public float SCALE_DELAY = 0.3f;
	public float SHAKE_POWER = 5;
	public float DIRECTION_DELAY = 0.5f;
	public float CLEAR_TEXT_EXPAND_TIME = 1.0f;

	public void OnEnable() {
		// The text reaches full scale after CLEAR_TEXT_EXPAND_TIME, and its second effect starts
		// at 80% of that time.
		iTween.ScaleTo( mClearText.gameObject, iTween.Hash( iTween.PARAM_LIST.X, 1, iTween.PARAM_LIST.Y, 1, iTween.PARAM_LIST.TIME, CLEAR_TEXT_EXPAND_TIME ) );
		mClearTextApperEffect.Play();
		StartCoroutine( _ShowClearTextEffect( CLEAR_TEXT_EXPAND_TIME*0.8f ) );
	}

	public void SetClearRank(int _rank){
		// Animates min(_rank, mRankSprite.Length) stars, and a rank of 0 or less animates none;
		// mStarMoveAnchor and mRankEffect need at least as many entries. With the default fields,
		// star i starts at 1.5 + 0.3·i s, so star 1 flies in at 1.8 s and its effect fires at 2.3
		// s.
		for( int i=0; i<mRankSprite.Length; i++ ) {
			if( i > _rank-1 ) {
				break;
			}
			iTween.ScaleTo( mRankSprite[i].gameObject, iTween.Hash( iTween.PARAM_LIST.X, STAR_SCALE, iTween.PARAM_LIST.Y, STAR_SCALE, iTween.PARAM_LIST.TIME, SCALE_TIME, iTween.PARAM_LIST.DELAY, (i)*SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear ) );
			iTween.MoveFrom( mRankSprite[i].gameObject, iTween.Hash( iTween.PARAM_LIST.X, mStarMoveAnchor[i].transform.position.x, iTween.PARAM_LIST.Y, mStarMoveAnchor[i].transform.position.y, iTween.PARAM_LIST.TIME, SCALE_TIME, iTween.PARAM_LIST.DELAY, (i)*SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear ) );

			StartCoroutine( _ShowStar( i, (i)*SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY ) );
			StartCoroutine( _ShowStarEffect( i, SCALE_TIME+(i)*SCALE_DELAY+CLEAR_TEXT_EXPAND_TIME+DIRECTION_DELAY ) );
		}

		// Only a rank better than the stored one is saved, capped at 3, and the trophy star total
		// is rechecked only in that case.
		if( _rank > GameSaveData.LoadStageData( Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo() ) ) {
			GameSaveData.SaveMapData( Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo(), _rank > 3 ? 3 : _rank );
			GameSaveData.CheckTorophyTotalStar();
		}
	}

	public IEnumerator _ShowClearTextEffect( float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mClearTextEffect.Play();
	}

	public IEnumerator _ShowStar( int _no, float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		// Keeps the sprite's color and raises its alpha to 1 at the moment its fly-in starts.
		mRankSprite[_no].color = new Color( mRankSprite[_no].color.r, mRankSprite[_no].color.g, mRankSprite[_no].color.b, 1.0f );
	}

	public IEnumerator _ShowStarEffect( int _no, float _waitTime ) {
		yield return new WaitForSeconds( _waitTime );
		mRankEffect[_no].Play();
		// Reparents the previous star to the background, so from then on it shakes along with it.
		if( _no > 0 ) {
			mRankSprite[_no-1].transform.parent = mClearBack.transform;
		}
		iTween.ShakePosition( mClearBack, iTween.Hash( "amount", new Vector3(1.0f,1.0f,0)*SHAKE_POWER ) );
	}

	public void ClickRetryButton() {
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ) {
			return;
		}
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT, false );
	}
}
