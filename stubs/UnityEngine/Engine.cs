// Stand-in for the Unity engine's player loop: the scene, script messages found by name, coroutines,
// Destroy, Instantiate, SendMessage, Time and Debug. Not part of Unity's API: Engine is how the host
// (example/) lays out a scene and runs frames; one frame is a fixed 1/30 s so runs repeat exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool endOfFrame;

		/// <summary>While set, new objects stay out of the scene: prefabs and scenes being laid out.</summary>
		public static bool Loading;
		/// <summary>Every line that Debug and the stand-ins printed, for the host and the tests.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>Exceptions that scripts threw; like Unity, the frame goes on after logging them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Quiet;

		public static void Print(string line)
		{
			lock (Output) Output.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}

		/// <summary>Clears the scene and every setting, for a new run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in new List<GameObject>(roots)) DestroyNow(go);
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear();
			lock (Output) Output.Clear();
			Errors.Clear();
			Loading = false;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Resources.assets.Clear();
			PlayerPrefs.DeleteAll();
			Physics.inside.Clear();
			Random.InitState(1);
		}

		/// <summary>Puts objects laid out while Loading into the scene, then wakes them, as a scene loads.</summary>
		public static void Load(params GameObject[] loaded)
		{
			foreach (GameObject go in loaded)
				if (!roots.Contains(go) && go.transform.parent == null) roots.Add(go);
			foreach (GameObject go in loaded) ActivationChanged(go, false);
		}

		/// <summary>The host's side: an object in the scene by name or path "a/b", inactive ones included.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject go in SceneObjects())
			{
				if (go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parentTr != null && t.parentTr.name == parts[i - 1]) { t = t.parentTr; i--; }
				if (i == 0) return go;
			}
			return null;
		}

		internal static void Created(GameObject go) { if (!Loading) roots.Add(go); }
		internal static bool InScene(GameObject go) { return !go.destroyed && roots.Contains(go.transform.root.gameObject); }

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) AddTree(r, list);
			return list;
		}
		static void AddTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.transform.children.ToArray()) AddTree(t.gameObject, list);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length == args) { m = c; break; }
			methods[key] = m;
			return m;
		}

		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) return null;
			return Invoke(mb, m, args);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator && m.Name != "GetEnumerator") StartCoroutine(mb, (IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return null;
		}

		/// <summary>Logs a script's exception; the frame goes on.</summary>
		public static void Report(Exception e)
		{
			Errors.Add(e);
			Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}
		static string FirstFrame(Exception e)
		{
			string s = e.StackTrace ?? "";
			int i = s.IndexOf('\n');
			return (i < 0 ? s : s.Substring(0, i)).Trim();
		}

		internal static void Send(GameObject go, string method, object value)
		{
			if (!go.activeInHierarchy) return;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.Alive) continue;
				MethodInfo m0 = FindMethod(mb.GetType(), method, 0), m1 = FindMethod(mb.GetType(), method, 1);
				MethodInfo m = value == null ? m0 ?? m1 : m1 ?? m0;
				if (m == null) continue;
				object[] args = m == m1 ? new object[] { Convert(value, m) } : new object[0];
				any = true;
				Invoke(mb, m, args);
			}
			if (!any) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		static object Convert(object value, MethodInfo m)
		{
			if (m == null || value == null) return value;
			Type p = m.GetParameters()[0].ParameterType;
			if (value is string && p != typeof(string) && p != typeof(object)) return System.Convert.ChangeType(value, p);
			return value;
		}

		// ---- lifecycle ----

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) behaviours.Add(mb);
			if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) { if (!c.on) { c.on = true; c.Activated(true); } return; }
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabledFlag && !mb.on && mb.Alive && mb.gameObject.activeInHierarchy) { mb.on = true; Call(mb, "OnEnable"); }
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			if (now) Activate(go); else Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			if (!go.activeFlag) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c.Alive) Wake(c);
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (go.activeInHierarchy) Activate(t.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			if (!go.activeFlag && go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) { if (c.on) { c.on = false; c.Activated(false); } continue; }
				StopCoroutines(mb, x => true);
				if (mb.on) { mb.on = false; Call(mb, "OnDisable"); }
			}
			// Every child, even one that an OnDisable above just hid: each behaviour that was on gets OnDisable.
			foreach (Transform t in go.transform.children.ToArray()) Deactivate(t.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy) return;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) { if (b.on != b.enabledFlag) { b.on = b.enabledFlag; b.Activated(b.on); } return; }
			if (!mb.awoken || mb.on == mb.enabledFlag) return;
			mb.on = mb.enabledFlag;
			Call(mb, mb.on ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) { go.activeFlag = false; Deactivate(go); go.activeFlag = true; }
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) Dispose(c);
				if (go.transform.parentTr != null) go.transform.parentTr.children.Remove(go.transform);
				roots.Remove(go);
				go.destroyed = true;
			}
			else if (comp != null)
			{
				Behaviour b = comp as Behaviour;
				if (b != null && b.enabledFlag && comp.gameObject.activeInHierarchy) { b.enabledFlag = false; EnabledChanged(b); }
				Dispose(comp);
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void Dispose(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, x => true);
				if (mb.awoken) Call(mb, "OnDestroy");
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, bool place, object[] posrot)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : original as GameObject;
			// Any Object that is neither a GameObject nor a Component comes back as the same
			// instance here, while Unity's Instantiate makes a copy of any Object, a
			// ScriptableObject for one.
			if (src == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool loading = Loading;
			Loading = true;
			GameObject copy;
			try
			{
				copy = CopyTree(src, map);
				foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
					if (p.Key is Component) ((Component)p.Key).CopyTo((Component)p.Value, v => Remap(v, map));
			}
			finally { Loading = loading; }
			copy.name = src.name + "(Clone)";
			if (parent != null) copy.transform.SetParent(parent, false);
			else if (!loading) roots.Add(copy);
			if (place)
			{
				copy.transform.position = (Vector3)posrot[0];
				copy.transform.rotation = (Quaternion)posrot[1];
			}
			ActivationChanged(copy, false);
			return comp != null ? (Object)map[comp] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(src.name);
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.activeFlag = src.activeFlag;
			map[src] = copy;
			map[src.transform] = copy.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = copy;
				copy.components.Add(n);
				if (n is MonoBehaviour) behaviours.Add((MonoBehaviour)n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children)
			{
				GameObject child = CopyTree(t.gameObject, map);
				child.transform.parentTr = copy.transform;
				copy.transform.children.Add(child.transform);
			}
			return copy;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object m;
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in l) n.Add(Remap(o, map));
				return n;
			}
			return v;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more || c.done) { c.done = true; coroutines.Remove(c); return; }
			object y = c.routine.Current;
			c.frame = Time.frameCount;
			c.atEnd = y is WaitForEndOfFrame;
			c.until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
			c.wait = y;
			c.endPass = endOfFrame;
		}

		static bool Ready(Coroutine c)
		{
			if (c.atEnd) return endOfFrame && !(c.endPass && c.frame == Time.frameCount);
			if (endOfFrame || c.frame >= Time.frameCount) return false;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			if (c.wait is CustomYieldInstruction) return !((CustomYieldInstruction)c.wait).keepWaiting;
			// A yielded Coroutine or IEnumerator lands here with until 0, so its owner resumes on
			// the next frame; Unity instead waits until that inner routine has finished.
			return Time.time >= c.until - 1e-4f;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && coroutines.Contains(c) && Ready(c)) Step(c);
		}

		// ---- the frame ----

		static List<MonoBehaviour> Live()
		{
			return behaviours.FindAll(b => b.Alive && b.enabledFlag && b.gameObject.activeInHierarchy);
		}

		/// <summary>Runs one frame: Start, physics and clicks, Update, coroutines, animation and audio,
		/// LateUpdate, OnGUI, end-of-frame coroutines, then the destroys that are due.</summary>
		public static void Frame()
		{
			Time.Advance();
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> fresh = Live().FindAll(b => b.awoken && !b.started);
				if (fresh.Count == 0) break;
				foreach (MonoBehaviour b in fresh)
					if (!b.started && b.Alive && b.enabledFlag && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			}
			Physics.Step();
			Input.Clicks();
			Broadcast("Update");
			RunCoroutines();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) c.Tick(Time.deltaTime);
			Broadcast("LateUpdate");
			Event.current = Input.GuiEvent();
			Broadcast("OnGUI");
			Event.current = null;
			endOfFrame = true;
			RunCoroutines();
			endOfFrame = false;
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.Alive && b.enabledFlag && b.gameObject.activeInHierarchy) Call(b, message);
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Time.deltaTime - 1e-3)); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool atEnd, endPass, done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}
	public class AsyncOperation : YieldInstruction
	{
		public virtual bool isDone { get; internal set; }
		/// <summary>
		/// progress here jumps from 0 to 1 when isDone is set, while Unity reports fractions while
		/// an operation runs.
		/// </summary>
		public virtual float progress { get { return isDone ? 1 : 0; } }
	}

	public static class Time
	{
		/// <summary>
		/// Unity measures deltaTime and time from the real clock scaled by Time.timeScale; this
		/// stub has no timeScale and derives time from frameCount, so after 3 frames time is always
		/// 3/30 = 0.1.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; time = frameCount / 30f; }
		internal static void Reset() { frameCount = 0; time = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		/// <summary>Draws only in the editor's scene view; there is none here.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
