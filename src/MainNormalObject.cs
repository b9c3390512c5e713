/*
 * Picks one material at start and applies it to every listed renderer, then plays a collision
 * sound chosen by this object's tag.
 */
using UnityEngine;
using System.Collections;

// 家具オブジェクト制御用クラス
public class MainNormalObject : MainObjectBase {

	// 家具管理
	public	GameObject[]			mObject;
	public	Material[]				mObjectMaterial;
	[SerializeField] int[]			changeColorPercentage;

	void Start()
	{
		// 確率配列作成
		ArrayList	randomPercentageArray = new ArrayList();
		// Builds a weighted list in which index i appears changeColorPercentage[i] times. With
		// {70, 30} it holds 70 zeros and then 30 ones, so a roll of 0 to 99 picks material 0 below
		// 70 and material 1 otherwise.
		for( int i = 0; i < changeColorPercentage.Length; i++ ) {
			for( int j = 0; j < changeColorPercentage[ i ]; j++ ) {
				randomPercentageArray.Add( i );
			}
		}

		// material設定
		if( changeColorPercentage.Length != 0 ) {
			// 乱数に基づいたmaterialに設定

			// 乱数作成
			CalcManager.mCalcInt = Random.Range( 0, 100 );

			// The roll indexes positions 0 to 99, so the weights are expected to total at least
			// 100.
			if( randomPercentageArray[ CalcManager.mCalcInt ] != null ) {
				for( int i = 0; i < mObject.Length; i++ ) {
					mObject[ i ].renderer.material = mObjectMaterial[ ( int )randomPercentageArray[ CalcManager.mCalcInt ] ];
				}
			}
		} else {
			// 通常ランダムなmaterialに設定

			// 乱数作成
			CalcManager.mCalcInt = Random.Range( 0, mObjectMaterial.Length );

			// Without weights, one material chosen uniformly from mObjectMaterial is shared by all
			// objects.
			for( int i = 0; i < mObject.Length; i++ ) {
				mObject[ i ].renderer.material = mObjectMaterial[ CalcManager.mCalcInt ];
			}
		}
	}

	// *********************************************
	// オブジェクト接触処理
	// 　引数		col	: Collisionの情報
	// 　戻り値		なし
	// *********************************************
	void OnCollisionEnter( Collision col )
	{
		// Tags not listed here play no sound.
		switch( tag ) {
			case "NormalObj":
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT07, false, 0.0f, 1.0f, 1.0f );	// 木が当たった音
				break;
			case "PlasticObj":
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT02, false, 0.0f, 1.0f, 1.0f );	// プラスチックぶつかった音
				break;
			case "WoodenObj":
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT03, false, 0.0f, 0.6f, 1.0f );	// 重いもの音
				break;
			case "MetalObj":
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT06, false, 0.0f, 0.4f, 1.0f );	// 金属の音
				break;
			case "HeavyObj":
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT05, false, 0.0f, 1.0f, 1.0f );	// 重いものぶつかった音
				break;
			case "LightObj":
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT08, false, 0.0f, 1.0f, 1.0f );	// 軽いものの音
				break;
			case "AluminumObj":
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.OBJ_HIT09, false, 0.0f, 0.4f, 1.0f );	// 重いものの音
				break;
		}
	}
}
