/*
 * Checks the example's tool scripts, each test in a fresh Scene: photo capture, screen recording
 * with ShareREC sharing, the gyro-driven camera, and small show/hide helpers. Tests drive the host
 * with text commands, then check printed lines, files on disk, object state, or private fields
 * read by reflection.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using cn.sharerec;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ToolsTests
	{
		const string Photo = "/storage/emulated/0/GaldaTia/file/image.jpg";

		/// <summary>
		/// The name must match a non-public instance field declared on the object's own type;
		/// otherwise GetField returns null and the call throws.
		/// </summary>
		static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }

		[Fact]
		public void PhotoIsAJpegAtTheAppsPathAtTheEndOfTheFrame()
		{
			// The old photo is removed so that finding it absent before a frame runs, and present
			// after, shows this run wrote it at frame end.
			Directory.CreateDirectory(Path.GetDirectoryName(Photo));
			File.Delete(Photo);
			using (Scene s = new Scene())
			{
				s.Run("send Takepicture TakePhto");
				Assert.False(File.Exists(Photo));
				s.Run("frames 1");
				byte[] jpg = File.ReadAllBytes(Photo);
				// The expected line carries the written file's real length and the JPEG start
				// marker FF D8, so a wrong or empty file fails the match.
				Assert.Equal(1, s.Count(".takePhotosSucess(\"" + Photo + "\") [file: " + jpg.Length + " bytes, starts FF D8]"));
				s.Run("send Takepicture FenxiangTakePhto", "frames 1");
				Assert.Equal(1, s.Count(".fx(\"" + Photo + "\") [file: "));
			}
		}

		[Fact]
		public void RecordingStartsStopsAndSharesTheVideo()
		{
			using (Scene s = new Scene())
			{
				// ShareREC keeps static handlers and a platform list that outlive a scene, so they
				// are reset before the run appends to them.
				ShareREC.OnReturnFromShareHandler = null;
				ShareREC.OnPlatformSelectedHandler = null;
				ShareREC.platforms.Clear();
				s.Run("record on", "send Tools/ShareREC PlayVideo", "wait 1", "send Tools/ShareREC StoreVideo", "record off");
				Assert.Equal(new[] { "[ShareREC] recording", "[ShareREC] stopped" }, s.Since(0).Where(l => l.StartsWith("[ShareREC]")));
				Assert.Equal(1, s.Count(".recordSucess(\"/storage/emulated/0/GaldaTia/file\")"));
				Assert.Equal(new[] { "CustomPlatform" }, ShareREC.platforms);
				ShareREC.localPath = "/sdcard/rec.mp4";
				// Only lines printed by the direct SelectPlatform call are compared, after
				// localPath is set so the reported path is known.
				int mark = s.Mark();
				ShareREC.SelectPlatform("CustomPlatform");
				Assert.Equal(new[] { "menu \"CustomPlatform\" is selected", "video path:/sdcard/rec.mp4", "============== I am BACK!!!!" }, s.Since(mark));
			}
		}

		[Fact]
		public void WithoutARecorderPlayVideoDoesNothing()
		{
			using (Scene s = new Scene())
			{
				s.Run("record off");
				int mark = s.Mark();
				s.Run("send Tools/ShareREC PlayVideo");
				// Nothing but the echoed command and "False" may appear, so no recording or
				// callback ran.
				Assert.Equal(new[] { "> send Tools/ShareREC PlayVideo", "False" }, s.Since(mark));
			}
		}

		[Fact]
		public void GyroModeEasesTheCameraTowardItsDummy()
		{
			using (Scene s = new Scene())
			{
				Transform cam = Host.Find("root/ARCamera").transform;
				Vector3 from = cam.position;
				s.Run("gyro on", "orient LandscapeLeft", "attitude -30 0 0", "click Tools/GyroButton", "frames 1");
				GyroAvailable gyro = Host.Find("Tools/GyroMode").GetComponent<GyroAvailable>();
				Assert.True(Input.gyro.enabled);
				Assert.Equal(Quaternion.Euler(90, 90, 0), Field<Quaternion>(gyro, "m_FixedRot"));
				// Each frame keeps 85% of the position, e.g. (0,0,10) becomes (0,0,8.5), then
				// (0,0,7.225).
				Assert.Equal(from * 0.85f, cam.position);
				// Gravity along +x makes the script switch its stored orientation to
				// LandscapeRight.
				Input.gyro.gravity = new Vector3(1, 0, 0);
				s.Run("frames 1");
				Assert.Equal(from * 0.85f * 0.85f, cam.position);
				Assert.Equal(ScreenOrientation.LandscapeRight, Field<ScreenOrientation>(gyro, "m_CurOrientation"));
				// The camera turns with the phone: the fixed landscape turn, the attitude, mirrored in z.
				s.Run("wait 3");
				// A dot near 1 means the same rotation; attitude x of -30 gives camera x 60, and
				// -45 gives 45.
				Assert.InRange(Quaternion.Dot(Quaternion.Euler(60, 90, 180), cam.rotation), 0.9999f, 1.0001f);
				s.Run("attitude -45 0 0", "wait 3");
				Assert.InRange(Quaternion.Dot(Quaternion.Euler(45, 90, 180), cam.rotation), 0.9999f, 1.0001f);
			}
		}

		[Fact]
		public void WithoutAGyroscopeTheCameraStays()
		{
			using (Scene s = new Scene())
			{
				Transform cam = Host.Find("root/ARCamera").transform;
				Vector3 from = cam.position;
				s.Run("gyro off", "click Tools/GyroButton", "frames 2");
				Assert.False(Input.gyro.enabled);
				Assert.Equal(from, cam.position);
			}
		}

		[Fact]
		public void HelpersHideShowLogAndFind()
		{
			using (Scene s = new Scene())
			{
				GameObject model = Host.Find("Tools/Model"), plane = Host.Find("Tools/Plane"), mode = Host.Find("Tools/GyroMode");
				// 3000 is Unity's transparent render queue.
				Assert.Equal(3000, model.GetComponent<Renderer>().material.renderQueue);
				s.Run("send Tools/Panel OnClick1");
				Assert.False(model.activeSelf || plane.activeSelf);
				s.Run("wait 1");
				Assert.True(model.activeSelf && !plane.activeSelf);
				// Hide hid the mode at start; its button shows it, IsHide false hides it; log prints while shown.
				Assert.False(mode.activeSelf);
				s.Run("click Tools/GyroButton", "frames 2", "send Tools/GyroMode IsHide false", "frames 2");
				Assert.False(mode.activeSelf);
				// Count with its default mark searches every line printed since the scene started.
				Assert.Equal(4, s.Count("GyroMode++++"));
			}
		}
	}
}
