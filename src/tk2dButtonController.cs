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

	public float ColorA {
		set {
			mColor = mSprite.color;
			mColor.a = value;
			mSprite.color = mColor;
		}
	}

	public string TextureName {
		set { mSprite.SetSprite(value); }
	}
}
