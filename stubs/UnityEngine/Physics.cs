// Stand-in for Unity's physics: ray casts against box and sphere colliders in world space, and rigid bodies that forces move.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		// Nearest first; a ray that starts inside a collider does not hit it, as in Unity.
		public static RaycastHit[] RaycastAll (Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				float d;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Cast(ray, out d) && d <= distance)
					hits.Add(new RaycastHit { distance = d, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		public abstract Bounds bounds { get; }
		internal abstract bool Cast (Ray ray, out float distance);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				return b;
			}
		}

		// Slab test in the collider's local space; the affine map keeps the ray's parameter, so it is the world distance.
		internal override bool Cast (Ray ray, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float half = Mathf.Abs(size[i]) / 2;
				if (d[i] == 0)
				{
					if (Mathf.Abs(o[i]) > half)
						far = float.NegativeInfinity;
					continue;
				}
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return Mathf.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * 2 * WorldRadius); } }

		internal override bool Cast (Ray ray, out float distance)
		{
			Vector3 l = ray.origin - transform.TransformPoint(center);
			float b = Vector3.Dot(l, ray.direction), r = WorldRadius;
			float disc = b * b - l.sqrMagnitude + r * r;
			distance = -b - Mathf.Sqrt(disc);
			return disc >= 0 && distance >= 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		// The body's mass is 1; a force acts over one physics step (0.02 s), an impulse at once.
		public void AddForce (float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			velocity += new Vector3(x, y, z) * (mode == ForceMode.Force ? 0.02f : 1);
		}

		internal override void EngineFrame (float deltaTime)
		{
			if (useGravity)
				velocity += new Vector3(0, -9.81f, 0) * deltaTime;
			transform.position += velocity * deltaTime;
		}
	}
}
