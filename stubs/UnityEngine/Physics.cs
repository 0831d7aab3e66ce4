// Stand-in for the Unity engine's Camera (orthographic), Ray, RaycastHit, box colliders and Physics.Raycast.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>
		/// Returns the first live, enabled camera in component order and checks no tag, unlike
		/// Unity, which returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Host.comps)
				{
					if (c is Camera cam && cam.enabled && !cam.destroyed && cam.gameObject.IsLive && cam.gameObject.activeInHierarchy)
					{
						return cam;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Always maps orthographically and ignores rotation, even when orthographic is false,
		/// where Unity would use perspective projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float s = orthographicSize / (Screen.height / 2f);
			return new Vector3(c.x + (p.x - Screen.width / 2f) * s, c.y + (p.y - Screen.height / 2f) * s, p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(p);
			return new Ray(new Vector3(o.x, o.y, transform.position.z), Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>
		/// Other colliders always miss here; Unity's Collider.Raycast tests their real shapes.
		/// </summary>
		public virtual bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// Slab test against the box in world space (position and lossy scale; rotation ignored); a ray starting inside misses.
		public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(scale, center);
			Vector3 half = Vector3.Scale(scale, size) * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
				float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
				float mid = i == 0 ? c.x : i == 1 ? c.y : c.z;
				float h = Mathf.Abs(i == 0 ? half.x : i == 1 ? half.y : half.z);
				if (d == 0)
				{
					if (o < mid - h || o > mid + h)
					{
						return false;
					}
					continue;
				}
				float t1 = (mid - h - o) / d, t2 = (mid + h - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || near < 0 || near > maxDistance)
			{
				return false;
			}
			hit = new RaycastHit { distance = near, point = ray.GetPoint(near), collider = this };
			return true;
		}
	}

	public static class Physics
	{
		// The nearest collider along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity)
		{
			hit = default;
			foreach (Component c in Host.comps.ToArray())
			{
				if (c is Collider col && col.enabled && !col.destroyed && col.gameObject.IsLive && col.gameObject.activeInHierarchy && col.Raycast(ray, out RaycastHit h, maxDistance) && (hit.collider == null || h.distance < hit.distance))
				{
					hit = h;
				}
			}
			return hit.collider != null;
		}

		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity)
		{
			return Raycast(ray, out _, maxDistance);
		}
	}
}
