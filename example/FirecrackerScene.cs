// Laid out by its job's issue.
using UnityEngine;

namespace Example
{
	public static class FirecrackerScene
	{
		public static GameObject Build()
		{
			return new GameObject("FirecrackerScene");
		}
	}
}
