/*
 * Like tk2dSlicedController, each setter copies the sprite's colour or scale, or the transform's
 * position, into a scratch field, changes the named components and writes the value back. The
 * untouched components keep their values, so Scale and SetScale leave scale.z as it was.
 */
using UnityEngine;

/// <summary>
/// Wrapper over a tk2dSprite: colour, scale and sprite name as single values, and the object's
/// world position one axis at a time.
/// </summary>
public class tk2dSpriteController : MonoBehaviour {

	[SerializeField]
	private tk2dSprite mSprite;
	private Color mColor;
	private Vector3 mScale;
	private Vector3 mPos;

	public tk2dSpriteCollectionData CollectionData {
		get { return mSprite.Collection; }
	}

	public float ColorA {
		get { return mSprite.color.a; }
		set {
			mColor = mSprite.color;
			mColor.a = value;
			mSprite.color = mColor;
		}
	}

	public Vector2 Scale {
		get { return new Vector2(mSprite.scale.x, mSprite.scale.y); }
		set {
			mScale = mSprite.scale;
			mScale.x = value.x;
			mScale.y = value.y;
			mSprite.scale = mScale;
		}
	}

	public float ScaleX {
		get { return mSprite.scale.x; }
		set {
			mScale = mSprite.scale;
			mScale.x = value;
			mSprite.scale = mScale;
		}
	}

	public float ScaleY {
		set {
			mScale = mSprite.scale;
			mScale.y = value;
			mSprite.scale = mScale;
		}
	}

	// 表示サイズ（スプライトの大きさ×スケール）
	public Vector2 Size {
		// boundsData[1] is taken as the sprite's unscaled size and multiplied by the x and y
		// scale. For example, a 100×50 sprite at scale 0.5 gives 50×25.
		get { return new Vector2(mSprite.CurrentSprite.boundsData[1].x * mSprite.scale.x, mSprite.CurrentSprite.boundsData[1].y * mSprite.scale.y); }
	}

	public string TextureName {
		get { return mSprite.CurrentSprite.name; }
		set { mSprite.SetSprite(value); }
	}

	public void SetCollectionData(tk2dSpriteCollectionData _data){
		mSprite.Collection = _data;
	}

	/// <summary>
	/// This sets the world position, not localPosition, so for a child object the value written is
	/// where it ends up in world space.
	/// </summary>
	public void SetPositionX(float _x){
		mPos = transform.position;
		mPos.x = _x;
		transform.position = mPos;
	}

	public void SetPositionY(float _y){
		mPos = transform.position;
		mPos.y = _y;
		transform.position = mPos;
	}

	//縦横同じ大きさに
	public void SetScale(float _scale){
		Scale = new Vector2(_scale, _scale);
	}
}
