// The host program: it does what the Unity player, the scene files and the Android app do for the
// project's scripts. It lays out the AR scene, runs frames, and turns one command a line into the
// user's input and the app's messages (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EasyAR;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public class Host : IDisposable
	{
		public readonly Hosts.FileServer Server;
		public ImageTrackerBehaviour Tracker;
		bool held;
		Vector2 holdAt;

		/// <summary>The mini scenes, each also a bundle asset of the AR scene; `load NAME` puts one in alone.</summary>
		public static readonly Dictionary<string, Func<GameObject>> Scenes = new Dictionary<string, Func<GameObject>>
		{
			{ "runner", RunnerScene.Build },
			{ "siji", ChickenScene.Build },
			{ "bianpao", FirecrackerScene.Build },
		};

		public Host(string dataDir, string serverDir)
		{
			Engine.Reset();
			Directory.CreateDirectory(dataDir);
			Application.persistentDataPath = dataDir;
			Server = new Hosts.FileServer(serverDir);
			Environment.SetEnvironmentVariable("http_proxy", Server.ProxyUrl);
			System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(Server.ProxyUrl);
			Engine.Loading = true;
			GameObject[] roots = ARScene.Build(this);
			Engine.Loading = false;
			Engine.Load(roots);
			Engine.Frame();
		}

		public void Dispose() { Server.Dispose(); }

		public static GameObject Find(string path)
		{
			GameObject go = Engine.Find(path);
			if (go == null) throw new ArgumentException("no object " + path);
			return go;
		}

		public void RunAll(TextReader reader)
		{
			string line;
			while ((line = reader.ReadLine()) != null) Run(line);
		}

		public void Run(string line)
		{
			// A path with spaces is written in double quotes.
			string[] a = Regex.Matches(line, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray();
			if (a.Length == 0 || a[0].StartsWith("#")) return;
			Engine.Print("> " + line.Trim());
			switch (a[0])
			{
				case "wait": Engine.Wait(F(a[1])); break;
				case "frames": Engine.Frames(int.Parse(a[1])); break;
				case "sleep": Sleep(F(a[1])); break;
				case "tap": Tap(F(a[1]), F(a[2]), 1); break;
				case "doubletap": Tap(F(a[1]), F(a[2]), 1); Engine.Frames(3); Tap(F(a[1]), F(a[2]), 2); break;
				case "hold": Hold(F(a[1]), F(a[2])); break;
				case "release": Input.MouseUp(); Input.SetTouch(TouchPhase.Ended, Vector2.zero); held = false; Engine.Frame(); break;
				case "swipe": Swipe(F(a[1]), F(a[2])); break;
				case "key": Input.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Engine.Frame(); break;
				case "found": if (!Tracker.Found(a[1])) Engine.Print("(nothing found: " + a[1] + ")"); break;
				case "lost": Tracker.Lost(a[1]); break;
				case "send": Send(a); break;
				case "click": Click(Find(a[1])); break;
				case "orient": Screen.orientation = (ScreenOrientation)Enum.Parse(typeof(ScreenOrientation), a[1]); break;
				case "gyro": SystemInfo.supportsGyroscope = a[1] == "on"; break;
				case "attitude": Input.gyro.attitude = Quaternion.Euler(F(a[1]), F(a[2]), F(a[3])); break;
				case "record": cn.sharerec.ShareREC.available = a[1] == "on"; break;
				case "share": cn.sharerec.ShareREC.SelectPlatform(a[1]); break;
				case "load": Load(a[1]); break;
				case "show": Engine.Print(Show(Find(a[1]))); break;
				default: Engine.Print("unknown command: " + a[0]); break;
			}
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>Runs the frames of `wait` at the real pace, so that downloads (real HTTP on other
		/// threads) can go on meanwhile, as they do beside the Unity player.</summary>
		static void Sleep(float seconds)
		{
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 1; i <= Math.Ceiling(seconds / Time.deltaTime - 1e-3); i++)
			{
				Engine.Frame();
				System.Threading.Thread.Sleep(Math.Max(0, (int)(i * Time.deltaTime * 1000 - clock.ElapsedMilliseconds)));
			}
		}

		static void Send(string[] a)
		{
			GameObject go = Find(a[1]);
			if (a.Length > 3) go.SendMessage(a[2], string.Join(" ", a.Skip(3))); else go.SendMessage(a[2]);
		}

		/// <summary>A tap on a UI button: only a shown one takes it, and a listener's exception is logged
		/// as the engine logs a script's.</summary>
		static void Click(GameObject button)
		{
			if (!button.activeInHierarchy) return;
			try { button.GetComponent<Button>().onClick.Invoke(); }
			catch (Exception e) { Engine.Report(e); }
		}

		public static GameObject Load(string scene)
		{
			Engine.Loading = true;
			GameObject go = Scenes[scene]();
			Engine.Loading = false;
			Engine.Load(go);
			return go;
		}

		void Tap(float x, float y, int clicks)
		{
			Input.MouseDown(x, y, clicks);
			Input.SetTouch(TouchPhase.Began, Vector2.zero);
			Engine.Frame();
			Input.MouseUp();
			Input.SetTouch(TouchPhase.Ended, Vector2.zero);
			Engine.Frame();
		}

		void Hold(float x, float y)
		{
			Vector2 at = new Vector2(x, y);
			if (!held) { Input.MouseDown(x, y, 1); Input.SetTouch(TouchPhase.Began, Vector2.zero); }
			else { Input.MouseMove(x, y); Input.SetTouch(TouchPhase.Moved, at - holdAt); }
			held = true;
			holdAt = at;
			Engine.Frame();
		}

		static void Swipe(float dx, float dy)
		{
			Input.SetTouch(TouchPhase.Began, Vector2.zero);
			Engine.Frame();
			Input.SetTouch(TouchPhase.Moved, new Vector2(dx, dy));
			Engine.Frame();
			Input.SetTouch(TouchPhase.Ended, Vector2.zero);
			Engine.Frame();
		}

		/// <summary>One object's state as a line: what a user would see of it.</summary>
		public static string Show(GameObject go)
		{
			List<string> s = new List<string> { go.name + ": " + (go.activeInHierarchy ? "shown" : go.activeSelf ? "active, parent hidden" : "hidden") };
			s.Add("at " + go.transform.position + " local " + go.transform.localPosition + " rot " + go.transform.localEulerAngles + " scale " + go.transform.localScale);
			if (go.tag != "Untagged") s.Add("tag " + go.tag);
			if (go.transform.childCount > 0)
				s.Add("children [" + string.Join(", ", go.transform.Cast<Transform>().Select(t => t.name + (t.gameObject.activeSelf ? "" : " (hidden)"))) + "]");
			Text text = go.GetComponent<Text>();
			if (text != null) s.Add("text \"" + text.text + "\"");
			Animator an = go.GetComponent<Animator>();
			if (an != null) s.Add("animator " + an.State + " speed " + an.speed);
			Animation anim = go.GetComponent<Animation>();
			if (anim != null) s.Add("animation " + string.Join(",", anim.Cast<AnimationState>().Where(x => x.enabled).Select(x => x.name)));
			foreach (AudioSource au in go.GetComponents<AudioSource>())
				if (au.clip != null) s.Add("audio " + au.clip.name + (au.isPlaying ? " playing" : " stopped"));
			return string.Join("; ", s);
		}
	}
}
