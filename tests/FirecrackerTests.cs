/*
 * Drives the bianpao scene: Open loads it and runs commands, and each argument may hold several
 * commands joined by '|', so Light can be passed as one string. Find takes paths from the root,
 * and On uses activeInHierarchy, so a child under an inactive parent counts as off. Speed reads an
 * Animator's speed, which the tests treat as 0 for a paused string and 1 for a lit one. The tests
 * pick a string, firecracker or firework with TouchButton messages and then act on the screen
 * points listed in the summary.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The firecracker scene. On screen: Match1 at (688,637); the match held at
	/// (540,775) puts its tip on the fuse; a string's "BianPao" at (540,1237); the sky plane above y 960.</summary>
	public class FirecrackerTests
	{
		/// <summary>
		/// Hold on the match, drag its tip onto the fuse and let go: the lighting gesture.
		/// </summary>
		const string Light = "hold 688 637|hold 540 775|release";
		static GameObject Find(string path) { return Host.Find(path); }
		static bool On(string path) { return Find(path).activeInHierarchy; }
		static float Speed(string path) { return Find(path).GetComponent<Animator>().speed; }
		static Scene Open(params string[] commands)
		{
			Scene s = new Scene();
			s.Run("load bianpao");
			// RemoveEmptyEntries lets Open() with no arguments run nothing after the load.
			s.Run(string.Join("|", commands).Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries));
			return s;
		}

		[Fact]
		public void AStringIsChosenStruckLitAndLeftByADoubleTap()
		{
			using (Scene s = Open())
			{
				Assert.Equal(1, s.Count("[Audio] SoundControl plays newyear (loop)"));
				Assert.True(On("ButtonAll") && On("ButtonTouch"));
				Assert.DoesNotContain(new[] { "Huochai", "Banger1", "Banger2", "Firework", "dianbianpao", "ButtonShow" }, On);
				s.Run("send FirecrackerScene TouchButton2", "wait 0.5");
				Assert.True(On("Banger2") && On("Huochai") && On("ButtonShow") && !On("ButtonAll") && !On("Banger1"));
				// The match sound is not heard 0.5 s after the choice, and it has played once by
				// 0.7 s.
				Assert.Equal(0, s.Count("plays match"));
				s.Run("wait 0.2");
				Assert.Equal(1, s.Count("[Audio] huocaiAudio plays match"));
				Assert.False(Find("Banger2").GetComponent<yihuochai>().enabled);
				s.Run("wait 0.9");
				// The match script on the string is enabled only once 1.6 s have passed since the
				// choice, along with the drag hint.
				Assert.True(Find("Banger2").GetComponent<yihuochai>().enabled && On("HuochaiMove"));
				s.Run("tap 688 637");
				Assert.True(On("Flame") && Speed("MatchAnim") == 1 && Speed("Huochai/Box") == 1);
				s.Run(Light.Split('|'));
				Assert.True(Speed("Banger2") == 1 && On("Banger2/Effect") && !On("Huochai"));
				Assert.Equal(1, s.Count("[Audio] Sound plays string2"));
				s.Run("doubletap 540 1237");
				// A double tap on the string returns to the menu and resets the string's speed to
				// 0, so the same string can be chosen and lit again.
				Assert.True(On("ButtonAll") && !On("Banger2") && Speed("Banger2") == 0);
				s.Run("send FirecrackerScene TouchButton2", "wait 1.6", "tap 688 637");
				s.Run(Light.Split('|'));
				Assert.True(Speed("Banger2") == 1 && On("Banger2/Effect"));
				Assert.Equal(2, s.Count("[Audio] Sound plays string2"));
			}
		}

		[Fact]
		public void OnlyAStruckMatchFollowsAndItLightsWithin40Pixels()
		{
			using (Scene s = Open("send FirecrackerScene TouchButton1|wait 1.6"))
			{
				Transform match = Find("Huochai/Match").transform;
				Vector3 home = match.position;
				// Before the match is struck, holds do not move it and release lights nothing.
				s.Run("hold 100 100", "hold 688 637", "hold 540 775", "release");
				Assert.Equal(home, match.position);
				Assert.Equal(0, Speed("Banger1"));
				// Once struck, the match follows the holds; at (540, 822) it is still too far from
				// the fuse to light it.
				s.Run("tap 688 637", "hold 688 637", "hold 585 775", "hold 540 822");
				Assert.NotEqual(home, match.position);
				Assert.True(On("Huochai") && Speed("Banger1") == 0);
				s.Run("hold 575 800", "release");
				Assert.True(!On("Huochai") && Speed("Banger1") == 1);
			}
		}

		[Fact]
		public void HintsShowOnceUntilReset()
		{
			string[] hints = { "ButtonTouch", "HuochaiTouch", "HuochaiMove", "BianpaoTouch", "YanhuaTouch" };
			using (Scene s = Open())
			{
				System.Func<string[]> shown = () =>
				{
					GameObject root = Find("FirecrackerScene");
					// Turning the root off and on re-runs its enable logic before each round.
					root.SetActive(false);
					root.SetActive(true);
					s.Run("send FirecrackerScene TouchButton1", "wait 1.6", "send FirecrackerScene TouchButton7",
						"send FirecrackerScene TouchButton6", "wait 8.1");
					string[] on = hints.Where(On).ToArray();
					// Every hint that showed is marked as touched, and TouchButton8 leaves the
					// scene.
					foreach (string h in on) s.Run("send " + h + " istouch");
					s.Run("send FirecrackerScene TouchButton8");
					return on;
				};
				Assert.Equal(hints, shown());
				// After one round, no hint shows again until ButtonReset's myReset clears them.
				Assert.Empty(shown());
				s.Run("send ButtonReset myReset");
				Assert.Equal(hints, shown());
			}
		}

		[Fact]
		public void TapsSendFirecrackersThatGoAfter3sAndWithTheScene()
		{
			using (Scene s = Open("send FirecrackerScene TouchButton7"))
			{
				Assert.True(On("BianpaoTouch"));
				Vector3 p1 = Find("bianpaoPos1").transform.position, p2 = Find("bianpaoPos2").transform.position;
				s.Run("tap 540 1500");
				Vector3 q1 = Find("bianpaoPos1").transform.position, q2 = Find("bianpaoPos2").transform.position;
				// Each tap shifts the launch points by at most 1 unit: the first in y only, the
				// second in x only.
				Assert.True(q1.x == p1.x && q1.y != p1.y && Mathf.Abs(q1.y - p1.y) <= 1);
				Assert.True(q2.y == p2.y && q2.x != p2.x && Mathf.Abs(q2.x - p2.x) <= 1);
				Transform f = Find("DanGeBianPaoBox(Clone)/DanGeBianPao1(Clone)").transform;
				// The world point under the tap at depth 20, which the firecracker flies toward.
				Vector3 target = Camera.main.ScreenToWorldPoint(new Vector3(540, 1500, 20));
				s.Run("wait 1");
				// After 1 s it is 10 units, give or take 1, from its launch point, along the
				// direction to the target.
				Assert.Equal(10, Vector3.Distance(q1, f.position), 1);
				Assert.Equal((target - q1).normalized, (f.position - q1).normalized);
				s.Run("send DanGeBianPao1(Clone) texiao1Active", "send DanGeBianPao1(Clone) texiao2Active");
				Assert.True(On("DanGeBianPao1(Clone)/Spark") && On("DanGeBianPao1(Clone)/Body/Burst"));
				Assert.Equal(new Vector3(0.001f, 0.001f, 0.001f), Find("DanGeBianPao1(Clone)/Body").transform.localScale);
				s.Run("tap 300 1200", "wait 2");
				// The first firecracker is gone 3 s after its tap (1 s plus 2 s), while the second
				// one is still active.
				Assert.Null(Engine.Find("DanGeBianPao1(Clone)"));
				Assert.True(On("DanGeBianPao2(Clone)"));
				s.Run("send FirecrackerScene TouchButton8", "frames 1");
				Assert.Null(Engine.Find("DanGeBianPaoBox(Clone)"));
				Assert.Null(Engine.Find("DanGeBianPao2(Clone)"));
			}
		}

		[Fact]
		public void The21stTapWrapsToTheFirstFirecrackerAndEachTakesItsLaunchPoint()
		{
			using (Scene s = Open("send FirecrackerScene TouchButton7"))
			{
				for (int n = 1; n <= 21; n++)
				{
					s.Run("tap 540 1500");
					Transform box = Find("DanGeBianPaoBox(Clone)").transform, f = box.GetChild(box.childCount - 1);
					// Names cycle through 20 and launch points through 4; for n = 21, (20 % 20) +
					// 1 = 1 and (20 % 4) + 1 = 1.
					Assert.Equal("DanGeBianPao" + ((n - 1) % 20 + 1) + "(Clone)", f.name);
					Assert.Equal(Find("bianpaoPos" + ((n - 1) % 4 + 1)).transform.position, f.position);
				}
			}
		}

		[Fact]
		public void FireworksWait8sThenFlyToTheSkyOrShowWithTheirSounds()
		{
			using (Scene s = Open("send FirecrackerScene TouchButton6|wait 7.9|tap 540 1500"))
			{
				Transform plane = Find("TouchPlane").transform;
				// At 7.9 s a tap makes nothing, and the plane turns on at 8 s.
				Assert.True(!On("TouchPlane") && plane.childCount == 0);
				s.Run("wait 0.1");
				Assert.True(On("TouchPlane") && On("YanhuaTouch"));
				int m = s.Mark();
				s.Run("tap 540 1500", "tap 300 400");
				// The tap above y 960 gives a fire1 that flies into the sky, and the lower tap
				// gives a firework2 shown at the launch point; children are in creation order.
				Assert.Equal(new[] { "fire1(Clone)", "firework2(Clone)" }, plane.Cast<Transform>().Select(t => t.name));
				Assert.True(On("firework2(Clone)/Spark1") && On("firework2(Clone)/Spark2"));
				Assert.Equal(Find("Firework/Launch").transform.position, Find("firework2(Clone)").transform.position);
				Vector3 hit = Find("fire1(Clone)").GetComponent<fireworkmove>().endMarker;
				Assert.Equal(39.5f, hit.z, 3);
				s.Run("wait 1.4");
				// firework2's launch sound is heard by 1.4 s and its boom by 1.6 s.
				Assert.Equal(1, s.Count("[Audio] firework2(Clone) plays", m));
				s.Run("wait 0.2");
				Assert.Equal(2, s.Count("[Audio] firework2(Clone) plays", m));
				s.Run("wait 2");
				Assert.Equal(new[] { "launch", "boom", "launch", "boom" },
					s.Since(m).Where(l => l.StartsWith("[Audio] firework2")).Select(l => l.Split(' ')[3]));
				Assert.Equal(hit, Find("fire1(Clone)").transform.position);
				s.Run("send firework2(Clone) playWord");
				Assert.True(On("firework2(Clone)/Word"));
				s.Run("send firework2(Clone) over");
				Assert.False(On("firework2(Clone)"));
				s.Run("wait 2.5");
				// After "over", all fireworks have left the plane within 2.5 s.
				Assert.Equal(0, plane.childCount);
			}
		}

		[Fact]
		public void BigStringsLightAllThreePartsAndTheFireworkOnlyItsEffect()
		{
			using (Scene s = Open("send FirecrackerScene TouchButton4|wait 1.6|tap 688 637", Light))
			{
				Assert.True(Speed("Banger4/Part1") == 1 && Speed("Banger4/Part2") == 1 && Speed("Banger4/Part3") == 1);
				Assert.True(On("Banger4/Effect") && On("Banger4/Effect2") && On("Banger4/Effect3") && On("Banger4/Sound"));
				int m = s.Mark();
				s.Run("send FirecrackerScene TouchButton6");
				// Switching to the firework turns off the big string's effects and sound.
				Assert.True(!Find("Banger4/Effect").activeSelf && !Find("Banger4/Effect2").activeSelf && !Find("Banger4/Sound").activeSelf);
				s.Run("wait 1.6", "tap 688 637");
				s.Run(Light.Split('|'));
				Assert.True(On("Firework/Effect") && !On("Huochai"));
				// Lighting the firework plays no string sound.
				Assert.Equal(0, s.Count("plays string", m));
			}
		}

		[Fact]
		public void TheSpinnerTurnsEvery012sFromTheFirstOnEachEnable()
		{
			using (Scene s = Open())
			{
				Image image = Find("Loading").GetComponent<Image>();
				System.Func<int, string> after = n => { s.Run("frames " + n); return image.sprite == null ? "-" : image.sprite.name; };
				// No sprite after 3 frames, then spin1, spin2, spin3 and spin1 again at four-frame
				// steps.
				Assert.Equal(new[] { "-", "spin1", "spin2", "spin3", "spin1" }, new[] { after(3), after(1), after(4), after(4), after(4) });
				s.Run("frames 2");
				Find("Loading").SetActive(false);
				Find("Loading").SetActive(true);
				// Re-enabled, it starts over from spin1.
				Assert.Equal("spin1", after(2));
			}
		}
	}
}
