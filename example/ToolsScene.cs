// Laid out by its job's issue.
using UnityEngine;

namespace Example
{
	public static class ToolsScene
	{
		public static GameObject Build()
		{
			return new GameObject("Tools");
		}
	}
}
