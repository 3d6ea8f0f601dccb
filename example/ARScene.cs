// The AR scene as the app's main scene file holds it: the managers that the scripts find by name,
// the camera, the UI, the image targets with their content, and the music and narration objects.
using System.Linq;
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
			// fasongxiaoxi's panel, shown and hidden by two buttons (the scene file's click listeners).
			GameObject message = Obj("Message", ui);
			message.AddComponent<fasongxiaoxi>();
			Obj("MessageButton", ui).AddComponent<Button>().onClick.AddListener(() => message.SetActive(true));
			Obj("Close", message).AddComponent<Button>().onClick.AddListener(() => message.SetActive(false));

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

			GameObject replay = Obj("VideoReplay", null);
			replay.AddComponent<VideoReplay>();

			GameObject music = Music();
			GameObject tools = ToolsScene.Build();
			return new[] { manager, tracker, cameraManager, ui, root, augmenter, sound, picture,
				downloads, threads, bundles, replay, music, tools }.Concat(Targets()).ToArray();
		}

		/// <summary>The image targets, hidden until the tracker finds them. A target's content
		/// comes from "&lt;name&gt;Android.bundle" (a model, or the mini scenes that the bundle assets "siji"
		/// and "bianpao" stand for), from a video plane (ptvideo/tmvideo), or is laid out here.</summary>
		static GameObject[] Targets()
		{
			AssetBundle.Register("siji", Host.Scenes["siji"]());
			AssetBundle.Register("bianpao", Host.Scenes["bianpao"]());
			Resources.Add("ptPlane", Obj("ptPlane", null).AddComponent<VideoPlayerBehaviour>().gameObject);
			Resources.Add("tmPlane", Obj("tmPlane", null).AddComponent<VideoPlayerBehaviour>().gameObject);

			// The flip board: Click names its two videos after the target ("movie1", "movie2").
			GameObject movie = Target("movie");
			GameObject board = Obj("board", movie);
			board.AddComponent<Click>();
			Box(board, new Vector3(4, 3, 0.1f));
			foreach (string v in new[] { "video1", "video2" })
				Obj(v, board).AddComponent<VideoPlayerBehaviour1>().gameObject.AddComponent<MeshRenderer>();
			GameObject loop = Target("loop");
			Obj("loopvideo", loop).AddComponent<VideoPlayerBehaviour_fd>().gameObject.AddComponent<MeshRenderer>();

			return new[] { Target("demo"), Target("cow"), Target("ptvideo-a-b"), Target("tmvideo-a-b"),
				Target("siji"), Target("bianpao"), movie, loop };
		}

		static GameObject Target(string name)
		{
			GameObject target = Hidden(Obj(name, null));
			target.AddComponent<EasyImageTargetBehaviour>();
			target.AddComponent<ObjectControl>();
			return target;
		}

		/// <summary>Music and narration: LoadSound hands its clips to SoundControl, SoundManager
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
