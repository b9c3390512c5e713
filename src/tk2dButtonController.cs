using UnityEngine;

/// <summary>
/// Wrapper over a tk2dButton and the sprite it shows: colour and sprite name as single values.
/// </summary>
public class tk2dButtonController : MonoBehaviour {

	[SerializeField]
	private tk2dButton mButton;
	[SerializeField]
	private tk2dSprite mSprite;
	private Color mColor;

	public tk2dButton Button {
		get { return mButton; }
	}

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

	public float ColorA {
		get { return mSprite.color.a; }
		set {
			mColor = mSprite.color;
			mColor.a = value;
			mSprite.color = mColor;
		}
	}

	public string TextureName {
		get { return mSprite.CurrentSprite.name; }
		set { mSprite.SetSprite(value); }
	}
}
