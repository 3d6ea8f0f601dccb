/*
 * Runs the AR example scenes through a disposable Scene and checks what each kind of target ends
 * up holding: bundles and videos taken from the data folder or fetched from the served folder, the
 * flip board, orientation changes, the app bridge and replay. Each test writes its files with Put,
 * drives scripted steps through s.Run, and reads results back by object path with Host.Find and
 * Get. s.Mark and s.Count(text, mark) let a test count only what was produced after a given point.
 * Until drives frames while work runs on other threads, failing after ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using EasyAR;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ARTargetTests
	{
		/// <summary>
		/// Writes the whole text to dir/file, replacing any file already there; an empty text gives
		/// an empty file, which some tests rely on.
		/// </summary>
		static void Put(string dir, string file, string text) { File.WriteAllText(Path.Combine(dir, file), text); }

		/// <summary>Runs frames until done (downloads run in real time on other threads), for 10 s at most.</summary>
		static void Until(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			// The 5 ms sleep gives the download threads wall-clock time between frames, because
			// frames alone do not advance them.
			while (!done() && clock.Elapsed.TotalSeconds < 10) { Engine.Frame(); System.Threading.Thread.Sleep(5); }
			// done is checked again after the loop, so a condition met just as the ten seconds ran
			// out still passes, and a timeout fails here.
			Assert.True(done());
		}

		static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }

		/// <summary>The download progress texts that UI1 showed while waiting.</summary>
		static List<string> Progress(Func<bool> done)
		{
			List<string> seen = new List<string>();
			Until(() =>
			{
				// Samples the text once per frame, only while the jindu object is itself active,
				// so the list can repeat a value or miss one that changed between frames.
				if (Host.Find("UIManager/UI1/jindu").activeSelf) seen.Add(Get<Text>("UIManager/UI1/jindu/Text").text);
				return done();
			});
			return seen;
		}

		[Fact]
		public void ModelTargetLoadsItsBundleOnceAndKeepsIt()
		{
			using (Scene s = new Scene())
			{
				Put(s.Data, "demoAndroid.bundle", "demo");
				// Counts from this mark leave out whatever the scene produced while starting up.
				int mark = s.Mark();
				s.Run("found demo", "wait 0.5");
				Transform model = Host.Find("demo").transform.GetChild(0);
				Assert.Equal("demo(Clone)", model.name);
				Assert.Contains(model.gameObject, Singleton<RootDataManager>.Instance.assetobj);
				Assert.False(Host.Find("BundleManager/loading").activeSelf);
				Assert.Equal(1, s.Count("ismodel", mark));
				// Both spellings must appear exactly once: one load of the bundle gives one of
				// each.
				Assert.True(s.Count("DownLoadSucess(\"OK\")", mark) == 1 && s.Count("DownLoadSucess(\"ok\")", mark) == 1);
				mark = s.Mark();
				// The target is lost and found again after a new mark. No "hello World" and still
				// a single child show that the kept model is neither loaded nor cloned a second
				// time.
				s.Run("lost demo", "found demo", "wait 0.5");
				Assert.Equal(0, s.Count("hello World", mark));
				Assert.Equal(1, Host.Find("demo").transform.childCount);
			}
		}

		[Fact]
		public void StoppedBundleLoadPutsNothingOnTheTarget()
		{
			using (Scene s = new Scene())
			{
				Put(s.Data, "cowAndroid.bundle", "cow");
				// One frame lets the bundle load begin before StopDownBundle is called with the
				// same bundle name, target, file path and asset name.
				s.Run("found cow", "frames 1");
				DownLoadManager.GetInstance().StopDownBundle("cowAndroid", Host.Find("cow"), s.Data + "/cowAndroid.bundle", "cow");
				// Half a second gives a load that was not stopped time to put its clone under the
				// target.
				s.Run("wait 0.5");
				Assert.Equal(0, Host.Find("cow").transform.childCount);
			}
		}

		[Fact]
		public void TargetFoundAfterItsDownloadManagerWasReplacedLoadsThroughTheNewOne()
		{
			using (Scene s = new Scene())
			{
				Put(s.Data, "demoAndroid.bundle", "demo");
				// A second manager comes in, then the first goes, and its OnDestroy clears the instance.
				Engine.Loading = true;
				GameObject second = new GameObject("DownLoadManager2");
				second.AddComponent<DownLoadManager>();
				Engine.Loading = false;
				Engine.Load(second);
				UnityEngine.Object.Destroy(Host.Find("DownLoadManager"));
				// The extra frame comes between the destroy and the find, so the target is found
				// only after the first manager is gone.
				s.Run("frames 1", "found demo", "wait 0.5");
				Assert.Equal("demo(Clone)", Host.Find("demo").transform.GetChild(0).name);
			}
		}

		[Fact]
		public void BundleOnlyOnTheServerIsDownloadedWithProgressThenLoaded()
		{
			using (Scene s = new Scene())
			{
				Put(s.Served, "cowAndroid.bundle", "cow\n" + new string('#', 3000));
				// The 3004-byte file and the server rate together make the download span several
				// sampled frames, since the test needs a percentage other than 0%.
				s.Host.Server.rate = 10000;
				s.Run("found cow");
				List<string> seen = Progress(() => Host.Find("cow").transform.childCount > 0);
				Assert.Contains(seen, t => t.EndsWith("%") && t != "0%");
				Assert.True(File.Exists(Path.Combine(s.Data, "cowAndroid.bundle")));
				Assert.Equal("cow(Clone)", Host.Find("cow").transform.GetChild(0).name);
				Assert.Equal(1, s.Count("DownLoadSucess(\"OK\")"));
			}
		}

		[Fact]
		public void FailedDownloadIsNotLoadedAndAnEmptyBundleLoadsNothing()
		{
			using (Scene s = new Scene())
			{
				// No cow bundle exists in either folder, so the download has to fail. The test
				// waits for its end marker, then runs two more frames so anything that would
				// follow the failure has a chance to happen.
				s.Run("found cow");
				Until(() => s.Count("guanbixiancheng") == 1);
				s.Run("frames 2");
				Assert.Equal(0, s.Count("Unable to"));
				Assert.False(File.Exists(Path.Combine(s.Data, "cowAndroid.bundle")));
				// An empty bundle file gives exactly one header error, and the loading indicator
				// is off again afterwards.
				Put(s.Data, "demoAndroid.bundle", "");
				s.Run("found demo", "wait 0.5");
				Assert.Equal(1, s.Count("Unable to read header"));
				Assert.False(Host.Find("BundleManager/loading").activeSelf);
				Assert.Equal(0, Host.Find("demo").transform.childCount);
			}
		}

		[Fact]
		public void TargetWithoutImageTargetBehaviourFails()
		{
			using (Scene s = new Scene())
			{
				Put(s.Data, "demoAndroid.bundle", "demo");
				GameObject demo = Host.Find("demo");
				// DestroyImmediate removes the behaviour at once, so it is already gone when the
				// object is switched on directly instead of through "found".
				UnityEngine.Object.DestroyImmediate(demo.GetComponent<EasyImageTargetBehaviour>());
				demo.SetActive(true);
				s.Run("wait 0.5");
				Assert.Equal(1, s.Count("faild~"));
				Assert.Equal(1, s.Count("DownLoadFaile(\"faile\")"));
				Assert.Equal(0, demo.transform.childCount);
			}
		}

		[Fact]
		public void VideoTargetsSetAPlaneToTheirFileAndLoadTheThirdNamePartsBundle()
		{
			using (Scene s = new Scene())
			{
				// The bundle file is named after "b", the third dash-separated part of the
				// target's name, and the video file after the whole name.
				Put(s.Data, "ptvideo-a-b.mp4", "video");
				Put(s.Data, "bAndroid.bundle", "b");
				int mark = s.Mark();
				s.Run("found ptvideo-a-b", "wait 0.2");
				VideoPlayerBehaviour plane = Get<VideoPlayerBehaviour>("ptvideo-a-b/ptPlane(Clone)");
				Assert.Equal("file:///" + s.Data + "/ptvideo-a-b.mp4", plane.Path);
				Assert.Equal(VideoPlayerBaseBehaviour.ScaleMode.FullWidth, plane.VideoScaleMode);
				Assert.True(plane.IsOpen && plane.IsPlaying);
				Assert.NotNull(Engine.Find("ptvideo-a-b/b(Clone)"));
				Assert.Equal(1, s.Count("isVideo", mark));
				// A Resources prefab named after the target comes before tmPlane; a missing file does not open.
				Engine.Loading = true;
				GameObject own = new GameObject("own");
				own.AddComponent<VideoPlayerBehaviour>();
				Engine.Loading = false;
				Resources.Add("tmvideo-a-b", own);
				// The target is turned 90° about y so that the zero local angles checked below are
				// not merely the default.
				Host.Find("tmvideo-a-b").transform.rotation = Quaternion.Euler(0, 90, 0);
				s.Run("found tmvideo-a-b", "wait 0.2");
				Assert.False(Get<VideoPlayerBehaviour>("tmvideo-a-b/own(Clone)").IsOpen);
				Assert.Equal(Vector3.zero, Host.Find("tmvideo-a-b/own(Clone)").transform.localEulerAngles);
				Assert.NotNull(Engine.Find("tmvideo-a-b/b(Clone)"));
			}
		}

		[Fact]
		public void FlipBoardPlaysTheFirstVideoWhenBothAreReadyAndTapsFlipIt()
		{
			using (Scene s = new Scene())
			{
				Put(s.Data, "movie1.mp4", "video");
				Put(s.Data, "movie2.mp4", "video");
				// Both files are local, so no download runs; 1.2 s of frames is enough for both
				// players to open.
				s.Run("found movie", "wait 1.2");
				VideoPlayerBehaviour1 v1 = Get<VideoPlayerBehaviour1>("movie/board/movie1"), v2 = Get<VideoPlayerBehaviour1>("movie/board/movie2");
				Assert.True(v1.GetComponent<MeshRenderer>().enabled && v2.GetComponent<MeshRenderer>().enabled);
				// Only the first video plays, at full volume; the second waits paused at position
				// 1.
				Assert.True(v1.IsPlaying && v1.Volume == 1 && !v2.IsPlaying && v2.Position == 1);
				Transform board = Host.Find("movie/board").transform;
				s.Run("tap 540 330", "wait 1");
				// The trailing 1 is the number of decimal places compared, so each tap has to turn
				// the board half a turn about z, and the second tap has to bring it back to 0.
				Assert.Equal(180, board.localEulerAngles.z, 1);
				Assert.True(v2.IsPlaying && !v1.IsPlaying);
				s.Run("tap 540 330", "wait 1");
				Assert.Equal(0, board.localEulerAngles.z, 1);
				Assert.True(v1.IsPlaying && !v2.IsPlaying);
			}
		}

		[Fact]
		public void FlipBoardFollowsTheOrientation()
		{
			using (Scene s = new Scene())
			{
				s.Run("found movie", "frames 1");
				Transform board = Host.Find("movie/board").transform, light = Host.Find("CameraManager/Directional Light").transform;
				// The board height changes from -3.81 to 0.56 when the orientation changes to
				// LandscapeLeft, compared to two decimal places.
				Assert.Equal(-3.81f, board.localPosition.y, 2);
				s.Run("orient LandscapeLeft", "frames 1");
				Assert.Equal(0.56f, board.localPosition.y, 2);
				Assert.True(board.localScale.y > 0 && light.localRotation.x >= 0);
			}
		}

		[Fact]
		public void FlipBoardDownloadsAMissingVideoWithProgressAndSavesNothingOnAnError()
		{
			using (Scene s = new Scene())
			{
				// Only movie1 is served, so movie2 meets a 404. The wait ends when movie1 is open
				// and the error has been seen, and movie2 must not be saved.
				Put(s.Served, "movie1.mp4", new string('v', 3000));
				s.Host.Server.rate = 10000;
				s.Run("found movie", "frames 1");
				VideoPlayerBehaviour1 v1 = Get<VideoPlayerBehaviour1>("movie/board/movie1");
				List<string> seen = Progress(() => v1.IsOpen && s.Count("Error: 404") > 0);
				Assert.Contains(seen, t => t.EndsWith("%") && t != "0%");
				Assert.True(File.Exists(Path.Combine(s.Data, "movie1.mp4")));
				Assert.False(File.Exists(Path.Combine(s.Data, "movie2.mp4")));
				Assert.Equal(1, s.Count("Error: 404"));
			}
		}

		[Fact]
		public void VideosThatDownloadButCannotPlayAreDownloadedOnce()
		{
			using (Scene s = new Scene())
			{
				Put(s.Data, "movie1.mp4", "video");
				Put(s.Served, "movie2.mp4", "");
				Put(s.Served, "loopvideo.mp4", "");
				s.Run("found movie", "found loop");
				// movie2 and loopvideo are served empty. After four "cannot open" lines and one
				// more second, only two saves are counted, so a failed open never starts the
				// download again.
				Until(() => s.Count("cannot open") == 4);
				s.Run("wait 1");
				Assert.Equal(2, s.Count("SAVING DONE"));
			}
		}

		[Fact]
		public void LoopingVideoIsDownloadedThenOpensLooping()
		{
			using (Scene s = new Scene())
			{
				Put(s.Served, "loopvideo.mp4", "video");
				s.Run("found loop");
				VideoPlayerBehaviour_fd video = Get<VideoPlayerBehaviour_fd>("loop/loopvideo");
				Until(() => video.IsOpen);
				Assert.True(video.EnableLoop && video.IsPlaying);
				Assert.True(File.Exists(Path.Combine(s.Data, "loopvideo.mp4")));
			}
		}

		[Fact]
		public void LoadMP4AndLoadVideoDownloadATargetsVideoAndOpenIt()
		{
			using (Scene s = new Scene())
			{
				Put(s.Data, "bAndroid.bundle", "b");
				Put(s.Served, "ptvideo-a-b.mp4", "video");
				Put(s.Served, "tmvideo-a-b.mp4", "video");
				s.Run("found ptvideo-a-b", "found tmvideo-a-b", "wait 0.2");
				VideoPlayerBehaviour pt = Get<VideoPlayerBehaviour>("ptvideo-a-b/ptPlane(Clone)"), tm = Get<VideoPlayerBehaviour>("tmvideo-a-b/tmPlane(Clone)");
				Assert.False(pt.IsOpen || tm.IsOpen);
				// A failed download opens nothing and leaves no file.
				int mark = s.Mark();
				// The URL of a file the server does not have must end the thread without any
				// "[Video]" line and without leaving a file behind.
				ThreadTest.GetInstance().LoadVideo("http://videos.example/none.mp4", s.Data + "/tmvideo-a-b.mp4", tm);
				Until(() => s.Count("guanbixiancheng", mark) == 1);
				s.Run("frames 2");
				Assert.Equal(0, s.Count("[Video]", mark));
				Assert.False(File.Exists(Path.Combine(s.Data, "tmvideo-a-b.mp4")));
				// Afterwards pt loads through LoadMP4 and tm through LoadVideo, and both files end
				// up in the data folder.
				Get<ObjectControl>("ptvideo-a-b").LoadMP4(pt);
				ThreadTest.GetInstance().LoadVideo("http://videos.example/tmvideo-a-b.mp4", s.Data + "/tmvideo-a-b.mp4", tm);
				Until(() => pt.IsOpen && tm.IsOpen);
				Assert.True(File.Exists(Path.Combine(s.Data, "ptvideo-a-b.mp4")) && File.Exists(Path.Combine(s.Data, "tmvideo-a-b.mp4")));
			}
		}

		[Fact]
		public void AppBridgeStartSijiTargetAndMessagePanelStoppingTheTracker()
		{
			using (Scene s = new Scene())
			{
				// unityStarted() has already been counted once before any step is run.
				Assert.Equal(1, s.Count("unityStarted()"));
				// The chicken scene is not under test here: a blank asset stands in for it.
				Put(s.Data, "sijiAndroid.bundle", "siji");
				Engine.Loading = true;
				// The blank object is registered while Loading is set, so it serves only as the
				// asset for "siji".
				AssetBundle.Register("siji", new GameObject("blank"));
				Engine.Loading = false;
				int mark = s.Mark();
				s.Run("found siji", "frames 1");
				Transform camera = Host.Find("root/ARCamera").transform;
				Assert.Equal(new Vector3(0, 13.1f, -18.84f), camera.localPosition);
				s.Run("orient LandscapeLeft", "frames 1");
				// Only z changes with orientation: -18.84 before LandscapeLeft, -12 after.
				Assert.Equal(new Vector3(0, 13.1f, -12), camera.localPosition);
				s.Run("lost siji", "found siji", "frames 1");
				// Two "xiaojiji" lines since the mark, one for each time siji is found.
				Assert.Equal(2, s.Count("xiaojiji", mark));

				ImageTrackerBehaviour tracker = s.Host.Tracker;
				// While the message panel is up, finding demo only reports nothing found, and the
				// tracker stays off.
				s.Run("click UIManager/Message/Close", "click UIManager/MessageButton", "found demo");
				Assert.False(tracker.IsTracking);
				Assert.Equal(1, s.Count("(nothing found: demo)"));
				s.Run("click UIManager/Message/Close", "wait 0.4");
				Assert.False(tracker.IsTracking);
				s.Run("wait 0.2");
				// Tracking resumes between 0.4 s and 0.6 s of frames after the panel is closed.
				Assert.True(tracker.IsTracking);
			}
		}

		[Fact]
		public void ReplayPlaysThePushedVideosFromTheStartOrReportsNothingToReplay()
		{
			using (Scene s = new Scene())
			{
				// ReplayVideo with nothing pushed reports RePlayerFl() once.
				s.Run("send VideoReplay ReplayVideo");
				Assert.Equal(1, s.Count("RePlayerFl()"));
				Put(s.Data, "ptvideo-a-b.mp4", "video");
				Put(s.Data, "bAndroid.bundle", "b");
				s.Run("found ptvideo-a-b", "wait 1");
				VideoPlayerBehaviour video = Get<VideoPlayerBehaviour>("ptvideo-a-b/ptPlane(Clone)");
				video.Pause();
				VideoReplay replay = Get<VideoReplay>("VideoReplay");
				replay.PushVideo(video.gameObject);
				replay.ReplayVideo();
				// Replay restarts the paused, pushed video from position 0 and reports
				// RePlayerSec() once.
				Assert.True(video.IsPlaying && video.Position == 0);
				Assert.Equal(1, s.Count("RePlayerSec()"));
			}
		}
	}
}
