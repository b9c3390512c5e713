// Stands in for the Unity engine: Debug (log lines go to Engine.Log, and to stdout when Engine.Echo).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.AddLog(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.AddLog("Error: " + message); }
	}
}
