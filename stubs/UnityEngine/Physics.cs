// Stand-in for Unity's physics, kept plain: bodies move in straight lines by their velocity (no gravity), a
// body with no wheels slides to a stop, wheels drive, brake and steer their body, axis-aligned boxes overlap
// and send collision and trigger messages (the contact normal along the axis they met on), a box with no body
// (a wall) holds bodies out, two bodies pass through each other, and rays and spheres find boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64 }

	public class PhysicMaterial : Object { }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity, centerOfMass;
		public RigidbodyConstraints constraints;
		[NonSerialized] Vector3 force;
		/// <summary>What the road takes from the speed of a body with no wheels, in m/s² (a car sliding on asphalt).</summary>
		const float slideDeceleration = 8f;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += f / mass; else force += f;
		}

		/// <summary>An impulse away from the point, fading to nothing at the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
		{
			Vector3 d = position - explosionPosition;
			float dist = d.magnitude;
			if (dist >= explosionRadius) return;
			Vector3 dir = dist > 1e-4f ? d / dist : Vector3.up;
			velocity += dir * (explosionForce * (1 - dist / explosionRadius) / mass);
		}

		public void MovePosition(Vector3 p) => position = p;
		public void MoveRotation(Quaternion q) => transform.rotation = q;

		internal void Step(float dt)
		{
			var wheels = GetComponentsInChildren<WheelCollider>().Where(w => w.attachedRigidbody == this && w.gameObject.activeInHierarchy).ToList();
			if (wheels.Count > 0)
			{
				Vector3 fwd = transform.forward;
				float speed = Vector3.Dot(velocity, fwd);
				speed += wheels.Sum(w => w.motorTorque / w.radius) / mass * dt;
				float brake = wheels.Sum(w => w.brakeTorque / w.radius) / mass * dt;
				speed = speed > 0 ? Math.Max(0, speed - brake) : Math.Min(0, speed + brake);
				var front = wheels.Where(w => (Quaternion.Inverse(transform.rotation) * (w.transform.position - position)).z > 0).ToList();
				if (front.Count > 0)
				{
					// Turns the heading by the mean front steer angle, in proportion to the speed.
					float yaw = front.Average(w => w.steerAngle) * speed * dt / WheelCollider.turnLength;
					transform.rotation = Quaternion.AngleAxis(yaw, transform.up) * transform.rotation;
				}
				velocity = transform.forward * speed;
			}
			else
			{
				// With no wheels under it the body slides on the road and loses speed to it, down to a stop.
				float speed = velocity.magnitude;
				velocity = speed > slideDeceleration * dt ? velocity * (1 - slideDeceleration * dt / speed) : Vector3.zero;
			}
			velocity += force / mass * dt;
			force = Vector3.zero;
			position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds => new Bounds(transform.position + center, size);
	}

	/// <summary>Never overlaps; drives, brakes and steers the body above it (see Rigidbody.Step).</summary>
	public class WheelCollider : Collider
	{
		/// <summary>Length over which the mean front steer angle turns the heading: degrees per second = angle x speed / this.</summary>
		internal const float turnLength = 4f;
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle;
		public float rpm
		{
			get
			{
				var body = attachedRigidbody;
				if (body == null) return 0;
				return Vector3.Dot(body.velocity, body.transform.forward) / (2 * (float)Math.PI * radius) * 60;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<BoxCollider> Boxes(int mask) => Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
			.SelectMany(g => g.components.OfType<BoxCollider>().Where(c => !c.destroyed)).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(origin, direction, out hitInfo, maxDistance, -1);

		/// <summary>The nearest non-trigger box along the ray; a box the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (var box in Boxes(layerMask).Where(b => !b.isTrigger))
			{
				Bounds b = box.bounds;
				float tmin = float.MinValue, tmax = float.MaxValue;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = Get(origin, i), dir = Get(d, i), lo = Get(b.min, i), hi = Get(b.max, i);
					if (Math.Abs(dir) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > tmin) { tmin = t1; axis = i; }
					tmax = Math.Min(tmax, t2);
					miss = tmin > tmax;
				}
				if (miss || axis < 0 || tmin < 0 || tmin > maxDistance || tmin >= hitInfo.distance) continue;
				var normal = Vector3.zero;
				Set(ref normal, axis, Get(d, axis) > 0 ? -1 : 1);
				hitInfo = new RaycastHit { point = origin + d * tmin, normal = normal, distance = tmin, collider = box };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, -1);

		/// <summary>Colliders whose box comes within the radius, triggers included.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
			Boxes(layerMask).Where(c =>
			{
				Bounds b = c.bounds;
				float dx = Math.Max(0, Math.Max(b.min.x - position.x, position.x - b.max.x));
				float dy = Math.Max(0, Math.Max(b.min.y - position.y, position.y - b.max.y));
				float dz = Math.Max(0, Math.Max(b.min.z - position.z, position.z - b.max.z));
				return dx * dx + dy * dy + dz * dz <= radius * radius;
			}).ToArray<Collider>();

		static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
		static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }

		internal static void Reset() => touching.Clear();

		/// <summary>One fixed step: moves the bodies, then sends enter and stay messages for overlapping boxes and holds bodies out of walls.</summary>
		internal static void Step(float dt)
		{
			var before = Boxes(-1).ToDictionary(b => b, b => b.bounds);
			foreach (var body in Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				if (!body.destroyed) body.Step(dt);

			var boxes = Boxes(-1).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					Bounds ba = a.bounds, bb = b.bounds;
					float ox = Math.Min(ba.max.x, bb.max.x) - Math.Max(ba.min.x, bb.min.x);
					float oy = Math.Min(ba.max.y, bb.max.y) - Math.Max(ba.min.y, bb.min.y);
					float oz = Math.Min(ba.max.z, bb.max.z) - Math.Max(ba.min.z, bb.min.z);
					if (ox <= 0 || oy <= 0 || oz <= 0) continue;
					now.Add((a, b));
					bool stay = touching.Contains((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (stay) continue;
						Deliver(a, "OnTriggerEnter", b);
						Deliver(b, "OnTriggerEnter", a);
						continue;
					}
					var point = new Vector3(Math.Max(ba.min.x, bb.min.x) + ox / 2, Math.Max(ba.min.y, bb.min.y) + oy / 2, Math.Max(ba.min.z, bb.min.z) + oz / 2);
					int axis = ox <= oy && ox <= oz ? 0 : oy <= oz ? 1 : 2;
					// A fast body can sink deeper along the way it came than across it, so the boxes meet along an axis
					// on which they were apart before the step, where there is one.
					if (before.TryGetValue(a, out var pa) && before.TryGetValue(b, out var pb))
						for (int k = 0; k < 3; k++)
							if (Get(pa.max, k) <= Get(pb.min, k) || Get(pb.max, k) <= Get(pa.min, k)) axis = k;
					var normal = Vector3.zero;
					Set(ref normal, axis, Get(ba.center, axis) >= Get(bb.center, axis) ? 1 : -1);
					string message = stay ? "OnCollisionStay" : "OnCollisionEnter";
					Deliver(a, message, Hit(b, point, normal));
					Deliver(b, message, Hit(a, point, -normal));
					// A box with no body (a wall) holds a body out: it is moved back along that axis.
					float depth = axis == 0 ? ox : axis == 1 ? oy : oz;
					if (rb == null) ra.position += normal * depth;
					else if (ra == null) rb.position -= normal * depth;
				}
			touching = now;
		}

		static Collision Hit(Collider other, Vector3 point, Vector3 normal) => new Collision
		{
			gameObject = other.gameObject, transform = other.transform, collider = other, rigidbody = other.attachedRigidbody,
			contacts = new[] { new ContactPoint { point = point, normal = normal } }
		};

		/// <summary>To the scripts on the collider's object and on its body's object.</summary>
		static void Deliver(Collider c, string message, object arg)
		{
			Engine.Send(c.gameObject, message, arg);
			var body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) Engine.Send(body.gameObject, message, arg);
		}
	}
}
