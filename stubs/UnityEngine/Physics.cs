// Stand-in for UnityEngine.Physics, Ray, RaycastHit and the colliders: a ray hits only the collider of the
// object Input.Tap or Input.Drag named, while that touch lasts.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Direction;
		public Vector3 origin { get; set; }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Ray(Vector3 origin, Vector3 direction) : this() { this.origin = origin; this.direction = direction; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
		/// <summary>
		/// Unity gives the attached Rigidbody's transform when there is one; this stub always gives
		/// the collider's.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = ~0;

		/// <summary>
		/// Ray direction and distance are ignored, unlike Unity: the hit point is the object's
		/// position, not its surface.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			GameObject t = Input.tapTarget;
			if (t == null || !t.activeInHierarchy || (layerMask & 1 << t.layer) == 0) return false;
			Collider c = Array.Find(t.GetComponents<Collider>(), x => x.enabled);
			if (c == null) return false;
			Vector3 p = t.transform.position;
			hitInfo = new RaycastHit { collider = c, point = p, distance = Vector3.Distance(ray.origin, p) };
			return true;
		}

		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component { }
}
