/*
 * Drives the visual effects attached to one eraser piece: appearance, turn highlight, lingering
 * after-effect, trails, collision wave, defeat burst, boss aura and skill effects, all particle
 * systems or trail renderers assigned in the Inspector. Init must run first. It moves the
 * collision, defeat and appearance effects under a manager object's transform, and it places the
 * trail renderers from a position table row chosen by the eraser number, cloning extra trails when
 * the list is short. After that, callers toggle effects through Play/Stop pairs that mostly skip
 * Play when the system is already playing unless a restart flag is passed. Colour setters pick
 * from fixed palettes by index, and DestroyEffect removes the three detached effects, which no
 * longer go away with this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class EraserEffect : MonoBehaviour {
	
	//=================================
	// 変数定義
	//=================================
	// 出現エフェクト.
	[SerializeField, Label("出現エフェクト")]
	private ParticleSystem mApperEffect;

	// ターンエフェクト.
	[SerializeField, Label("ターンエフェクト")]
	private ParticleSystem[] mTurnEffect;

	// 残滓エフェクト.
	[Label("残滓エフェクト")]
	[SerializeField] private ParticleSystem mAfterEffect;

	// 軌跡エフェクト.
	[Label("軌跡エフェクト")]
	[SerializeField] private List<TrailRenderer> mTrailEffect;

	// 衝突エフェクト.
	[SerializeField, Label("衝突エフェクト")]
	private ParticleSystem mCrashWaveEffect;

	// 撃破エフェクト.
	[SerializeField, Label("撃破エフェクト")]
	private ParticleSystem mDeathEffect;

	// ボスエフェクト.
	[SerializeField, Label("ボスエフェクト")]
	private ParticleSystem mBossEffect;

	// スキル発動中エフェクト.
	[SerializeField, Label("スキルエフェクト")]
	private ParticleSystem[] mSkillEffect;

	// プレイヤー色.
	private Color[] PLAYER_EFFECT_COLOR = new Color[]{
		new Color(0.0f, 255.0f / 255.0f, 0.0f),
		new Color(255.0f / 255.0f, 0.0f, 0.0f),
		new Color(0.0f, 33.0f / 255.0f, 255.0f / 255.0f),
		new Color(255.0f / 255.0f, 227.0f / 255.0f, 0.0f),
	};

	/// <summary>
	/// Boss palette of five opaque colours; SetBossEffectColor indexes it with no range check, so
	/// callers must pass 0 to 4.
	/// </summary>
	private Color[] BOSS_EFFECT_COLOR = new Color[]{
		new Color(224.0f / 255.0f, 47.0f / 255.0f, 255.0f / 255.0f, 1.0f),
		new Color(0.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f),
		new Color(0.0f, 255.0f / 255.0f, 53.0f / 255.0f, 1.0f),
		new Color(255.0f / 255.0f, 235.0f / 255.0f, 0.0f, 1.0f),
		new Color(255.0f / 255.0f, 97.0f / 255.0f, 41.0f / 255.0f, 1.0f),
	};

	/// <summary>
	/// Local trail positions per eraser number: the row index is Init's _eraserNo and each row
	/// holds two points, one per trail. Row 0 spaces the trails along z at ±0.3, the other rows
	/// along x at ±0.2, all 0.05 above the local origin.
	/// </summary>
	private Vector3[,] TRAIL_EFFECT_POS = new Vector3[,]{
		{new Vector3( 0.0f, 0.05f, -0.3f), new Vector3(0.0f, 0.05f, 0.3f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
	};

	/// <summary>
	/// Used instead of TRAIL_EFFECT_POS only in the challenge scene when Init gets _challengePlayer
	/// true; rows whose two points are equal stack both trails at the same spot.
	/// </summary>
	private Vector3[,] TRAIL_EFFECT_POS_CHALLENGE = new Vector3[,]{
		{new Vector3( 0.0f, 0.05f, -0.3f), new Vector3(0.0f, 0.05f, 0.3f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3( 0.0f, 0.05f, 0.33f), new Vector3(0.0f, 0.05f, 0.33f)},
		{new Vector3( 0.0f, 0.05f, -0.3f), new Vector3(0.0f, 0.05f, 0.3f)},
		{new Vector3( 0.0f, 0.05f, 0.33f), new Vector3(0.0f, 0.05f, 0.33f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
		{new Vector3(-0.2f, 0.05f, 0.0f), new Vector3(0.2f, 0.05f, 0.0f)},
	};

	//=================================
	// メソッド
	//=================================
	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(int _eraserNo = 0, bool _challengePlayer = false)
	{
		// Only the challenge scene takes this branch; every other scene parents to
		// MainEraserManager and always uses TRAIL_EFFECT_POS.
		if(SceneManager.Instance.CheckNowScene(SceneManager.SCENE_TYPE.CHALLENGE)){
			// Once moved out from under this object, these three effects no longer follow its
			// transform, which is why their Play methods set world positions and DestroyEffect
			// must delete them separately.
			mCrashWaveEffect.transform.parent = Challenge_PlayerManager.Instance.transform;
			mDeathEffect.transform.parent = Challenge_PlayerManager.Instance.transform;
			mApperEffect.transform.parent = Challenge_PlayerManager.Instance.transform;
			// CalcManager.mCalcVector3 is a shared static scratch vector also written by other
			// classes, so it is reset before only x is set, giving a rotation of (270, 0, 0) with
			// no leftover y or z.
			CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
			CalcManager.mCalcVector3.x = 270.0f;
			mApperEffect.transform.rotation = Quaternion.Euler(CalcManager.mCalcVector3);
			if(_challengePlayer){
				// GetLength(1) is 2, the points per row. Example: with one trail in the list and
				// _eraserNo 1, j 0 moves trail 0 to (-0.2, 0.05, 0); at j 1 Count is 1, so trail 0
				// is cloned, added and placed at (0.2, 0.05, 0).
				for(int j = 0; j < TRAIL_EFFECT_POS_CHALLENGE.GetLength(1); j++){
					if(mTrailEffect.Count > j){
						mTrailEffect[j].transform.localPosition = TRAIL_EFFECT_POS_CHALLENGE[_eraserNo, j];
					}
					else{
						// Missing trails are cloned from the first one, so the list must hold at
						// least one trail; the clone is parented here so its local position is
						// relative to this eraser. Added trails stay in the list, so a later Init
						// reuses them.
						mTrailEffect.Add(Instantiate(mTrailEffect[0]) as TrailRenderer);
						mTrailEffect[j].transform.parent = this.transform;
						mTrailEffect[j].transform.localPosition = TRAIL_EFFECT_POS_CHALLENGE[_eraserNo, j];
					}
				}
			}
			else{
				// Non-challenge players in the challenge scene share the main table; the steps
				// match the branch above.
				for(int i = 0; i < TRAIL_EFFECT_POS.GetLength(1); i++){
					if(mTrailEffect.Count > i){
						mTrailEffect[i].transform.localPosition = TRAIL_EFFECT_POS[_eraserNo, i];
					}
					else{
						mTrailEffect.Add(Instantiate(mTrailEffect[0]) as TrailRenderer);
						mTrailEffect[i].transform.parent = this.transform;
						mTrailEffect[i].transform.localPosition = TRAIL_EFFECT_POS[_eraserNo, i];
					}
				}
			}
		}
		else{
			// Same detachment as the challenge branch, but under MainEraserManager.
			mCrashWaveEffect.transform.parent = MainEraserManager.Instance.transform;
			mDeathEffect.transform.parent = MainEraserManager.Instance.transform;
			mApperEffect.transform.parent = MainEraserManager.Instance.transform;
			for(int i = 0; i < TRAIL_EFFECT_POS.GetLength(1); i++){
				if(mTrailEffect.Count > i){
					mTrailEffect[i].transform.localPosition = TRAIL_EFFECT_POS[_eraserNo, i];
				}
				else{
					mTrailEffect.Add(Instantiate(mTrailEffect[0]) as TrailRenderer);
					mTrailEffect[i].transform.parent = this.transform;
					mTrailEffect[i].transform.localPosition = TRAIL_EFFECT_POS[_eraserNo, i];
				}
			}
		}
	}

	/// <summary>
	/// 出現エフェクト再生.
	/// </summary>
	public void PlayAppearEffect(){
		// Placed at this object's current position before playing because the effect was
		// reparented away in Init.
		mApperEffect.transform.position = transform.position;
		mApperEffect.Play();
	}

	/// <summary>
	/// 出現エフェクトの表示の切り替え
	/// </summary>
	public void SetVisibleAppearEffect(bool _flg){
		// Toggles the whole appearance effect GameObject, together with its children.
		this.mApperEffect.gameObject.SetActive(_flg);
		return;
	}

	/// <summary>
	/// 残滓エフェクト再生.
	/// </summary>
	public void PlayAfterEffect(float _emissionRate, bool _restart = false){
		// Started only when idle or when a restart is forced, so repeated per-frame calls do not
		// keep restarting it; loop is set so it keeps emitting until StopAfterEffect.
		if(!mAfterEffect.isPlaying ||
		   _restart){
			mAfterEffect.Play();
			mAfterEffect.loop = true;
		}

		// The rate is applied on every call, so callers can adjust emission while it keeps
		// playing.
		mAfterEffect.emissionRate = _emissionRate;
	}

	/// <summary>
	/// 残滓エフェクト停止.
	/// </summary>
	public void StopAfterEffect(){
		if(mAfterEffect.isPlaying)
		{
			mAfterEffect.Stop();
		}
	}

	/// <summary>
	/// 軌跡エフェクトの時間設定.
	/// </summary>
	public void SetTrailTime(int _no, float _time)
	{
		// _no indexes mTrailEffect, which can include clones added by Init; GetTrailNum gives the
		// valid range.
		mTrailEffect[_no].time = _time;
	}

	/// <summary>
	/// 軌跡エフェクトの時間取得.
	/// </summary>
	public float GetTrailTime(int _no)
	{
		return mTrailEffect[_no].time;
	}

	/// <summary>
	/// 軌跡エフェクトの個数取得.
	/// </summary>
	public int GetTrailNum()
	{
		return mTrailEffect.Count;
	}
	
	/// <summary>
	/// 衝突エフェクト再生.
	/// </summary>
	public bool PlayCrashEffect(Vector3 _pos, bool _restart = false){
		// Returns true only when the wave was positioned and started; if it is already playing and
		// no restart is asked, the call returns false and leaves the position unchanged.
		if(!mCrashWaveEffect.isPlaying ||
		   _restart)
		{
			mCrashWaveEffect.transform.position = _pos;
			mCrashWaveEffect.Play();
			return true;
		}
		return false;
	}

	/// <summary>
	/// ターン中エフェクトの色変更.
	/// </summary>
	public void SetTurnEffectColor(int _no){
		// Out-of-range indices fall back to colour 0 after logging an error instead of throwing.
		if(_no >= PLAYER_EFFECT_COLOR.Length ||
		   _no < 0)
		{
			_no = 0;
			Debug.LogError("指定色が配列外");
		}
		// Only the first turn effect is recoloured; any others keep their own start colour.
		mTurnEffect[0].startColor = PLAYER_EFFECT_COLOR[_no];
	}

	/// <summary>
	/// ターン中エフェクト再生.
	/// </summary>
	public void PlayTurnEffect(bool _restart = false){
		// Only the first turn effect is started, stopped, shown or reparented here; the rest of
		// the array is touched only by SetTurnEffectSize.
		if(!mTurnEffect[0].isPlaying ||
		   _restart)
		{
			mTurnEffect[0].Play();
		}
	}
	
	/// <summary>
	/// ターン中エフェクト停止.
	/// </summary>
	public void StopTurnEffect(){
		if(mTurnEffect[0].isPlaying)
		{
			mTurnEffect[0].Stop();
		}
	}

	/// <summary>
	/// ターンエフェクトの表示切替
	/// </summary>
	public void SetVisibleTurnEffect(bool _flg)
	{
		this.mTurnEffect[0].gameObject.SetActive(_flg);
		return;
	}

	/// <summary>
	/// ターンエフェクトの親子付け
	/// </summary>
	public void SetParentTurnEffect(Transform _parent)
	{
		mTurnEffect[0].transform.parent = _parent;
	}

	/// <summary>
	/// ターンエフェクトの大きさ指定
	/// </summary>
	public void SetTurnEffectSize(float _size)
	{
		// The first effect gets the exact size and every other one 0.01 smaller; for example _size
		// 0.5 gives 0.5 to element 0 and 0.49 to the rest.
		for(int i = 0; i < mTurnEffect.Length; i++){
			if(i == 0){
				mTurnEffect[i].startSize = _size;
			}
			else{
				mTurnEffect[i].startSize = _size - 0.01f;
			}
		}
	}

	/// <summary>
	/// 撃破エフェクトの色変更. カラー指定
	/// </summary>
	public void SetDeathEffectColor(int _no)
	{
		// Same fallback to colour 0 as SetTurnEffectColor; the Color overload below skips the
		// palette entirely.
		if(_no >= PLAYER_EFFECT_COLOR.Length ||
		   _no < 0)
		{
			_no = 0;
			Debug.LogError("指定色が配列外");
		}
		mDeathEffect.startColor = PLAYER_EFFECT_COLOR[_no];
	}
	public void SetDeathEffectColor(Color _color)
	{
		mDeathEffect.startColor = _color;
	}
	
	/// <summary>
	/// 撃破エフェクト再生.
	/// </summary>
	public void PlayDeathEffect(){
		mDeathEffect.transform.position = this.transform.position;
		// The world position and a fixed rotation of (-90, 0, 0) are reapplied on each play
		// because the effect is no longer a child of this object after Init.
		mDeathEffect.transform.rotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
		mDeathEffect.Play();
	}
	

	/// <summary>
	/// ボスエフェクトの色変更.
	/// </summary>
	public void SetBossEffectColor(int _no){
		// The boss effect must have children named Aura_1 and par1 with ParticleSystem components,
		// and _no must be 0 to 4; only those two children are recoloured.
		mBossEffect.transform.FindChild("Aura_1").gameObject.GetComponent<ParticleSystem>().startColor = BOSS_EFFECT_COLOR[_no];
		mBossEffect.transform.FindChild("par1").gameObject.GetComponent<ParticleSystem>().startColor = BOSS_EFFECT_COLOR[_no];
	}

	/// <summary>
	/// ボスエフェクト再生.
	/// </summary>
	public void PlayBossEffect(bool _restart = false){
		if(!mBossEffect.isPlaying)
		{
			mBossEffect.Play();
		}
	}
	
	/// <summary>
	/// ボスエフェクト停止.
	/// </summary>
	public void StopBossEffect(bool _restart = false){
		if(mBossEffect.isPlaying)
		{
			mBossEffect.Stop();
		}
	}

	/// <summary>
	/// スキル発動中エフェクト再生.
	/// </summary>
	public void PlaySkillEffect(bool _restart = false){
		// Play, stop and the playing check act on the first skill effect only, while
		// SetPlayingSkillEffectColor recolours every element.
		if(!mSkillEffect[0].isPlaying)
		{
			mSkillEffect[0].Play();
		}
	}

	/// <summary>
	/// スキル発動中エフェクト停止.
	/// </summary>
	public void StopSkillEffect(bool _restart = false){
		if(mSkillEffect[0].isPlaying)
		{
			mSkillEffect[0].Stop();
		}
	}

	/// <summary>
	/// スキル発動中エフェクトが再生中かどうか
	/// </summary>
	public bool IsPlayingSkillEffect(){
		return mSkillEffect[0].isPlaying;
	}

	/// <summary>
	/// スキル発動中エフェクトの色変更.
	/// </summary>
	public void SetPlayingSkillEffectColor(int _no){
		if(_no >= PLAYER_EFFECT_COLOR.Length ||
		   _no < 0)
		{
			_no = 0;
			Debug.LogError("指定色が配列外");
		}
		// After the same fallback to colour 0, the colour goes to every skill effect, not just the
		// first.
		for(int i = 0; i < mSkillEffect.Length; i++){
			mSkillEffect[i].startColor = PLAYER_EFFECT_COLOR[_no];
		}
	}
	
	/// <summary>
	/// 破棄.
	/// </summary>
	public void DestroyEffect(){
		// These three were reparented in Init, so destroying this eraser would not take them
		// along; this must be called to remove them.
		DestroyObject(mCrashWaveEffect.gameObject);
		DestroyObject(mDeathEffect.gameObject);
		DestroyObject(mApperEffect.gameObject);
	}
}
