// Starts the host: a copy of example/data is the app's data folder, example/server is what the
// download hosts serve. Commands come from the file named on the command line, or standard input.
using System;
using System.IO;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string here = AppDomain.CurrentDomain.BaseDirectory;
			string data = Path.Combine(Path.GetTempPath(), "ar-example-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			if (Directory.Exists(Path.Combine(here, "data")))
				foreach (string f in Directory.GetFiles(Path.Combine(here, "data")))
					File.Copy(f, Path.Combine(data, Path.GetFileName(f)));
			// The folder that TakePicture writes its photo to, made by the Android app.
			Directory.CreateDirectory("/storage/emulated/0/GaldaTia/file");
			using (Host host = new Host(data, Path.Combine(here, "server")))
			using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
				host.RunAll(input);
			Directory.Delete(data, true);
			return 0;
		}
	}
}
