using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The runner game, loaded alone as `load runner` does.</summary>
	public class RunnerTests
	{
		static DataManager D { get { return DataManager.Instance; } }
		static GameObject Player { get { return Host.Find("player"); } }
		static float Slot0 { get { return Host.Find("map/slot0").transform.position.z; } }
		static readonly int[] Scores = { 66, 88, 100, 200, 500 };

		/// <summary>A fresh game (the shared DataManager as a new app process has it), up to ready-go.</summary>
		static Scene Start(bool readyGo = true)
		{
			typeof(Singleton<DataManager>).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			Scene s = new Scene();
			UnityEngine.Random.InitState(6);
			s.Run("load runner", "frames 1");
			Assert.False(Host.Find("KuPao/Camera").activeSelf || Host.Find("UI/ready").activeSelf);
			s.Run("send KuPao/Intro xiaoshi", "frames 1");
			Assert.True(Host.Find("KuPao/Camera").activeSelf && Host.Find("UI/ready").activeSelf && !Host.Find("KuPao/Intro").activeSelf);
			if (readyGo) s.Run("send UI/ready ReadyGoOver");
			return s;
		}

		[Fact]
		public void AWholeGameEndsAtTheThirdObstacleWithTheScore()
		{
			using (Scene s = Start())
			{
				Assert.True(D.isPlay);
				Assert.Equal("spurt", D.chickenAim_now);
				int coins = 0;
				for (int f = 0; f < 3000 && !Host.Find("EndUI").activeSelf; f++)
				{
					int score = D.score, count = D.count, mark = s.Mark();
					Engine.Frame();
					if (D.score == score) continue;
					// A coin adds one of the five values and plays its sound; an obstacle takes as much off.
					bool coin = s.Count("[Audio] audio plays coin", mark) == 1;
					Assert.Contains(coin ? D.score - score : score - D.score, Scores);
					Assert.Equal(coin ? count : count + 1, D.count);
					if (coin) coins++;
					else Assert.False(D.isPlay);
				}
				Assert.True(coins > 0);
				Assert.Equal(new[] { "hit", "hit", "lost" }, s.Since(0).Where(l => l.StartsWith("[Audio] audio plays ") && !l.EndsWith("coin")).Select(l => l.Split(' ').Last()));
				Assert.Equal("lost", D.chickenAim_now);
				Assert.Equal(3, D.count);
				Assert.Equal(D.score.ToString(), Host.Find("EndUI/scroeText").GetComponent<Text>().text);
				// Lost stays, and the maps stay stopped.
				float z = Slot0;
				s.Run("wait 2");
				Assert.Equal(z, Slot0);
				Assert.Equal("lost", D.chickenAim_now);
			}
		}

		[Fact]
		public void SwipesAndKeysChangeLaneAndAnUpSwipeJumps()
		{
			using (Scene s = Start(false))
			{
				// The first frame put the chick on a side lane of the two-lane anchors, where it stands until it
				// moves; idle before ready-go, a swipe does nothing.
				s.Run("swipe 60 0", "frames 3");
				Assert.Equal("Two/right", Player.transform.parent.parent.name + "/" + Player.transform.parent.name);
				Assert.Equal(0, Player.transform.position.x);
				s.Run("send UI/ready ReadyGoOver", "wait 1");
				Assert.Equal("running", D.chickenAim_now);
				foreach (string[] step in new[] { new[] { "swipe 60 0", "Three/middle", "0" }, new[] { "swipe 60 0", "Three/left", "-2" },
					new[] { "swipe -60 0", "Three/middle", "0" }, new[] { "swipe -60 0", "Three/right", "2" }, new[] { "swipe -60 0", "Three/right", "2" }, new[] { "key S", "Three/middle", "0" }, new[] { "key A", "Three/right", "2" } })
				{
					s.Run(step[0], "frames 4");
					Assert.Equal(step[1].Split('/')[1], Player.tag);
					Assert.Equal(step[1], Player.transform.parent.parent.name + "/" + Player.transform.parent.name);
					Assert.Equal(float.Parse(step[2]), Player.transform.position.x, 3);
				}
				Transform rig = Host.Find("rig").transform;
				Assert.Equal(0, rig.localPosition.y, 3);
				s.Run("swipe 0 60");
				Assert.Equal("jump", D.chickenAim_now);
				float top = 0;
				for (int f = 0; f < 75; f++) { Engine.Frame(); top = System.Math.Max(top, rig.localPosition.y); }
				// It rose to within 1 of jumppot (3), then fell back until the ray found the ground.
				Assert.InRange(top, 2, 2.2f);
				Assert.InRange(rig.localPosition.y, -0.1f, 0.1f);
				Assert.False(D.isJump);
			}
		}

		[Fact]
		public void EachMapGetsCoinsInFreeSlotsAndAtMostThreeObstaclesPerGroup()
		{
			using (Scene s = Start(false))
			{
				s.Run("wait 2");
				for (int i = 0; i < 4; i++)
				{
					Transform map = Host.Find("slot" + i + "/map").transform;
					foreach (string group in new[] { "two", "three" })
					{
						Transform[] slots = map.Find(group).Cast<Transform>().ToArray();
						Assert.All(slots, slot => Assert.InRange(slot.childCount, 0, 1));
						string[] props = slots.Where(t => t.childCount == 1).Select(t => t.GetChild(0).name).ToArray();
						Assert.InRange(props.Count(p => p == "obstacle(Clone)"), 0, 3);
						Assert.Contains("coin(Clone)", props);
						// A tree only in the three-lane group, one at most, in an even slot.
						int[] trees = Enumerable.Range(0, slots.Length).Where(k => slots[k].childCount == 1 && slots[k].GetChild(0).name == "tree(Clone)").ToArray();
						Assert.InRange(trees.Length, 0, group == "three" ? 1 : 0);
						Assert.All(trees, k => Assert.Equal(0, k % 2));
					}
				}
				// With 60 free slots in one group (the other empty) the obstacles stop at three.
				GameObject big = Host.Find("slot0/map");
				foreach (string group in new[] { "two", "three" })
				{
					big.SetActive(false);
					foreach (Transform t in big.transform.Find(group == "two" ? "three" : "two")) Object.DestroyImmediate(t.gameObject);
					for (int k = 0; k < 60; k++) new GameObject("slot").transform.SetParent(big.transform.Find(group), false);
					big.SetActive(true);
					s.Run("wait 4");
					Assert.Equal(3, big.GetComponentsInChildren<PropMove>().Count(p => p.name == "obstacle(Clone)"));
				}
			}
		}

		[Fact]
		public void EveryThousandPointsSpeedsUpAndAnObstacleEndsTheEffect()
		{
			using (Scene s = Start())
			{
				GameObject effect = Host.Find("player/effect");
				s.Run("wait 1");
				float z = Slot0;
				s.Run("frames 1");
				Assert.Equal(0.09f, z - Slot0, 4);
				D.score = 1000;
				s.Run("frames 1");
				Assert.True(effect.activeSelf);
				Assert.Equal("spurt", D.chickenAim_now);
				z = Slot0;
				s.Run("frames 1");
				Assert.Equal(0.12f, z - Slot0, 4);
				// The next speed-up waits for 2000; an obstacle hides the effect and pauses the run until fall ends.
				D.score = 1999;
				Object.Instantiate(Host.Find("slot0/map").GetComponent<PropManager>().pf[0], Player.transform.position, Quaternion.identity);
				s.Run("frames 1");
				Assert.False(effect.activeSelf);
				Assert.Equal(1, D.count);
				Assert.Contains(1999 - D.score, Scores);
				Assert.False(D.isPlay);
				s.Run("wait 1");
				Assert.True(D.isPlay);
				z = Slot0;
				s.Run("frames 1");
				Assert.Equal(0.12f, z - Slot0, 4);
				// The hit does not delay the next speed-up: it comes at 2000.
				D.score = 2000;
				s.Run("frames 1");
				Assert.True(effect.activeSelf);
				z = Slot0;
				s.Run("frames 1");
				Assert.Equal(0.15f, z - Slot0, 4);
			}
		}

		[Fact]
		public void LeavingAMapBoundaryFlipsTheLanes()
		{
			using (Scene s = Start())
			{
				PlayManager.runing type = D._runType;
				for (int flip = 0; flip < 2; flip++)
				{
					int f = 0;
					while (D._runType == type && f++ < 400) Engine.Frame();
					Assert.NotEqual(type, D._runType);
					type = D._runType;
					s.Run("frames 1");
					// Two: the chick from the middle goes to a random side lane of the two-lane anchors, where it
					// stands until it moves; three: back to the middle of the three.
					Assert.Equal(type == PlayManager.runing.two ? "Two" : "Three", Player.transform.parent.parent.name);
					Assert.Contains(Player.tag, type == PlayManager.runing.two ? new[] { "left", "right" } : new[] { "middle" });
					Assert.Equal(Player.transform.parent.name, Player.tag);
					Assert.Equal(0, Player.transform.position.x, 3);
				}
			}
		}

		[Fact]
		public void PauseMusicShareAndReturn()
		{
			using (Scene s = Start())
			{
				s.Run("click UI/pause", "frames 1");
				Assert.True(Host.Find("StopUI").activeSelf);
				float z = Slot0;
				s.Run("wait 1");
				Assert.Equal(z, Slot0);
				s.Run("click StopUI/resume", "frames 1");
				Assert.False(Host.Find("StopUI").activeSelf);
				Assert.True(Slot0 < z);

				int mark = s.Mark();
				s.Run("click UI/music2", "click UI/music");
				Assert.Equal(new[] { "[Audio] blackaudio plays runbgm (loop)", "> click UI/music", "[Audio] blackaudio stops runbgm" }, s.Since(mark + 1));
				Assert.True(Host.Find("UI/music2").activeSelf && !Host.Find("UI/music").activeSelf);

				// The timer counts seconds of the wall clock.
				System.Threading.Thread.Sleep(1100);
				s.Run("frames 1");
				Assert.InRange(int.Parse(Host.Find("timeText").GetComponent<Text>().text), 1, 3);

				D.count = 3;
				D.score = 500;
				s.Run("frames 1");
				Assert.Equal("500", Host.Find("EndUI/scroeText").GetComponent<Text>().text);
				Directory.CreateDirectory("/storage/emulated/0/GaldaTia/file");
				string photo = "/storage/emulated/0/GaldaTia/file/image.jpg";
				File.Delete(photo);
				s.Run("click EndUI/share", "frames 1");
				Assert.True(File.Exists(photo));
				Assert.Equal(1, s.Count(".fx(\"" + photo + "\")"));

				s.Run("click EndUI/return", "frames 1");
				Assert.False(Host.Find("EndUI").activeSelf);
				Assert.Equal(new[] { 0, 0 }, new[] { D.score, D.count });
				Assert.False(D.isPlay);
				Assert.Equal(RunnerScene.MapLength, Slot0);
				s.Run("send UI/ready ReadyGoOver", "frames 2");
				Assert.Equal("0", Host.Find("FenshuNum/scoreText").GetComponent<Text>().text);
				Assert.True(Slot0 < RunnerScene.MapLength);
			}
		}
	}
}
