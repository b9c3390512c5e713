/*
 * Drives a spawned item. Each frame it clamps the rigidbody's x and z speed to ±1.5, and once
 * bobbing has started it writes the tween value into the child's local y. The first collision with
 * anything outside the ItemWall layer starts an endless iTween ping-pong that feeds UpdateHandler.
 * Touching a GoalCheck object removes the item through ItemManager, using the first digit from 0
 * to 3 found in the object's name as its slot and its tag to pick the skill-item or life-up calls.
 */
using UnityEngine;

// アイテムオブジェクト
public class ItemObject : MonoBehaviour {

	// パラメータ
	private const float ITEM_MAX_VELOCITY = 1.5f;		// 水平速度の上限

	// Prefab
	[SerializeField]
	private Transform		powerUpObject;		// ぷわぷわオブジェクト管理

	// データ
	private float			itemMove = -0.12f;	// アイテムの移動量
	private bool			moveFlg;			// ぷわぷわフラグ

	void Update()
	{
		if( moveFlg ) {
			powerUpObject.localPosition = new Vector3( powerUpObject.localPosition.x, itemMove, powerUpObject.localPosition.z );
		}

		// 速度の上限調整
		CalcManager.mCalcVector3 = rigidbody.velocity;
		if( CalcManager.mCalcVector3.x < -ITEM_MAX_VELOCITY ) {
			CalcManager.mCalcVector3.x = -ITEM_MAX_VELOCITY;
		} else if( CalcManager.mCalcVector3.x > ITEM_MAX_VELOCITY ) {
			CalcManager.mCalcVector3.x = ITEM_MAX_VELOCITY;
		}
		if( CalcManager.mCalcVector3.z < -ITEM_MAX_VELOCITY ) {
			CalcManager.mCalcVector3.z = -ITEM_MAX_VELOCITY;
		} else if( CalcManager.mCalcVector3.z > ITEM_MAX_VELOCITY ) {
			CalcManager.mCalcVector3.z = ITEM_MAX_VELOCITY;
		}
		rigidbody.velocity = CalcManager.mCalcVector3;
	}

	/// <summary>
	/// iTween calls this on each update with a value moving between -0.1 and 0.3 over 0.5 s.
	/// </summary>
	void UpdateHandler( float value )
	{
		itemMove = value;
	}

	// *********************************************************
	// 衝突検知
	//  引数		col		: コリジョン情報
	//				戻り値	: なし
	// *********************************************************
	void OnCollisionEnter( Collision col )
	{
		// 壁コリジョンタグはぷわぷわさせない
		if( !moveFlg && col.gameObject.layer != LayerMask.NameToLayer( "ItemWall" ) ) {
			iTween.ValueTo( gameObject,					// ぷわぷわ
				iTween.Hash(
					iTween.PARAM_LIST.FROM,		  -0.1f,
					iTween.PARAM_LIST.TO,		  +0.3f,
					iTween.PARAM_LIST.TIME,		  +0.5f,
					iTween.PARAM_LIST.LOOP_TYPE,  iTween.LoopType.pingPong,
					iTween.PARAM_LIST.EASE_TYPE,  iTween.EaseType.easeOutQuad,
					"onupdate", "UpdateHandler"
				)
			);
			moveFlg = true;
		}
		if( col.gameObject.tag == "GoalCheck" ) {
			for( int i = 0; i < 4; i++ ) {
				// Digits are tried from 0 upward, so a name with several digits maps to the lowest
				// one; Destroy then Init clears the object, the flags, the counter and the chance.
				if( name.IndexOf( i.ToString() ) >= 0 ) {
					switch( transform.tag ) {
						case "Item":
							SingletonCustom<ItemManager>.Instance.DestroyItem( i );
							SingletonCustom<ItemManager>.Instance.Init( i );
							break;
						case "ItemLifeUp":
							SingletonCustom<ItemManager>.Instance.DestroyLifeUpItem( i );
							SingletonCustom<ItemManager>.Instance.InitLifeUpItem( i );
							break;
						default:
							break;
					}
					break;
				}
			}
		}
	}
	
}
