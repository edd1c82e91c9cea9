// Stand-in for Unity's physics (UnityEngine): colliders as simple shapes (boxes, spheres, the
// character controller as a box), raycasts, overlap tests, trigger and collision messages, and
// rigidbodies integrated in FixedUpdate. Plain code, not Unity's or PhysX.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal Vector3 Center { get { return transform.position + center; } }
		internal virtual Vector3 HalfSize { get { return Vector3.zero; } }
		internal virtual float Radius { get { return -1f; } }

		internal Vector3 Closest(Vector3 p)
		{
			Vector3 c = Center, h = HalfSize;
			if (Radius >= 0) { Vector3 d = p - c; return d.magnitude <= Radius ? p : c + d.normalized * Radius; }
			return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
		}

		internal bool Overlaps(Collider other)
		{
			if (Radius >= 0) return Vector3.Distance(other.Closest(Center), Center) <= Radius;
			if (other.Radius >= 0) return other.Overlaps(this);
			Vector3 a = Center, b = other.Center, ha = HalfSize, hb = other.HalfSize;
			return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y && Math.Abs(a.z - b.z) <= ha.z + hb.z;
		}

		/// <summary>Distance along a unit ray to where it enters this shape; rays starting inside miss.</summary>
		internal bool Ray(Vector3 o, Vector3 d, out float distance, out Vector3 normal)
		{
			Vector3 c = Center;
			distance = 0; normal = Vector3.zero;
			if (Radius >= 0)
			{
				Vector3 m = o - c;
				float b = Vector3.Dot(m, d), q = m.sqrMagnitude - Radius * Radius, disc = b * b - q;
				if (q <= 0 || disc < 0) return false;
				distance = -b - (float)Math.Sqrt(disc);
				normal = (o + d * distance - c).normalized;
				return distance >= 0;
			}
			Vector3 h = HalfSize;
			float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z }, org = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f) { if (org[i] < lo[i] || org[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - org[i]) / dir[i], t2 = (hi[i] - org[i]) / dir[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
			}
			if (near > far || near < 0) return false;
			distance = near;
			float sign = -Math.Sign(dir[axis]);
			normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 HalfSize { get { Vector3 s = transform.localScale; return new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Only the x of localScale scales the radius here. Unity scales a sphere collider by the
		/// largest of the three axes of its world scale, so a sphere with scale (1, 3, 1) is three
		/// times as large in Unity but keeps radius 0.5 here.
		/// </summary>
		internal override float Radius { get { return radius * transform.localScale.x; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public bool isGrounded = true;
		/// <summary>
		/// Here the controller is an axis-aligned box with half sizes radius, height / 2 and
		/// radius, and the transform's scale does not change it. Unity gives a character controller
		/// a capsule shape instead.
		/// </summary>
		internal override Vector3 HalfSize { get { return new Vector3(radius, height / 2f, radius); } }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag;
		public bool useGravity = true, isKinematic;
		public Vector3 velocity;
		Vector3 force;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) force += f;
			else if (mode == ForceMode.Acceleration) force += f * mass;
			else if (mode == ForceMode.Impulse) velocity += f / mass;
			else velocity += f;
		}
		public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * f, mode); }
		/// <summary>
		/// The position is ignored, so only the linear force is applied, as AddForce would apply
		/// it. Unity also turns the body when the point is off its center of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(f, mode); }
		public void AddExplosionForce(float explosionForce, Vector3 position, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 from = position - Vector3.up * upwardsModifier, d = transform.position - from;
			float falloff = radius > 0 ? Mathf.Clamp01(1f - Vector3.Distance(transform.position, position) / radius) : 1f;
			AddForce(d.normalized * explosionForce * falloff, mode);
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = Vector3.zero; return; }
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += force / mass * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			force = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.rigidbody; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		const int IgnoreRaycastLayer = 2;

		static List<Collider> Colliders()
		{
			return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if (c.gameObject.layer == IgnoreRaycastLayer || !c.Ray(origin, d, out float t, out Vector3 n) || t > maxDistance) continue;
				if (found && t >= hitInfo.distance) continue;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => Vector3.Distance(c.Closest(position), position) <= radius).ToArray();
		}

		/// <summary>Moves the rigidbodies, then sends OnTriggerEnter and OnCollisionEnter for pairs that start to overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject g in Engine.Live().Where(g => g.activeInHierarchy))
				if (g.rigidbody) g.rigidbody.Integrate(dt);
			List<Collider> all = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool moving = trigger ? Body(a) || Body(b) : Dynamic(a) || Dynamic(b);
					if (!moving) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					// Only the Enter messages exist here. Unity also sends OnTriggerStay,
					// OnTriggerExit, OnCollisionStay and OnCollisionExit, and it pushes colliding
					// bodies apart, while here overlapping bodies keep moving through each other.
					if (trigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
					else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Body(Collider c) { return c.rigidbody || c is CharacterController; }
		static bool Dynamic(Collider c) { return c.rigidbody && !c.rigidbody.isKinematic; }

		static void Tell(Collider target, string message, object arg)
		{
			if (target.destroyed || !target.gameObject.activeInHierarchy) return;
			target.gameObject.SendMessage(message, arg);
		}
	}
}
