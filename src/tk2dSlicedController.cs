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
		get { return mSprite.color.r; }
		set {
			mColor = mSprite.color;
			mColor.r = value;
			mSprite.color = mColor;
		}
	}

	public float ColorG {
		get { return mSprite.color.g; }
		set {
			mColor = mSprite.color;
			mColor.g = value;
			mSprite.color = mColor;
		}
	}

	public float ColorB {
		get { return mSprite.color.b; }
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
		set {
			mDimensions = mSprite.dimensions;
			mDimensions.x = value;
			mSprite.dimensions = mDimensions;
		}
	}

	public float DimensionsY {
		get { return mSprite.dimensions.y; }
		set {
			mDimensions = mSprite.dimensions;
			mDimensions.y = value;
			mSprite.dimensions = mDimensions;
		}
	}
}
