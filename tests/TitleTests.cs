using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void VolumeButtonTurnsSoundOffAndTheChoiceHoldsAfterARestart()
	{
		using (Session s = new Session())
		{
			Assert.Contains("[sound] SE_Enter", s.Do("tap QuestionBtn", "tap HowTo"));
			s.Do("tap VolumeBtn");
			Assert.Equal("title_icon_speaker_off", s.Sprite("VolumeBtn"));
			Assert.Contains("volumeOff = true", s.Do("prefs"));
			Assert.DoesNotContain("[sound]", s.Do("tap QuestionBtn"));

			s.Start();
			Assert.Equal("title_icon_speaker_off", s.Sprite("VolumeBtn"));
			Assert.DoesNotContain("[sound]", s.Do("tap QuestionBtn"));
			s.Do("tap VolumeBtn");
			Assert.Equal("title_icon_speaker_on", s.Sprite("VolumeBtn"));
			Assert.Contains("[sound] SE_Enter", s.Do("tap CheckBtn"));
		}
	}
}
