/*
 * Checks the countdown clock with its label and bar, game over, save points, lifts between floors,
 * the final lift and its score, and wall traps with their timers, all driven through Session
 * commands. Label and Bar read the HUD text and the life bar's x scale. Saved progress is read
 * through the "prefs" command and PlayerPrefs. Resuming is checked by booting again with Start or
 * Saved and choosing Continue through Play.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	static string Label(Session s) { return s.Get<UILabel>("ScoreLabel").text; }
	/// <summary>
	/// The bar length is expected to be remaining time over the full clock, for example 60 s left
	/// of 120 gives 0.5.
	/// </summary>
	static float Bar(Session s) { return s.Find("LifeTimeBar").transform.localScale.x; }

	[Fact]
	public void ClockCountsDownStandsStillWhenPausedAndEndsInGameOver()
	{
		using (Session s = new Session())
		{
			s.Do("tap GameStartBtn", "wait 0.5");
			Assert.Equal("120/120", Label(s));
			// The help tap and 2.5 s wait get the clock running, as Play does.
			s.Do("wait 0.2", "tap HowTo", "wait 2.5");
			Score score = s.Get<Score>("Sphere");
			float left = score.TimeRemaining;
			s.Do("wait 10");
			// Ten seconds of waiting take exactly 10 off the clock, to two decimals.
			Assert.Equal(left - 10f, score.TimeRemaining, 2);
			// The label floors the remaining time, so 107.6 s shows as 107/120 while the bar is
			// 107.6 / 120, about 0.897.
			Assert.Equal(Mathf.FloorToInt(score.TimeRemaining) + "/120", Label(s));
			Assert.Equal(score.TimeRemaining / 120f, Bar(s), 3);
			left = score.TimeRemaining;
			s.Do("tap Pause", "wait 10");
			Assert.Equal(left, score.TimeRemaining);
			s.Do("tap Play");

			// Waiting 0.1 s past the remaining time runs the clock out; InvariantCulture keeps a
			// "." decimal point in the command whatever the current culture.
			string said = s.Do("wait " + (score.TimeRemaining + 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
			// At zero the label drops the "/120", the bar empties, finalTime is saved as -1, and
			// the game-over animation starts from its first frame.
			Assert.Equal("0", Label(s));
			Assert.Equal(0f, Bar(s));
			Assert.Contains("finalTime = -1", s.Do("prefs"));
			Assert.Contains("[sound] SE_Time_Over", said);
			Assert.True(s.Get<UISprite>("GameOverAnimation").enabled);
			Assert.Equal("ef_gameover_001", s.Sprite("GameOverAnimation"));
			Assert.True(s.Get<UISpriteAnimation>("GameOverAnimation").enabled);
			Assert.True(s.Get<FirstPersonController>("Main Camera").GameOver);
			// Game over keeps MainScene for the first 1.5 s and has reached Ending by 3 s, where
			// the result reads "Game Over".
			s.Do("wait 1.5");
			Assert.Equal("1 MainScene\n", s.Do("scene"));
			s.Do("wait 1.5");
			Assert.Equal("2 Ending\n", s.Do("scene"));
			Assert.Equal("Game Over", s.Get<UILabel>("ScoreDisplay").text);
		}
	}

	[Fact]
	public void SavePointRefillsTheClockAndTheNextStartResumesThere()
	{
		using (Session s = new Session())
		{
			s.Play();
			// Save point 2 opens when Lift2 rides down from the second floor.
			Assert.Contains("nothing hit: savePoint2", s.Do("touch savePoint2"));
			// Riding Lift1 up and Lift2 back down opens save point 2.
			s.Do("touch Lift1", "wait 3.5", "leave Lift1", "touch Lift2", "wait 3.5", "leave Lift2");
			// 0.2 s of right stick turns 50 degrees before rolling forward to the save point, and
			// that turn is what the resume check below expects.
			s.Do("stick 1 0", "wait 0.2", "stick 0 1", "wait 0.4", "stick 0 0", "wait 5");
			Vector3 ball = s.Position("Sphere");
			s.Do("touch savePoint2");
			// The save point refills this stretch's clock to 80, not 120.
			Assert.Equal("80/80", Label(s));
			string prefs = s.Do("prefs");
			// The save keeps checkpoint, floor, elapsed time, position and rotation, but writes no
			// remainingTime key.
			Assert.Contains("currCheckPt = 2", prefs);
			Assert.Contains("currFloor = 1", prefs);
			Assert.Contains("elapsedTime = ", prefs);
			Assert.Contains("savedPosition_x = ", prefs);
			Assert.Contains("savedRotation_y = ", prefs);
			Assert.DoesNotContain("remainingTime", prefs);
			float elapsed = PlayerPrefs.GetFloat("elapsedTime", 0);
			Assert.Equal(s.Get<Score>("Sphere").ElapsedTime, elapsed);
			// Standing on the save point keeps it triggered and the clock held at 80/80.
			s.Do("wait 1");
			Assert.True(s.Get<checkPointCollision>("savePoint2").IsTriggered);
			Assert.Equal("80/80", Label(s));
			// After the ball leaves, the clock runs down again and the trigger resets.
			s.Do("leave savePoint2", "wait 10");
			Assert.Equal("69/80", Label(s));
			Assert.False(s.Get<checkPointCollision>("savePoint2").IsTriggered);
			// The reset lets a second touch count again.
			s.Do("touch savePoint2", "wait 2");
			Assert.Equal("77/80", Label(s));
			s.Do("leave savePoint2");

			// ReplayStart resumes at the save point, with the clock full at 80 and ElapsedTime
			// restored from prefs.
			s.Do("tap Pause", "tap ReplayStart", "wait 2");
			Assert.Equal("1 MainScene\n", s.Do("scene"));
			Assert.Equal("80/80", Label(s));
			Assert.Equal(elapsed, s.Get<Score>("Sphere").ElapsedTime);
			s.Do("tap HowTo", "wait 2.5");
			// The saved rotation is read back for its yaw alone.
			Session.Near(ball, s.Position("Sphere"));
			Session.Near(Quaternion.Euler(0, 50, 0) * Vector3.forward, s.Get<FirstPersonController>("Main Camera").CurrForward);
			// Floor 1's state is rebuilt: ground1 and Lift2 shown, Lift1's platform raised to 1.01
			// and Lift1 marked upstairs.
			Assert.True(s.Find("ground1").activeSelf);
			Assert.False(s.Find("ground2").activeSelf);
			Assert.True(s.Find("Lift2").activeSelf);
			Assert.False(s.Find("Lift1").activeSelf);
			Assert.Equal(1.01f, s.Position("plateform1").y);
			Assert.True(s.Get<liftMovement>("Lift1").isUpstairs);
			Assert.Equal(1, liftMovement.currFloor);
		}
	}

	[Fact]
	public void LiftsRideBetweenFloorsAndTheFinalLiftEndsTheGame()
	{
		using (Session s = new Session())
		{
			s.Play();
			// Entering Lift1 plays the lift sound, switches to camFollow and brings up floor 2's
			// ground and lift.
			string said = s.Do("touch Lift1", "wait 0.1");
			Assert.Contains("[sound] SE_Elevator", said);
			Assert.True(s.Find("camFollow").activeSelf);
			Assert.False(s.Find("Main Camera").activeSelf);
			Assert.True(s.Find("ground2").activeSelf);
			Assert.True(s.Find("Lift2").activeSelf);
			s.Do("wait 1.5");
			Assert.Equal(1.01f, s.Position("plateform1").y);
			// Mid-ride the ball rests 0.1 above the platform: 1.01 + 0.1 = 1.11.
			Assert.Equal(1.11f, s.Position("Sphere").y, 3);
			// Leaving and touching the lift again during the ride does not enter it a second time.
			Assert.DoesNotContain("Enter Lift", s.Do("leave Lift1", "touch Lift1"));
			// By 3.1 s the ride is over: Main Camera and the HUD are back, floor 1 is hidden and
			// floor 2 is shown.
			s.Do("wait 1.5");
			Assert.False(s.Find("camFollow").activeSelf);
			Assert.True(s.Find("Main Camera").activeSelf);
			Assert.True(s.Get<UISprite>("Sprite").enabled);
			Assert.False(s.Find("ground1").activeSelf);
			Assert.Equal(2, liftMovement.currFloor);
			Assert.Equal("main_num_2", s.Sprite("FloorNb"));
			Assert.True(s.Find("FloorNb").activeInHierarchy);

			// Lift2 stands at the second floor and rides down first.
			s.Do("leave Lift1", "touch Lift2", "wait 3.5");
			Assert.Equal(0f, s.Position("plateform2").y);
			Assert.Equal(0.1f, s.Position("Sphere").y, 3);
			Assert.Equal(1, liftMovement.currFloor);
			Assert.True(s.Find("ground1").activeSelf);
			Assert.False(s.Find("ground2").activeSelf);
			Assert.True(s.Find("savePoint2").activeSelf);

			// Saved jumps ahead to floor 8 with 200 s elapsed, and Continue resumes there.
			s.Saved(("currCheckPt", 15), ("currFloor", 8), ("elapsedTime", 200f),
				("savedPosition_x", 36f), ("savedPosition_y", 7.17f), ("savedPosition_z", 18f));
			s.Play("Continue");
			// Lift10's ride reaches floor 10, shown as main_num_1 with a main_num_0 child.
			s.Do("touch Lift10", "wait 4.5");
			Assert.Equal(10, liftMovement.currFloor);
			Assert.Equal("main_num_1", s.Sprite("FloorNb"));
			Assert.True(s.Find("FloorNb/main_num_0").activeSelf);
			// The final lift freezes the clock label, and by 1.6 s the platform stands at 12.02,
			// the score is printed and finalTime equals ElapsedTime.
			said = s.Do("touch FinalLift", "wait 1");
			Assert.Contains("[sound] SE_Ending", said);
			string label = Label(s);
			s.Do("wait 0.4");
			Assert.Equal(label, Label(s));
			said = s.Do("wait 0.2");
			Assert.Equal(12.02f, s.Position("finalPlateform").y);
			Assert.Contains("Score = ", said);
			float finalTime = PlayerPrefs.GetFloat("finalTime", 0);
			Assert.Equal(s.Get<Score>("Sphere").ElapsedTime, finalTime);
			s.Do("wait 3");
			Assert.Equal("2 Ending\n", s.Do("scene"));
			// With over 180 s elapsed, Ending shows minutes and floored seconds: 205.3 s gives
			// 205.3 - 180 = 25.3, shown as 03:25s.
			Assert.Equal("03:" + Mathf.FloorToInt(finalTime - 180).ToString("00") + "s", s.Get<UILabel>("ScoreDisplay").text);
		}
	}

	[Fact]
	public void WallTrapPlaysItsCameraOpensTheWallAndCountsDown()
	{
		using (Session s = new Session())
		{
			s.Play();
			FirstPersonController fpc = s.Get<FirstPersonController>("Main Camera");
			// The trap starts its camera scene: the controller is flagged, the HUD sprite is
			// hidden and wallAnimCam1 replaces Main Camera.
			s.Do("touch trap1", "wait 0.05");
			Assert.True(fpc.InCamAnimation);
			Assert.False(s.Get<UISprite>("Sprite").enabled);
			Assert.True(s.Find("wallAnimCam1").activeSelf);
			Assert.False(s.Find("Main Camera").activeSelf);
			Assert.True(s.Find("wallAnimCam1").animation.isPlaying);
			// Around 1.1 s in, the door sound and the wall animation start, and by 2.95 s the
			// scene has ended and Timer1 shows.
			string said = s.Do("wait 1.1");
			Assert.Contains("[sound] SE_DoorOpen", said);
			Assert.True(s.Find("wallMove").animation.isPlaying);
			s.Do("wait 1.8");
			Assert.False(s.Find("wallAnimCam1").activeSelf);
			Assert.True(s.Find("Main Camera").activeSelf);
			Assert.True(s.Get<UISprite>("Sprite").enabled);
			Assert.False(fpc.InCamAnimation);
			Assert.True(s.Find("Timer1").activeSelf);

			// With the wall down at -0.8, savePoint1 stores the trap's remaining time, between 60
			// and 70 s.
			s.Do("wait 0.2", "touch savePoint1");
			Assert.Equal(-0.8f, s.Position("wallMove").y);
			float saved = PlayerPrefs.GetFloat("remainingTime", 0);
			Assert.InRange(saved, 60f, 70f);
			// Letting that time run out hides Timer1 and plays the wall back up to 0.5 within 2 s.
			s.Do("leave savePoint1", "wait " + (saved + 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.False(s.Find("Timer1").activeSelf);
			Assert.True(s.Find("wallMove").animation.isPlaying);
			s.Do("wait 2");
			Assert.Equal(0.5f, s.Position("wallMove").y);
			// A trap that has run out can be triggered again.
			s.Do("touch trap1", "wait 0.05");
			Assert.True(s.Find("wallAnimCam1").activeSelf);
			s.Do("wait 2.9");
			Assert.True(s.Find("Timer1").activeSelf);
			Assert.False(fpc.InCamAnimation);

			// After a reboot, Continue shows Timer1 again with its time restored; Play's 3 s of
			// waits fit within the 3.5 s allowed.
			s.Start();
			s.Play("Continue");
			Assert.True(s.Find("Timer1").activeSelf);
			Assert.InRange(s.Get<TriggerCollision>("trap1").RemainingTime, saved - 3.5f, saved);
		}
	}

	[Fact]
	public void TrapTimerShowsMinutesAndSecondsAfterItsFirstFrame()
	{
		using (Session s = new Session())
		{
			s.Play();
			TriggerCollision trap = s.Get<TriggerCollision>("trap2");
			s.Do("touch trap2", "wait 1.1");
			Assert.True(s.Find("wallMove2").animation.isPlaying);
			// TimerLabelActive turns on only after the timer's first frame, so frames are stepped
			// until it does, at most 200 of them.
			for (int frame = 0; frame < 200 && !trap.TimerLabelActive; frame++) s.Do("wait 0.0167");
			// 69 s left shows in minutes and seconds as 01:09.
			Assert.Equal("01:09", s.Get<UILabel>("Timer2").text);
		}
	}
}
