using UnityEngine;
using Xunit;

namespace Tests
{
	public class MusicTests
	{
		[Fact]
		public void PushedClipsPlayLoopingThenTheNarration()
		{
			using (Scene s = new Scene())
			{
				int mark = s.Mark();
				s.Run("send Music/LoadSound pushSound", "wait 1", "send SoundControl onChick 1");
				Assert.Equal(new[] { "[Audio] SoundControl plays bgm1 (loop)", "[Audio] SoundControl plays narration",
					"> wait 1", "> send SoundControl onChick 1", "[Audio] SoundControl plays bgm2 (loop)" }, s.Since(mark + 1));
			}
		}
	}
}
