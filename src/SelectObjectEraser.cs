/*
 * Recolours the puck shown on the selection screen and sets its thumbnail sprite. In multiplayer
 * both follow the player whose turn Scene_PuckSelect reports. In single mode the three object
 * groups use material 0, and the thumbnail follows the chosen eraser colour. Start must have found
 * a SpriteRenderer on this object, or the thumbnail is never set.
 */
using UnityEngine;

public class SelectObjectEraser : MonoBehaviour {

	public Scene_PuckSelect	mSceneEraserSelect;
	// マルチ
	public GameObject[]		mChangeColorObject;
	public Material[]		mChangeColorMaterial;
	// エンドレス
	public GameObject[]		mChangeColorObject2;
	public Material[]		mChangeColorMaterial2;
	// 2013アイテム
	public GameObject[]		mChangeColorObject3;
	public Material[]		mChangeColorMaterial3;

	public Sprite[]			mThumbnailSprite;
	public Sprite[]			mDifferentColorThumbnail;

	private SpriteRenderer	ThumbnailSpriteRenderer;

	private int mTurnPlayer;

	void Start () {
		if( gameObject.GetComponent<SpriteRenderer>() != null ) {
			ThumbnailSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		}
	}

	#region 色.
	public void ChangeColor() {
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) { // マルチ.
			// A turn of -1 is treated as player 0. Each of the three material arrays needs an
			// entry for every turn value that can occur.
			if( mSceneEraserSelect.GetTurnPlayer() != -1 ) {
				mTurnPlayer = mSceneEraserSelect.GetTurnPlayer();
			}
			else {
				mTurnPlayer = 0;
			}
			for( int i = 0; i < mChangeColorObject.Length; i++ ) {
				mChangeColorObject[ i ].renderer.material = mChangeColorMaterial[ mTurnPlayer ];
			}
			for( int i = 0; i < mChangeColorObject2.Length; i++ ) {
				mChangeColorObject2[ i ].renderer.material = mChangeColorMaterial2[ mTurnPlayer ];
			}
			for( int i = 0; i < mChangeColorObject3.Length; i++ ) {
				mChangeColorObject3[ i ].renderer.material = mChangeColorMaterial3[ mTurnPlayer ];
			}
		} else {
			for( int i = 0; i < mChangeColorObject.Length; i++ ) {
				mChangeColorObject[ i ].renderer.material = mChangeColorMaterial[ 0 ];
			}
			for( int i = 0; i < mChangeColorObject2.Length; i++ ) {
				mChangeColorObject2[ i ].renderer.material = mChangeColorMaterial2[ 0 ];
			}
			for( int i = 0; i < mChangeColorObject3.Length; i++ ) {
				mChangeColorObject3[ i ].renderer.material = mChangeColorMaterial3[ 0 ];
			}
		}
	}
	#endregion
	#region 画像.
	public void ChangeColorThumbnail() {
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 ) { // マルチ.
			if( mSceneEraserSelect.GetTurnPlayer() != -1 ) {
				mTurnPlayer = mSceneEraserSelect.GetTurnPlayer();
			} else {
				mTurnPlayer = 0;
			}
			// The loop assigns the same sprite on each pass, so an empty sprite array leaves the
			// thumbnail unchanged.
			for( int i = 0; i < mThumbnailSprite.Length; i++ ) {
				if( ThumbnailSpriteRenderer != null ) {
					ThumbnailSpriteRenderer.sprite = mThumbnailSprite[ mTurnPlayer ];
				}
			}
		} else { // エンドレス.
			// Colour 0 uses the first normal thumbnail, and colour n uses alternate thumbnail n-1;
			// for example, colour 2 uses index 1.
			if( PuckStatusManager.GetUseEraserColor() == 0 ) {
				for( int i = 0; i < mThumbnailSprite.Length; i++ ) {
					if( ThumbnailSpriteRenderer != null ) {
						ThumbnailSpriteRenderer.sprite = mThumbnailSprite[ 0 ];
					}
				}
			} else {
				for( int i = 0; i < mDifferentColorThumbnail.Length; i++ ) {
					if( ThumbnailSpriteRenderer != null ) {
						ThumbnailSpriteRenderer.sprite = mDifferentColorThumbnail[ PuckStatusManager.GetUseEraserColor() - 1 ];
					}
				}
			}
		}
	}
	#endregion

}
