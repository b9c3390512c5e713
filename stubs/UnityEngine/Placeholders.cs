// Stands in for the Unity engine: what a scene or prefab would have filled in. When the stand-in
// brings a component to life (a loaded prefab, AddComponent, the Player's first scene), each
// serialized reference (public or [SerializeField] instance field) that is still null gets a blank
// placeholder. The rule:
// - GameObject field: a blank child object named after the field; Transform field: that child's
//   transform; a field of a concrete component type: a child named after the field carrying a new
//   component of that type, itself filled by this rule. Abstract types and interfaces stay null.
//   But where the object holding the field, or one above it, carries that type already, the field
//   points at it (a part's reference to the screen or manager that holds it).
// - Asset fields (Material, Texture, Sprite, AudioClip, Mesh, Shader): a blank asset, no child.
// - Arrays: a null array gets 9 elements when its element type has references of its own to fill
//   (parts such as buttons, sprites with a collection, [Serializable] entries: 9 covers indexes by
//   game title and by slot of a set) and 10 otherwise (plain objects and assets picked from, one
//   more than the parts that show them); the host may set other lengths per field through
//   Engine.ArrayLength (the authored scene's sizes; -1: empty). Null elements of an array that the code made
//   are filled, its length kept. A null List<T> gets one element (code grows lists from element 0).
//   Elements hang under one holder child named after the field.
// - Names: a placeholder is named after its field, less an "m" or "_" prefix, followed by its index
//   (0 for a single field): mButton[3] -> "Button3" (under holder "mButton"), mLoadingManager ->
//   "LoadingManager0". So "ButtonN" names and a name's last digit give the element's index.
// - Placeholders start active and carry only their field's type; the host may shape a field's new
//   placeholder as the authored scene has it through Engine.Authored (inactive, a script it carries).
// - [Serializable] classes and structs are made where null, as Unity's serializer does, and their
//   fields filled the same way, under a child named after the field when they hold references. A
//   null array of [Serializable] value-only entries (authored data) becomes an empty array.
// - Prefab fields: a field whose name contains "pref" (any case: mPlayerPref, itemPrefab) holds an
//   asset, not a scene object: its placeholder is a prefab outside the scene (as Resources.Load
//   gives), never updated; Instantiate makes live copies of it.
// - Bound: a component type already being filled on the path from the root is not filled again,
//   and nothing deeper than MaxDepth components is filled (placeholders still made, left blank).
// - Asked for what it lacks, a placeholder answers as an authored prefab would: Transform.Find by a
//   name it has no child of makes a blank placeholder child of that name, and GetComponent<T> on a
//   placeholder that lacks T adds a T (filled by this rule) when T is passive: an engine component
//   (Rigidbody, renderers, ParticleSystem...) or a script with no Awake, OnEnable, Start, Update,
//   FixedUpdate or LateUpdate, so nothing starts running that was not there. Objects that the code
//   made never do this, and a part inside a body gets no Rigidbody (its collider is that body's).
// Value fields keep what the code gives them; a null array of plain values (int[], Vector3[]) becomes empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		public const int PartsLength = 9, PlainLength = 10;
		public const int MaxDepth = 6;
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();
		static readonly Dictionary<Type, bool> sRefs = new Dictionary<Type, bool>();
		static readonly List<Type> sPath = new List<Type>();
		static readonly List<(FieldInfo, GameObject)> sAuthored = new List<(FieldInfo, GameObject)>();
		static readonly string[] sActive = { "Awake", "OnEnable", "Start", "Update", "FixedUpdate", "LateUpdate" };

		internal static void Fill(Component c)
		{
			if (c is Transform) return;
			ValueArrays(c);
			if (Fields(c.GetType()).Count == 0) return;
			sPath.Clear();
			FillComponent(c, 0);
			// the host shapes the new placeholders once they are whole (it may add scripts, which fill in turn)
			var made = sAuthored.ToArray();
			sAuthored.Clear();
			foreach (var (f, go) in made) Engine.Authored(f, go);
		}

		static void FillComponent(Component c, int depth)
		{
			var type = c.GetType();
			ValueArrays(c);
			if (depth > MaxDepth || sPath.Contains(type)) return;
			sPath.Add(type);
			FillFields(c, type, c.gameObject, depth);
			sPath.RemoveAt(sPath.Count - 1);
		}

		static void FillFields(object target, Type type, GameObject owner, int depth)
		{
			foreach (var f in Fields(type))
			{
				var cur = f.GetValue(target);
				if (cur is Object o && !Object.IsNull(o)) continue;
				if (cur != null && !(cur is Object) && !f.FieldType.IsArray && !IsSerializable(f.FieldType)) continue;
				bool prefab = f.Name.IndexOf("pref", StringComparison.OrdinalIgnoreCase) >= 0;
				int length = Engine.ArrayLength == null ? 0 : Engine.ArrayLength(f, owner);
				var v = Make(f.FieldType, cur, f.Name, prefab ? null : owner, depth, 0, length);
				if (v != null) f.SetValue(target, v);
				if (Engine.Authored != null) foreach (var e in v is Array ? (IEnumerable)v : new[] { v })
						if (e is GameObject || e is Component) { var go = e is GameObject g ? g : ((Component)e).gameObject; if (go.mMade == 1) sAuthored.Add((f, go)); }
			}
		}

		// A value for element `index` of field `field` (a slot of `type` holding `cur`), hung under
		// `owner` (null: a prefab); null: leave the slot as it is.
		static object Make(Type type, object cur, string field, GameObject owner, int depth, int index = 0, int length = 0)
		{
			string name = Name(field, index);
			if (type == typeof(GameObject)) return Child(owner, name).gameObject;
			if (type == typeof(Transform)) return Child(owner, name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				for (var t = owner == null ? null : owner.transform; t != null; t = t.mParent)
				{
					var up = t.gameObject.Own(type);
					if (up != null) return up;
				}
				if (!Makeable(type)) return null;
				var go = Child(owner, name).gameObject;
				var c = go.Own(type) ?? Attach(go, type);
				FillComponent(c, depth + 1);
				return c;
			}
			if (typeof(Object).IsAssignableFrom(type)) return Makeable(type) ? Activator.CreateInstance(type) : null;
			if (type.IsArray && type.GetArrayRank() == 1 && Wanted(type.GetElementType()))
			{
				var et = type.GetElementType();
				if (length == 0) length = !Refs(et) ? 0 : Fields(et).Count > 0 ? PartsLength : PlainLength;
				if (length < 0) length = 0;   // the host's -1: authored empty
				var arr = cur as Array ?? Array.CreateInstance(et, length);
				var holder = Refs(et) && arr.Length > 0 ? Child(owner, field).gameObject : owner;
				for (int i = 0; i < arr.Length; i++)
				{
					var e = arr.GetValue(i);
					if (e is Object eo && !Object.IsNull(eo)) continue;
					if (e != null && !(e is Object) && !et.IsValueType && !Refs(et)) continue;
					var v = Make(et, e, field, holder, depth, i);
					if (v != null) arr.SetValue(v, i);
				}
				return arr;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Wanted(type.GetGenericArguments()[0]))
			{
				if (cur != null) return null;
				var list = (IList)Activator.CreateInstance(type);
				var v = Make(type.GetGenericArguments()[0], null, field, Child(owner, field).gameObject, depth);
				if (v != null) list.Add(v);
				return list;
			}
			if (IsSerializable(type))
			{
				var obj = cur ?? Activator.CreateInstance(type);
				ValueArrays(obj);
				if (Fields(type).Count > 0 && depth < MaxDepth) FillFields(obj, type, Refs(type) ? Child(owner, name).gameObject : owner, depth + 1);
				return obj;
			}
			return null;
		}

		// Unity's serializer never leaves a serialized array null: one of plain values (int[], Vector3[]...) starts empty.
		static void ValueArrays(object target)
		{
			for (var t = target.GetType(); t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(Flags))
					if (f.FieldType.IsArray && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
						&& !Wanted(f.FieldType.GetElementType()) && f.GetValue(target) == null)
						f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
		}

		static string Name(string field, int index)
		{
			if (field.Length > 1 && (field[0] == '_' || field[0] == 'm' && char.IsUpper(field[1]))) field = field.Substring(1);
			return field + index;
		}

		static Transform Child(GameObject owner, string name)
		{
			if (owner == null) return new GameObject(name, false) { mMade = 1 }.transform;   // a prefab
			var t = owner.transform.FindDirect(name);
			if (t != null) return t;
			var go = new GameObject(name, owner.mScene) { mMade = 1 };
			go.transform.mParent = owner.transform;
			owner.transform.mChildren.Add(go.transform);
			return go.transform;
		}

		// Transform.Find on a placeholder by a name it lacks: a found child (see the rule above).
		internal static Transform Found(Transform parent, string name)
		{
			var t = Child(parent.gameObject, name);
			t.gameObject.mMade = 2;
			if (parent.gameObject.activeInHierarchy) Life.WakeTree(t.gameObject);
			return t;
		}

		// GetComponent on a placeholder: the passive component it lacks.
		internal static Component Lacking(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || !Makeable(type) || type == typeof(Transform)) return null;
			if (typeof(MonoBehaviour).IsAssignableFrom(type))
				foreach (var m in sActive) if (Life.Find(type, m, 0) != null) return null;
			if (type == typeof(Rigidbody) && go.transform.parent?.gameObject.Body != null) return null;	// a part inside a body: its collider is that body's
			var c = Attach(go, type);
			Fill(c);
			if (go.activeInHierarchy) { foreach (Transform ch in go.transform) Life.WakeTree(ch.gameObject); Life.Wake(c); }
			return c;
		}

		static Component Attach(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.mGameObject = go;
			go.mComponents.Add(c);
			return c;
		}

		static bool Makeable(Type t) { return !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); }
		static bool IsSerializable(Type t) { return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null); }
		static bool Wanted(Type t) { return typeof(Object).IsAssignableFrom(t) || IsSerializable(t); }

		// Whether objects of type t hold references to fill (directly or in their [Serializable] parts).
		static bool Refs(Type t)
		{
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (sRefs.TryGetValue(t, out var r)) return r;
			sRefs[t] = false;
			foreach (var f in Fields(t)) if (Refs(Element(f.FieldType))) { r = true; break; }
			return sRefs[t] = r;
		}
		static Type Element(Type t) { return t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : t; }

		// Serialized fields that may hold references (directly, in arrays, lists or [Serializable] types).
		static List<FieldInfo> Fields(Type type)
		{
			if (sFields.TryGetValue(type, out var list)) return list;
			list = new List<FieldInfo>();
			sFields[type] = list;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly == typeof(Object).Assembly) continue;
				foreach (var f in t.GetFields(Flags))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					var ft = Element(f.FieldType);
					if ((f.FieldType.IsArray && f.FieldType.GetArrayRank() != 1) || (ft == type && !typeof(Object).IsAssignableFrom(ft))) continue;
					if (typeof(Object).IsAssignableFrom(ft) || IsSerializable(ft)) list.Add(f);
				}
			}
			return list;
		}
	}
}
