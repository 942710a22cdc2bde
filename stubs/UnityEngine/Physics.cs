// Stand-in of the Unity engine's physics: axis-aligned box colliders, trigger and collision
// enter/exit by overlap each fixed step (sent to the collider's object and its Rigidbody's object),
// a Rigidbody's solid collider pushed out of a solid collider without one, Raycast with layer
// masks, and a Rigidbody that keeps velocities and turns by its torque.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size;
		public override Bounds bounds
		{
			get
			{
				Renderer r = GetComponent<Renderer>();
				if (size == Vector3.zero && r != null) return r.bounds;
				Vector3 s = size == Vector3.zero ? Vector3.one : size;
				return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, s));
			}
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored: no step moves the body by it, whereas Unity's physics moves a
		/// non-kinematic body by its velocity every fixed step.
		/// </summary>
		public Vector3 velocity;
		public Vector3 angularVelocity;
		/// <summary>
		/// The torque goes straight into angular velocity over one fixed step, with no inertia,
		/// where Unity by default divides it by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime; }
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Colliders() { return Engine.Active<Collider>().FindAll(c => c.enabled); }

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
		}

		// One fixed step: bodies turn by their angular velocity, overlaps begin and end, and a body
		// inside a solid collider without one is pushed back out.
		internal static void Step()
		{
			foreach (GameObject go in Engine.Objects().ToArray())
			{
				Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				// Radians per second become degrees for this step, and angular velocity never
				// lessens here, whereas Unity damps it by the body's angular drag.
				if (rb != null && rb.angularVelocity != Vector3.zero) rb.transform.Rotate(rb.angularVelocity * (Time.fixedDeltaTime * 57.29578f));
			}
			List<Collider> all = Colliders();
			Bounds[] box = all.ConvertAll(c => c.bounds).ToArray();
			Rigidbody[] body = all.ConvertAll(c => c.attachedRigidbody).ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					if ((body[i] == null && body[j] == null) || body[i] == body[j]) continue;
					if (Overlap(box[i], box[j])) now.Add(Tuple.Create(all[i], all[j]));
				}
			foreach (Tuple<Collider, Collider> pair in now)
				if (!pair.Item1.isTrigger && !pair.Item2.isTrigger)
				{
					PushOut(pair.Item1, pair.Item2);
					PushOut(pair.Item2, pair.Item1);
				}
			foreach (Tuple<Collider, Collider> pair in now)
				if (!touching.Contains(pair)) Notify(pair, "Enter");
			foreach (Tuple<Collider, Collider> pair in new List<Tuple<Collider, Collider>>(touching))
				if (!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2)) Notify(pair, "Exit");
			touching.Clear();
			foreach (Tuple<Collider, Collider> pair in now)
				if (Alive(pair.Item1) && Alive(pair.Item2)) touching.Add(pair);
		}

		// A body's collider leaves a solid without a body along the axis of the shallowest overlap.
		static void PushOut(Collider moving, Collider solid)
		{
			if (moving.attachedRigidbody == null || solid.attachedRigidbody != null) return;
			Bounds a = moving.bounds, b = solid.bounds;
			float x = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
			float y = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
			float z = Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z);
			if (x <= 0 || y <= 0 || z <= 0) return;
			Vector3 push;
			if (x <= y && x <= z) push = new Vector3(a.center.x < b.center.x ? -x : x, 0, 0);
			else if (y <= z) push = new Vector3(0, a.center.y < b.center.y ? -y : y, 0);
			else push = new Vector3(0, 0, a.center.z < b.center.z ? -z : z);
			moving.attachedRigidbody.transform.position += push;
		}

		static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		// A trigger pair tells its trigger side first; the other side is told even when the first
		// handler has deactivated its own object.
		static void Notify(Tuple<Collider, Collider> pair, string phase)
		{
			bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
			Collider first = pair.Item2.isTrigger && !pair.Item1.isTrigger ? pair.Item2 : pair.Item1;
			Collider second = first == pair.Item1 ? pair.Item2 : pair.Item1;
			if (!Alive(first) || !Alive(second)) return;
			Tell(first, second, trigger, phase);
			if (Alive(second)) Tell(second, first, trigger, phase);
		}

		static void Tell(Collider self, Collider other, bool trigger, string phase)
		{
			object arg = trigger ? (object)other : new Collision { collider = other };
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			Engine.Send(self.gameObject, message, new[] { arg });
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) Engine.Send(body.gameObject, message, new[] { arg });
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float near = 0, far = best;
				if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
					|| !Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far) || near <= 0) continue;
				best = near;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			near = Math.Max(near, t1);
			far = Math.Min(far, t2);
			return near <= far;
		}
	}
}
