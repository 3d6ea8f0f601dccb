// Stand-in for Unity's AndroidJavaClass, the bridge to the Android app that hosts the player. There is
// no Android app here: each static call is printed on one line, class, method and arguments, so a run
// shows what the app was told. A path to a file is followed by what the app would find there: the
// file's size and first two bytes.
using System;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			string line = "[Android] " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => "\"" + a + "\"")) + ")";
			foreach (object a in args)
				if (a is string && File.Exists((string)a))
				{
					byte[] b = File.ReadAllBytes((string)a);
					line += " [file: " + b.Length + " bytes" + (b.Length > 1 ? ", starts " + b[0].ToString("X2") + " " + b[1].ToString("X2") : "") + "]";
				}
			Engine.Print(line);
		}
		public void Dispose() { }
	}
}
