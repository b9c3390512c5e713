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

		int mMask;

		public int value { get { return mMask; } set { mMask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.mMask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.mMask = intVal; return m; }

		// -1 for an unknown name, as in Unity.
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < sNames.Length; i++)
				if (sNames[i] != null && sNames[i] == layerName) return i;
			return -1;
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < sNames.Length && sNames[layer] != null ? sNames[layer] : "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}
}
