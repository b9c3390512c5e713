// Stands in for the Unity engine: Component and Behaviour (owner object, shortcuts, enabled flag).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal virtual void Alive() { }   // the object became active (play on awake)

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }
		public override string name { get { return mGameObject == null ? base.name : mGameObject.name; } set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }
		/// <summary>
		/// Read-only here, whereas Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get { return mGameObject.tag; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }

		// Unity 4 shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (mGameObject != null && mGameObject.activeInHierarchy) { if (value) Life.Wake(this); else Life.Sleep(this); }
			}
		}
	}
}
