// Helpers for laying out scenes: what the scene and prefab files would hold, made in code.
using UnityEngine;

namespace Example
{
	public static class Build
	{
		public static GameObject Obj(string name, GameObject parent)
		{
			GameObject go = new GameObject(name);
			// worldPositionStays false keeps the new object's own local transform, so it starts at
			// its parent's origin.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}
		public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
		{
			GameObject go = Obj(name, parent);
			// Set after parenting, so the position is relative to the parent, or to the world when
			// parent is null.
			go.transform.localPosition = localPosition;
			return go;
		}
		public static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

		/// <summary>A clip of the given length; no sound data.</summary>
		public static AudioClip Clip(string name, float seconds)
		{
			// Mono at 44100 samples a second; 2 seconds gives 88200 samples, and the cast
			// truncates any fraction.
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}
		public static AudioSource Audio(GameObject go, AudioClip clip)
		{
			AudioSource a = go.AddComponent<AudioSource>();
			a.clip = clip;
			// Stays silent until a script plays it; String in FirecrackerScene turns this back on
			// for its sounds.
			a.playOnAwake = false;
			return a;
		}
		public static Collider Box(GameObject go, Vector3 size)
		{
			Collider c = go.AddComponent<BoxCollider>();
			c.size = size;
			return c;
		}
		public static Animator Animator(GameObject go, string defaultState)
		{
			Animator a = go.AddComponent<Animator>();
			a.defaultState = defaultState;
			return a;
		}
		public static Animation Animation(GameObject go, params string[] clips)
		{
			Animation a = go.AddComponent<Animation>();
			a.playAutomatically = false;
			// Each clip lasts one second and is keyed by its own name, so scripts can play it by
			// that name.
			foreach (string c in clips) a.AddClip(new AnimationClip(c, 1), c);
			return a;
		}
	}
}
