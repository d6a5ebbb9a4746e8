// Stand-in for the Unity engine (UnityEngine): gravity, rigid bodies, box colliders, contacts and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			contacts.Clear();
		}

		static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
			return list;
		}

		// One step: forces and gravity change the velocity, bodies move; a new overlap of a body's
		// colliders with another collider is reported once through OnCollisionEnter, and the body is
		// pushed out along the axis of least overlap, that velocity component reflected times the
		// larger bounciness.
		internal static void Step(float dt)
		{
			List<Collider> colliders = Live<Collider>().FindAll(c => c.enabled);
			HashSet<(Collider, Collider)> next = new HashSet<(Collider, Collider)>();
			List<(Rigidbody, Collider)> reports = new List<(Rigidbody, Collider)>();
			foreach (Rigidbody rb in Live<Rigidbody>())
			{
				Transform t = rb.transform;
				if (rb.moveTo.HasValue) { t.position = rb.moveTo.Value; rb.moveTo = null; }
				Vector3 force = rb.force, torque = rb.torque;
				rb.force = rb.torque = Vector3.zero;
				if (rb.isKinematic) continue;
				rb.velocity = rb.velocity + (gravity + force) * dt;
				// Angular velocity never decays here, whereas Unity's Rigidbody applies a default
				// angular drag of 0.05.
				rb.angularVelocity = rb.angularVelocity + torque * dt;
				t.position = t.position + rb.velocity * dt;
				float w = rb.angularVelocity.magnitude;
				if (w > 0) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * t.rotation;
				List<Collider> own = new List<Collider>(rb.GetComponentsInChildren<Collider>()).FindAll(c => c.enabled);
				foreach (Collider a in own)
					foreach (Collider b in colliders)
					{
						if (own.Contains(b)) continue;
						Bounds ba = a.bounds, bb = b.bounds;
						if (Overlap(ba, bb, 0))
						{
							next.Add((a, b));
							if (!contacts.Contains((a, b))) reports.Add((rb, b));
							// Bounciness is combined by taking the larger value; Unity's default
							// bounce combine mode averages the two materials.
							PushOut(rb, ba, bb, Math.Max(a.material.bounciness, b.material.bounciness));
						}
						else if (Overlap(ba, bb, 1e-3f) && contacts.Contains((a, b))) next.Add((a, b));
					}
			}
			contacts = next;
			foreach ((Rigidbody rb, Collider other) in reports)
			{
				Collision collision = new Collision(other);
				foreach (MonoBehaviour m in rb.GetComponents<MonoBehaviour>())
					Engine.Send(m, "OnCollisionEnter", collision, false);
			}
		}

		static bool Overlap(Bounds a, Bounds b, float margin)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			for (int i = 0; i < 3; i++)
				if (a0[i] >= b1[i] + margin || b0[i] >= a1[i] + margin) return false;
			return true;
		}

		static void PushOut(Rigidbody rb, Bounds a, Bounds b, float bounciness)
		{
			int axis = 0;
			float best = float.MaxValue, dir = 0;
			for (int i = 0; i < 3; i++)
			{
				float depth = Math.Min(a.max[i] - b.min[i], b.max[i] - a.min[i]);
				if (depth < best) { best = depth; axis = i; dir = a.center[i] < b.center[i] ? -1 : 1; }
			}
			Vector3 move = Vector3.zero;
			move[axis] = best * dir;
			rb.transform.position = rb.transform.position + move;
			Vector3 v = rb.velocity;
			if (v[axis] * dir < 0) { v[axis] = -v[axis] * bounciness; rb.velocity = v; }
		}

		// The nearest enabled collider the ray enters within maxDistance (none when it starts inside).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction.Normalize();
			bool hit = false;
			foreach (Collider c in Live<Collider>())
			{
				if (!c.enabled) continue;
				// The ray is tested against the collider's world axis-aligned bounds, so a rotated
				// box is hit on its enclosing box, not on its own faces as in Unity.
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(direction[i]) < 1e-8f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
					float t0 = (b.min[i] - origin[i]) / direction[i], t1 = (b.max[i] - origin[i]) / direction[i];
					if (t0 > t1) { float k = t0; t0 = t1; t1 = k; }
					if (t0 > near) near = t0;
					far = Math.Min(far, t1);
					miss = near > far;
				}
				if (miss || near < 0 || near > maxDistance || (hit && near >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = c };
				hit = true;
			}
			return hit;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		[NonSerialized] internal Vector3 force, torque;
		[NonSerialized] internal Vector3? moveTo;

		// Forces act over the next physics step.
		public void AddForce(Vector3 force) { this.force = this.force + force; }
		public void AddTorque(Vector3 torque) { this.torque = this.torque + torque; }
		public void MovePosition(Vector3 position) { moveTo = position; }
	}

	public class PhysicMaterial : Object
	{
		public float bounciness { get; set; }
	}

	public class Collider : Component
	{
		public PhysicMaterial material { get; set; } = new PhysicMaterial();
		public bool enabled { get; set; } = true;
		/// <summary>
		/// A collider other than a box is a single point at its transform in this stub, so it can
		/// only be hit or touched there.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		/// <summary>
		/// center has no setter and stays at zero in this stub, while Unity's BoxCollider.center
		/// can be set.
		/// </summary>
		public Vector3 center { get; }
		public Vector3 size { get; set; } = Vector3.one;

		// The world axis-aligned box around the eight corners of the collider's box.
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)));
					for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], p[k]); max[k] = Math.Max(max[k], p[k]); }
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}
	}
}
