// Stands in for the Unity engine: Debug (log lines go to Engine.Log, and to stdout when Engine.Echo).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.AddLog(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.AddLog("Warning: " + message); }
		public static void LogError(object message) { Engine.AddLog("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(System.Exception e) { Engine.AddLog("Exception: " + e.Message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
