// Stands in for UnityEngine's Physics (raycasts against box colliders), colliders, rigidbodies and Camera (screen/world mapping).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(origin, direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);

		/// <summary>The nearest enabled collider of an active object on a layer in the mask that the ray meets.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			direction = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Lifecycle.AllSceneObjects())
			{
				if (((1 << go.layer) & layerMask) == 0 || !go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.enabled && c.Intersect(origin, direction, out float d) && d <= best)
					{
						best = d;
						hit = new RaycastHit { collider = c, point = origin + direction * d };
						found = true;
					}
			}
			return found;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Intersect(Vector3 origin, Vector3 dir, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>Slab test in the collider's own space (its transform's scale and rotation included).</summary>
		internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance)
		{
			distance = 0;
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(origin);
			Vector3 d = t.InverseTransformPoint(origin + dir) - o;
			float tmin = 0, tmax = float.PositiveInfinity;
			for (int a = 0; a < 3; a++)
			{
				float min = center[a] - size[a] / 2, max = center[a] + size[a] / 2;
				if (Math.Abs(d[a]) < 1e-9f)
				{
					if (o[a] < min || o[a] > max) return false;
					continue;
				}
				float t1 = (min - o[a]) / d[a], t2 = (max - o[a]) / d[a];
				if (t1 > t2) (t1, t2) = (t2, t1);
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			distance = tmin; // d is one world unit of the ray in local space, so tmin is in world units
			return true;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
	}

	/// <summary>No physics is simulated: a push moves nothing.</summary>
	public class Rigidbody : Component
	{
		public void AddForce(Vector3 force) { }
	}

	/// <summary>Keeps the values set on it; no physics is simulated.</summary>
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public bool isKinematic;
		public void AddForce(Vector2 force) { }
	}

	public enum DepthTextureMode { None = 0, Depth = 1 }

	/// <summary>Maps screen and world points with a plain perspective or orthographic projection; renders nothing.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float depth;
		public DepthTextureMode depthTextureMode;

		static float aspect => (float)Screen.width / Screen.height;

		static IEnumerable<Camera> Enabled() =>
			Lifecycle.AllSceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled);

		public static Camera main => Enabled().FirstOrDefault(c => c.tag == "MainCamera") ?? Enabled().FirstOrDefault(c => c.name == "Main Camera");
		public static Camera[] allCameras => Enabled().OrderBy(c => c.depth).ToArray();

		/// <summary>The camera-space point at a screen point and a distance z in front of the camera.</summary>
		Vector3 ViewPoint(Vector3 screen, float z)
		{
			float nx = screen.x / Screen.width * 2 - 1, ny = screen.y / Screen.height * 2 - 1;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(nx * tan * aspect * z, ny * tan * z, z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			Transform t = transform;
			if (orthographic) return new Ray(t.position + t.rotation * ViewPoint(screen, 0), t.forward);
			return new Ray(t.position, t.rotation * ViewPoint(screen, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position + transform.rotation * ViewPoint(screen, screen.z);

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float sx, sy;
			if (orthographic) { sx = v.x / (orthographicSize * aspect); sy = v.y / orthographicSize; }
			else
			{
				float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
				float z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
				sx = v.x / (z * tan * aspect); sy = v.y / (z * tan);
			}
			return new Vector3((sx + 1) / 2 * Screen.width, (sy + 1) / 2 * Screen.height, v.z);
		}

	}
}
