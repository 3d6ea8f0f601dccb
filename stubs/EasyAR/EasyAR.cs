// Stand-in for the EasyAR SDK (image tracking and video playback on the camera image). There is no
// camera here: the host says when the tracker sees or loses a target (ImageTrackerBehaviour.Found /
// Lost), which activates or deactivates the target object; a stopped tracker finds nothing. A video
// "opens" when the file at Path exists and is not empty (VideoReadyEvent), else it fails
// (VideoErrorEvent); play, pause, seek and volume keep their state. No frames are decoded.
using System;
using System.IO;
using UnityEngine;

namespace EasyAR
{
	public enum StorageType { Absolute }

	public class VideoPlayer
	{
		public enum VideoType { Normal }
	}

	public class VideoPlayerBaseBehaviour : MonoBehaviour
	{
		public enum ScaleMode { FullWidth }

		public string Path;
		public StorageType Storage;
		public bool OpenWhenStart = true;
		public bool EnableAutoPlay;
		public bool EnableLoop;
		public ScaleMode VideoScaleMode;
		public float VideoScaleFactorBase = 1;
		public event EventHandler VideoReadyEvent;
		public event EventHandler VideoErrorEvent;
		public event EventHandler VideoReachEndEvent;

		public bool IsOpen { get; private set; }
		public bool IsPlaying { get; private set; }
		public float Position { get; private set; }
		float volume = 1;
		public float Volume { get { return volume; } set { volume = value; } }

		protected virtual void Awake() { }
		protected virtual void Start() { if (OpenWhenStart) Open(); }
		protected virtual void Update() { if (IsPlaying) Position += Time.deltaTime; }

		/// <summary>Opens the file at Path; a "file://" prefix is allowed. An empty file cannot be played.</summary>
		public void Open()
		{
			string file = Path ?? "";
			if (file.StartsWith("file://")) file = file.Substring(7);
			IsOpen = file.Length > 0 && File.Exists(file) && new FileInfo(file).Length > 0;
			Position = 0;
			Debug.Log("[Video] " + name + (IsOpen ? " opened " : " cannot open ") + Path);
			EventHandler e = IsOpen ? VideoReadyEvent : VideoErrorEvent;
			if (e != null) e(this, EventArgs.Empty);
			if (IsOpen && EnableAutoPlay) Play();
		}
		public bool Play()
		{
			if (!IsOpen) return false;
			if (!IsPlaying) Debug.Log("[Video] " + name + " plays" + (EnableLoop ? " (loop)" : ""));
			IsPlaying = true;
			return true;
		}
		public bool Pause() { IsPlaying = false; return IsOpen; }
		public bool Seek(float position) { Position = position; return IsOpen; }
	}

	public class VideoPlayerBehaviour : VideoPlayerBaseBehaviour
	{
		/// <summary>Set from a download thread; the next Update opens the video on the main thread.</summary>
		public volatile bool startPlay;

		protected override void Update()
		{
			base.Update();
			if (!startPlay) return;
			startPlay = false;
			Open();
		}
	}

	/// <summary>An image target: the tracker activates its object when it is found.</summary>
	public class EasyImageTargetBehaviour : MonoBehaviour { }

	public class ImageTrackerBehaviour : MonoBehaviour
	{
		bool tracking = true;
		public bool IsTracking { get { return tracking; } }
		public bool StartTrack() { tracking = true; Debug.Log("[EasyAR] tracker started"); return true; }
		public bool StopTrack() { tracking = false; Debug.Log("[EasyAR] tracker stopped"); return true; }

		/// <summary>The host's side: the camera sees the target of this name.</summary>
		public bool Found(string target)
		{
			GameObject go = Target(target);
			if (!tracking || go == null) return false;
			go.SetActive(true);
			return true;
		}
		/// <summary>The host's side: the camera loses the target.</summary>
		public void Lost(string target)
		{
			GameObject go = Target(target);
			if (go != null) go.SetActive(false);
		}
		static GameObject Target(string target)
		{
			foreach (EasyImageTargetBehaviour t in Resources.FindObjectsOfTypeAll<EasyImageTargetBehaviour>())
				if (t.name == target) return t.gameObject;
			return null;
		}
	}
}
