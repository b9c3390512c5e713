// Stands in for the Unity engine: physics without a physics engine. A Rigidbody keeps its velocity,
// moves by it at each fixed step, slows by its drag and rests once slower than Unity's sleep velocity (no gravity, no contacts); contacts reach
// scripts only through Engine.Collide/Trigger; rays hit colliders' boxes (the unit cube of the
// collider's transform, scaled by lossyScale).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> sAll = new List<Rigidbody>();
		public Rigidbody() { sAll.RemoveAll(r => r.mDestroyed); sAll.Add(this); }

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float mass { get; set; } = 1f;
		public Vector3 centerOfMass { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public bool freezeRotation { get; set; }
		public bool isKinematic { get; set; }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float m = mass <= 0f ? 1f : mass;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / m); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / m; break;
				default: velocity += force; break;
			}
		}

		internal void Step()
		{
			if (mDestroyed || isKinematic || !gameObject.activeInHierarchy) return;
			float dt = Time.fixedDeltaTime;
			var v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			velocity = v * Mathf.Clamp01(1f - drag * dt);
			transform.position = transform.position + velocity * dt;
			var w = angularVelocity;
			if (freezeRotation) w = Vector3.zero;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			angularVelocity = w * Mathf.Clamp01(1f - angularDrag * dt);
			float speed = angularVelocity.magnitude;
			if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
			// slow enough on both counts: the body falls asleep and comes to rest (Unity 4's sleepVelocity, sleepAngularVelocity)
			if (velocity.sqrMagnitude < SleepVelocity * SleepVelocity && angularVelocity.sqrMagnitude < SleepVelocity * SleepVelocity)
				velocity = angularVelocity = Vector3.zero;
		}
		const float SleepVelocity = 0.14f;
	}

	public class Collider : Component
	{
		internal bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isTrigger { get; set; }
		/// <summary>
		/// Only a Rigidbody on the collider's own object is found here; Unity also returns one on a
		/// parent object.
		/// </summary>
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

		// Ray against the box of this collider: the transform's unit cube scaled by lossyScale.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			var t = transform;
			var inv = Quaternion.Inverse(t.rotation);
			Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction, s = t.lossyScale * 0.5f;
			float near = float.NegativeInfinity, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = d[i], h = Mathf.Abs(s[i]);
				if (Mathf.Abs(di) < 1e-8f) { if (oi < -h || oi > h) return false; continue; }
				float a = (-h - oi) / di, b = (h - oi) / di;
				if (a > b) { float tmp = a; a = b; b = tmp; }
				near = Mathf.Max(near, a); far = Mathf.Min(far, b);
				if (near > far) return false;
			}
			if (near < 0f) return false;   // starts inside the box (or behind it): no hit, as in Unity
			hitInfo = new RaycastHit { collider = this, distance = near };
			return true;
		}
	}
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { public bool convex { get; set; } }

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
			// The one contact point is the other object's position, not a point where the surfaces
			// touch as in Unity.
			contacts = new[] { new ContactPoint { point = other.transform.position } };
		}
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.Body; } }
		public ContactPoint[] contacts { get; }
	}

	/// <summary>
	/// Holds only the collider and the distance; Unity's RaycastHit also gives the hit point and
	/// normal.
	/// </summary>
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			bool any = false;
			var ray = new Ray(origin, direction);
			foreach (var go in Engine.Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.mComponents)
					if (c is Collider col && col.enabled && col.Raycast(ray, out var h, maxDistance) && (!any || h.distance < hitInfo.distance))
					{ hitInfo = h; any = true; }
			}
			return any;
		}
	}
}
