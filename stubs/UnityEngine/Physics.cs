// Stand-in for the Unity engine (not Unity's code): plain physics. Rigidbodies integrate forces
// into velocity and velocity into position; overlapping axis-aligned collider bounds get trigger
// and collision messages. There is no collision response.
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode {
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public sealed class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		internal Vector3 pendingAcceleration;
		internal Vector3 pendingVelocity;
		bool asleep;

		public Quaternion rotation {
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce(Vector3 force) {
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			asleep = false;
			if (mode == ForceMode.Force) {
				pendingAcceleration += force / mass;
			} else if (mode == ForceMode.Acceleration) {
				pendingAcceleration += force;
			} else if (mode == ForceMode.Impulse) {
				pendingVelocity += force / mass;
			} else {
				pendingVelocity += force;
			}
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1f - away.magnitude / explosionRadius) : 1f;
			AddForce(away.normalized * explosionForce * falloff);
		}

		public void WakeUp() {
			asleep = false;
		}

		public void Sleep() {
			asleep = true;
			velocity = Vector3.zero;
		}

		internal void Integrate(float dt) {
			if (isKinematic || asleep) {
				pendingAcceleration = pendingVelocity = Vector3.zero;
				return;
			}
			ConstantForce constant = GetComponent<ConstantForce>();
			Vector3 acceleration = pendingAcceleration + (useGravity ? Physics.gravity : Vector3.zero);
			// The constant force is found through GetComponent, which ignores its enabled flag, so
			// a disabled ConstantForce still pushes the body here, unlike Unity, where a disabled
			// one applies nothing; only its force is read.
			if (constant != null) {
				acceleration += constant.force / mass;
			}
			velocity += acceleration * dt + pendingVelocity;
			pendingAcceleration = pendingVelocity = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public sealed class ConstantForce : Behaviour {
		public Vector3 force;
	}

	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;

		public virtual Bounds bounds {
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public sealed class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				float size = 2 * radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
				return new Bounds(transform.position + transform.rotation * Vector3.Scale(scale, center), new Vector3(size, size, size));
			}
		}
	}

	public sealed class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				Vector3 s = Vector3.Scale(scale, size);
				// The box's size is scaled but not rotated, so a turned box keeps its unrotated
				// extents, unlike Unity, whose bounds grow to enclose the rotated box.
				return new Bounds(transform.position + transform.rotation * Vector3.Scale(scale, center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public struct ContactPoint {
		public Vector3 normal;
	}

	public sealed class Collision {
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 impactForceSum;
		public ContactPoint[] contacts;

		public GameObject gameObject {
			get { return collider.gameObject; }
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) {
			return mask.value;
		}

		public static implicit operator LayerMask(int value) {
			return new LayerMask { value = value };
		}

		static readonly string[] names = { "Default", "Player", "PlayerInvulnerable", "PlayerDead", "NoCollision", "AudioTrigger", "Triggers", "PlayerTrigger", "Consumable", "Collectables", "Walls", "EnemyObjects", "Breakable" };

		/// <summary>The project's layers: Default is 0, then the game's layers in their order.</summary>
		public static int NameToLayer(string layerName) {
			// Unknown names give -1, as in Unity, but here the game's layers start at 1, while
			// Unity reserves the low layers for built-in ones and places user layers from 8.
			return System.Array.IndexOf(names, layerName);
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<long> ignored = new HashSet<long>();
		static readonly Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();

		internal static void Reset() {
			gravity = new Vector3(0, -9.81f, 0);
			ignored.Clear();
			pairs.Clear();
		}

		static long key(Collider a, Collider b) {
			return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) {
			ignored.Add(key(collider1, collider2));
		}

		static List<Collider> colliders(int layerMask) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) {
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) {
					found.Add(c);
				}
			}
			return found;
		}

		internal static void Step(float dt) {
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody))) {
				body.Integrate(dt);
			}
			List<Collider> all = colliders(-1);
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					long k = key(a, b);
					// Any two overlapping colliders exchange messages here, even when neither has
					// a Rigidbody, unlike Unity, which needs a Rigidbody on at least one of them.
					if (a.gameObject == b.gameObject || ignored.Contains(k) || !a.bounds.Intersects(b.bounds)) {
						continue;
					}
					now.Add(k);
					if (!pairs.ContainsKey(k)) {
						pairs[k] = new[] { a, b };
						entered.Add(pairs[k]);
					} else if (!pairs[k][0].isTrigger && !pairs[k][1].isTrigger) {
						send(a, b, "OnCollisionStay");
						send(b, a, "OnCollisionStay");
					}
				}
			}
			foreach (Collider[] pair in entered) {
				bool trigger = pair[0].isTrigger || pair[1].isTrigger;
				send(pair[0], pair[1], trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				send(pair[1], pair[0], trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			foreach (long k in new List<long>(pairs.Keys)) {
				if (now.Contains(k)) {
					continue;
				}
				Collider[] pair = pairs[k];
				pairs.Remove(k);
				if (pair[0] && pair[1] && pair[0].gameObject.active && pair[1].gameObject.active) {
					bool trigger = pair[0].isTrigger || pair[1].isTrigger;
					send(pair[0], pair[1], trigger ? "OnTriggerExit" : "OnCollisionExit");
					send(pair[1], pair[0], trigger ? "OnTriggerExit" : "OnCollisionExit");
				}
			}
		}

		/// <summary>Tells self's object that other touches it.</summary>
		static void send(Collider self, Collider other, string message) {
			if (!self || !other) {
				return;
			}
			object argument = other;
			if (message.StartsWith("OnCollision")) {
				Rigidbody mine = self.rigidbody, theirs = other.rigidbody;
				Vector3 relative = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero);
				float mass = theirs != null ? theirs.mass : mine != null ? mine.mass : 1f;
				Vector3 normal = (self.bounds.center - other.bounds.center).normalized;
				argument = new Collision {
					collider = other,
					rigidbody = theirs,
					impactForceSum = relative * mass,
					contacts = new[] { new ContactPoint { normal = normal } }
				};
			}
			foreach (Component c in self.gameObject.components.ToArray()) {
				Engine.Send(c, message, argument);
			}
		}

		public static bool Raycast(Ray ray, float distance, int layerMask) {
			foreach (Collider c in colliders(layerMask)) {
				float hit;
				// The ray is tested against each collider's axis-aligned bounds, so a sphere is
				// hit like its enclosing box, unlike Unity, which tests the collider's real shape.
				if (c.bounds.IntersectRay(ray, out hit) && hit >= 0 && hit <= distance) {
					return true;
				}
			}
			return false;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask) {
			return OverlapSphere(position, radius, layerMask).Length > 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return OverlapSphere(position, radius, -1);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in colliders(layerMask)) {
				Bounds b = c.bounds;
				Vector3 nearest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				if ((nearest - position).sqrMagnitude <= radius * radius) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask) {
			List<RaycastHit> hits = new List<RaycastHit>();
			Ray ray = new Ray(origin, direction);
			foreach (Collider c in colliders(layerMask)) {
				Bounds b = c.bounds;
				b.Expand(2 * radius);
				float hit;
				if (b.IntersectRay(ray, out hit) && hit <= distance) {
					hits.Add(new RaycastHit { collider = c });
				}
			}
			return hits.ToArray();
		}
	}

	public enum ConfigurableJointMotion {
		Locked,
		Limited
	}

	public struct SoftJointLimit {
		public float limit;
		public float spring;
		public float damper;
	}

	/// <summary>Joints hold their values; the plain physics does not solve them.</summary>
	public class Joint : Component {
		public Vector3 anchor;
		public Vector3 axis;
		public Rigidbody connectedBody;
	}

	public sealed class ConfigurableJoint : Joint {
		public ConfigurableJointMotion xMotion, yMotion, zMotion;
		public ConfigurableJointMotion angularXMotion, angularYMotion, angularZMotion;
		public SoftJointLimit linearLimit;
		public bool configuredInWorldSpace;
	}

	public sealed class SpringJoint : Joint {
		public float spring;
		public float damper;
		public float minDistance;
		public float maxDistance;
	}
}
