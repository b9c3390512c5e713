// Stands in for the Unity engine: GameObject (components, active flags, tags, layers, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal byte mMade;           // 0: made by code; 1: a placeholder; 2: found on a placeholder (see Placeholders)
		internal bool mKeep;           // DontDestroyOnLoad
		internal bool mScene;          // false for prefabs (Resources.Load): never updated, never listed
		bool mActiveSelf = true;
		Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, !Engine.sBuildingPrefab) { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool scene)
		{
			this.name = name;
			mScene = scene;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (scene) Engine.Register(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here, whereas Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy { get { return mScene && !mDestroyed && ActiveChain; } }
		internal bool ActiveChain { get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.ActiveChain); } }
		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (value == mActiveSelf) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			Life.ActiveChanged(this, was);
		}
		internal void SetActiveQuiet(bool value) { mActiveSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.mGameObject = this;
			mComponents.Add(c);
			int before = mTransform.mChildren.Count;
			Placeholders.Fill(c);
			if (!activeInHierarchy) return c;
			// placeholders stand for what the scene held already: they wake first
			foreach (var ch in mTransform.mChildren.GetRange(before, mTransform.mChildren.Count - before)) Life.WakeTree(ch.gameObject);
			Life.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>
		/// When mMade is not 0, a missing component is handed to Placeholders.Lacking instead of
		/// giving null, as Unity would.
		/// </summary>
		public Component GetComponent(Type type) { return Own(type) ?? (mMade != 0 ? Placeholders.Lacking(this, type) : null); }
		internal Component Own(Type type)
		{
			foreach (var c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		// The body that this object's collider belongs to: its own Rigidbody, or the nearest one up its parents.
		internal Rigidbody Body { get { return Own(typeof(Rigidbody)) as Rigidbody ?? mTransform.mParent?.gameObject.Body; } }
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in mComponents) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			if (!ActiveChain) return null;
			var c = Own(type);
			if (c != null) return c;
			foreach (var ch in mTransform.mChildren)
			{
				c = ch.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool inactive, List<T> list)
		{
			if (!inactive && !go.ActiveChain) return;
			foreach (var c in go.mComponents) if (c is T t) list.Add(t);
			foreach (var ch in go.mTransform.mChildren) Collect(ch.gameObject, inactive, list);
		}

		// Unity 4 shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { Life.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Life.Send(this, methodName, value, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Life.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
