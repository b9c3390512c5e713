// Stands in for the Unity engine: Input (keys, touches and the mouse, fed by the host through Engine).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, Space = 32, A = 97, R = 114, Home = 278, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> sFrameKeys = new HashSet<KeyCode>();
		static readonly List<Touch> sTouches = new List<Touch>();
		static readonly List<Touch> sFed = new List<Touch>();   // host events waiting for the next frame
		static bool sMouseDown, sMouseHeld, sMouseUp;
		static Vector3 sMouse;

		internal static void Reset() { sKeys.Clear(); sFrameKeys.Clear(); sTouches.Clear(); sFed.Clear(); sMouseDown = sMouseHeld = sMouseUp = false; sMouse = Vector3.zero; }

		internal static void Feed(int finger, Vector2 pos, TouchPhase phase)
		{
			if (phase == TouchPhase.Ended)
			{
				int i = sFed.FindLastIndex(t => t.fingerId == finger);
				if (i >= 0) pos = sFed[i].position;
				else { int j = sTouches.FindIndex(t => t.fingerId == finger); if (j >= 0) pos = sTouches[j].position; }
			}
			sFed.Add(new Touch { fingerId = finger, position = pos, phase = phase });
		}

		// The frame's input: host events become this frame's touches (one event per finger a frame).
		internal static void BeginFrame()
		{
			sFrameKeys.Clear();
			sFrameKeys.UnionWith(sKeys);
			sKeys.Clear();
			sTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < sTouches.Count; i++) { var t = sTouches[i]; t.phase = TouchPhase.Stationary; sTouches[i] = t; }
			var used = new HashSet<int>();
			for (int k = 0; k < sFed.Count; k++)
			{
				var e = sFed[k];
				if (!used.Add(e.fingerId)) continue;
				sFed.RemoveAt(k--);
				int i = sTouches.FindIndex(t => t.fingerId == e.fingerId);
				if (i < 0) { if (e.phase == TouchPhase.Began || e.phase == TouchPhase.Moved) { e.phase = TouchPhase.Began; sTouches.Add(e); } continue; }
				var t = sTouches[i];
				t.position = e.position;
				t.phase = e.phase == TouchPhase.Began ? TouchPhase.Moved : e.phase;
				sTouches[i] = t;
			}
			int f0 = sTouches.FindIndex(t => t.fingerId == 0);
			bool held = f0 >= 0;
			sMouseDown = held && sTouches[f0].phase == TouchPhase.Began;
			sMouseUp = held && sTouches[f0].phase == TouchPhase.Ended;
			sMouseHeld = held && !sMouseUp;
			if (held) sMouse = new Vector3(sTouches[f0].position.x, sTouches[f0].position.y, 0f);
		}
		internal static void EndFrame() { }

		public static bool GetKeyDown(KeyCode key) { return sFrameKeys.Contains(key); }
		public static int touchCount { get { return sTouches.Count; } }
		public static Touch GetTouch(int index) { return sTouches[index]; }
		/// <summary>
		/// Only button 0 exists here, mirrored from finger 0's touch. Other buttons always give
		/// false, unlike Unity with a real mouse.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && sMouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }
		public static Vector3 mousePosition { get { return sMouse; } }
	}
}
