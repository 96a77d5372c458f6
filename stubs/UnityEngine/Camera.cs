// Stand-in for Unity's UnityEngine.Camera and RectTransformUtility: screen/world conversion for perspective and
// orthographic cameras that fill the screen (Screen.width x Screen.height), looking along their transform's forward
// (+z), as in Unity. Camera.main is the first enabled Camera on an active GameObject named "Main Camera" (Unity's
// name for the camera tagged MainCamera; the stand-in has no tags); null when there is none, as in Unity.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] float m_NearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.name == "Main Camera")
						return c;
				return null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the view's size at depth z, in world units.
		Vector2 HalfExtent(float z)
		{
			float h = m_Orthographic ? m_OrthographicSize : z * (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad * 0.5f);
			return new Vector2(h * aspect, h);
		}

		// Pixels from the bottom left; z is the depth in world units in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 e = HalfExtent(p.z);
			return new Vector3((0.5f + 0.5f * p.x / e.x) * Screen.width, (0.5f + 0.5f * p.y / e.y) * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 e = HalfExtent(position.z);
			Vector3 p = new Vector3((position.x / Screen.width * 2f - 1f) * e.x, (position.y / Screen.height * 2f - 1f) * e.y, position.z);
			return transform.position + transform.rotation * p;
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			Vector3 direction = m_Orthographic ? transform.rotation * new Vector3(0f, 0f, 1f) : origin - transform.position;
			return new Ray(origin, direction);
		}
	}

	public static class RectTransformUtility
	{
		// The screen point as seen through cam (from z = -100 straight along +z when cam is null), met with the rectangle's
		// plane and given in its local space.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), new Vector3(0f, 0f, 1f));
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(ray.direction, normal);
			if (Math.Abs(denom) < Mathf.Epsilon)
				return false;
			float t = Vector3.Dot(rect.position - ray.origin, normal) / denom;
			if (t <= 0f)
				return false;
			localPoint = rect.worldToLocalMatrix.MultiplyPoint3x4(ray.GetPoint(t));
			return true;
		}
	}
}
