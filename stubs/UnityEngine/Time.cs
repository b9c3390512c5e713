// Stands in for the Unity engine: Time (frames of 1/60 s scaled by timeScale, fixed steps of 0.02 s).
namespace UnityEngine
{
	/// <summary>
	/// Advances fixed frames scaled by timeScale. Unlike Unity, this stub has no unscaledDeltaTime,
	/// frameCount or maximumDeltaTime.
	/// </summary>
	public static class Time
	{
		static float sDelta, sTime, sFixedTime;
		static bool sInFixed;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return sInFixed ? fixedDeltaTime : sDelta; } }
		public static float time { get { return sInFixed ? sFixedTime : sTime; } }

		internal static void Reset() { sDelta = sTime = sFixedTime = 0f; timeScale = 1f; sInFixed = false; }
		internal static void BeginFrame()
		{
			sDelta = Engine.FrameTime * timeScale;
			sTime += sDelta;
		}
		internal static bool NextFixedStep()
		{
			if (fixedDeltaTime <= 0f || sFixedTime + fixedDeltaTime > sTime + 1e-5f) return false;
			sFixedTime += fixedDeltaTime;
			sInFixed = true;
			return true;
		}
		internal static void EndFixed() { sInFixed = false; }
	}
}
