// Stands in for the Unity engine's LayerMask. Layer names come from a fixed table here (no project settings):
// Unity's built-in layers 0..5, then the user layers the scripts name: ItemNotHitWall 8, ItemWall 9, gachapon 10.
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] sNames = {
			"Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			"ItemNotHitWall", "ItemWall", "gachapon",
		};

		// -1 for an unknown name, as in Unity.
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < sNames.Length; i++)
				if (sNames[i] != null && sNames[i] == layerName) return i;
			return -1;
		}
	}
}
