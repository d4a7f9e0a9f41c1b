// Stands in for Unity's physics: Physics queries, Collider, CharacterController, ControllerColliderHit,
// RaycastHit. Colliders are inert boxes; a query hits only a collider that is there.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public bool isTrigger { get; set; }

		public Bounds bounds
		{
			get
			{
				Bounds b = new Bounds();
				b.center = transform.position;
				// The size is the world scale alone, ignoring rotation and the collider's own
				// shape, whereas Unity's bounds follow the shape.
				b.size = Vector3.Scale(transform.lossyScale, Vector3.one);
				return b;
			}
		}

		internal bool Live
		{
			get { return !_destroyed && _enabled && _gameObject.active && !_gameObject._isAsset; }
		}
	}

	public sealed class CharacterController : Collider
	{
		public float radius { get; set; }

		public void Move(Vector3 motion)
		{
			// Moves by exactly motion, with none of the collision handling that Unity's Move does.
			transform.position += motion;
		}
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject { get; }
		public Vector3 normal { get; }
		public float moveLength { get; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (Component c in UnityHost.SceneComponents())
			{
				Collider col = c as Collider;
				if (col != null && col.Live && (layerMask & (1 << col.gameObject.layer)) != 0)
				{
					yield return col;
				}
			}
		}

		// Distance along the ray to the collider's bounding sphere, or -1.
		static float Hit(Collider c, Vector3 origin, Vector3 direction, float radius)
		{
			Bounds b = c.bounds;
			float r = b.extents.magnitude + radius;
			Vector3 d = direction.normalized;
			Vector3 oc = b.center - origin;
			float along = Vector3.Dot(oc, d);
			float distSq = oc.sqrMagnitude - along * along;
			if (distSq > r * r)
			{
				return -1f;
			}
			float t = along - (float)System.Math.Sqrt(r * r - distSq);
			// An origin inside the sphere gives distance 0, a hit, whereas a Unity raycast ignores
			// a collider it starts inside.
			return t < 0f ? (oc.magnitude <= r ? 0f : -1f) : t;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Colliders(layerMask))
			{
				float t = Hit(c, origin, direction, 0f);
				if (t >= 0f && t <= distance && t < best)
				{
					best = t;
					hitInfo.collider = c;
					hitInfo.point = origin + direction.normalized * t;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				if ((b.center - position).magnitude <= radius + b.extents.magnitude)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> found = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				float t = Hit(c, origin, direction, radius);
				if (t >= 0f && t <= distance)
				{
					RaycastHit h = new RaycastHit();
					h.collider = c;
					h.point = origin + direction.normalized * t;
					found.Add(h);
				}
			}
			return found.ToArray();
		}
	}
}
