// Stand-in for UnityEngine (Unity 4): Physics, Rigidbody, the colliders, Collision, RaycastHit. Plain physics:
// bodies integrated each fixed step, colliders as axis-aligned boxes. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	/// <summary>
	/// In this stub, bodies have no drag and never sleep. Mass only scales AddForce, and a
	/// collision only moves the body and zeroes one velocity component (PushOut below). It never
	/// changes angular velocity, unlike Unity's solver.
	/// </summary>
	public class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> all = new List<Rigidbody>();
		internal Vector3 accel, deltaV, moved;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;

		public Rigidbody() { all.Add(this); }

		// Applied at the next fixed step.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: accel += force / mass; break;
				case ForceMode.Acceleration: accel += force; break;
				case ForceMode.Impulse: deltaV += force / mass; break;
				case ForceMode.VelocityChange: deltaV += force; break;
			}
		}
	}

	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();
		static long count;
		internal readonly long id = ++count;
		bool enabledField = true;

		public bool isTrigger;

		public Collider() { all.Add(this); }

		public bool enabled { get { return enabledField; } set { enabledField = value; } }

		// The collider's box in its object's local space.
		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

		// The world box: the local box's corners through the transform (rotation and scale included).
		public Bounds bounds
		{
			get
			{
				Vector3 c, s;
				LocalBox(out c, out s);
				Transform t = transform;
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = t.TransformPoint(c + Vector3.Scale(s * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
					lo = Vector3.Min(lo, p);
					hi = Vector3.Max(hi, p);
				}
				return Bounds.FromMinMax(lo, hi);
			}
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentField)
				{
					Rigidbody rb = t.go.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float t;
			if (!Physics.RayBox(ray, bounds, out t) || t > maxDistance) return false;
			hitInfo = new RaycastHit(this);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = Vector3.one * (2f * radius);
			s[direction] = Math.Max(height, 2f * radius);
		}
	}

	/// <summary>
	/// This stub's hit holds only the collider: there is no point, normal or distance as Unity's
	/// RaycastHit has, so a caller reading those gets nothing here.
	/// </summary>
	public struct RaycastHit
	{
		Collider hitCollider;

		internal RaycastHit(Collider c) { hitCollider = c; }

		public Collider collider { get { return hitCollider; } }
	}

	/// <summary>
	/// Only the other object is given; Unity's Collision also carries contact points and relative
	/// velocity, which this stub does not have.
	/// </summary>
	public class Collision
	{
		readonly Collider other;

		internal Collision(Collider other) { this.other = other; }

		public GameObject gameObject { get { Rigidbody rb = other.attachedRigidbody; return rb != null ? rb.gameObject : other.gameObject; } }
	}

	public static class Physics
	{
		internal static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		public static Vector3 gravity = defaultGravity;

		class Contact
		{
			public Collider a, b;
			public bool trigger;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		// The nearest enabled collider of an active object the ray enters (triggers too, as Unity 4).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			Collider best = null;
			float bestT = distance;
			foreach (Collider c in all.ToArray())
			{
				if (!Usable(c)) continue;
				float t;
				if (RayBox(ray, c.bounds, out t) && t <= bestT) { best = c; bestT = t; }
			}
			if (best == null) return false;
			hitInfo = new RaycastHit(best);
			return true;
		}

		// Where the ray enters the box; a box around the ray's origin is not hit.
		internal static bool RayBox(Ray ray, Bounds b, out float t)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			double enter = double.NegativeInfinity, exit = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { t = 0f; return false; }
					continue;
				}
				double t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { double s = t1; t1 = t2; t2 = s; }
				enter = Math.Max(enter, t1);
				exit = Math.Min(exit, t2);
			}
			t = (float)enter;
			return enter <= exit && enter >= 0;
		}

		static bool Usable(Collider c)
		{
			return !c.destroyed && c.enabled && c.go != null && c.go.live && !c.go.destroyed && c.go.activeInHierarchy;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}

		internal static void Reset()
		{
			gravity = defaultGravity;
			contacts.Clear();
			all.Clear();
			Rigidbody.all.Clear();
		}

		static List<Collider> all { get { return Collider.all; } }

		// One fixed step: move the bodies, then find the overlapping pairs, push solid bodies out, send the messages.
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Rigidbody.all.ToArray())
			{
				if (rb.destroyed || rb.go == null || !rb.go.live || !rb.go.activeInHierarchy) continue;
				Vector3 dv = rb.deltaV, acc = rb.accel;
				rb.deltaV = rb.accel = Vector3.zero;
				rb.moved = Vector3.zero;
				if (rb.isKinematic) continue;
				Vector3 v = rb.velocity + dv + (acc + (rb.useGravity ? gravity : Vector3.zero)) * dt;
				rb.velocity = v;
				rb.moved = v * dt;
				rb.transform.position += rb.moved;
				Vector3 w = rb.angularVelocity;
				if (w.sqrMagnitude > 1e-12f)
					rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * rb.transform.rotation;
			}

			List<Collider> cols = new List<Collider>();
			foreach (Collider c in all) if (Usable(c)) cols.Add(c);
			int n = cols.Count;
			Bounds[] box = new Bounds[n];
			Rigidbody[] body = new Rigidbody[n];
			for (int i = 0; i < n; i++) { box[i] = cols[i].bounds; body[i] = cols[i].attachedRigidbody; }

			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			for (int i = 0; i < n; i++)
			{
				if (body[i] == null) continue;
				for (int j = 0; j < n; j++)
				{
					if (j == i || (body[j] != null && j < i) || ReferenceEquals(body[i], body[j])) continue;
					if (!Overlap(box[i], box[j])) continue;
					bool trigger = cols[i].isTrigger || cols[j].isTrigger;
					if (!trigger)
					{
						bool di = !body[i].isKinematic, dj = body[j] != null && !body[j].isKinematic;
						if (!di && !dj) continue;
						if (di) PushOut(body[i], i, j, box, body);
						else PushOut(body[j], j, i, box, body);
					}
					Collider a = cols[i], b = cols[j];
					if (a.id > b.id) { Collider s = a; a = b; b = s; }
					now[(a.id << 32) | b.id] = new Contact { a = a, b = b, trigger = trigger };
				}
			}

			Dictionary<long, Contact> before = contacts;
			contacts = now;
			// A collider that an earlier message of this step turned off or destroyed sends no more.
			foreach (KeyValuePair<long, Contact> kv in now)
				if (Usable(kv.Value.a) && Usable(kv.Value.b)) Notify(kv.Value, before.ContainsKey(kv.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<long, Contact> kv in before)
				if (!now.ContainsKey(kv.Key) && Usable(kv.Value.a) && Usable(kv.Value.b)) Notify(kv.Value, "Exit");
		}

		// Sets body a's box (and the body) back out of box b: on top of it when it came from above or stands
		// at most a step below its top, as up a slope of short boxes (no downward speed left), under it when it came
		// from below, else out sideways.
		static void PushOut(Rigidbody rb, int a, int b, Bounds[] box, Rigidbody[] body)
		{
			const float eps = 0.001f, Step = 3f;
			Bounds A = box[a], B = box[b];
			Vector3 a0 = A.min, a1 = A.max, b0 = B.min, b1 = B.max, m = rb.moved, v = rb.velocity;
			bool top = a0.y - m.y >= b1.y - eps || a0.y >= b1.y - Step;
			bool under = !top && (a1.y - m.y <= b0.y + eps || A.center.y <= b0.y);
			bool side = false;
			if (!top && !under)
			{
				side = a1.x - m.x <= b0.x + eps || a0.x - m.x >= b1.x - eps;
				if (!side)
				{
					float ox = Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x), oy = Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y);
					side = ox < oy;
					if (!side) { top = A.center.y >= B.center.y; under = !top; }
				}
			}
			Vector3 d = Vector3.zero;
			if (top) { d.y = b1.y - a0.y; if (v.y < 0f) v.y = 0f; }
			else if (under) { d.y = b0.y - a1.y; if (v.y > 0f) v.y = 0f; }
			else if (A.center.x <= B.center.x) { d.x = b0.x - a1.x; if (v.x > 0f) v.x = 0f; }
			else { d.x = b1.x - a0.x; if (v.x < 0f) v.x = 0f; }
			rb.velocity = v;
			if (d == Vector3.zero) return;
			rb.transform.position += d;
			for (int k = 0; k < box.Length; k++)
				if (ReferenceEquals(body[k], rb)) box[k].center += d;
		}

		static void Notify(Contact c, string phase)
		{
			if (c.trigger)
			{
				Deliver(c.a, "OnTrigger" + phase, c.b);
				Deliver(c.b, "OnTrigger" + phase, c.a);
				return;
			}
			Deliver(c.a, "OnCollision" + phase, new Collision(c.b));
			Deliver(c.b, "OnCollision" + phase, new Collision(c.a));
		}

		// To the scripts of the collider's object and of its body's object, disabled scripts included (as Unity).
		static void Deliver(Collider self, string message, object arg)
		{
			if (self.destroyed || self.go == null) return;
			Rigidbody rb = self.attachedRigidbody;
			DeliverTo(self.go, message, arg);
			if (rb != null && !ReferenceEquals(rb.go, self.go)) DeliverTo(rb.go, message, arg);
		}

		static void DeliverTo(GameObject g, string message, object arg)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Messages.Deliver(c, message, true, arg);
		}
	}
}
