/*
 * Checks the title screen: the volume toggle and how its choice persists, the layout on two screen
 * shapes, the help screen in the system's language, starting a game with and without a saved one,
 * and the service buttons. Each test boots its own Session. Start boots again on the same prefs
 * file, so saved choices carry over.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void VolumeButtonTurnsSoundOffAndTheChoiceHoldsAfterARestart()
	{
		using (Session s = new Session())
		{
			// With sound on, the question button and the help tap both play SE_Enter.
			Assert.Contains("[sound] SE_Enter", s.Do("tap QuestionBtn", "tap HowTo"));
			// Turning the volume off saves volumeOff = true, which keeps the title and the game
			// silent after a reboot, the lift sound included.
			s.Do("tap VolumeBtn");
			Assert.Equal("title_icon_speaker_off", s.Sprite("VolumeBtn"));
			Assert.Contains("volumeOff = true", s.Do("prefs"));
			Assert.DoesNotContain("[sound]", s.Do("tap QuestionBtn"));

			s.Start();
			Assert.Equal("title_icon_speaker_off", s.Sprite("VolumeBtn"));
			Assert.DoesNotContain("[sound]", s.Do("tap QuestionBtn", "tap HowTo"));
			s.Play();
			Assert.DoesNotContain("[sound]", s.Do("touch Lift1", "wait 0.1"));
			s.Start();
			// Toggling the volume back on plays sounds again.
			s.Do("tap VolumeBtn");
			Assert.Equal("title_icon_speaker_on", s.Sprite("VolumeBtn"));
			Assert.Contains("[sound] SE_Enter", s.Do("tap CheckBtn"));
		}
	}

	[Theory]
	[InlineData("640x1136", 1136, true)]
	[InlineData("768x1024", 1024, false)]
	public void LayoutFitsTheScreen(string screen, int manualHeight, bool raiseChild)
	{
		using (Session s = new Session(screen))
		{
			Assert.Equal(manualHeight, s.Get<UIRoot>("UI Root").manualHeight);
			UIPanel panel = s.Get<UIPanel>("UI Root");
			// The panel takes the screen's width and a height of 1136 or 1024, matching
			// manualHeight.
			Assert.Equal(int.Parse(screen.Split('x')[0]), panel.width);
			Assert.Equal(manualHeight, panel.height);
			// The logo is the panel width plus 20 wide and that over 1.987 high: 660 by 332 on
			// 640x1136.
			int width = (int)panel.width + 20;
			UISprite logo = s.Get<UISprite>("Title");
			Assert.Equal((width, (int)(width / 1.987f)), (logo.width, logo.height));
			foreach (string name in new[] { "BgBlack", "BgHowTo", "BgLoading" })
				Assert.Equal((width, manualHeight + 10), (s.Get<UISprite>(name).width, s.Get<UISprite>(name).height));
			foreach (string name in new[] { "Center/Bg", "BgHowTo/Bg", "BgLoading/Bg" })
			{
				Assert.Equal(-(manualHeight + 10) / 2f, s.Local(name).y);
				Assert.Equal((width, (int)(width / 1.38f)), (s.Get<UISprite>(name).width, s.Get<UISprite>(name).height));
				Transform child = s.Find(name).transform.GetChild(0);
				int raise = raiseChild ? child.GetComponent<UISprite>().height / 6 : 0;
				Assert.Equal((int)(width / 1.38f) + raise, child.localPosition.y);
			}
			// The width minus an eighth is split into four slots, and icon i sits at width/16,
			// plus half of what its slot leaves beyond 100, plus i slots; on 640 a slot is 140, so
			// NorvetroBtn is at 40 + 20 = 60 and GameStartBtn at 200.
			float slot = (panel.width - panel.width / 8) / 4;
			string[] icons = { "NorvetroBtn", "GameStartBtn", "ExclamationBtn", "RankingBtn" };
			for (int i = 0; i < icons.Length; i++)
				Assert.Equal(panel.width / 16 + (slot - 100) / 2 + slot * i, s.Local(icons[i]).x, 3);
		}
	}

	[Theory]
	[InlineData(SystemLanguage.Japanese, "help_help")]
	[InlineData(SystemLanguage.English, "help_help_USA")]
	public void HelpOpensOnTheQuestionButtonInTheSystemsLanguage(SystemLanguage language, string sprite)
	{
		using (Session s = new Session("640x1136", language))
		{
			// The help sprite follows the system language: help_help for Japanese and
			// help_help_USA for English.
			Assert.Equal(sprite, s.Sprite("HowTo"));
			s.Do("tap QuestionBtn");
			// The question button brings the help screen to y 0, and a tap on it sends it back to
			// 2000.
			Assert.Equal(0f, s.Local("BgHowTo").y);
			Assert.Equal(0f, s.Local("HowTo").y);
			s.Do("tap HowTo");
			Assert.Equal(2000f, s.Local("BgHowTo").y);
			Assert.Equal(2000f, s.Local("HowTo").y);
		}
	}

	[Fact]
	public void GameStartOpensTheGameOrOffersToContinueASavedOne()
	{
		using (Session s = new Session())
		{
			// With no save, GameStartBtn hides the title's UI and MainScene loads within 30
			// frames.
			s.Do("tap GameStartBtn");
			Assert.False(s.Find("AnchorTopLeft/OffSet").activeSelf);
			Assert.False(s.Find("Title").activeSelf);
			Assert.False(s.Find("Bottom Left").activeSelf);
			// The title's changes skip the loading scene.
			for (int frame = 0; frame < 30 && Application.loadedLevel == 0; frame++) s.Do("wait 0.0167");
			Assert.Equal("1 MainScene\n", s.Do("scene"));

			// With checkpoint 2 saved, GameStartBtn stays on the title and brings up ChooseLevel
			// at y 0; Continue resumes with this stretch's 80/80 clock and keeps the checkpoint.
			s.Saved(("currCheckPt", 2), ("bestTime", 83.7f), ("volumeOff", "true"), ("currFloor", 1));
			s.Do("tap GameStartBtn", "wait 0.5");
			Assert.Equal("0 Title\n", s.Do("scene"));
			Assert.Equal(0f, s.Local("ChooseLevel").y);
			s.Do("tap Continue", "wait 0.5");
			Assert.Equal("1 MainScene\n", s.Do("scene"));
			Assert.Equal("80/80", s.Get<UILabel>("ScoreLabel").text);
			Assert.Equal(2, PlayerPrefs.GetInt("currCheckPt", -1));

			s.Start();
			// Restart starts over at 120/120 and clears every key except bestTime.
			s.Do("tap GameStartBtn", "tap Restart", "wait 0.5");
			Assert.Equal("1 MainScene\n", s.Do("scene"));
			Assert.Equal("120/120", s.Get<UILabel>("ScoreLabel").text);
			Assert.Equal(new[] { "bestTime = 83.7" }, PlayerPrefs.Dump());
		}
	}

	[Fact]
	public void ServiceButtonsReachTheAdAndSharingServices()
	{
		using (Session s = new Session())
		{
			// With no best yet the share sends 0, and after bestTime 83.7 is saved it sends the
			// whole number 83.
			Assert.Contains("[ad] SendTweetBestScore(0)", s.Do("tap ShareBtn"));
			// Each service button plays SE_Enter and makes its service call.
			foreach (var (button, call) in new[] { ("CheckBtn", "[ad] ShowGameFeat()"), ("ExclamationBtn", "[ad] ShowAppliPromotion()"),
				("NorvetroBtn", "[ad] SetVisibility(True)"), ("RankingBtn", "[ad] showLeaderBoard()\n[ad] ShowSplashAd()") })
			{
				string said = s.Do("tap " + button);
				Assert.Contains("[sound] SE_Enter", said);
				Assert.Contains(call, said);
			}
			s.Saved(("bestTime", 83.7f));
			Assert.Contains("[ad] SendTweetBestScore(83)", s.Do("tap ShareBtn"));
		}
	}
}
