// Stand-in for the Unity engine: box colliders, raycasts, the collision and trigger messages, and plain cameras.
// Nothing moves by itself: the physics engine's motion is not rebuilt.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		// The box: centred on the object's world position, its world scale as size, axis-aligned.
		internal Vector3 min { get { return transform.position - Size * 0.5f; } }
		internal Vector3 max { get { return transform.position + Size * 0.5f; } }

		Vector3 Size {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}

		// The nearest Rigidbody on the object or its parents.
		internal Rigidbody body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r)
						return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class WheelCollider : Component
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;

		internal Collision(Collider self, Collider other)
		{
			collider = other;
			contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } };
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		// The nearest box along the ray; a box that holds the ray's origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction * (1 / direction.magnitude);
			float best = maxDistance;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (Collider c in Engine.Live<Collider>()) {
				Vector3 lo = c.min, hi = c.max;
				float[] a = { lo.x, lo.y, lo.z }, b = { hi.x, hi.y, hi.z };
				float near = 0, far = float.PositiveInfinity;
				bool inside = true;
				for (int i = 0; i < 3 && near <= far; i++) {
					inside &= o[i] >= a[i] && o[i] <= b[i];
					if (dir[i] == 0) {
						if (o[i] < a[i] || o[i] > b[i])
							far = -1;
						continue;
					}
					float t1 = (a[i] - o[i]) / dir[i], t2 = (b[i] - o[i]) / dir[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (!inside && near <= far && near <= best) {
					best = near;
					hit.collider = c;
					hit.point = origin + d * near;
				}
			}
			return hit.collider != null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}

		// Each frame: the collision and trigger messages of the boxes of two different bodies that overlap.
		internal static void Step()
		{
			List<Collider> all = Engine.Live<Collider>();
			List<Rigidbody> bodies = all.Select(c => c.body).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if ((ra == null && rb == null) || ra == rb || !Overlap(a, b))
						continue;
					now.Add((a, b));
					bool entered = !touching.Contains((a, b));
					if (a.isTrigger || b.isTrigger) {
						if (entered) {
							Send(a, "OnTriggerEnter", b);
							Send(b, "OnTriggerEnter", a);
						}
					} else {
						string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
						Send(a, message, new Collision(a, b));
						Send(b, message, new Collision(b, a));
					}
				}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && !a.isTrigger && !b.isTrigger && a && b) {
					Send(a, "OnCollisionExit", new Collision(a, b));
					Send(b, "OnCollisionExit", new Collision(b, a));
				}
			touching = now;
		}

		static void Send(Collider c, string message, object value)
		{
			Rigidbody body = c.body;
			Engine.Send(body ? body.gameObject : c.gameObject, message, value);
		}
	}

	// A plain projection: screen x, y are world x, y.
	public class Camera : Component
	{
		public static Camera main {
			get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public static Camera[] allCameras {
			get { return Engine.Live<Camera>().ToArray(); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		// Along +z, from in front of everything.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, -10000), Vector3.forward);
		}
	}
}
