// Stand-in for the Unity engine's physics: a collider is a box (size set by the host) around its
// transform; Physics.Raycast hits the nearest box; trigger enter/exit is sent each frame between
// overlapping colliders where one is a trigger and one side has a Rigidbody or CharacterController.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal bool Live { get { return enabled && Alive && gameObject.activeInHierarchy; } }
		internal bool Moving
		{
			get
			{
				if (this is CharacterController) return true;
				for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return true;
				return false;
			}
		}

		/// <summary>The world-space box around the collider's eight corners.</summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = center + new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) / 2;
				Vector3 w = transform.TransformPoint(c);
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
		}
	}
	public class BoxCollider : Collider { }
	public class CharacterController : Collider { }
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> inside = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.isTrigger) continue;
				float d;
				if (Slab(c, ray, out d) && d <= best)
				{
					best = d; found = true;
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return found;
		}

		static bool Slab(Collider c, Ray r, out float dist)
		{
			Vector3 min, max;
			c.Bounds(out min, out max);
			float tmin = 0, tmax = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			dist = tmin;
			return true;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		/// <summary>Sends OnTriggerEnter and OnTriggerExit for the pairs that began or stopped overlapping.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<Collider> moving = new HashSet<Collider>(all.FindAll(c => c.Moving));
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && (moving.Contains(a) || moving.Contains(b)) && Overlap(a, b))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
				if (!inside.Contains(p)) Tell(p, "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> p in new List<KeyValuePair<Collider, Collider>>(inside))
				if (!now.Contains(p)) Tell(p, "OnTriggerExit");
			inside.Clear();
			inside.UnionWith(now);
		}

		static void Tell(KeyValuePair<Collider, Collider> p, string message)
		{
			foreach (Collider self in new[] { p.Key, p.Value })
			{
				Collider other = self == p.Key ? p.Value : p.Key;
				if (!self || !self.gameObject.activeInHierarchy) continue;
				foreach (Component c in self.gameObject.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && c.Alive) Engine.Call((MonoBehaviour)c, message, other);
			}
		}
	}
}
