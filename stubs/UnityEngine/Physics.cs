// Stand-in for the Unity engine's physics: a collider is a box (size set by the host) around its
// transform; Physics.Raycast hits the nearest box; trigger enter/exit is sent each frame between
// overlapping colliders where one is a trigger and one side has a Rigidbody or CharacterController;
// a pair whose collider is hidden or destroyed is dropped with no exit, as in Unity.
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
			// The transform is affine: the centre and the three half-edges give the eight corners.
			Vector3 w = transform.TransformPoint(center), e = Vector3.zero;
			foreach (Vector3 h in new[] { new Vector3(size.x / 2, 0, 0), new Vector3(0, size.y / 2, 0), new Vector3(0, 0, size.z / 2) })
			{
				Vector3 d = transform.TransformPoint(center + h) - w;
				e += new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z));
			}
			min = w - e;
			max = w + e;
		}
	}
	public class BoxCollider : Collider { }
	public class CharacterController : Collider { }
	public class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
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
					hit = new RaycastHit { collider = c, point = ray.GetPoint(d) };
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
			bool[] moving = all.ConvertAll(c => c.Moving).ToArray();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			// Pairs in list order, each taken once from a moving side.
			for (int i = 0; i < all.Count; i++)
				for (int j = 0; moving[i] && j < all.Count; j++)
				{
					Collider a = all[Math.Min(i, j)], b = all[Math.Max(i, j)];
					if (i != j && !(moving[j] && j < i) && (a.isTrigger || b.isTrigger) && Overlap(a, b))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
				if (!inside.Contains(p)) Tell(p, "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> p in new List<KeyValuePair<Collider, Collider>>(inside))
				if (!now.Contains(p) && p.Key.Live && p.Value.Live) Tell(p, "OnTriggerExit"); // none for a hidden or destroyed side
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
