// Stand-in for the Unity engine: plain physics. Colliders are world-axis boxes; bodies get gravity, forces and drag and
// move by their velocity with no collision response; each step sends the collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;
		Vector3 force, torque;

		public void AddForce(Vector3 f) => force += f;
		public void AddRelativeForce(Vector3 f) => force += transform.TransformDirection(f);
		public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);

		// Pushes away from the blast, less with distance, nothing beyond the radius; the upwards modifier lowers the blast point.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0) {
			Vector3 from = explosionPosition - new Vector3(0, upwardsModifier, 0);
			Vector3 d = transform.position - explosionPosition;
			if (d.magnitude > explosionRadius) return;
			force += (transform.position - from).normalized * (explosionForce * (1 - d.magnitude / explosionRadius));
		}

		internal Vector3 Step(float dt) {
			Vector3 start = transform.position;
			if (!isKinematic) {
				var constant = GetComponent<ConstantForce>();
				Vector3 f = force + (constant ? constant.force : Vector3.zero);
				velocity += (useGravity ? Physics.gravity : Vector3.zero) * dt + f / mass * dt;
				velocity *= Math.Max(0, 1 - drag * dt);
				angularVelocity += torque / mass * dt;
				angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
				if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
				if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
				if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
				if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
				if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
				if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
				transform.position += velocity * dt;
				Vector3 turn = angularVelocity * (dt * 180 / Mathf.PI);
				transform.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * transform.rotation;
			}
			force = torque = Vector3.zero;
			return transform.position - start;
		}
	}

	public class ConstantForce : Component {
		public Vector3 force;
	}

	/// <summary>
	/// An empty joint in this stub: it binds nothing, whereas Unity's FixedJoint holds its body
	/// fixed to another.
	/// </summary>
	public class FixedJoint : Component { }

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;

		// The body that carries this collider: on its object or a parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t; t = t.parent) {
					var rb = t.GetComponent<Rigidbody>();
					if (rb) return rb;
				}
				return null;
			}
		}
		public new Rigidbody rigidbody => attachedRigidbody;

		protected virtual Vector3 LocalCenter => Vector3.zero;
		protected virtual Vector3 LocalSize => Vector3.one;
		internal Vector3 Center => transform.TransformPoint(LocalCenter);
		internal Vector3 HalfSize {
			get {
				Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale) / 2;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		protected override Vector3 LocalCenter => center;
		protected override Vector3 LocalSize => size;
	}

	public class CapsuleCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		protected override Vector3 LocalCenter => center;
		protected override Vector3 LocalSize => new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);
	}

	public class WheelCollider : Collider {
		public Vector3 center;
		/// <summary>
		/// brakeTorque is only stored here; unlike Unity's wheel it slows nothing, and rpm follows
		/// the body's speed whatever the brake.
		/// </summary>
		public float radius = 0.5f, brakeTorque;
		protected override Vector3 LocalCenter => center;
		protected override Vector3 LocalSize => Vector3.one * (radius * 2);
		// Turns per minute of a wheel rolling at its body's speed.
		public float rpm {
			get {
				var rb = attachedRigidbody;
				return rb ? rb.velocity.magnitude / (2 * Mathf.PI * radius) * 60 : 0;
			}
		}
	}

	public class Collision {
		public Vector3 relativeVelocity;
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform => collider ? collider.transform : null;
		public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders() {
			var all = new List<Collider>();
			foreach (var go in Host.scene)
				foreach (var c in go.components)
					if (c is Collider col && col.enabled && !c.destroyed) all.Add(col);
			return all;
		}

		internal static void Reset() => touching.Clear();

		// The nearest collider along the ray within the distance; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (var c in Colliders()) {
				Vector3 o = ray.origin - c.Center, h = c.HalfSize;
				if (SegmentEnters(o, o + ray.direction * distance, h, out float t) && t > 0 && t * distance <= best) {
					best = t * distance;
					hitInfo = new RaycastHit { collider = c, distance = best, point = ray.origin + ray.direction * best };
				}
			}
			return hitInfo.collider;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) =>
			Raycast(new Ray(origin, direction), out hitInfo, distance);

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().FindAll(c => {
				Vector3 d = position - c.Center, h = c.HalfSize;
				Vector3 outside = new Vector3(Math.Max(0, Math.Abs(d.x) - h.x), Math.Max(0, Math.Abs(d.y) - h.y), Math.Max(0, Math.Abs(d.z) - h.z));
				return outside.magnitude <= radius;
			}).ToArray();

		// Where the segment from a to b first meets the box of half size h at the origin, as a fraction of its length.
		static bool SegmentEnters(Vector3 a, Vector3 b, Vector3 h, out float enter) {
			float t0 = 0, t1 = 1;
			enter = 0;
			if (!Slab(a.x, b.x, h.x, ref t0, ref t1) || !Slab(a.y, b.y, h.y, ref t0, ref t1) || !Slab(a.z, b.z, h.z, ref t0, ref t1)) return false;
			enter = t0;
			return true;
		}

		static bool Slab(float a, float b, float h, ref float t0, ref float t1) {
			float d = b - a;
			if (Math.Abs(d) < 1e-7f) return Math.Abs(a) <= h;
			float e = (-h - a) / d, x = (h - a) / d;
			if (e > x) (e, x) = (x, e);
			t0 = Math.Max(t0, e);
			t1 = Math.Min(t1, x);
			return t0 <= t1;
		}

		// One step: bodies move, then each pair with a body that starts, stays or stops touching gets its messages.
		internal static void Step(float dt) {
			var moved = new Dictionary<Rigidbody, Vector3>();
			foreach (var go in Host.scene.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is Rigidbody rb && !rb.destroyed) moved[rb] = rb.Step(dt);
			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			var events = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((!ra && !rb) || ra == rb) continue;
					Vector3 da = ra ? moved.GetValueOrDefault(ra) : Vector3.zero, db = rb ? moved.GetValueOrDefault(rb) : Vector3.zero;
					Vector3 rel = a.Center - b.Center;
					if (!SegmentEnters(rel - (da - db), rel, a.HalfSize + b.HalfSize, out _)) continue;
					now.Add((a, b));
					events.Add((a, b, touching.Contains((a, b))));
				}
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2 && (pair.Item1.isTrigger || pair.Item2.isTrigger)) {
					Host.SendTo(pair.Item1, "OnTriggerExit", pair.Item2);
					Host.SendTo(pair.Item2, "OnTriggerExit", pair.Item1);
				}
			touching = now;
			foreach (var (a, b, stays) in events) {
				if (a.isTrigger || b.isTrigger) {
					Host.SendTo(a, stays ? "OnTriggerStay" : "OnTriggerEnter", b);
					Host.SendTo(b, stays ? "OnTriggerStay" : "OnTriggerEnter", a);
				} else if (!stays) {
					// Solid pairs get only OnCollisionEnter in this stub: nothing is sent while
					// they keep touching, and the exit loop above takes trigger pairs only, so
					// there is no OnCollisionStay or OnCollisionExit, both of which Unity sends.
					Vector3 va = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector3.zero;
					Vector3 vb = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector3.zero;
					Host.SendTo(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = va - vb });
					Host.SendTo(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = vb - va });
				}
			}
		}
	}
}
