// The AR scene as the app's main scene file holds it: the managers that the scripts find by name,
// the camera, the UI, and the music and narration objects.
using EasyAR;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static class ARScene
	{
		public static GameObject[] Build(Host host)
		{
			GameObject manager = Obj("Manager", null);
			Obj("Communication", manager).AddComponent<Communication>();

			GameObject tracker = Obj("ImageTracker", null);
			host.Tracker = tracker.AddComponent<ImageTrackerBehaviour>();
			GameObject cameraManager = Obj("CameraManager", null);
			CameraControl cameraControl = cameraManager.AddComponent<CameraControl>();
			cameraControl.imageTracker = host.Tracker;
			cameraControl.light = Obj("Directional Light", cameraManager);
			cameraControl.light.AddComponent<Light>();
			cameraControl.light.transform.localRotation = Quaternion.Euler(50, -30, 0);

			GameObject ui = Obj("UIManager", null);
			GameObject ui1 = Obj("UI1", ui);
			Obj("Text", Obj("jindu", ui1)).AddComponent<Text>();

			GameObject root = Obj("root", null);
			GameObject arCamera = Obj("ARCamera", root, new Vector3(0, 0, -10));
			arCamera.tag = "MainCamera";
			arCamera.AddComponent<Camera>();
			GameObject augmenter = Obj("Augmenter", null);

			GameObject sound = Obj("SoundControl", null);
			sound.AddComponent<SoundControl>();
			GameObject picture = Obj("Takepicture", null);
			picture.AddComponent<TakePicture>();

			GameObject downloads = Obj("DownLoadManager", null);
			downloads.AddComponent<DownLoadManager>();
			GameObject threads = Obj("ThreadTest", null);
			threads.AddComponent<ThreadTest>();
			GameObject bundles = Obj("BundleManager", null);
			bundles.AddComponent<BundleManager>().loading = Hidden(Obj("loading", bundles));

			GameObject music = Music();
			GameObject tools = ToolsScene.Build();
			return new[] { manager, tracker, cameraManager, ui, root, augmenter, sound, picture,
				downloads, threads, bundles, music, tools };
		}

		/// <summary>Music and narration (job 13): LoadSound hands its clips to SoundControl, SoundManager
		/// finds clips by name, ClickButtonAudio plays the background music and swaps its buttons.</summary>
		static GameObject Music()
		{
			GameObject music = Obj("Music", null);
			LoadSound load = Obj("LoadSound", music).AddComponent<LoadSound>();
			Set(load, "BGM", new[] { Clip("bgm1", 30), Clip("bgm2", 30), Clip("bgm3", 30) });
			Set(load, "pangbai", Clip("narration", 10));
			Obj("SoundManager", music).AddComponent<SoundManager>().my_sound =
				new System.Collections.Generic.List<AudioClip> { Clip("hen", 1), Clip("chick", 1) };
			GameObject buttons = Obj("ButtonAudio", music);
			ClickButtonAudio click = buttons.AddComponent<ClickButtonAudio>();
			click.audioClipArry = new[] { Clip("song1", 60), Clip("song2", 60) };
			click.backGroundAudio = Audio(buttons, null);
			click.qieHuan = Obj("QieHuan", buttons);
			click.guanBi = Obj("GuanBi", buttons);
			return music;
		}

		/// <summary>Sets a private serialized field, as the Inspector does.</summary>
		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}
	}
}
