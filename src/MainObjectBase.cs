/*
 * Base for placed objects. Callers set effect prefabs, a material, a type number and movement on
 * it. Awake resets the flags. Update counts a delay down every frame, and once the delay has
 * passed and movement is enabled, it sets the rigidbody velocity to cos(time) times the move
 * direction, scaled on each axis.
 */
using UnityEngine;

// オブジェクトの基盤
public class MainObjectBase : MonoBehaviour {

	// 生成用パラメータ
	protected ParticleSystem	mApperEffectPref;
	protected ParticleSystem	mApperEffect;
	
	// 削除用パラメータ
	protected ObjDeleteEffect	mDeleteEffectPref;
	protected	ObjDeleteEffect	mDeleteEffect;
	protected	bool			mDeleteEffectFlg;

	// マテリアル
	protected Material			mMaterial;

	// 管理用パラメータ
	protected bool				mCreateEffectFlg;
	protected bool				mMoveFlg;
	protected float				mMoveTime;
	protected Vector3			mMoveDir;

	// 動きの点の大きさ
	protected	Vector3 MOVE_MAG = new Vector3( 1.8f, 0.0f, 2.0f );
	protected	float	MOVE_SPEED = 1.0f;
	/// <summary>
	/// Counts down from the first Update whether or not movement is enabled, so movement enabled
	/// after 3.5 s starts at once.
	/// </summary>
	protected	float		MoveDelayTime = 3.5f;
	
	// キャラクター種類
	protected	int	mType;

	// -------------------------初期化処理-------------------------
	// クラス初期化処理
	public void Awake()
	{
		mCreateEffectFlg		= true;

		mMoveFlg				= false;
		mMoveTime				= 0.0f;
		mDeleteEffectFlg		= true;
	}

	// -------------------------以下は一定時間ごとに行われます-------------------------
	public void Update()
	{
		// ディレイタイムを減らしてディレイタイムが終了していたら動き始める
		MoveDelayTime -= Time.deltaTime;
		if( mMoveFlg == true && MoveDelayTime < 0.0f ) {
			// 時間を進めます
			mMoveTime += Time.deltaTime;
			
			// Cosの変動に合わせて座標変化
			CalcManager.mCalcVector3 = Mathf.Cos( mMoveTime ) * mMoveDir;
			// MOVE_MAG stretches x by 1.8 and z by 2 and zeroes y. For example, direction (1,0,1)
			// at time 0 gives velocity (1.8, 0, 2), which reverses sign after about π/2 s.
			CalcManager.mCalcVector3.x *= MOVE_MAG.x;
			CalcManager.mCalcVector3.y *= MOVE_MAG.y;
			CalcManager.mCalcVector3.z *= MOVE_MAG.z;
			
			// 移動
			gameObject.rigidbody.velocity = CalcManager.mCalcVector3;
		}
	}
	
	// -------------------------以下取得設定変数等-------------------------
	// 破棄
	public void ObjectDestroy()
	{
		Destroy( gameObject );
	}
	
	// フレーム用マテリアル設定
	public void SetMaterial( Material _material )
	{
		mMaterial = _material;
	}

	// 生成エフェクトの設定
	public void SetCreateEffectFlg( bool _flg )
	{
		mCreateEffectFlg = _flg;
	}
	public void SetApeerEffect( ParticleSystem _ApperEffect ) { mApperEffectPref = _ApperEffect; }
	public void SetDeleteEffect( ObjDeleteEffect _DeleteEffect ) { mDeleteEffectPref = _DeleteEffect; }
	
	// 動かすことが出来るかどうかの設定
	public void SetMoveFlg( bool _flg )
	{
		mMoveFlg = _flg;
	}
	
	// 動かす方向を決める
	public void SetMoveDir( Vector3 _moveDir ) {
		// Setting a direction also enables movement, so SetMoveFlg is needed only to stop or
		// restart it.
		mMoveFlg = true;
		mMoveDir = _moveDir;
	}

	// オブジェクトの種類の設定
	public void SetObjectType( int _type )
	{
		mType = _type;
	}

	// 種類を取得します
	public int GetObjectType()
	{
		return mType;
	}
}
