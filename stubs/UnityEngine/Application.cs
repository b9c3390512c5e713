// Stands in for the Unity engine: Application (LoadLevel through the host, OpenURL logged, platform
// facts), Screen (a fixed 640x1136 portrait screen) and SystemLanguage.
namespace UnityEngine
{
	public enum SystemLanguage { English = 10, Japanese = 22 }

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.AddLog("LoadLevel: " + name);
			Engine.LoadLevel(name);
		}
		public static void OpenURL(string url) { Engine.AddLog("OpenURL: " + url); }
		/// <summary>
		/// English and writable here; Unity reads the device language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>
		/// System temp folder here; Unity gives a per-app data folder.
		/// </summary>
		public static string persistentDataPath = System.IO.Path.GetTempPath();
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute { }
	public abstract class PropertyAttribute : System.Attribute { }
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
}
