// Stands in for the Unity engine: the script life cycle (Awake, OnEnable, Start, OnDisable, OnDestroy)
// and messages found by name on a script's class (private ones too, the most-derived class first).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Life
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, int), MethodInfo> sCache = new Dictionary<(Type, string, int), MethodInfo>();

		// The method `name` on the class of `type` with `args` parameters (-1: 1 if any, else 0), or null.
		internal static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (sCache.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(Flags))
					if (mi.Name == name && !mi.IsGenericMethodDefinition)
					{
						int n = mi.GetParameters().Length;
						if (n == args) { m = mi; break; }
						if (args == 1 && n == 0 && m == null) m = mi;
					}
			sCache[key] = m;
			return m;
		}

		// Calls the message if the component's class has it; an IEnumerator result runs as a coroutine.
		internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			if (!(c is MonoBehaviour mb)) return false;
			var m = Find(c.GetType(), name, hasArg ? 1 : 0);
			if (m == null) return false;
			object r;
			try { r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Engine.Exception(e.InnerException, c, name); return true; }
			catch (ArgumentException e) { Engine.Exception(e, c, name); return true; }
			if (r is IEnumerator routine) mb.StartCoroutine(routine);
			return true;
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, bool require = true)
		{
			bool any = false;
			if (go.activeInHierarchy)
				foreach (var c in go.mComponents.ToArray())
					if (!c.mDestroyed) any |= Call(c, name, arg, hasArg);
			if (!any && require) Engine.AddLog("SendMessage " + name + " has no receiver on " + go.name);
		}

		// A component comes alive: Awake once, then OnEnable when enabled.
		internal static void Wake(Component c)
		{
			if (c.mDestroyed) return;
			if (!(c is MonoBehaviour mb)) { c.Alive(); return; }
			if (!mb.mAwoken)
			{
				mb.mAwoken = true;
				Call(mb, "Awake");
				if (mb.mDestroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.mEnabled && !mb.mOnEnabled)
			{
				mb.mOnEnabled = true;
				Engine.AddLive(mb);
				Call(mb, "OnEnable");
			}
		}

		internal static void Sleep(Component c)
		{
			if (!(c is MonoBehaviour mb) || !mb.mOnEnabled) return;
			mb.mOnEnabled = false;
			Call(mb, "OnDisable");
		}

		// After an active flag or parent changed: wake or put to sleep the whole hierarchy below.
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now == was) return;
			if (now) WakeTree(go); else SleepTree(go);
		}

		internal static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.mComponents.ToArray()) Wake(c);
			foreach (var ch in go.transform.mChildren.ToArray()) WakeTree(ch.gameObject);
		}

		static void SleepTree(GameObject go)
		{
			foreach (var c in go.mComponents.ToArray())
				if (c is MonoBehaviour mb) { Sleep(mb); Coroutines.StopAll(mb); }
			foreach (var ch in go.transform.mChildren.ToArray()) SleepTree(ch.gameObject);
		}

		// Start before the first Update, only for live, enabled scripts.
		internal static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.mStarted) return;
			mb.mStarted = true;
			Call(mb, "Start");
		}

		// Destroys a component now: OnDisable, OnDestroy (for awoken scripts), then it equals null.
		internal static void Kill(Component c)
		{
			if (c.mDestroyed) return;
			if (c is MonoBehaviour mb)
			{
				Sleep(mb);
				Coroutines.StopAll(mb);
				if (mb.mAwoken) Call(mb, "OnDestroy");
			}
			c.mDestroyed = true;
			c.mGameObject?.mComponents.Remove(c);
		}

		internal static void KillTree(GameObject go)
		{
			if (go.mDestroyed) return;
			foreach (var ch in go.transform.mChildren.ToArray()) KillTree(ch.gameObject);
			foreach (var c in go.mComponents.ToArray()) if (!(c is Transform)) Kill(c);
			go.transform.mDestroyed = true;
			go.mDestroyed = true;
		}
	}
}
