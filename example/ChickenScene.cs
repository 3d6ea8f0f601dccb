// Laid out by its job's issue.
using UnityEngine;

namespace Example
{
	public static class ChickenScene
	{
		public static GameObject Build()
		{
			return new GameObject("ChickenScene");
		}
	}
}
