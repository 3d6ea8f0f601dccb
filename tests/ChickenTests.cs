/*
 * Drives the siji chicken scene through a Scene runner that takes text commands (load, frames,
 * wait, tap, send, click) and records a log, then checks that log and the objects' state. A test
 * calls Mark() to note the log position and Since(mark) or Count(text, mark) to read only the
 * lines that came after it. Most tests start from Siji() and read objects under SijiChuChang
 * through Find and On. The log is filtered by prefixes such as "[Animator]", "[Animation]" and
 * "[Audio]" and compared in order. Each test disposes its Scene with using.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The chicken scene alone, tapped on the screen points of root/ARCamera's view.</summary>
	public class ChickenTests
	{
		// The rooster and the hen at home; the ground by each of them, and the chick hatched there.
		const string Rooster = "tap 207 600", Hen = "tap 873 600", ByRooster = "tap 263 406", ByHen = "tap 817 406";
		/// <summary>
		/// These share x with ByRooster and ByHen and differ only in y (461 against 406), so they
		/// land on the chick that hatches where the ground tap laid its egg.
		/// </summary>
		const string ChickByRooster = "tap 263 461", ChickByHen = "tap 817 461";

		/// <summary>The scene 4.5 s into its show: both hens are in.</summary>
		static Scene Siji()
		{
			// The scene is loaded and run one frame, then advanced 4.5 s; the greeting test's
			// timeline shows "4.50 in: GongJi MuJi XiaoJi", so both hens are active by then.
			Scene s = new Scene();
			s.Run("load siji", "frames 1", "wait 4.5");
			return s;
		}
		/// <summary>
		/// Paths are relative to SijiChuChang; Engine.Find is used instead where an object is
		/// checked by name alone and may have been destroyed.
		/// </summary>
		static GameObject Find(string path) { return Host.Find("SijiChuChang/" + path); }
		/// <summary>
		/// activeSelf reads the object's own flag, so a child hidden only through an inactive
		/// parent still counts as on.
		/// </summary>
		static bool On(string path) { return Find(path).activeSelf; }
		/// <summary>
		/// Each laid egg carries a JiDan2, so the length of this array is the number of eggs or
		/// chicks in the scene; Unity's GetComponentsInChildren skips inactive objects by default.
		/// </summary>
		static JiDan2[] Chicks() { return Host.Find("SijiChuChang").GetComponentsInChildren<JiDan2>(); }

		[Fact]
		public void TapOnTheGroundSendsAHenToLayAndPeckAnEgg()
		{
			using (Scene s = Siji())
			{
				int mark = s.Mark();
				s.Run(ByRooster);
				GameObject egg = Find("JiDan(Clone)"), effect = Host.Find("DianJi1(Clone)");
				// The egg is laid within 0.05 of (-2, -4, 2), and the tap effect is placed at
				// exactly the same point.
				Assert.InRange(Vector3.Distance(new Vector3(-2, -4, 2), egg.transform.position), 0, 0.05f);
				Assert.Equal(egg.transform.position, effect.transform.position);
				s.Run("wait 2.5");
				// The "[" prefix keeps engine events and drops the "> command" echo lines that the
				// runner also logs.
				Assert.Equal(new[] { "[Animator] GongJiModel: Move", "[Animator] GongJiModel: ZhuoDan", "[Animator] JiDan(Clone): Puoke" },
					s.Since(mark).Where(l => l.StartsWith("[")));
				// After 2.5 s the rooster stands between 2.4 and 2.5 units from the egg, the
				// distance at which it pecks.
				Assert.InRange(Vector3.Distance(Find("GongJi").transform.position, egg.transform.position), 2.4f, 2.5f);
				s.Run("wait 1");
				// Unity's bool conversion is false for a destroyed object, so this asserts the tap
				// effect is gone 3.5 s after the tap.
				Assert.False(effect);

				// ClikMove, in the pecking scene: the tap lays a JiDan egg, the hen pecks it, dan0 cracks it.
				mark = s.Mark();
				// ZhuanHuan switches to the pecking scene, whose hen uses legacy Animation rather
				// than an Animator, hence the different log prefix below.
				s.Run("send SijiChuChang/ZhuoDan ZhuanHuan", "tap 389 355", "wait 4");
				Assert.Equal(new[] { "[Animation] JiModel: Move", "[Animation] JiModel: ZhuoDan", "[Animation] jidan(Clone): dan0",
					"[Audio] jidan(Clone) plays xiaoji", "[Animation] JiModel: IDLE" }, s.Since(mark).Where(l => l.StartsWith("[Animation]") || l.StartsWith("[Audio] jidan")));
				Assert.Null(Engine.Find("jidan(Clone)"));
				// A tap on nothing after the peck sends the hen nowhere.
				mark = s.Mark();
				s.Run("tap 540 1900", "wait 1");
				// A tap that hits nothing in the pecking scene must start no Move.
				Assert.Equal(0, s.Count("JiModel: Move", mark));
			}
		}

		[Fact]
		public void ChickTalksLineByLineAndRunsOrPecksAtRandom()
		{
			using (Scene s = Siji())
			{
				// IsAnim and DanKeDisable are sent directly to skip the hatching, and the next
				// line checks that all four shell pieces are hidden.
				s.Run(ByRooster, "wait 2.5", "send SijiChuChang/JiDan(Clone) IsAnim", "send SijiChuChang/JiDan(Clone) DanKeDisable");
				Assert.False(On("JiDan(Clone)/DanKe1") || On("JiDan(Clone)/DanKe2") || On("JiDan(Clone)/DanKe3") || On("JiDan(Clone)/DanKe4"));
				int mark = s.Mark();
				s.Run(ChickByRooster, "wait 2", ChickByRooster, "wait 2", ChickByRooster, "wait 2");
				// Each tap yields ShuoHua, the spoken clip and then IdleXiao; the clips run line2,
				// line3, line1, so a talking chick works through its lines in a cycle.
				Assert.Equal(new[] { "ShuoHua", "line2", "IdleXiao", "ShuoHua", "line3", "IdleXiao", "ShuoHua", "line1", "IdleXiao" },
					s.Since(mark).Where(l => l.Contains("] JiDan") || l.Contains("XiaoJiSource")).Select(l => l.Split(' ').Last()));
				mark = s.Mark();
				s.Run("wait 25");
				string[] moves = s.Since(mark).Where(l => l.StartsWith("[Animator] JiDan(Clone)")).Select(l => l.Split(' ').Last()).ToArray();
				// Over 25 s the runs come in the order 1, 2, 3, with ZhuoShi pecks allowed
				// anywhere between them and no other state.
				Assert.Equal(new[] { "RunXiaoJi1", "RunXiaoJi2", "RunXiaoJi3" }, moves.Where(m => m != "ZhuoShi"));
				Assert.True(moves.All(m => m.StartsWith("RunXiaoJi") || m == "ZhuoShi"));

				// JiDan1's chick (legacy Animation) runs or pecks at random, then a tap makes it talk.
				mark = s.Mark();
				s.Run("send SijiChuChang/ZhuoDan ZhuanHuan", "wait 6");
				Assert.Contains("[Animation] xiaoji 1(Clone): IdleXiaoJi", s.Since(mark));
				// A tap that misses the chick leaves its random moves on.
				mark = s.Mark();
				s.Run("tap 540 1900", "wait 6");
				// Exactly one random move in 6 s, run or peck, shows a missed tap leaves the
				// random timer running.
				Assert.Equal(1, s.Count("xiaoji 1(Clone): RunXiaoJi", mark) + s.Count("xiaoji 1(Clone): ZhuoShiXiaoJi", mark));
				mark = s.Mark();
				s.Run("tap 829 439");
				Assert.Equal(new[] { "[Animation] xiaoji 1(Clone): ShuoHuaXiaoJi", "[Audio] XiaoJiSource plays line2" },
					s.Since(mark).Where(l => l.StartsWith("[") && (l.Contains("xiaoji 1") || l.Contains("XiaoJiSource"))));
			}
		}

		[Fact]
		public void GreetingRunsOnTimeThenZhuoDanEventsAndThePlayButton()
		{
			using (Scene s = new Scene())
			{
				s.Run("load siji");
				string[] watched = { "GongJi", "MuJi", "XiaoJi", "Effect", "M2017" };
				List<string> seen = new List<string>();
				string last = null;
				// t0 is the time of the first frame the loop runs, so events on that frame are
				// stamped 0.00.
				float t0 = Time.time + Time.deltaTime;
				// 24 * 30 frames; the stamps show this reaches past 23.5 s, the last expected
				// event.
				for (int i = 0; i < 24 * 30; i++)
				{
					int mark = s.Mark();
					s.Run("frames 1");
					string t = (Time.time - t0).ToString("0.00") + " ";
					// mark + 1 skips the "> frames 1" echo; each audio line is prefixed with the
					// time it was logged.
					seen.AddRange(s.Since(mark + 1).Where(l => l.StartsWith("[Audio]")).Select(l => t + l));
					string now = string.Join(" ", watched.Where(On));
					// Only changes in the set of active watched objects are recorded, so seen
					// becomes a timeline of transitions merged with the sounds.
					if (now != last) seen.Add(t + "in: " + (last = now));
				}
				Assert.Equal(new[] { "0.00 [Audio] SijiChuChang plays youpiao", "0.00 in: ", "1.50 in: GongJi", "4.50 in: GongJi MuJi XiaoJi",
					"11.53 [Audio] SijiChuChang plays gongji", "12.70 [Audio] MuJi plays muji", "12.70 in: GongJi MuJi XiaoJi Effect",
					"15.70 in: GongJi MuJi XiaoJi", "20.53 [Audio] XiaoJi plays xiaojis", "20.53 in: GongJi MuJi XiaoJi M2017",
					"21.77 [Audio] SijiChuChang plays duilian", "22.50 [Audio] New Game Object plays youpiao", "23.53 [Audio] XiaoJi plays xiaojis" }, seen);
				Assert.NotNull(Find("GongJiEffect(Clone)"));
				Assert.NotNull(Find("MuJiEffect(Clone)"));

				// These messages are sent by hand, in place of the scene's own timing, to reach
				// the banner and sun states directly.
				s.Run("send SijiChuChang/MuJi/MuJiModel MuJiEvent", "send SijiChuChang/ZhuoDan HengFu", "send SijiChuChang/ZhuoDan TaiYang", "wait 1.5");
				Assert.False(On("MuJi/DepthMask"));
				Assert.True(On("HengFu") && Find("TaiYang/Sun").GetComponent<MeshRenderer>().enabled && On("TaiYang/Sun/Glow") && On("TaiYang/Sun/SunFire"));
				s.Run("wait 0.5");
				Assert.True(On("TaiYang/Sun/SunEffect") && !On("TaiYang/Sun/SunFire"));

				Image image = Find("UI/BaiImage").GetComponent<Image>();
				List<float> alpha = new List<float>();
				s.Run("send SijiChuChang/ZhuoDan AplhaAnim");
				Assert.False(On("TaiYang"));
				// Alpha is rounded to two places after each wait, at 0.5, 1, 2, 3 and 4 s: 0.75,
				// 1, 0.83, 0.33, -0.02.
				foreach (string w in new[] { "wait 0.5", "wait 0.5", "wait 1", "wait 1", "wait 1" }) { s.Run(w); alpha.Add((float)System.Math.Round(image.color.a, 2)); }
				Assert.Equal(new[] { 0.75f, 1, 0.83f, 0.33f, -0.02f }, alpha);

				s.Run("send SijiChuChang/ZhuoDan ZhuanHuan");
				Assert.True(On("ZhuoDanScene") && !On("ChuChang") && !On("MuJi") && !On("XiaoJi"));
				Assert.Null(Find("XiaoJi").GetComponent<AudioSource>().clip);
				s.Run("click SijiChuChang/UI/YouXi");
				// After YouXi the clone of RestXiaoJi's prefab is active and SijiScene is hidden.
				Assert.True(Engine.Find(Host.Find("SiJiRoot").GetComponent<RestXiaoJi>().xiaoJiPrefab.name + "(Clone)").activeInHierarchy);
				Assert.False(Host.Find("SijiScene").activeSelf);
			}
		}

		[Fact]
		public void TwoEggsAtMostTheSecondBlessedThenATapOnlyMovesAHen()
		{
			using (Scene s = Siji())
			{
				// One egg is laid near each hen, with 2.5 s between them for the pecking.
				s.Run(ByRooster, "wait 2.5", ByHen, "wait 2.5");
				JiDan2[] eggs = Chicks();
				Assert.Equal(2, eggs.Length);
				Assert.Null(eggs[0].clipZhuFu);
				int mark = s.Mark();
				// SendMessage runs ZhuFuYu at once, so its sound is logged without any frame
				// having to run.
				eggs[1].SendMessage("ZhuFuYu");
				Assert.Equal(new[] { "[Audio] JiDan(Clone) plays zhufu once" }, s.Since(mark));
				s.Run("tap 924 704", "wait 7");
				// A third ground tap still leaves two chicks, while the hen runs there and goes
				// back to Idle.
				Assert.Equal(2, Chicks().Length);
				Assert.Equal(new[] { "[Animator] MuJiModel: Run", "[Animator] MuJiModel: Idle" }, s.Since(mark).Where(l => l.StartsWith("[Animator] MuJi")));
				mark = s.Mark();
				s.Run("tap 220 590");
				Assert.Contains("[Animator] GongJiModel: PaiChiBang", s.Since(mark));
			}
		}

		[Fact]
		public void NearerHenGoesWalkingOrRunningAndAFarHenWalksHome()
		{
			using (Scene s = Siji())
			{
				int mark = s.Mark();
				// The first tap moves the hen, and she is set to Idle when the second tap sends
				// the rooster running.
				s.Run("tap 842 355", "tap 34 661");
				Assert.Equal(new[] { "[Animator] MuJiModel: Move", "[Animator] MuJiModel: Idle", "[Animator] GongJiModel: Run" },
					s.Since(mark).Where(l => l.StartsWith("[Animator]")));
				Assert.Single(Chicks());
				s.Run("wait 10");
				// The rooster's home, the same position the replay test restores.
				Vector3 home = new Vector3(-3, -4, 5);
				Assert.InRange(Vector3.Distance(Find("GongJi").transform.position, home), 5.5f, 6);
				s.Run("wait 10");
				// 10 s later it has walked the rest of the way home, to within 0.2, and is back in
				// Idle.
				Assert.InRange(Vector3.Distance(Find("GongJi").transform.position, home), 0, 0.2f);
				Assert.Equal("Idle", Find("GongJi/GongJiModel").GetComponent<Animator>().State);
			}
		}

		[Fact]
		public void HenCallsCycleOnTapsAndEveryFiveSecondsAfterEachEvent()
		{
			using (Scene s = Siji())
			{
				int mark = s.Mark();
				s.Run(Rooster, Rooster, Rooster, Rooster, Hen);
				s.Run("send SijiChuChang/GongJi/GongJiModel FunMingJiao");
				// Each FunPlayLunBoAnim is followed by 5.1 s, just past the five-second interval,
				// so each round triggers one timed call.
				for (int i = 0; i < 4; i++) s.Run("send SijiChuChang/GongJi/GongJiModel FunPlayLunBoAnim", "wait 5.1");
				// Substring drops the log prefix; taps and timed calls share one cycle per hen:
				// PaiChiBang, ShuLiYuMao, MingJiao, then PaiChiBang again.
				Assert.Equal(new[] { "GongJiModel: PaiChiBang", "GongJiModel: ShuLiYuMao", "GongJiModel: MingJiao", "GongJiModel: PaiChiBang",
					"MuJiModel: ShuLiYuMao", "GongJiModel plays mingjiao", "GongJiModel: MingJiao", "GongJiModel: PaiChiBang",
					"GongJiModel: ShuLiYuMao", "GongJiModel: MingJiao" }, s.Since(mark).Where(l => l.StartsWith("[") && l.Contains("Model")).Select(l => l.Substring(l.IndexOf(' ') + 1)));
			}
		}

		[Fact]
		public void TapOnAChickDuringALineOnlySendsThatChickBackToIdle()
		{
			using (Scene s = Siji())
			{
				s.Run(ByRooster, "wait 2.5", ByHen, "wait 2.5");
				JiDan2[] eggs = Chicks();
				foreach (JiDan2 c in eggs) c.SendMessage("IsAnim");
				s.Run(ChickByRooster, ChickByHen);
				// Only the first tapped chick talks; the second, tapped while a line plays, stays
				// in IdleXiao.
				Assert.Equal(new[] { "ShuoHua", "IdleXiao" }, eggs.Select(c => c.anim.State));
				Assert.True(Find("XiaoJiSource").GetComponent<AudioSource>().isPlaying);
				s.Run("wait 2");
				Assert.Equal(new[] { "IdleXiao", "IdleXiao" }, eggs.Select(c => c.anim.State));
			}
		}

		[Fact]
		public void ReplayRestartsTheShowWithTheHensHome()
		{
			using (Scene s = Siji())
			{
				s.Run(ByRooster, "wait 0.5", "send SijiChuChang/ZhuoDan AplhaAnim", "wait 1");
				int mark = s.Mark();
				// ChongBo restarts the show; one frame is enough for the intro sound, the hens'
				// reset and the removal of the chicks.
				s.Run("click SijiChuChang/UI/ChongBo", "frames 1");
				Assert.Contains("[Audio] SijiChuChang plays youpiao", s.Since(mark));
				Assert.Equal(new Vector3(-3, -4, 5), Find("GongJi").transform.position);
				Assert.Empty(Chicks());
				Assert.False(On("GongJi") || On("MuJi") || On("UI"));
				s.Run("wait 1.5");
				// The rooster comes back in 1.5 s, as in the greeting timeline.
				Assert.True(On("GongJi"));
				// Shown again, the UI's buttons still restart the show once a click.
				s.Run("send SijiChuChang/ZhuoDan AplhaAnim", "wait 1");
				mark = s.Mark();
				s.Run("click SijiChuChang/UI/ChongBo");
				// A second replay click still sends exactly one restart message.
				Assert.Equal(1, s.Count("chongxinakaishi", mark));
			}
		}
	}
}
