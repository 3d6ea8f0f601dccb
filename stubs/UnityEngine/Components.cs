// Stand-in for the Unity engine's built-in components: Animator and legacy Animation (named states
// whose normalized time runs with speed), AudioSource and AudioClip (a clip plays for its length and
// the start is printed), Camera and Screen (a plain perspective camera), Renderer, Material and Light.
// No rendering and no sound: what starts is printed, as a user would see or hear it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Animator: SetTrigger("ToX") enters state X, the naming of the project's controllers.
	/// Every state is a one-second placeholder clip.</summary>
	public class Animator : Behaviour
	{
		public string defaultState = "Idle";
		public float speed = 1;
		string state;
		float time;

		public string State { get { return state ?? defaultState; } }

		internal override void Activated(bool on) { if (on) { state = defaultState; time = 0; } }
		internal override void Tick(float dt) { if (enabledFlag) time += dt * speed; }

		void Enter(string s, float normalizedTime)
		{
			if (state != s) Debug.Log("[Animator] " + name + ": " + s);
			state = s;
			time = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
		}
		/// <summary>
		/// The layer argument is ignored because the stub has a single layer, unlike Unity's
		/// Animator, which plays on the given layer.
		/// </summary>
		public void Play(string s, int layer, float normalizedTime) { Enter(s, normalizedTime); }
		/// <summary>
		/// Duration and layer are ignored: the stub switches at once and restarts at time 0, where
		/// Unity blends the two states over the duration.
		/// </summary>
		public void CrossFade(string s, float duration, int layer) { Enter(s, 0); }
		/// <summary>
		/// Unlike Unity, where a trigger is a parameter that the controller's transitions consume,
		/// the stub jumps straight to a state. "ToWalk" enters Walk, and a trigger without the To
		/// prefix enters the state of its own name.
		/// </summary>
		public void SetTrigger(string trigger) { Enter(trigger.StartsWith("To") ? trigger.Substring(2) : trigger, 0); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { state = State, normalizedTime = time };
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) { return state == name; }
	}

	public enum PlayMode { StopAll = 4 }
	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float time;
		public float length = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	/// <summary>Legacy Animation: named clips the host adds; one plays at a time.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip c, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, length = c.length, wrapMode = c.wrapMode });
			if (clip == null) clip = c;
		}
		public AnimationState this[string n] { get { return states.Find(s => s.name == n); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string n) { AnimationState s = this[n]; return s != null && s.enabled; }

		public bool Play(string n)
		{
			AnimationState st = this[n];
			if (st == null) { Debug.LogError("The animation state " + n + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in states) if (s != st) s.enabled = false;
			// As in Unity, a state that is already playing goes on without rewinding.
			if (st.enabled) return true;
			st.enabled = true;
			st.time = 0;
			Debug.Log("[Animation] " + name + ": " + n);
			return true;
		}
		public bool Play(string n, PlayMode mode) { return Play(n); }
		/// <summary>
		/// fadeLength is ignored: the clip simply plays as with Play, where Unity fades it in and
		/// the others out over fadeLength.
		/// </summary>
		public void CrossFade(string n, float fadeLength) { Play(n); }

		internal override void Activated(bool on) { if (on && playAutomatically && clip != null) Play(clip.name); }
		internal override void Tick(float dt)
		{
			if (!enabledFlag) return;
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length && s.wrapMode != WrapMode.Loop)
				{ s.enabled = false; s.time = 0; }
			}
		}

		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			Animation a = (Animation)copy;
			a.clip = clip; a.playAutomatically = playAutomatically; a.enabledFlag = enabledFlag;
			foreach (AnimationState s in states)
				a.states.Add(new AnimationState { name = s.name, length = s.length, speed = s.speed, wrapMode = s.wrapMode });
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip() { }
		/// <summary>A clip of lengthSamples samples at frequency Hz; no sound data is kept.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
		public bool UnloadAudioData() { return true; }
	}

	/// <summary>AudioSource: plays a clip for the clip's length and prints what starts.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		float time;
		bool playing;
		List<float> shots = new List<float>();

		public bool isPlaying { get { return playing || shots.Count > 0; } }
		public void Play()
		{
			if (clip == null) return;
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			playing = true;
			time = 0;
			Debug.Log("[Audio] " + name + " plays " + clip.name + (loop ? " (loop)" : ""));
		}
		public void PlayOneShot(AudioClip c)
		{
			if (c == null) return;
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			shots.Add(c.length);
			Debug.Log("[Audio] " + name + " plays " + c.name + " once");
		}
		public void Stop()
		{
			if (playing && clip != null) Debug.Log("[Audio] " + name + " stops " + clip.name);
			playing = false; time = 0; shots.Clear();
		}

		internal override void Activated(bool on)
		{
			if (on && enabledFlag && playOnAwake) Play();
			else if (!on) { playing = false; shots.Clear(); }
		}
		internal override void Tick(float dt)
		{
			for (int i = shots.Count - 1; i >= 0; i--) if ((shots[i] -= dt) <= 0) shots.RemoveAt(i);
			if (!playing || clip == null) return;
			time += dt;
			if (time < clip.length) return;
			if (loop) time -= clip.length;
			else { playing = false; time = 0; }
		}
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			AudioSource a = (AudioSource)copy;
			a.clip = clip; a.loop = loop; a.playOnAwake = playOnAwake; a.enabledFlag = enabledFlag;
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		static ScreenOrientation current = ScreenOrientation.Portrait;
		/// <summary>Set by the host when the device turns; width and height follow.</summary>
		public static ScreenOrientation orientation
		{
			get { return current; }
			set
			{
				current = value;
				bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
				if (landscape != width > height) { int w = width; width = height; height = w; }
			}
		}
		internal static void Reset() { width = 1080; height = 1920; current = ScreenOrientation.Portrait; }
	}

	/// <summary>A perspective camera; Camera.main is the active one tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }
		Vector3 View(Vector3 p)
		{
			float nx = 2 * p.x / Screen.width - 1, ny = 2 * p.y / Screen.height - 1;
			return new Vector3(nx * Tan * Aspect, ny * Tan, 1);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = transform.rotation * View(p);
			return new Ray(transform.position + d * nearClipPlane, d);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + transform.rotation * (View(p) * p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = v.z == 0 ? 1e-5f : v.z;
			return new Vector3((v.x / (z * Tan * Aspect) + 1) / 2 * Screen.width, (v.y / (z * Tan) + 1) / 2 * Screen.height, v.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		/// <summary>
		/// The first read makes a fresh white material with queue 2000, named after the object.
		/// Unity's renderer.material instead gives a copy of the shared material.
		/// </summary>
		public Material material { get { return mat ?? (mat = new Material { name = name + " (Instance)" }); } set { mat = value; } }
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			Renderer r = (Renderer)copy;
			r.enabled = enabled;
			if (mat != null) r.mat = new Material { name = mat.name, color = mat.color, renderQueue = mat.renderQueue };
		}
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour { }
}
