// The firecracker scene, laid out from what its scripts look up: the choice, five strings,
// the firework, the tap firecrackers, the match and its box, the first-use hints and a spinner.
// The camera (root/ARCamera at (0,0,-10), looking +z) sees the strings and the match 36 units ahead,
// where yihuochai holds the dragged match; the tap firecrackers fly 20 units ahead.
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static class FirecrackerScene
	{
		public static GameObject Build()
		{
			GameObject root = Obj("FirecrackerScene", null);
			gamemanager gm = root.AddComponent<gamemanager>();
			root.AddComponent<mouseDoubleClick>();
			gm.bb = new[] { Clip("newyear", 60) };
			gm.ButtonAll = Obj("ButtonAll", root);
			Obj("ButtonReset", gm.ButtonAll).AddComponent<CloseBG>();
			gm.ButtonShow = Hidden(Obj("ButtonShow", root));
			gm.ButtonTouch = Hint("ButtonTouch", root);

			// The match: huochaiActivate puts it at (13,30,-36.5) in the table's space, (5,-10,26) in the world.
			GameObject huochai = Hidden(Obj("Huochai", Obj("Table", root, new Vector3(-8, -40, 62.5f))));
			GameObject matchAnim = Obj("MatchAnim", Obj("Match", huochai));
			Animator(matchAnim, "Strike");
			GameObject match1 = Obj("Match1", matchAnim);
			Box(match1, new Vector3(1, 4, 1));
			Hidden(Obj("Flame", match1, new Vector3(0, 2, 0)));
			Transform tip = Obj("Ignition", match1, new Vector3(0, 2, 0)).transform;
			match1.AddComponent<huahuochai>().Huochai = Animator(Obj("Box", huochai), "Open");
			huochai.AddComponent<huochaiActivate>().HuochaiTouch = Hint("HuochaiTouch", root);
			gm.Huochai = huochai;
			gm.huocaiAudio = Hidden(Obj("huocaiAudio", root));
			gm.huocaiAudio.AddComponent<huochaiSound>();
			Audio(gm.huocaiAudio, Clip("match", 1));

			gm.Banger1 = String(root, 1, tip, huochai);
			gm.Banger2 = String(root, 2, tip, huochai);
			gm.Banger3 = String(root, 3, tip, huochai);
			gm.Banger4 = String(root, 4, tip, huochai);
			gm.Banger5 = String(root, 5, tip, huochai);
			gm.Firework = Firework(root, tip, huochai);
			gm.dianbianpao = TapFirecrackers(root);

			huochaiMoveActivate move = huochai.AddComponent<huochaiMoveActivate>();
			move.bianpao1000 = gm.Banger1; move.bianpao5000 = gm.Banger2; move.bianpao66666 = gm.Banger3;
			move.bianpao88888 = gm.Banger4; move.bianpao99999 = gm.Banger5; move.yanhua = gm.Firework;
			move.HuochaiMove = Hint("HuochaiMove", root);

			GameObject spinner = Obj("Loading", root);
			spinner.AddComponent<Image>();
			spinner.AddComponent<zhuanquan>().tex = new[] { new Sprite { name = "spin1" }, new Sprite { name = "spin2" }, new Sprite { name = "spin3" } };
			return root;
		}

		/// <summary>A first-use hint; its CloseBG hides it when touched.</summary>
		static GameObject Hint(string name, GameObject root)
		{
			GameObject h = Hidden(Obj(name, root));
			h.AddComponent<CloseBG>();
			return h;
		}

		/// <summary>String n: 1 and 2 run one Animator of their own, 3 to 5 three parts whose first is lit
		/// by the match and whose effect (ActiveAllTexiao) starts the other two.</summary>
		static GameObject String(GameObject root, int n, Transform tip, GameObject huochai)
		{
			GameObject s = Hidden(Obj("Banger" + n, root, new Vector3(0, 6, 26)));
			Animator[] parts = new Animator[3];
			if (n > 2) for (int i = 0; i < 3; i++) parts[i] = Animator(Obj("Part" + (i + 1), s), "Burn");
			else parts[0] = Animator(s, "Burn");
			yihuochai y = s.AddComponent<yihuochai>();
			y.yinxian = Obj("Yinxian", s, new Vector3(0, -8, 0)).transform;
			y.firePos = tip;
			y.Playspeed = 1;
			y.bianpao = parts[0];
			y.huochai = huochai;
			y.sound = Hidden(Obj("Sound", s));
			Audio(y.sound, Clip("string" + n, 8)).playOnAwake = true;
			y.texiao = Hidden(Obj("Effect", s));
			GameObject word = Hidden(Obj("Word", s));
			Box(Obj("BianPao", s), new Vector3(2, 10, 1));
			if (n <= 2)
			{
				bianpaoActivate b = s.AddComponent<bianpaoActivate>();
				b.texiao = y.texiao; b.AudioS = y.sound; b.word = word;
				return s;
			}
			BigbianpaoActivate big = s.AddComponent<BigbianpaoActivate>();
			big.Texiao1 = y.texiao; big.AudioS = y.sound; big.Word = word;
			ActiveAllTexiao all = y.texiao.AddComponent<ActiveAllTexiao>();
			all.texiao1 = big.Texiao2 = Hidden(Obj("Effect2", s));
			all.texiao2 = big.Texiao3 = Hidden(Obj("Effect3", s));
			all.left = parts[1]; all.right = parts[2]; all.PlaySpeed = 1;
			return s;
		}

		/// <summary>The firework: lit by the match like a string, then taps on its touch plane (the sky)
		/// send fire1-7, taps elsewhere put in copies of the hidden templates firework1-7.</summary>
		static GameObject Firework(GameObject root, Transform tip, GameObject huochai)
		{
			GameObject fw = Hidden(Obj("Firework", root, new Vector3(0, 6, 26)));
			yihuochai y = fw.AddComponent<yihuochai>();
			y.isfirework = true;
			y.yinxian = Obj("Yinxian", fw, new Vector3(0, -8, 0)).transform;
			y.firePos = tip;
			y.huochai = huochai;
			y.texiao = Hidden(Obj("Effect", fw));
			GameObject plane = Hidden(Obj("TouchPlane", fw, new Vector3(0, 9, 14)));
			Box(plane, new Vector3(40, 30, 1));
			fireworkActivate a = fw.AddComponent<fireworkActivate>();
			a.texiao = y.texiao; a.fireworkTouchPlane1 = plane;
			fireworktouchGai t = fw.AddComponent<fireworktouchGai>();
			t.plane1 = plane;
			t.firework = Obj("Launch", fw, new Vector3(0, -6, 0));
			t.YanhuaTouch = Hint("YanhuaTouch", root);
			AudioClip launch = Clip("launch", 1), boom = Clip("boom", 2);
			for (int i = 1; i <= 7; i++)
			{
				ARScene.Set(t, "fire" + i, Obj("fire" + i, null));
				GameObject tpl = Hidden(Obj("firework" + i, fw));
				Animator(tpl, "Show");
				FireworkSound2 snd = tpl.AddComponent<FireworkSound2>();
				Audio(tpl, null);
				snd.isSelfAudioS = true; snd.sound1 = launch; snd.sound3 = boom;
				snd.waittime = 0.5f; snd.fireboomtime = 1; snd.wait = 0.5f; snd.time = 2;
				ActiveAllTexiao all = tpl.AddComponent<ActiveAllTexiao>();
				all.left = Animator(Obj("Left", tpl), "Burst");
				all.right = Animator(Obj("Right", tpl), "Burst");
				all.texiao1 = Hidden(Obj("Spark1", tpl));
				all.texiao2 = Hidden(Obj("Spark2", tpl));
				all.PlaySpeed = 1;
				tpl.AddComponent<wordActive>().wordFirework = Hidden(Obj("Word", tpl));
				tpl.AddComponent<aimover>();
				ARScene.Set(t, "firework" + i, tpl);
			}
			return fw;
		}

		/// <summary>Tap firecrackers: four launch points low in view, 20 firecracker prefabs (a spark and
		/// a body with its burst, for DanGeBianPaoTeXia's events) and the prefab that holds the flying ones.</summary>
		static GameObject TapFirecrackers(GameObject root)
		{
			GameObject d = Hidden(Obj("dianbianpao", root));
			dianbianpaogai g = d.AddComponent<dianbianpaogai>();
			Vector3[] at = { new Vector3(-5, -9, 10), new Vector3(-2, -10, 10), new Vector3(2, -10, 10), new Vector3(5, -9, 10) };
			for (int i = 1; i <= 4; i++) ARScene.Set(g, "bianpaoPos" + i, Obj("bianpaoPos" + i, d, at[i - 1]).transform);
			for (int i = 1; i <= 20; i++)
			{
				GameObject f = Obj("DanGeBianPao" + i, null);
				f.AddComponent<DanGeBianPaoTeXia>();
				Hidden(Obj("Spark", f));
				Hidden(Obj("Burst", Obj("Body", f)));
				ARScene.Set(g, "DanGeBianPao" + i, f);
			}
			g.BianpaoTouch = Hint("BianpaoTouch", root);
			g.dangebianpao = Obj("DanGeBianPaoBox", null);
			return d;
		}
	}
}
