// The example's AR scene in a fresh data folder and server folder, for one test.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Scene : IDisposable
	{
		public readonly Host Host;
		public readonly string Data, Served;

		public Scene()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ar-test-" + Guid.NewGuid().ToString("N"));
			Data = Path.Combine(dir, "data");
			Served = Path.Combine(dir, "server");
			Directory.CreateDirectory(Served);
			Engine.Quiet = true;
			Host = new Host(Data, Served);
		}

		public void Run(params string[] commands) { foreach (string c in commands) Host.Run(c); }

		/// <summary>The lines printed since the mark, for checking what a command did.</summary>
		public int Mark() { return Engine.Output.Count; }
		public string[] Since(int mark) { lock (Engine.Output) return Engine.Output.Skip(mark).ToArray(); }
		public int Count(string text, int mark = 0) { return Since(mark).Count(l => l.Contains(text)); }

		public void Dispose()
		{
			Host.Dispose();
			Assert.Empty(Engine.Errors);
			try { Directory.Delete(Path.GetDirectoryName(Data), true); } catch (IOException) { }
		}
	}
}
