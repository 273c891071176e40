// Part of the plain stand-in for the Unity engine: box and sphere colliders, rigidbodies, raycasts and trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		[NonSerialized] internal readonly HashSet<Collider> overlaps = new HashSet<Collider>(ReferenceEqualityComparer.Instance);

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// Distance along a normalized ray to where it enters this collider; false when missed,
		// behind, or when the origin lies inside.
		internal virtual bool Intersect(Ray ray, out float distance) {
			Bounds b = bounds;
			Vector3 lo = b.min, hi = b.max, o = ray.origin, d = ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0f;
			for (int axis = 0; axis < 3; axis++) {
				float oa = Axis(o, axis), da = Axis(d, axis), min = Axis(lo, axis), max = Axis(hi, axis);
				if (Math.Abs(da) < 1e-12f) {
					if (oa < min || oa > max) return false;
					continue;
				}
				float t1 = (min - oa) / da, t2 = (max - oa) / da;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			if (near < 0f) return false;
			distance = near;
			return true;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 scale = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, scale));
			}
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		internal float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		public override Bounds bounds {
			get { float r = worldRadius; return new Bounds(worldCenter, new Vector3(r, r, r) * 2f); }
		}

		internal override bool Intersect(Ray ray, out float distance) {
			distance = 0f;
			float r = worldRadius;
			Vector3 oc = ray.origin - worldCenter;
			float c = Vector3.Dot(oc, oc) - r * r;
			if (c < 0f) return false;
			float b = Vector3.Dot(oc, ray.direction);
			if (b > 0f) return false;
			float disc = b * b - c;
			if (disc < 0f) return false;
			distance = Math.Max(0f, -b - (float)Math.Sqrt(disc));
			return true;
		}
	}

	/// <summary>
	/// This Rigidbody holds no data and is never simulated, so there is no gravity, velocity or
	/// movement as in Unity. Step only looks it up on a collider or its parents to decide which
	/// pairs send messages and which pairs share a body.
	/// </summary>
	public class Rigidbody : Component {}

	public struct Ray {
		Vector3 rayOrigin;
		Vector3 rayDirection;

		public Ray(Vector3 origin, Vector3 direction) {
			rayOrigin = origin;
			rayDirection = direction.normalized;
		}

		public Vector3 origin { get { return rayOrigin; } }
		public Vector3 direction { get { return rayDirection; } }
	}

	public struct RaycastHit {
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision {
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics {
		static List<Collider> lastLive = new List<Collider>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			if (ray.direction.sqrMagnitude == 0f) return false;
			Collider nearest = null;
			float best = maxDistance;
			foreach (Collider c in LiveColliders()) {
				float d;
				if (c.Intersect(ray, out d) && d <= best && (nearest == null || d < best)) { nearest = c; best = d; }
			}
			if (nearest == null) return false;
			hitInfo.collider = nearest;
			hitInfo.distance = best;
			return true;
		}

		static List<Collider> LiveColliders() {
			List<Collider> live = new List<Collider>();
			foreach (GameObject go in Host.SceneObjects()) {
				if (!go.inScene || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) live.Add(col);
			}
			return live;
		}

		static bool IsLive(Collider c) { return !c.destroyed && c.enabled && !c.gameObject.destroyed && c.gameObject.activeInHierarchy; }

		static Rigidbody AttachedRigidbody(Collider c) {
			for (Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
				if (body != null) return body;
			}
			return null;
		}

		static bool Overlap(Collider a, Collider b) {
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa != null && sb != null) {
				float r = sa.worldRadius + sb.worldRadius;
				return (sa.worldCenter - sb.worldCenter).sqrMagnitude < r * r;
			}
			if (sa != null) return SphereBox(sa, b.bounds);
			if (sb != null) return SphereBox(sb, a.bounds);
			Bounds x = a.bounds, y = b.bounds;
			Vector3 xl = x.min, xh = x.max, yl = y.min, yh = y.max;
			return xl.x < yh.x && xh.x > yl.x && xl.y < yh.y && xh.y > yl.y && xl.z < yh.z && xh.z > yl.z;
		}

		static bool SphereBox(SphereCollider s, Bounds box) {
			Vector3 c = s.worldCenter, lo = box.min, hi = box.max;
			Vector3 closest = new Vector3(Mathf.Clamp(c.x, lo.x, hi.x), Mathf.Clamp(c.y, lo.y, hi.y), Mathf.Clamp(c.z, lo.z, hi.z));
			float r = s.worldRadius;
			return (closest - c).sqrMagnitude < r * r;
		}

		// Once a frame: trigger and collision enter messages for pairs that began to overlap.
		internal static void Step() {
			List<Collider> live = LiveColliders();
			HashSet<Collider> liveSet = new HashSet<Collider>(live, ReferenceEqualityComparer.Instance);
			foreach (Collider c in lastLive) if (!liveSet.Contains(c)) c.overlaps.Clear();
			foreach (Collider c in live) c.overlaps.RemoveWhere(other => !liveSet.Contains(other));
			lastLive = live;

			Rigidbody[] bodies = new Rigidbody[live.Count];
			for (int i = 0; i < live.Count; i++) bodies[i] = AttachedRigidbody(live[i]);

			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					if (a.gameObject == (object)b.gameObject) continue;
					if (bodies[i] != null && bodies[i] == (object)bodies[j]) continue;
					// Here a pair with a trigger counts even when neither collider has a
					// Rigidbody, unlike Unity, where a trigger message needs a Rigidbody on at
					// least one of the two.
					bool counts = a.isTrigger || b.isTrigger || bodies[i] != null || bodies[j] != null;
					bool now = counts && Overlap(a, b);
					bool was = a.overlaps.Contains(b);
					if (now && !was) {
						a.overlaps.Add(b);
						b.overlaps.Add(a);
						entered.Add(new KeyValuePair<Collider, Collider>(a, b));
					} else if (!now && was) {
						a.overlaps.Remove(b);
						b.overlaps.Remove(a);
					}
				}
			}

			foreach (KeyValuePair<Collider, Collider> pair in entered) {
				bool trigger = pair.Key.isTrigger || pair.Value.isTrigger;
				Send(pair.Key, pair.Value, trigger);
				Send(pair.Value, pair.Key, trigger);
			}
		}

		static void Send(Collider to, Collider other, bool trigger) {
			if (!IsLive(to) || !IsLive(other)) return;
			object arg = trigger ? other : (object)new Collision(other);
			string method = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Host.Call(c, method, arg, true);
		}
	}
}
