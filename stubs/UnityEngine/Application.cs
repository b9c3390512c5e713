// Stands in for the Unity engine: Application (LoadLevel through the host, OpenURL logged, platform
// facts), Screen (a fixed 640x1136 portrait screen) and SystemLanguage.
namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11, IPhonePlayer = 8 }
	public enum SystemLanguage { English = 10, Japanese = 22 }

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Engine.AddLog("LoadLevel: " + name);
			Engine.LoadLevel(name);
		}
		public static void OpenURL(string url) { Engine.AddLog("OpenURL: " + url); }
		public static void Quit() { Engine.AddLog("Quit"); }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = System.IO.Path.GetTempPath();
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = 60;
		public static bool runInBackground { get; set; }
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
		public static int sleepTimeout { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute { }
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute { }
	public abstract class PropertyAttribute : System.Attribute { }
	public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class MultilineAttribute : PropertyAttribute { }
}
