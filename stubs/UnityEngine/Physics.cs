// Stand-in for Unity's UnityEngine.Physics queries (Raycast, SphereCast) with Ray, RaycastHit and the Sphere and Box
// colliders the game's objects carry: real geometry against the colliders of active GameObjects, in world space
// (scale included), nearest hit first. As in Unity, a collider that the ray starts inside, or that the swept sphere
// already overlaps, is not reported, and the default layer mask leaves out layer 2 (Ignore Raycast).
using System;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }

		internal Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;

		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public float distance { get { return m_Distance; } }
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public abstract class Collider : Component
	{
		// The distance along the unit direction dir from o at which a sphere of the given radius (0 for a
		// ray) first touches this collider, with the contact point and the surface normal there.
		internal abstract bool Cast(Vector3 o, Vector3 dir, float radius, out float t, out Vector3 point, out Vector3 normal);

	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;

		internal override bool Cast(Vector3 o, Vector3 dir, float r, out float t, out Vector3 point, out Vector3 normal)
		{
			Matrix4x4 l = transform.localToWorldMatrix;
			Vector3 c = l.MultiplyPoint3x4(m_Center);
			// The world radius grows with the largest axis of the scale, as in Unity.
			float s = Math.Max(l.MultiplyVector(Vector3.right).magnitude,
				Math.Max(l.MultiplyVector(Vector3.up).magnitude, l.MultiplyVector(new Vector3(0f, 0f, 1f)).magnitude));
			float worldRadius = Math.Abs(m_Radius) * s;
			t = 0f; point = normal = Vector3.zero;
			if (!Physics.RaySphere(o, dir, c, worldRadius + r, out t))
				return false;
			normal = (o + dir * t - c).normalized;
			point = c + normal * worldRadius;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override bool Cast(Vector3 o, Vector3 dir, float r, out float t, out Vector3 point, out Vector3 normal)
		{
			// The box as world centre, unit axes and half extents.
			Matrix4x4 l = transform.localToWorldMatrix;
			Vector3 c = l.MultiplyPoint3x4(m_Center);
			Vector3[] axis = new Vector3[3];
			float[] half = new float[3];
			for (int i = 0; i < 3; i++)
			{
				Vector3 unit = new Vector3(i == 0 ? 1f : 0f, i == 1 ? 1f : 0f, i == 2 ? 1f : 0f);
				Vector3 a = l.MultiplyVector(unit);
				float len = a.magnitude;
				axis[i] = len > 0f ? a / len : unit;
				half[i] = Math.Abs(m_Size[i] * 0.5f * len);
			}
			Vector3 lo = new Vector3(Vector3.Dot(o - c, axis[0]), Vector3.Dot(o - c, axis[1]), Vector3.Dot(o - c, axis[2]));
			Vector3 ld = new Vector3(Vector3.Dot(dir, axis[0]), Vector3.Dot(dir, axis[1]), Vector3.Dot(dir, axis[2]));
			Vector3 h = new Vector3(half[0], half[1], half[2]);
			t = 0f; point = normal = Vector3.zero;
			// The box grown by r: the three boxes grown along one axis, the twelve edge cylinders and the
			// eight corner spheres. Their nearest entry is where the sphere first touches the box.
			float best = float.PositiveInfinity;
			if (r > 0f && (lo - Physics.Closest(lo, h)).sqrMagnitude < r * r)
				return false;
			for (int i = 0; i < 3; i++)
			{
				Vector3 g = h;
				g[i] += r;
				float ti;
				if (Physics.RayBox(lo, ld, g, out ti) && ti < best)
					best = ti;
			}
			if (r > 0f)
			{
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z);
					float ti;
					if (Physics.RaySphere(lo, ld, corner, r, out ti) && ti < best)
						best = ti;
					for (int k = 0; k < 3; k++)
					{
						if (corner[k] > 0f)
							continue;
						if (Physics.RayCylinder(lo, ld, corner, k, 2f * h[k], r, out ti) && ti < best)
							best = ti;
					}
				}
			}
			if (float.IsPositiveInfinity(best))
				return false;
			t = best;
			Vector3 p = lo + ld * t;
			Vector3 q = Physics.Closest(p, h);
			Vector3 n = p - q;
			if (n.sqrMagnitude < 1E-12f)
			{
				// A ray (r = 0) lands on the face whose slab it entered last.
				int k = 0;
				float most = -1f;
				for (int i = 0; i < 3; i++)
				{
					float f = h[i] > 0f ? Math.Abs(p[i]) / h[i] : 0f;
					if (f > most) { most = f; k = i; }
				}
				n = Vector3.zero;
				n[k] = p[k] >= 0f ? 1f : -1f;
			}
			n = n.normalized;
			normal = (axis[0] * n.x + axis[1] * n.y + axis[2] * n.z).normalized;
			point = c + axis[0] * q.x + axis[1] * q.y + axis[2] * q.z;
			return true;
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Cast(ray.origin, ray.direction, 0f, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Cast(ray.origin, ray.direction, 0f, out hit, maxDistance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(origin, direction, radius, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
				return false;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c == null || !c.gameObject.activeInHierarchy || ((1 << c.gameObject.layer) & layerMask) == 0)
					continue;
				float t;
				Vector3 point, normal;
				if (!c.Cast(origin, dir, radius, out t, out point, out normal) || t > maxDistance)
					continue;
				if (!found || t < hitInfo.m_Distance)
				{
					hitInfo.m_Distance = t;
					hitInfo.m_Point = point;
					hitInfo.m_Normal = normal;
					hitInfo.m_Collider = c;
					found = true;
				}
			}
			return found;
		}

		// Entry distance of a ray into a sphere; false when it misses, or starts inside.
		internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float radius, out float t)
		{
			t = 0f;
			Vector3 m = o - c;
			float cc = Vector3.Dot(m, m) - radius * radius;
			if (cc < 0f)
				return false;
			float b = Vector3.Dot(m, d);
			if (b > 0f)
				return false;
			float dd = Vector3.Dot(d, d);
			float disc = b * b - dd * cc;
			if (disc < 0f)
				return false;
			t = (-b - (float)Math.Sqrt(disc)) / dd;
			return true;
		}

		// Entry distance of a ray into the centred box of half extents h; false when it misses, or starts inside.
		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 h, out float t)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1E-12f)
				{
					if (o[i] < -h[i] || o[i] > h[i])
					{
						t = 0f;
						return false;
					}
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
			}
			t = tmin;
			return tmin <= tmax && tmin >= 0f;
		}

		// Entry distance of a ray into the cylinder of the given radius round the segment from a along axis k
		// for length len (the side only: its ends lie inside the corner spheres).
		internal static bool RayCylinder(Vector3 o, Vector3 d, Vector3 a, int k, float len, float radius, out float t)
		{
			t = 0f;
			Vector3 m = o - a;
			m[k] = 0f;
			Vector3 dp = d;
			dp[k] = 0f;
			float aa = Vector3.Dot(dp, dp);
			float cc = Vector3.Dot(m, m) - radius * radius;
			if (aa < 1E-12f || cc < 0f)
				return false;
			float b = Vector3.Dot(m, dp);
			float disc = b * b - aa * cc;
			if (b > 0f || disc < 0f)
				return false;
			t = (-b - (float)Math.Sqrt(disc)) / aa;
			float along = o[k] + d[k] * t - a[k];
			return along >= 0f && along <= len;
		}

		// The point of the centred box of half extents h nearest to p.
		internal static Vector3 Closest(Vector3 p, Vector3 h)
		{
			return new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
		}
	}
}
