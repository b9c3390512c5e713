// Stands in for the Unity engine: Object.Instantiate. The whole hierarchy is cloned with each
// component's field values (public and private, through the class chain); references to objects
// inside the original point at their clones, as Unity does. Arrays, lists and [Serializable]
// class instances are copied; delegates on objects inside the original are bound to the clones;
// other references are shared. The clone comes alive (Awake, OnEnable)
// after the whole hierarchy is cloned and wired.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return CloneAsset(original);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(src, map);
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			root.transform.localScale = src.transform.localScale;
			Life.WakeTree(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, true) { layer = src.layer, tag = src.tag, isStatic = src.isStatic, mMade = src.mMade };
			go.SetActiveQuiet(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.mComponents)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.mGameObject = go;
				if (c is Behaviour b) ((Behaviour)n).mEnabled = b.mEnabled;
				go.mComponents.Add(n);
				map[c] = n;
			}
			foreach (var ch in src.transform.mChildren)
			{
				var cg = CloneTree(ch.gameObject, map);
				cg.transform.mParent = go.transform;
				go.transform.mChildren.Add(cg.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out var clone) ? clone : v;
			if (v is Delegate d)
			{
				// a method of an object inside the original is called on its clone
				Delegate r = null;
				foreach (var one in d.GetInvocationList())
					r = Delegate.Combine(r, one.Target != null && map.TryGetValue(one.Target, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, one.Method) : one);
				return r;
			}
			if (v is Array arr)
			{
				var et = arr.GetType().GetElementType();
				if (et.IsPrimitive || et.IsEnum) return arr.Clone();
				if (arr.Rank != 1) return arr.Clone();
				var na = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(Copy(arr.GetValue(i), map), i);
				return na;
			}
			var t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(Copy(e, map));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
			{
				if (t.IsValueType && t.IsPrimitive) return v;
				var n = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}

		static Object CloneAsset(Object original)
		{
			var n = (Object)Activator.CreateInstance(original.GetType());
			CopyFields(original, n, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
			n.name = original.name + "(Clone)";
			return n;
		}

		// Instance fields through the class chain, less the engine's own bookkeeping.
		static List<FieldInfo> Fields(Type type)
		{
			if (sFields.TryGetValue(type, out var list)) return list;
			list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Flags)) if (!f.IsInitOnly || !t.IsValueType) list.Add(f);
			return sFields[type] = list;
		}
	}
}
