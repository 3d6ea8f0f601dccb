// The chicken scene "siji", the prefab that the siji target's bundle asset stands for.
// "SiJiRoot" (RestXiaoJi) holds the show "SijiChuChang" (JinGuangStart): the chicks' voice, the ground
// and ClickMoveNew ("ChuChang"), the two hens that the greeting brings in, its effects and sounds,
// ZhuoDan's events with the banner, the sun and the UI (replay and play buttons), and the hidden
// pecking scene (ClikMove's hen, a JiDan1 chick). The ground is at y 0 and the hens stand at z 5;
// the root sits 4 below the target, so that root/ARCamera, level at (0, 0, -10) when the scene is
// loaded alone, looks down on the ground.
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static class ChickenScene
	{
		public static GameObject Build()
		{
			Resources.Add("xiaoji", Clip("xiaoji", 1));
			GameObject root = Obj("SijiScene", null, new Vector3(0, -4, 0));
			GameObject siJiRoot = Obj("SiJiRoot", root);
			RestXiaoJi rest = siJiRoot.AddComponent<RestXiaoJi>();
			rest.clip = new[] { Clip("sijibgm", 60) };
			rest.xiaoJiPrefab = RunnerScene.Build();

			GameObject show = Obj("SijiChuChang", siJiRoot);
			JinGuangStart start = show.AddComponent<JinGuangStart>();
			start.audioSoure = Audio(show, null);
			GameObject voice = Obj("XiaoJiSource", show);
			voice.AddComponent<ClickXiaoJiAudio>().xiaoJiAudioClip = new[] { Clip("line1", 2), Clip("line2", 2), Clip("line3", 2) };
			Audio(voice, null);

			// ClickMoveNew and its ground, rest markers, egg and tap effects.
			GameObject chuChang = Obj("ChuChang", show);
			Ground("Plane", chuChang);
			ClickMoveNew click = Obj("ClickMove", chuChang).AddComponent<ClickMoveNew>();
			click.gongjiRestPosHit = Obj("GongJiRest", show, new Vector3(-3, 0, 5));
			click.muJiRestPosHit = Obj("MuJiRest", show, new Vector3(3, 0, 5));
			click.gongJi = Hen("GongJi", "GongJiZhuoDan-Test", show, click.gongjiRestPosHit);
			click.muJi = Hen("MuJi", "GongJiZhuoDan-Test (1)", show, click.muJiRestPosHit);
			click.jiDanPrefab = Egg();
			click.zhuFuYu2 = Clip("zhufu", 2);
			for (int i = 0; i < 3; i++)
				(click.clickEffect[i] = Obj("DianJi" + (i + 1), null)).AddComponent<Cone>();

			// The greeting: the hens, the chicks, the egg, effects, points and sounds.
			start.Ji_GongJi = click.gongJi;
			start.Ji_MuJi = click.muJi;
			start.audioSoureMuJi = Audio(click.muJi, null);
			start.Ji_XiaoJi = Obj("XiaoJi", show);
			start.audioSoureXiaoJi = Audio(start.Ji_XiaoJi, null);
			start.Ji_Dan = Obj("Dan", show);
			start.effect = Obj("Effect", show);
			PlaneRotation plane = Obj("EffectPlane", start.effect).AddComponent<PlaneRotation>();
			plane.gameObject.AddComponent<MeshRenderer>();
			plane.seltParent = start.effect;
			plane.waitTime = 1;
			start.M2017 = Obj("M2017", show);
			start.effectGongJi = Obj("GongJiEffect", null);
			start.effectMuJi = Obj("MuJiEffect", null);
			start.GongJiEffectPoint = Obj("GongJiEffectPoint", show, new Vector3(-3, 0, 5));
			start.MujiEffectPoint = Obj("MuJiEffectPoint", show, new Vector3(3, 0, 5));
			start.audioClipYouPiao = Clip("youpiao", 2);
			start.audioClip = Clip("gongji", 2);
			start.audioClipMuJi = Clip("muji", 2);
			start.audioClipXiaoJi = Clip("xiaojis", 2);
			start.audioClipDuiLian = Clip("duilian", 2);

			// ZhuoDan and its events, laid out before the banner, sun and UI that its OnEnable hides.
			GameObject peck = Hidden(Obj("ZhuoDanScene", show));
			ZhuoDan events = Obj("ZhuoDan", show).AddComponent<ZhuoDan>();
			Audio(events.gameObject, null);
			events.paiChiBang = Clip("paichibang", 1);
			events.chuChang = chuChang;
			events.zhuoDan = peck;
			events.muJi = click.muJi;
			events.xiaoJi = start.Ji_XiaoJi;
			events.audioXiaoJi = start.audioSoureXiaoJi;
			events.hengFu = Obj("HengFu", show);
			events.taiYang = Sun(show);
			events.mUI = Panel(show);

			// The pecking scene: ClikMove's hen (legacy Animation) lays JiDan eggs; a JiDan1 chick.
			Ground("Ground", peck);
			ClikMove move = peck.AddComponent<ClikMove>();
			move.gongJi = Obj("Ji", peck, new Vector3(0, 0, 5));
			Animation(Obj("JiModel", move.gongJi), "Move", "ZhuoDan", "IDLE")["Move"].wrapMode = WrapMode.Loop;
			move.jiDanPrefab = Obj("jidan", null);
			Animation(move.jiDanPrefab, "dan0");
			move.jiDanPrefab.AddComponent<JiDan>();
			Audio(move.jiDanPrefab, null);
			GameObject chick = Obj("xiaoji 1(Clone)", peck, new Vector3(2, 0, 1.5f));
			Animation(chick, "ShuoHuaXiaoJi", "RunXiaoJi", "ZhuoShiXiaoJi", "IdleXiaoJi");
			chick.AddComponent<JiDan1>().xiaoJiEffect = Hidden(Obj("XiaoJiEffect", chick));
			Audio(chick, null);
			Box(chick, new Vector3(0.8f, 0.8f, 0.8f)).center = new Vector3(0, 0.4f, 0);
			// ClickXiaoJiAudio takes the chick's JiDan2 and sends it back to idle: one that stays off,
			// so that JiDan1 alone drives the chick.
			JiDan2 handle = chick.AddComponent<JiDan2>();
			handle.enabled = false;
			handle.xiaoJiEffect = chick.GetComponent<JiDan1>().xiaoJiEffect;
			handle.anim = Animator(chick, "IdleXiao");
			return root;
		}

		static void Ground(string name, GameObject parent)
		{
			Box(Obj(name, parent), new Vector3(40, 0.2f, 40)).center = new Vector3(0, -0.1f, 15);
		}

		/// <summary>A hen: JiAnim, JiRestPos, child(0) the model with its Animator and sounds, a collider.</summary>
		static GameObject Hen(string name, string collider, GameObject parent, GameObject restPos)
		{
			GameObject hen = Obj(name, parent, restPos.transform.localPosition);
			hen.AddComponent<JiAnim>();
			hen.AddComponent<JiRestPos>().restPos = restPos;
			GameObject model = Obj(name + "Model", hen);
			Animator(model, "Idle");
			JiAnimAudio sounds = model.AddComponent<JiAnimAudio>();
			sounds.mingJiao = Clip("mingjiao", 1);
			sounds.paiChiBang = Clip("paichibang", 1);
			sounds.zhuoDan = Clip("zhuodan", 1);
			Audio(model, null);
			if (name == "MuJi") model.AddComponent<MujiEvent>().depthMask = Obj("DepthMask", hen);
			Box(Obj(collider, hen), new Vector3(1.5f, 1.5f, 1.5f)).center = new Vector3(0, 0.75f, 0);
			return hen;
		}

		/// <summary>The egg prefab: it breaks ("Puoke") into a JiDan2 chick; DanKe hides the shell.</summary>
		static GameObject Egg()
		{
			GameObject egg = Obj("JiDan", null);
			Animator(egg, "Dan");
			egg.AddComponent<JiDan2>().xiaoJiEffect = Hidden(Obj("XiaoJiEffect", egg));
			Audio(egg, null);
			Box(egg, new Vector3(0.8f, 0.8f, 0.8f)).center = new Vector3(0, 0.4f, 0);
			DanKe shell = egg.AddComponent<DanKe>();
			shell.danKe1 = Obj("DanKe1", egg);
			shell.danKe2 = Obj("DanKe2", egg);
			shell.danKe3 = Obj("DanKe3", egg);
			shell.danKe4 = Obj("DanKe4", egg);
			return egg;
		}

		/// <summary>The sun: TaiYang1 flies it up from below to its point, into the point's trigger (TaiYang).</summary>
		static GameObject Sun(GameObject parent)
		{
			GameObject taiYang = Obj("TaiYang", parent, new Vector3(0, 8, 25));
			GameObject sun = Obj("Sun", taiYang, new Vector3(0, -4, 0));
			sun.AddComponent<MeshRenderer>();
			Box(sun, Vector3.one).isTrigger = true;
			sun.AddComponent<Rigidbody>();
			TaiYang1 fly = sun.AddComponent<TaiYang1>();
			fly.startPoint = sun.transform.localPosition;
			fly.taiYangPoint = Obj("SunPoint", taiYang);
			Box(fly.taiYangPoint, new Vector3(2, 2, 2)).isTrigger = true;
			fly.taiYangEffect = Obj("SunEffect", sun);
			fly.taiYangEffectHuo = Obj("SunFire", sun);
			sun.AddComponent<TaiYang>().effect = Obj("Glow", sun);
			return taiYang;
		}

		/// <summary>The UI: the fading image, the replay and play buttons.</summary>
		static GameObject Panel(GameObject parent)
		{
			GameObject ui = Obj("UI", parent);
			ButtonClick buttons = ui.AddComponent<ButtonClick>();
			Obj("BaiImage", ui).AddComponent<Image>().gameObject.AddComponent<AlphaAnim>();
			(buttons.chongBo = Obj("ChongBo", ui)).AddComponent<Button>();
			(buttons.youXi = Obj("YouXi", ui)).AddComponent<Button>();
			return ui;
		}
	}
}
