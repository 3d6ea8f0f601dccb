// Stand-in for Unity's AndroidJavaClass, the bridge to the Android app that hosts the player. There is
// no Android app here: each static call is printed on one line, class, method and arguments, so a run
// shows what the app was told.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			Engine.Print("[Android] " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => "\"" + a + "\"")) + ")");
		}
		public void Dispose() { }
	}
}
