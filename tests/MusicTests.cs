/*
 * Checks the music objects: LoadSound's pushSound hands its BGM clips to SoundControl, which loops
 * the first and plays a narration, and onChick and Chick step through the clips. Audio filters the
 * log to one object's audio lines without their prefix. A test also covers SoundManager lookups
 * and the ButtonAudio toggle pair.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MusicTests
	{
		[Fact]
		public void PushedClipsPlayLoopingThenTheNarration()
		{
			using (Scene s = new Scene())
			{
				int mark = s.Mark();
				s.Run("send Music/LoadSound pushSound", "wait 1", "send SoundControl onChick 1");
				// mark + 1 drops the first command's echo, but later echoes stay in the log and
				// fix the order of events.
				Assert.Equal(new[] { "[Audio] SoundControl plays bgm1 (loop)", "[Audio] SoundControl plays narration",
					"> wait 1", "> send SoundControl onChick 1", "[Audio] SoundControl plays bgm2 (loop)" }, s.Since(mark + 1));
			}
		}

		/// <summary>What an object's audio sources started or stopped since the mark.</summary>
		static string[] Audio(Scene s, int mark, string obj)
		{
			// The trailing space keeps the object name from matching a longer name that begins the
			// same way.
			string head = "[Audio] " + obj + " ";
			return s.Since(mark).Where(l => l.StartsWith(head)).Select(l => l.Substring(head.Length)).ToArray();
		}

		[Fact]
		public void ClipsWrapAroundAndChickResumesOnTheNext()
		{
			using (Scene s = new Scene())
			{
				s.Run("send Music/LoadSound pushSound");
				int mark = s.Mark();
				s.Run("send SoundControl onChick 1", "send SoundControl onChick 1", "send SoundControl onChick 1",
					"send SoundControl Chick", "send SoundControl Chick");
				// Three onChick 1 calls wrap from bgm3 to bgm1; Chick stops the current clip, and
				// the next Chick plays the clip after it.
				Assert.Equal(new[] { "plays bgm2 (loop)", "plays bgm3 (loop)", "plays bgm1 (loop)", "stops bgm1", "plays bgm2 (loop)" },
					Audio(s, mark, "SoundControl"));
			}
		}

		[Fact]
		public void EmptyClipsKeepTheMusicAndOnlyOnChickZeroStopsIt()
		{
			using (Scene s = new Scene())
			{
				GameObject sound = Host.Find("SoundControl");
				s.Run("send Music/LoadSound pushSound");
				// ARScene.Set swaps in an empty BGM array before the second push.
				ARScene.Set(Host.Find("Music/LoadSound").GetComponent<LoadSound>(), "BGM", new AudioClip[0]);
				int mark = s.Mark();
				s.Run("send Music/LoadSound pushSound", "send SoundControl onChick 2");
				Assert.Equal(1, s.Count("Error: push Clip no", mark));
				// With no clips the push logs an error, plays only the narration, and bgm1 keeps
				// playing even through onChick 2.
				Assert.Equal(new[] { "plays narration" }, Audio(s, mark, "SoundControl"));
				Assert.Contains("audio bgm1 playing", Host.Show(sound));
				s.Run("send SoundControl onChick 0");
				Assert.Contains("audio bgm1 stopped", Host.Show(sound));
			}
		}

		[Fact]
		public void FindAudioFindsClipsOnlyAfterTheFirstLateUpdate()
		{
			using (Scene s = new Scene())
			{
				SoundManager fresh = Object.Instantiate(Host.Find("Music/SoundManager").GetComponent<SoundManager>());
				Assert.Null(fresh.FindAudio("hen"));
				// A fresh SoundManager finds nothing until one frame has run, and then finds the
				// clip both itself and through GetInstance.
				s.Run("frames 1");
				Assert.Equal("hen", fresh.FindAudio("hen").name);
				Assert.Equal("hen", fresh.GetInstance().FindAudio("hen").name);
			}
		}

		[Fact]
		public void LoadSoundWokenBeforeSoundControlPushesToIt()
		{
			using (Scene s = new Scene())
			{
				// As at a start where the scene wakes a LoadSound before the SoundControl.
				typeof(SoundControl).GetField("Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
				Host.Find("SoundControl").SetActive(false);
				Engine.Loading = true;
				LoadSound load = new GameObject("LoadSound2").AddComponent<LoadSound>();
				ARScene.Set(load, "BGM", new[] { Build.Clip("bgm9", 30) });
				GameObject sound = new GameObject("SoundControl2");
				sound.AddComponent<SoundControl>();
				Engine.Loading = false;
				Engine.Load(load.gameObject, sound);
				int mark = s.Mark();
				load.pushSound();
				Assert.Equal(new[] { "plays bgm9 (loop)" }, Audio(s, mark, "SoundControl2"));
			}
		}

		[Fact]
		public void ButtonAudioPlaysFirstThenSwapsButtonsAndPlaysTheNext()
		{
			using (Scene s = new Scene())
			{
				GameObject buttons = Host.Find("Music/ButtonAudio"), qieHuan = Host.Find("Music/ButtonAudio/QieHuan"), guanBi = Host.Find("Music/ButtonAudio/GuanBi");
				// Mark 0 reads the log from the start: song1 plays as soon as the scene is
				// created.
				Assert.Equal(new[] { "plays song1" }, Audio(s, 0, "ButtonAudio"));
				int mark = s.Mark();
				s.Run("send Music/ButtonAudio QieHuanButton");
				Assert.True(!qieHuan.activeSelf && guanBi.activeSelf);
				s.Run("send Music/ButtonAudio GuanBiButton", "send Music/ButtonAudio QieHuanButton", "send Music/ButtonAudio GuanBiButton");
				Assert.True(qieHuan.activeSelf && !guanBi.activeSelf);
				// Each button press stops the current song and starts the other, and swaps which
				// of the two buttons is visible.
				Assert.Equal(new[] { "stops song1", "plays song2", "stops song2", "plays song1" }, Audio(s, mark, "ButtonAudio"));
				// Shown again with no clips: myStart runs on the next Update and logs its error.
				buttons.SetActive(false);
				buttons.GetComponent<ClickButtonAudio>().audioClipArry = new AudioClip[0];
				buttons.SetActive(true);
				s.Run("frames 1");
				// The missing-clips error is logged once, on the first frame after the object is
				// shown again.
				Assert.Equal(1, s.Count("Error: 缺少背景音乐"));
			}
		}
	}
}
