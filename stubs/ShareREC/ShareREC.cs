// Stand-in for the ShareREC screen-recording SDK (cn.sharerec). Nothing is recorded here: the host
// says whether recording is available (it is not, unless set), and when a platform is picked in the
// share menu (SelectPlatform), which calls the selected handler with the last recording's MP4.
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharerec
{
	public class MP4
	{
		readonly string path;
		public MP4(string path) { this.path = path; }
		public string getLocalPath() { return path; }
	}

	public class ShareREC
	{
		public delegate void OnRecorderStopped();
		public delegate void OnReturnFromShare();
		public delegate void OnPlatformSelected(string name, MP4 mp4);

		public static OnRecorderStopped OnRecorderStoppedHandler;
		public static OnReturnFromShare OnReturnFromShareHandler;
		public static OnPlatformSelected OnPlatformSelectedHandler;

		/// <summary>Set by the host: whether the device can record.</summary>
		public static bool available;
		/// <summary>Where the last recording would be saved (no file is written).</summary>
		public static string localPath = "";
		public static readonly List<string> platforms = new List<string>();
		static bool recording;

		public static bool IsAvailable() { return available; }
		public static void StartRecorder() { recording = true; Debug.Log("[ShareREC] recording"); }
		public static void StopRecorder()
		{
			Debug.Log("[ShareREC] stopped" + (recording ? "" : " (was not recording)"));
			if (recording) localPath = System.IO.Path.Combine(Application.persistentDataPath, "record.mp4");
			recording = false;
			if (OnRecorderStoppedHandler != null) OnRecorderStoppedHandler();
		}
		public static void AddCustomPlatform(string name) { if (!platforms.Contains(name)) platforms.Add(name); }

		/// <summary>The host's side: the user picks a platform in the share menu, then comes back.</summary>
		public static void SelectPlatform(string name)
		{
			if (OnPlatformSelectedHandler != null) OnPlatformSelectedHandler(name, new MP4(localPath));
			if (OnReturnFromShareHandler != null) OnReturnFromShareHandler();
		}
	}
}
