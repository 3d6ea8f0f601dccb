// Stand-in for the Unity engine's input: mouse, one-finger touches, keys, gyroscope, the OnGUI Event,
// and OnMouseDown sent to the collider under a click. The host sets the state before each frame
// (MouseDown, MouseMove, MouseUp, SetTouch, KeyDown); what was pressed in a frame clears after it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { A = 97, S = 115 }

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
		public Vector3 gravity = new Vector3(0, -1, 0);
	}

	public static class SystemInfo
	{
		/// <summary>Set by the host: whether the device has a gyroscope.</summary>
		public static bool supportsGyroscope;
	}

	public static class Input
	{
		static Vector3 mouse;
		static bool held, down, up;
		static int clicks;
		static Touch? touch;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Gyroscope gyroscope = new Gyroscope();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		public static Touch[] touches { get { return touch.HasValue ? new[] { touch.Value } : new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static Gyroscope gyro { get { return gyroscope; } }

		// ---- the host's side ----
		public static void MouseDown(float x, float y, int clickCount)
		{
			mouse = new Vector3(x, y, 0);
			held = down = true;
			clicks = clickCount;
		}
		public static void MouseMove(float x, float y) { mouse = new Vector3(x, y, 0); }
		public static void MouseUp() { held = false; up = true; }
		public static void SetTouch(TouchPhase phase, Vector2 delta)
		{
			touch = new Touch { phase = phase, deltaPosition = delta };
		}
		public static void KeyDown(KeyCode key) { keys.Add(key); }

		internal static void Reset()
		{
			mouse = Vector3.zero; held = down = up = false; touch = null; keys.Clear();
			gyroscope = new Gyroscope();
			SystemInfo.supportsGyroscope = false;
		}

		/// <summary>Sends OnMouseDown to the collider under a click, as Unity does before Update.</summary>
		internal static void Clicks()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (down && cam != null && Physics.Raycast(cam.ScreenPointToRay(mouse), out hit))
				foreach (Component c in hit.collider.gameObject.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Engine.Call((MonoBehaviour)c, "OnMouseDown");
		}

		internal static Event GuiEvent()
		{
			EventType type = down ? EventType.MouseDown : up ? EventType.MouseUp : EventType.Repaint;
			return new Event { type = type, clickCount = down ? clicks : 0 };
		}

		internal static void EndFrame() { down = up = false; touch = null; keys.Clear(); }
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7 }

	public class Event
	{
		public static Event current;
		public EventType type;
		public int clickCount;
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp; } }
	}
}
