// Laid out by its job's issue.
using UnityEngine;

namespace Example
{
	public static class RunnerScene
	{
		public static GameObject Build()
		{
			return new GameObject("RunnerScene");
		}
	}
}
