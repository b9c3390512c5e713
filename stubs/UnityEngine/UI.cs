// Stands in for the Unity engine: UnityEngine.UI (only Text's string is used).
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}
}
