// Stands in for 2D Toolkit (tk2d): sprite collections, sprites, sliced sprites and the legacy button.
// Nothing is drawn: a sprite keeps its collection, sprite name, colour and scale as plain values.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

// A sprite's definition: its name, and its bounds (centre, size), zero as there is no art.
public class tk2dSpriteDefinition
{
	public string name;
	public Vector3[] boundsData = { Vector3.zero, Vector3.zero };
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] private tk2dSpriteCollectionData collection;
	private tk2dSpriteDefinition currentSprite = new tk2dSpriteDefinition();
	private Color mColor = Color.white;
	private Vector3 mScale = Vector3.one;

	public tk2dSpriteCollectionData Collection { get { return collection; } set { collection = value; } }
	public tk2dSpriteDefinition CurrentSprite { get { return currentSprite; } }
	public Color color { get { return mColor; } set { mColor = value; } }
	public Vector3 scale { get { return mScale; } set { mScale = value; } }

	public void SetSprite(string spriteName)
	{
		currentSprite = new tk2dSpriteDefinition { name = spriteName };
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	private Vector2 mDimensions = new Vector2(50, 50);

	public Vector2 dimensions { get { return mDimensions; } set { mDimensions = value; } }
}

// The legacy tk2d button: its message name and target as plain values.
public class tk2dButton : MonoBehaviour
{
	public string messageName = "";
	public GameObject targetObject { get; set; }

	// A press (the host's, by this message): nothing happens while the button is disabled.
	void Click()
	{
		if (!enabled || targetObject == null || string.IsNullOrEmpty(messageName)) return;
		targetObject.SendMessage(messageName);
	}
}
