using UnityEngine;

/// <summary>
/// シーン切り替えのフェード.
/// Fades to black, has SceneManager swap the scenes while black (showing the loading picture while a
/// scene is built from its prefab), fades back in and lifts the pause
/// that SceneManager.NextScene set. Counted in frames, not seconds, so a changed Time.timeScale
/// does not stretch it.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	public enum FADE_TYPE
	{
		OUT,		//暗くしてから切り替える.
	}

	private enum STATE
	{
		NONE,
		FADE_OUT,
		LOADING,
		FADE_IN,
	}

	[SerializeField]
	private tk2dSpriteController mFadeSprite;	//画面を覆う黒.
	[SerializeField]
	private LoadingObject mLoadingObject;		//読み込み中の絵.

	private const int FADE_FRAME = 10;		//フェードにかけるフレーム数.

	private STATE mState = STATE.NONE;
	private int mFrame;
	private float mLoadingFrame;
	private bool mLoadFlg;

	/// <summary>
	/// _flg: swap the scenes while black. _time: frames the screen stays black between destroying
	/// the old scene and building the next (15 for a scene made from its prefab, 0 for one that is
	/// only reactivated); the next scene is built one frame after the old one is destroyed at the
	/// earliest, so the old scene's objects are gone by then.
	/// </summary>
	public void STATE_FADE( FADE_TYPE _type, bool _flg, float _time )
	{
		mLoadFlg		= _flg;
		mLoadingFrame	= _time;
		mFrame			= 0;
		mState			= STATE.FADE_OUT;
	}

	public bool GetFadeFlg()
	{
		return mState != STATE.NONE;
	}

	private void StartLoading()
	{
		if( mLoadFlg ){
			SingletonCustom<SceneManager>.Instance.DestroyScene();
		}
		//プレハブから作るシーンの間だけ絵を出す.
		mLoadingObject.gameObject.SetActive( mLoadingFrame > 0 );
		mFrame	= 0;
		mState	= STATE.LOADING;
	}

	void Update()
	{
		switch( mState ){
		case STATE.FADE_OUT:
			mFrame++;
			mFadeSprite.ColorA = (float)mFrame / FADE_FRAME;
			if( mFrame >= FADE_FRAME ){
				StartLoading();
			}
			break;
		case STATE.LOADING:
			mFrame++;
			if( mFrame > mLoadingFrame ){
				if( mLoadFlg ){
					SingletonCustom<SceneManager>.Instance.LoadScene();
				}
				mLoadingObject.gameObject.SetActive( false );
				mFrame	= 0;
				mState	= STATE.FADE_IN;
			}
			break;
		case STATE.FADE_IN:
			mFrame++;
			mFadeSprite.ColorA = 1.0f - (float)mFrame / FADE_FRAME;
			if( mFrame >= FADE_FRAME ){
				mState = STATE.NONE;
				//NextScene で止めたゲームを再開.
				StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
			}
			break;
		}
	}
}
