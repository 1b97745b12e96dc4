/*
 * Checks the Ending scene's time and best-time display, the new-record sprite for each screen
 * shape, the background layout, the Loading scene's bar and hand-off through FadeManager, and the
 * calls AdManager makes in each scene. Most tests store finalTime with Saved, which boots the
 * player again, and then load Ending as a finished run would. Results loads Ending directly and
 * waits 0.2 s. A finalTime of -1 stands for game over.
 */
using UnityEngine;
using Xunit;

public class ResultsTests
{
	static void Results(Session s)
	{
		s.Do("load Ending", "wait 0.2");
	}

	[Theory]
	[InlineData("640x1136", "NewRecord", true)]
	[InlineData("768x1024", "NewRecordForIPad", false)]
	public void FasterRunSetsANewBestAndSlowerOneKeepsIt(string screen, string record, bool raiseChild)
	{
		using (Session s = new Session(screen))
		{
			// 65.4 s shows as whole minutes and floored seconds, 01:05s.
			s.Saved(("finalTime", 65.4f));
			s.Do("load Ending", "wait 0.02");
			Assert.Equal("01:05s", s.Get<UILabel>("ScoreDisplay").text);
			Assert.True(s.Find("GameClearBg").activeSelf);
			s.Do("wait 0.2");
			// With no stored best, 65.4 becomes the best and this screen's record sprite plays.
			Assert.Equal("Best  01:05s", s.Get<UILabel>("ScoreBest").text);
			Assert.True(s.Get<UISprite>(record).enabled);
			Assert.True(s.Find(record).animation.isPlaying);
			Assert.Equal(65.4f, PlayerPrefs.GetFloat("bestTime", 0));

			Transform maze = s.Find("BgMaze").transform;
			// The maze is the panel width plus 20 wide and that over 1.38 high, set (height + 10)
			// / 2 below centre; on 640x1136 that is 660 by 478, since 660 / 1.38 = 478.26.
			float width = s.Get<UIPanel>("UI Root").width + 20, height = s.Get<UIPanel>("UI Root").height;
			Assert.Equal(-(height + 10) / 2, maze.localPosition.y);
			Assert.Equal(((int)width, (int)(width / 1.38f)), (maze.GetComponent<UISprite>().width, maze.GetComponent<UISprite>().height));
			// On the 640x1136 screen the child is raised a sixth of its own height above the
			// maze's top; on 768x1024 it is not.
			int raise = raiseChild ? maze.GetChild(0).GetComponent<UISprite>().height / 6 : 0;
			Assert.Equal((int)(width / 1.38f) + raise, maze.GetChild(0).localPosition.y);

			s.Do("load Title");
			// A slower 70 s run keeps 65.4 as best and shows no record sprite on either screen.
			s.Saved(("finalTime", 70f));
			Results(s);
			Assert.Equal("01:10s", s.Get<UILabel>("ScoreDisplay").text);
			Assert.Equal("Best  01:05s", s.Get<UILabel>("ScoreBest").text);
			Assert.False(s.Get<UISprite>("NewRecord").enabled);
			Assert.False(s.Get<UISprite>("NewRecordForIPad").enabled);
			Assert.Equal(65.4f, PlayerPrefs.GetFloat("bestTime", 0));
			s.Do("load Title");
			Assert.Equal("0 Title\n", s.Do("scene"));
		}
	}

	[Fact]
	public void GameOverShowsItsBackgroundAndTheStoredBestOrNone()
	{
		using (Session s = new Session())
		{
			// Game over with no stored best shows "No Best Score" and stores no best.
			s.Saved(("finalTime", -1f));
			Results(s);
			Assert.True(s.Find("GameOverBg").activeSelf);
			Assert.False(s.Find("GameClearBg").activeSelf);
			Assert.Equal("Game Over", s.Get<UILabel>("ScoreDisplay").text);
			Assert.Equal("No Best Score", s.Get<UILabel>("ScoreBest").text);
			Assert.False(PlayerPrefs.HasKey("bestTime"));
			// A stored best of 125.5 still shows after a game over, as 02:05s.
			s.Saved(("finalTime", -1f), ("bestTime", 125.5f));
			Results(s);
			Assert.Equal("Best  02:05s", s.Get<UILabel>("ScoreBest").text);
		}
	}

	[Fact]
	public void LoadingSceneLoadsTheSceneFadeManagerHandsIt()
	{
		using (Session s = new Session())
		{
			// The title, with a bar of its own, calls ActivateScene.
			new GameObject("LoadingBarFront");
			// A fresh loader's ActivateScene moves on to MainScene within 0.6 s and prints no
			// error.
			new GameObject("Loader").AddComponent<LoadLevelAsync>().ActivateScene();
			string said = s.Do("wait 0.6");
			Assert.DoesNotContain("Error", said);
			Assert.Contains("Loading complete", said);
			Assert.Equal("1 MainScene\n", s.Do("scene"));

			s.Start();
			// With a 0.25 s fade, FadeManager goes through Loading (index 3), whose loader holds
			// the target scene's name.
			FadeManager.Instance.LoadLevel("MainScene", 0.25f, true);
			s.Do("wait 0.3");
			Assert.Equal("3 Loading\n", s.Do("scene"));
			Assert.Equal("MainScene", s.Get<LoadLevelAsync>("LoadLevelAsync").LevelName);
			Transform bar = s.Find("LoadingBarFront").transform;
			float last = bar.localScale.x;
			said = "";
			// Each frame the bar either stays or grows by exactly 0.1, and it stands at 0.8 when
			// MainScene arrives; the loop stops once the scene changes.
			for (int frame = 0; frame < 60 && Application.loadedLevel == 3; frame++)
			{
				said += s.Do("wait 0.0167");
				if (Application.loadedLevel != 3) break;
				Assert.True(bar.localScale.x == last || Mathf.Abs(bar.localScale.x - last - 0.1f) < 0.001f);
				last = bar.localScale.x;
			}
			Assert.Equal(0.8f, last, 3);
			Assert.Contains("Loading complete", said);
			Assert.Equal("1 MainScene\n", s.Do("scene"));

			FadeManager.Instance.LoadLevel("Ending", 0.25f, true);
			said = s.Do("wait 0.3");
			Assert.Equal("3 Loading\n", s.Do("scene"));
			// A second trip starts its bar from 0 again.
			Assert.Equal(0f, s.Find("LoadingBarFront").transform.localScale.x);
			said += s.Do("wait 0.6");
			Assert.Contains("Loading complete", said);
			Assert.Equal("2 Ending\n", s.Do("scene"));
		}
	}

	[Fact]
	public void OneAdManagerSetsEachScenesAds()
	{
		using (Session s = new Session())
		{
			// finalTime 83.9 is reported as the whole number 83, and checkpoint 5 reaches the
			// review pop-up.
			s.Saved(("finalTime", 83.9f), ("currCheckPt", 5));
			string said = s.Do("load Ending", "wait 0.2");
			Assert.Contains("[android] showIconAd(2)\n[ad] showReviewPopUp(5)\n[ad] rankingReportScore(83)\n[ad] webViewNorvetroAd_SetVisibility(True)\n[ad] ShowSplashAd()\n[android] showGenuineAd(True)", said);
			Assert.Contains("[ad] SendTweetScore(83)", s.Do("send AdManager ShowTwitterWithScore"));
			Assert.Contains("[ad] PushHomeButton()", s.Do("send AdManager pushHomeButton"));
			Assert.Contains("[android] showIconAd(1)\n[ad] PushRetryButton()", s.Do("send AdManager pushRetryButton"));
			Assert.Contains("[android] showExitAd()", s.Do("key escape"));

			said = s.Do("load Title", "wait 0.1");
			// After Ending and Title, exactly one AdManager object exists and its startup calls
			// are not repeated.
			Assert.Equal(1, System.Linq.Enumerable.Count(Application.Objects, o => o.GetComponent<AdManager>() != null));
			Assert.Contains("[android] showIconAd(1)\n[ad] webViewNorvetroAd_SetVisibility(True)\n[ad] ShowAppliPromotionPreload(False)\n[android] showGenuineAd(False)", said);
			Assert.DoesNotContain("[ad] Init()", said);
			said = s.Do("load MainScene");
			Assert.Contains("[android] showIconAd(0)\n[ad] webViewNorvetroAd_SetVisibility(False)\n[ad] reportGameStartToFlurry()\n[android] showGenuineAd(False)", said);
			// The Loading scene hides the genuine ad and makes no icon-ad call.
			said = s.Do("load Loading");
			Assert.Contains("[android] showGenuineAd(False)", said);
			Assert.DoesNotContain("showIconAd", said);

			// After a game over no score is reported for ranking, and the tweet sends 0.
			s.Saved(("finalTime", -1f));
			Assert.DoesNotContain("rankingReportScore", s.Do("load Ending"));
			Assert.Contains("[ad] SendTweetScore(0)", s.Do("send AdManager ShowTwitterWithScore"));
		}
	}

	[Fact]
	public void AdManagerStartsTheAdServicesOnItsFirstStart()
	{
		using (Session s = new Session())
		{
			// Do with no commands only clears the printed output, so Said then holds just what the
			// new boot printed, in this order.
			s.Do();
			s.Start();
			Assert.Contains("[ad] Init()\n[ad] AdstirInit()\n[ad] webViewNorvetroInit()\n[ad] asutarisukuLoad()\n[ad] AsteriskIconTitle(False)\n"
				+ "[ad] showObdanexHedderAd()\n[ad] ShowAppliPromotionPreload(False)\n[ad] AdstirSetVisibility(True)\n"
				+ "[android] genuineAdPreparation()\n[android] showIconAd(1)", s.Said);
		}
	}
}
