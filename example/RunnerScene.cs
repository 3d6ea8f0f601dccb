// The runner game's prefab, as the chicken scene's play button instantiates it: RestXiaoJi on
// "XiaoJiKuPao", whose child(0) "KuPao" is the game: the intro (cameractive), the camera, the lanes and
// the hero, the four map slots with the three map prefabs and their props, the sounds and the UI.
// The hero stands at z 0; a map runs 18 along z up to its slot's position, and the slots pass it.
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static class RunnerScene
	{
		public const float MapLength = 18;

		public static GameObject Build()
		{
			GameObject root = Obj("RunnerGame", null);
			GameObject xiaoJi = Obj("XiaoJiKuPao", root);
			xiaoJi.AddComponent<RestXiaoJi>().clip = new[] { Clip("kupao", 60) };
			GameObject game = Obj("KuPao", xiaoJi);

			GameObject intro = Obj("Intro", game);
			cameractive active = intro.AddComponent<cameractive>();
			active.camera = Obj("Camera", game, new Vector3(0, 4, -6));
			active.camera.transform.localRotation = Quaternion.Euler(25, 0, 0);
			active.camera.AddComponent<Camera>();

			GameObject scale = Obj("scale", Obj("GameManager", game));
			GameObject player = Player(scale);
			GameObject map = Obj("map", scale);
			Manager manager = map.AddComponent<Manager>();
			manager.speedData = 0.03f;
			ARScene.Set(manager, "player", player);
			ARScene.Set(manager, "effce", Hidden(Obj("effect", player)));
			// The exit slot (index 2) is the farthest: a slot that passes the hero goes back there.
			float[] slots = { 1, 2, 4, 3 };
			GameObject[] pots = new GameObject[slots.Length];
			for (int i = 0; i < slots.Length; i++) pots[i] = Obj("slot" + i, map, new Vector3(0, 0, slots[i] * MapLength));
			ARScene.Set(manager, "mapsPot", pots);
			GameObject[] props = { Prop("obstacle", "obstacle", 2), Prop("coin", "prop", 1), Prop("bigcoin", "prop", 1), Prop("tree", "obstacle", 2) };
			ARScene.Set(manager, "maps", new[] { Map("map0", 0, props), Map("map1", 1, props), Map("map2", 2, props) });

			GameObject sounds = Obj("blackaudio", game);
			AudioManager audio = sounds.AddComponent<AudioManager>();
			ARScene.Set(audio, "audio", new[] { Clip("runbgm", 30), Clip("lost", 1), Clip("hit", 1), Clip("coin", 0.5f) });
			Audio(sounds, null).loop = true;
			Audio(Obj("audio", sounds), null);

			active.readyUI = UI(game, sounds);
			return root;
		}

		/// <summary>The hero under the three-lane anchors, and the two-lane anchors (the outer lanes); the
		/// tag is the lane.</summary>
		static GameObject Player(GameObject scale)
		{
			GameObject three = Obj("Three", scale), two = Obj("Two", scale);
			GameObject[] lanes3 = { Lane("left", three, -2), Lane("middle", three, 0), Lane("right", three, 2) };
			GameObject[] lanes2 = { Lane("left", two, -2), Lane("right", two, 2) };
			GameObject player = Obj("player", lanes3[1]);
			player.tag = "middle";
			PlayManager play = player.AddComponent<PlayManager>();
			play.height = 0.5f;
			ARScene.Set(play, "player", player);
			ARScene.Set(play, "runningThree", lanes3);
			ARScene.Set(play, "runningTwo", lanes2);
			GameObject rig = Obj("rig", player, new Vector3(0, 0.5f, 0));
			rig.layer = 8;
			CharacterController body = rig.AddComponent<CharacterController>();
			body.center = new Vector3(0, 0.5f, 0);
			body.size = new Vector3(0.8f, 1, 0.8f);
			Animation anim = rig.AddComponent<Animation>();
			anim.playAutomatically = false;
			foreach (string clip in new[] { "idle", "running", "jump", "spurt", "fall", "lost" })
				anim.AddClip(new AnimationClip(clip, 1) { wrapMode = clip == "idle" || clip == "running" ? WrapMode.Loop : WrapMode.Once }, clip);
			rig.AddComponent<ChickAim>();
			Obj("jumppot", player, new Vector3(0, 3, 0));
			return player;
		}

		static GameObject Lane(string tag, GameObject parent, float x)
		{
			GameObject lane = Obj(tag, parent, new Vector3(x, 0, 0));
			lane.tag = tag;
			return lane;
		}

		/// <summary>A map prefab: ground "dimian", the boundary trigger near its far end, and the slot
		/// groups: "three" in rows of lanes -2, 0, 2 and "two" in rows of the outer lanes between them.</summary>
		static GameObject Map(string name, int offset, GameObject[] props)
		{
			GameObject map = Obj(name, null);
			map.AddComponent<PropManager>().pf = props;
			GameObject ground = Obj("dimian", map, new Vector3(0, -0.5f, -MapLength / 2));
			ground.layer = 1;
			// A little longer than the slot spacing, so that the seams between maps overlap.
			Box(ground, new Vector3(7, 1, MapLength + 1));
			GameObject boundary = Obj("boundary", map, new Vector3(0, 0, -1));
			boundary.AddComponent<RunningSet>();
			Box(boundary, new Vector3(7, 10, 0.5f)).isTrigger = true;
			GameObject three = Obj("three", map), two = Obj("two", map);
			for (int row = 0; row < 5; row++)
			{
				float z = -MapLength + 2 + offset + row * 3;
				for (int lane = 0; lane < 3; lane++) Obj("slot", three, new Vector3(lane * 2 - 2, 0, z));
				for (int lane = 0; lane < 2; lane++) Obj("slot", two, new Vector3(lane * 4 - 2, 0, z + 1.5f));
			}
			return map;
		}

		/// <summary>A prop prefab with PropMove; its trigger (PropCollider, tag) sits depth levels below.</summary>
		static GameObject Prop(string name, string tag, int depth)
		{
			GameObject prop = Obj(name, null);
			prop.tag = tag;
			PropMove move = prop.AddComponent<PropMove>();
			move.speed = 7;
			move.dir = 0.5f;
			GameObject hit = depth == 2 ? Obj("collider", Obj("model", prop)) : Obj("collider", prop);
			hit.tag = tag;
			Box(hit, new Vector3(0.8f, 1, 0.8f)).center = new Vector3(0, 0.5f, 0);
			hit.GetComponent<Collider>().isTrigger = true;
			hit.AddComponent<PropCollider>();
			return prop;
		}

		/// <summary>The UI (UIMan) with the ready UI (GameStartManager) that cameractive shows.</summary>
		static GameObject UI(GameObject game, GameObject sounds)
		{
			GameObject ui = Obj("UI", game);
			UIMan man = ui.AddComponent<UIMan>();
			GameObject ready = Obj("ready", ui);
			ready.AddComponent<GameStartManager>();
			man.EndUI = Hidden(Obj("EndUI", ui));
			Obj("scroeText", man.EndUI).AddComponent<Text>();
			man.renturnButton = Button("return", man.EndUI);
			man.shareButton = Button("share", man.EndUI);
			man.StopUI = Hidden(Obj("StopUI", ui));
			man.startButton = Button("resume", man.StopUI);
			man.renturnButton2 = Button("return2", man.StopUI);
			man.stopButton = Button("pause", ui);
			// blackaudio is silent until the second button (music off) turns it on.
			man.musicButton = Hidden(Button("music", ui));
			man.musicButton2 = Button("music2", ui);
			man.blackAudio = sounds;
			man.TimeNum = Obj("TimeNum", ui);
			Obj("timeText", man.TimeNum).AddComponent<Text>();
			man.FenshuNum = Obj("FenshuNum", ui);
			Obj("scoreText", man.FenshuNum).AddComponent<Text>();
			man.ui2017 = Hidden(Obj("ui2017", ui));
			return ready;
		}

		static GameObject Button(string name, GameObject parent)
		{
			GameObject b = Obj(name, parent);
			b.AddComponent<Button>();
			return b;
		}
	}
}
