// Host side of the Unity engine stand-in (not a Unity type): the world, the frame loop, input,
// contacts and the log. The Player and the tests drive the game through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		public static int FrameCount;
		public static List<string> Log = new List<string>();
		public static bool Echo;
		public static Action<string> LevelLoader;
		// Length of a placeholder array for a serialized field of a component on that object (0: the stand-in's rule, see Placeholders; -1: empty).
		public static Func<System.Reflection.FieldInfo, GameObject, int> ArrayLength;
		// Shapes a field's new placeholder object as the authored scene has it (inactive, a script it carries).
		public static Action<System.Reflection.FieldInfo, GameObject> Authored;

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sLive = new List<MonoBehaviour>();
		static readonly List<(Object obj, float time)> sDestroy = new List<(Object, float)>();
		internal static bool sBuildingPrefab;

		public static void Reset()
		{
			foreach (var go in sObjects.ToArray()) { go.mDestroyed = true; foreach (var c in go.mComponents) c.mDestroyed = true; }
			Rigidbody.sAll.Clear();
			sObjects.Clear(); sLive.Clear(); sDestroy.Clear();
			Coroutines.Reset();
			Resources.Reset();
			FrameCount = 0;
			Time.Reset();
			Input.Reset();
			Log.Clear();
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			PlayerPrefs.Reload();
			Social.Reset();
		}

		public static IEnumerable<GameObject> Objects()
		{
			sObjects.RemoveAll(g => g.mDestroyed);
			return sObjects.ToArray();
		}
		internal static void Register(GameObject go) { sObjects.Add(go); }
		internal static void AddLive(MonoBehaviour mb) { if (!mb.mListed) { mb.mListed = true; sLive.Add(mb); } }

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame()
		{
			FrameCount++;
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (var mb in LiveSnapshot()) if (Alive(mb)) Life.EnsureStarted(mb);
			while (Time.NextFixedStep())
			{
				foreach (var rb in Rigidbody.sAll.ToArray()) rb.Step();
				Each("FixedUpdate");
			}
			Time.EndFixed();
			Each("Update");
			Coroutines.Tick(false);
			Each("LateUpdate");
			Coroutines.Tick(true);
			DestroyPending();
			Input.EndFrame();
		}

		static MonoBehaviour[] LiveSnapshot()
		{
			sLive.RemoveAll(mb => { if (mb.mDestroyed) { mb.mListed = false; return true; } return false; });
			return sLive.ToArray();
		}
		static bool Alive(MonoBehaviour mb) { return !mb.mDestroyed && mb.mOnEnabled && mb.gameObject.activeInHierarchy; }
		static void Each(string message)
		{
			foreach (var mb in LiveSnapshot())
			{
				if (!Alive(mb)) continue;
				Life.EnsureStarted(mb);
				if (Alive(mb)) Life.Call(mb, message);
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (!Object.IsNull(obj)) sDestroy.Add((obj, Time.time + delay));
		}
		static void DestroyPending()
		{
			var due = sDestroy.FindAll(d => d.time <= Time.time);
			sDestroy.RemoveAll(d => d.time <= Time.time);
			foreach (var d in due) DestroyNow(d.obj);
		}
		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go) { go.transform.parent?.mChildren.Remove(go.transform); Life.KillTree(go); }
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) Life.Kill(c);
			else obj.mDestroyed = true;
		}

		// Input fed by the host.
		public static void KeyDown(KeyCode key) { Input.sKeys.Add(key); }
		public static void TouchDown(int finger, Vector2 screenPos) { Input.Feed(finger, screenPos, TouchPhase.Began); }
		public static void TouchMove(int finger, Vector2 screenPos) { Input.Feed(finger, screenPos, TouchPhase.Moved); }
		public static void TouchUp(int finger) { Input.Feed(finger, default, TouchPhase.Ended); }

		// Contacts delivered by the host.
		public static void Collide(GameObject target, GameObject other)
		{
			if (!target.activeInHierarchy) return;
			var col = new Collision(other);
			foreach (var c in target.mComponents.ToArray()) Life.Call(c, "OnCollisionEnter", col, true);
		}
		public static void Trigger(GameObject target, GameObject other)
		{
			if (!target.activeInHierarchy) return;
			var col = ColliderOf(other);
			foreach (var c in target.mComponents.ToArray()) Life.Call(c, "OnTriggerEnter", col, true);
			foreach (var c in target.mComponents.ToArray()) Life.Call(c, "OnTriggerStay", col, true);   // the physics step it spends inside
		}
		// A contact that ends: OnTriggerExit for a trigger's, OnCollisionExit otherwise.
		public static void Leave(GameObject target, GameObject other, bool trigger)
		{
			if (!target.activeInHierarchy) return;
			object col = trigger ? ColliderOf(other) : new Collision(other);
			foreach (var c in target.mComponents.ToArray()) Life.Call(c, trigger ? "OnTriggerExit" : "OnCollisionExit", col, true);
		}
		static Collider ColliderOf(GameObject other) { return other.GetComponent<Collider>() ?? new BoxCollider { mGameObject = other }; }   // a collider the other would have

		// Application.LoadLevel: the old scene goes at the end of the frame (less DontDestroyOnLoad roots).
		internal static void LoadLevel(string name)
		{
			foreach (var go in Objects()) if (go.transform.parent == null && !go.mKeep) QueueDestroy(go, 0f);
			LevelLoader?.Invoke(name);
		}

		internal static void AddLog(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}
		internal static void Exception(Exception e, Component c, string where)
		{
			AddLog("Exception in " + c.GetType().Name + "." + where + " (" + c.name + "): " + e.GetType().Name + ": " + e.Message);
			if (Echo) Console.WriteLine(e.StackTrace);
		}
	}
}
