/*
 * Plays a one-time title intro as a chain of stages: background fade-in, white flash, logo
 * scale-in with shake, white fade back out, then a looping background pulse. Each stage starts an
 * iTween tween on this object. Its update callback writes an alpha or a scale, and its end
 * callback calls SetState for the next stage, so the per-frame state methods stay empty.
 * firstAnimeEndFlg is shared across the stages: it mutes delayed sound effects, and it lets
 * ChangeNormalState jump straight to the finished layout. Init hides everything the later stages
 * reveal.
 */
using UnityEngine;
using System.Collections;

public class TitleAnimation : StateBaseClass
{
	#region フィールド
	[SerializeField]
	private tk2dSpriteController titleLogoTextSprite;
	[SerializeField]
	private tk2dSpriteController titleLogoBackSprite;
	[SerializeField]
	private tk2dSpriteController backGroundSprite;
	[SerializeField]
	private GameObject charaGroupObject;
	[SerializeField]
	private GameObject buttonGroupObject;
	[SerializeField]
	private tk2dSpriteController whiteFadeSprite;
	[SerializeField]
	private tk2dButtonController skipAnimationButton;
	[SerializeField]
	private ParticleSystem fadeInEffect;

	// LOGOアニメ用(フェードイン)
	[SerializeField]
	private float BACK_FADEIN_DELAY;	// フェード待ち時間
	[SerializeField]
	private float BACK_FADEIN_TIME;		// フェードイン時間

	// モチーフ画像アニメ用(フェードアウト)
	[SerializeField]
	private float WHITE_FADEOUT_DELAY;	// フェード待ち時間
	[SerializeField]
	private float WHITE_FADEOUT_TIME;		// フェードアウト時間

	// モチーフ画像アニメ用(フェードイン)
	[SerializeField]
	private float WHITE_FADEIN_DELAY;	// フェード待ち時間
	[SerializeField]
	private float WHITE_FADEIN_TIME;		// フェードイン時間
	
	// ロゴタイトル用
	[SerializeField]
	private float LOGO_SCALE_MAX;
	[SerializeField]
	private float LOGO_SCALE_DELAY;
	[SerializeField]
	private float LOGO_SCALE_TIME;
	[SerializeField]
	private float LOGO_SHAKE_POS;
	[SerializeField]
	private float LOGO_SHAKE_ROT;
	[SerializeField]
	private float LOGO_SHAKE_TIME;
	
	// ロゴタイトルバック用
	[SerializeField]
	private float BG_MIN_ALPHA;
	[SerializeField]
	private float BG_ANIME_TIME;
	
	// キャラクター用
	[SerializeField]
	private TitleCharaAnimation charaAnimation;

	/// <summary>
	/// False only while the intro is still running; skipping or reaching the loop sets it true.
	/// </summary>
	private bool firstAnimeEndFlg;	// 初回のみのアニメが終わったかどうか
	/// <summary>
	/// Never cleared here, so the start-up popup is shown at most once per component lifetime.
	/// </summary>
	private bool mStartFlg;
	#endregion
	
		
	// 初期化
	public override void Init()
	{
		// Hidden so the stages can reveal them; background alpha 0 so the first fade starts from
		// transparent.
		titleLogoTextSprite.gameObject.SetActive(false);
		titleLogoBackSprite.gameObject.SetActive(false);
		backGroundSprite.ColorA = 0.0f;
		charaGroupObject.SetActive(false);
		buttonGroupObject.SetActive(false);
		whiteFadeSprite.gameObject.SetActive(false);
		// Visible only during the intro; StateAnimationLoopInit and ChangeNormalState hide it
		// again.
		skipAnimationButton.gameObject.SetActive(true);
		firstAnimeEndFlg = false;
		fadeInEffect.gameObject.SetActive(false);
	}

	// 復帰時処理
	public override void Resume() {}
	
	// アニメーション再生
	public void PlayAnimation()
	{
		// フェードインステートに移行
		this.SetState(StateBackFadeInInit, StateBackFadeIn);
	}
	
	// フェードイン初期化
	private void StateBackFadeInInit()
	{
		// iTween calls the update and end methods by string name on this GameObject, so renaming
		// either one silently breaks the chain.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, 0f,
			iTween.PARAM_LIST.TO, 1f,
			iTween.PARAM_LIST.DELAY, this.BACK_FADEIN_DELAY,
			iTween.PARAM_LIST.TIME, this.BACK_FADEIN_TIME,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, "UpdateHandlerBackFadeIn",
			iTween.PARAM_LIST.CALL_END_METHOD, "EndHandlerBackFadeIn"
		));
		
		// Plays 1.4 s after the stage starts at volume 0.3, independent of BACK_FADEIN_DELAY; a
		// skip before then drops it.
		StartCoroutine(_SePlay(AudioManager.SE_INDEX.TITLE_ARCADE, 1.4f, 0.3f));
	}
	
	// フェードイン更新処理
	private void UpdateHandlerBackFadeIn(float value)
	{
		backGroundSprite.ColorA = value;
	}
	
	// フェードイン更新
	private void StateBackFadeIn(){}
	
	// フェードイン終了処理
	private void EndHandlerBackFadeIn()
	{
		// Stages advance only here in end callbacks; the empty state methods do nothing per frame.
		this.SetState(StateWhiteFadeOutInit, StateWhiteFadeOut);
	}
	
	
	// 白フェードアウト初期化
	private void StateWhiteFadeOutInit()
	{
		// Reset before activation so the white layer starts transparent instead of at any alpha
		// left from earlier.
		whiteFadeSprite.ColorA = 0.0f;
		whiteFadeSprite.gameObject.SetActive(true);
		
		iTween.ValueTo(this.gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, 0f,
			iTween.PARAM_LIST.TO, 1f,
			iTween.PARAM_LIST.DELAY, this.WHITE_FADEOUT_DELAY,
			iTween.PARAM_LIST.TIME, this.WHITE_FADEOUT_TIME,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, "UpdateHandlerWhiteFadeOut",
			iTween.PARAM_LIST.CALL_END_METHOD, "EndHandlerWhiteFadeOut"
		));
		
		// Same delayed pattern: plays 1.3 s in at volume 0.5 unless the intro was skipped
		// meanwhile.
		StartCoroutine(_SePlay(AudioManager.SE_INDEX.TITLE_FADE, 1.3f, 0.5f));
	}
	
	// 白フェードアウト更新処理
	private void UpdateHandlerWhiteFadeOut(float value)
	{
		whiteFadeSprite.ColorA = value;
	}
	
	// 白フェードアウト更新
	private void StateWhiteFadeOut(){}
	
	// 白フェードアウト終了
	private void EndHandlerWhiteFadeOut()
	{
		// Under full white and at alpha 0, the logo stays invisible during LOGO_SCALE_DELAY; once
		// the tween runs, the scale comes from LOGO_SCALE_MAX.
		titleLogoTextSprite.SetScale(3.0f);	// 大きさ
		titleLogoTextSprite.ColorA = 0.0f;	// alpha値
		titleLogoTextSprite.gameObject.SetActive(true);
		
		// The two tweens share delay and time, so scale and alpha move together. Only the scale
		// tween has an end callback and advances the chain. Example: LOGO_SCALE_MAX 2, time 0.5
		// makes the logo shrink from 2x to 1x while fading in over 0.5 s.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, LOGO_SCALE_MAX,
			iTween.PARAM_LIST.TO, 1f,
			iTween.PARAM_LIST.DELAY, this.LOGO_SCALE_DELAY,
			iTween.PARAM_LIST.TIME, this.LOGO_SCALE_TIME,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, "UpdateHandlerLogoScale",
			iTween.PARAM_LIST.CALL_END_METHOD, "EndHandlerLogoScale"
		));
		
		iTween.ValueTo(this.gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, 0f,
			iTween.PARAM_LIST.TO, 1f,
			iTween.PARAM_LIST.DELAY, this.LOGO_SCALE_DELAY,
			iTween.PARAM_LIST.TIME, this.LOGO_SCALE_TIME,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, "UpdateHandlerLogoAlpha"
		));
	}
	
	// ロゴの大きさの更新
	private void UpdateHandlerLogoScale(float value)
	{
		titleLogoTextSprite.SetScale(value);
	}
	
	// ロゴのalpha値の更新
	private void UpdateHandlerLogoAlpha(float value)
	{
		titleLogoTextSprite.ColorA = value;
	}
	
	
	// 終了
	private void EndHandlerLogoScale()
	{
		fadeInEffect.gameObject.SetActive(true);
		fadeInEffect.Play();
		
		// The shakes live on the logo's own object, so iTween.Stop(gameObject) in
		// ChangeNormalState does not stop them.
		iTween.ShakePosition(titleLogoTextSprite.gameObject, iTween.Hash(
			iTween.PARAM_LIST.X, LOGO_SHAKE_POS,
			iTween.PARAM_LIST.Y, LOGO_SHAKE_POS,
			iTween.PARAM_LIST.TIME, LOGO_SHAKE_TIME
		));
		
		iTween.ShakeRotation(titleLogoTextSprite.gameObject, iTween.Hash(
			iTween.PARAM_LIST.Z, LOGO_SHAKE_ROT,
			iTween.PARAM_LIST.TIME, LOGO_SHAKE_TIME
		));
		
		// The next stage starts at once, while the shake still runs; the screen is still fully
		// white at this point.
		this.SetState (StateWhiteFadeInInit, StateWhiteFadeIn);
		
		// キラ音
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.TITLE_KIRA, false, 0f, 0.5f, 1f);
	}
	
	// 白フェードイン初期化
	private void StateWhiteFadeInInit()
	{
		// Revealed behind the full white layer, so they appear as it fades from 1 to 0.
		titleLogoBackSprite.gameObject.SetActive(true);
		charaGroupObject.SetActive(true);
		buttonGroupObject.SetActive(true);
		
		iTween.ValueTo(this.gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, 1f,
			iTween.PARAM_LIST.TO, 0f,
			iTween.PARAM_LIST.DELAY, this.WHITE_FADEIN_DELAY,
			iTween.PARAM_LIST.TIME, this.WHITE_FADEIN_TIME,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, "UpdateHandlerWhiteFadeIn",
			iTween.PARAM_LIST.CALL_END_METHOD, "EndHandlerWhiteFadeIn"
		));
	}
	
	// 白フェードイン更新処理
	private void UpdateHandlerWhiteFadeIn(float value)
	{
		whiteFadeSprite.ColorA = value;
	}
	
	// 白フェードイン更新
	private void StateWhiteFadeIn(){}
	
	// 白フェードイン終了
	private void EndHandlerWhiteFadeIn()
	{
		this.SetState(StateAnimationLoopInit, StateAnimationLoop);
	}
	
	// アニメーションループ初期化
	private void StateAnimationLoopInit()
	{
		// Reaching the loop marks the intro finished, so later _SePlay calls stay silent and the
		// skip button goes away.
		skipAnimationButton.gameObject.SetActive(false);
		firstAnimeEndFlg = true;
		charaAnimation.PlayAnimation();
		AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, 0.5f, 1f);

		// pingPong repeats forever between 1 and BG_MIN_ALPHA; only iTween.Stop on this object
		// ends it. Example: BG_MIN_ALPHA 0.5 with BG_ANIME_TIME 2 dims the background to half over
		// 2 s, then back over 2 s.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, 1f,
			iTween.PARAM_LIST.TO, BG_MIN_ALPHA,
			iTween.PARAM_LIST.TIME, this.BG_ANIME_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutQuad,
			iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, "UpdateHandlerBackGroundAlpha"
		));
		
		// This also runs when ChangeNormalState re-enters the loop, but the popup is shown only
		// the first time.
		if (!mStartFlg)
		{
			AdManager.Instance.ShowiMobileTextPopUp((int)AdManager.ICON_AD_INDEX.START_UP);
		}
		mStartFlg = true;
		
		// The loop state does nothing per frame; the background pulse runs entirely on the tween
		// above.
		SetState(StateAnimationLoop, true);
	}
	
	// アニメーループ更新処理
	private void UpdateHandlerBackGroundAlpha(float value)
	{
		backGroundSprite.ColorA = value;
	}
	
	// アニメーショループ更新処理
	private void StateAnimationLoop(){}
	
	// 初回時のみのアニメを終了
	public void ChangeNormalState()
	{
		// Acts only once the flag is already true; a first call during the intro just sets it,
		// which also mutes pending delayed sounds. The skip button sets the flag first, so it
		// always enters.
		if(firstAnimeEndFlg)
		{
			// Stops every tween on this object: any stage fade, with its pending end callback, and
			// the background pulse.
			iTween.Stop(gameObject);
			
			// Forces the final look directly, whatever stage the intro had reached.
			titleLogoTextSprite.gameObject.SetActive(true);
			titleLogoTextSprite.ColorA = 1.0f;
			titleLogoTextSprite.SetScale(1f);
			
			titleLogoBackSprite.gameObject.SetActive(true);
			backGroundSprite.ColorA = 1.0f;
			
			charaGroupObject.SetActive(true);
			buttonGroupObject.SetActive (true);
			whiteFadeSprite.gameObject.SetActive(false);
			skipAnimationButton.gameObject.SetActive(false);
			
			fadeInEffect.Stop ();
			fadeInEffect.gameObject.SetActive (false);
			
			// Re-enters loop init, which restarts the pulse, the photo cycle and the title BGM.
			SetState(StateAnimationLoopInit, true);
			
			// Both branches stop BGM_INDEX.MAX_NUM; only when GetSeFlg is true is the title BGM
			// played again.
			if (!AudioManager.Instance.GetSeFlg())
			{
				AudioManager.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
			}
			else
			{
				AudioManager.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
				AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, 0.5f, 1f);
			}
			
			// Stops the photo tweens and returns every slot to its default title and position.
			charaAnimation.InitCharaAnimation();
		}
		
		// Leaves the flag true on both paths.
		firstAnimeEndFlg = true;
	}
	
	// 初回アニメ終了判定
	public bool IsFirstAnimeEnd()
	{
		return firstAnimeEndFlg;
	}
	
	
	/** スキップボタン押下処理 */
	private void ClickSkipAnimationButton()
	{
		// Set before ChangeNormalState so its block runs, and so queued _SePlay coroutines drop
		// their sounds.
		firstAnimeEndFlg = true;
		// Stops sounds already playing; TITLE_KIRA was started directly, not through _SePlay.
		AudioManager.Instance.SeStop(AudioManager.SE_INDEX.TITLE_ARCADE);
		AudioManager.Instance.SeStop(AudioManager.SE_INDEX.TITLE_FADE);
		AudioManager.Instance.SeStop(AudioManager.SE_INDEX.TITLE_KIRA);
		
		ChangeNormalState();
	}
	
	/** SEを再生 */
	public IEnumerator _SePlay(AudioManager.SE_INDEX _index,  float _waitTime, float _volume = 1)
	{
	
		yield return new WaitForSeconds(_waitTime);
		
		// The flag is checked after the wait, so a skip during the wait cancels the sound.
		if (!firstAnimeEndFlg)
		{
			AudioManager.Instance.SePlay(_index, false, 0f, _volume, 1f);
		}
	}
}
