// Stand-in for the Unity engine (physics): colliders and bodies keep the values set on them; nothing moves by itself.
// Raycasts and point tests are answered by plain geometry against the colliders that exist.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }
	public enum ForceMode2D { Impulse }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		/// <summary>
		/// Unity gives the attached rigidbody's object and transform when there is one; here both
		/// always come from the collider.
		/// </summary>
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public PhysicMaterial material { get; set; }
		/// <summary>
		/// SphereCollider and CapsuleCollider keep this zero-size box. CapsuleCollider also keeps
		/// the base Cast, which never hits, so capsules never block raycasts here, unlike Unity.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d = 0; Vector3 n = Vector3.zero;
			bool hit = enabled && Cast(ray, out d, out n) && d <= maxDistance;
			hitInfo = hit ? new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this } : new RaycastHit();
			return hit;
		}
		// Distance along the ray (direction of length 1) to this collider, or false.
		internal virtual bool Cast(Ray ray, out float distance, out Vector3 normal) { distance = 0; normal = Vector3.zero; return false; }

		// The ray in this collider's local space; a local distance divided by scale is the world distance.
		internal Ray LocalRay(Ray ray, out float scale)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			scale = d.magnitude;
			return new Ray(o, d);
		}
		internal Vector3 WorldNormal(Vector3 localPoint, Vector3 localNormal) { return (transform.TransformPoint(localPoint + localNormal) - transform.TransformPoint(localPoint)).normalized; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		// The box in world space (axis-aligned, of the scaled size).
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			float scale;
			Ray r = LocalRay(ray, out scale);
			Vector3 o = r.origin - center, d = r.direction, h = size * 0.5f;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = 0;
			distance = 0; normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f) { if (Mathf.Abs(o[i]) > h[i]) return false; continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tMin) { tMin = t1; axis = i; }
				tMax = Mathf.Min(tMax, t2);
			}
			if (tMin > tMax || tMin < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1 : 1;
			distance = tMin / scale;
			normal = WorldNormal(r.origin + d * tMin, n);
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			float b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0));
			normal = (ray.GetPoint(distance) - c).normalized;
			return disc >= 0 && distance >= 0;
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		// The world-space box around the mesh's vertices.
		public override Bounds bounds
		{
			get
			{
				if (sharedMesh == null || sharedMesh.vertices.Length == 0) return base.bounds;
				Vector3 min = transform.TransformPoint(sharedMesh.vertices[0]), max = min;
				foreach (Vector3 v in sharedMesh.vertices) { Vector3 w = transform.TransformPoint(v); min = Vector3.Min(min, w); max = Vector3.Max(max, w); }
				Bounds b = new Bounds();
				b.SetMinMax(min, max);
				return b;
			}
		}
		// Nearest triangle of the mesh that the ray meets from either side.
		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			// Unity's raycasts pass through the back faces of a mesh collider by default; here
			// both sides stop the ray.
			distance = float.PositiveInfinity; normal = Vector3.zero;
			if (sharedMesh == null) return false;
			float scale;
			Ray r = LocalRay(ray, out scale);
			Vector3[] v = sharedMesh.vertices;
			int[] tri = sharedMesh.triangles;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a;
				Vector3 p = Vector3.Cross(r.direction, e2);
				float det = Vector3.Dot(e1, p);
				if (Mathf.Abs(det) < 1e-9f) continue;
				Vector3 s = r.origin - a;
				float u = Vector3.Dot(s, p) / det;
				Vector3 q = Vector3.Cross(s, e1);
				float w = Vector3.Dot(r.direction, q) / det, t = Vector3.Dot(e2, q) / det;
				if (u < 0 || w < 0 || u + w > 1 || t < 0 || t >= distance) continue;
				distance = t;
				Vector3 n = Vector3.Cross(e1, e2).normalized;
				normal = WorldNormal(r.origin + r.direction * t, Vector3.Dot(n, r.direction) > 0 ? -n : n);
			}
			distance /= scale;
			return !float.IsPositiveInfinity(distance);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		// The velocity change a force of this mode gives over one fixed step.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The change lands on velocity at once. Unity keeps added forces until its next
			// physics step, so there velocity read right after AddForce still shows the old value.
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 s = transform.lossyScale;
			Vector2 c = (Vector2)transform.TransformPoint(offset);
			return (point - c).magnitude <= radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1f;
		/// <summary>
		/// The change lands on velocity at once, not at the next physics step as in Unity. Only
		/// Impulse exists in this enum, and it is 0 here rather than Unity's 1.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit h;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, out h, best)) continue;
				best = h.distance; found = true; hitInfo = h;
			}
			return found;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point) { return System.Array.Find(Object.FindObjectsOfType<Collider2D>(), c => c.OverlapPoint(point)); }
	}

	public struct ClothSphereColliderPair
	{
		public ClothSphereColliderPair(SphereCollider a, SphereCollider b) { first = a; second = b; }
		public SphereCollider first { get; set; }
		public SphereCollider second { get; set; }
	}

	public class Cloth : Component
	{
		public bool enabled { get; set; } = true;
		public Vector3 externalAcceleration { get; set; }
		public ClothSphereColliderPair[] sphereColliders { get; set; } = new ClothSphereColliderPair[0];
	}
}
