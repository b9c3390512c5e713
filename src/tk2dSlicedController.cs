/*
 * Each setter reads the sprite's current colour or dimensions into a scratch field, changes one
 * component and writes the whole value back. This way the other components keep their values.
 */
using UnityEngine;

/// <summary>
/// Wrapper over a tk2dSlicedSprite: colour and dimensions as single values.
/// </summary>
public class tk2dSlicedController : MonoBehaviour {

	[SerializeField]
	private tk2dSlicedSprite mSprite;
	private Color mColor;
	private Vector2 mDimensions;

	public float ColorR {
		set {
			mColor = mSprite.color;
			mColor.r = value;
			mSprite.color = mColor;
		}
	}

	public float ColorG {
		set {
			mColor = mSprite.color;
			mColor.g = value;
			mSprite.color = mColor;
		}
	}

	public float ColorB {
		set {
			mColor = mSprite.color;
			mColor.b = value;
			mSprite.color = mColor;
		}
	}

	public Vector2 Dimensions {
		get { return mSprite.dimensions; }
		set { mSprite.dimensions = value; }
	}

	public float DimensionsX {
		get { return mSprite.dimensions.x; }
	}

	public float DimensionsY {
		set {
			mDimensions = mSprite.dimensions;
			mDimensions.y = value;
			mSprite.dimensions = mDimensions;
		}
	}
}
