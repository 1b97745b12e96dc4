/*
 * Drives the main scene through Session's text commands and checks the start sequence, rolling and
 * turning the ball, the camera held in front of a wall, the states that freeze the ball, the pause
 * menu, the map view, ground reflections and HUD layout. Each test opens its own Session, which
 * boots the game on a fresh prefs file. Most tests call Play to get past the help screen and the
 * Ready/Go animation before sending input. Times are seconds of game time fed by "wait" commands,
 * and "scene" prints the loaded level's index and name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameSceneTests
{
	[Fact]
	public void StartSequenceWaitsForTheHelpTapThenPlaysReadyAndGoAndStartsTheClock()
	{
		using (Session s = new Session())
		{
			// Half a second after the tap the game is in MainScene with the help screen in place
			// and time stopped; Pause and the map button take no taps yet.
			s.Do("tap GameStartBtn", "wait 0.5");
			Assert.Equal("1 MainScene\n", s.Do("scene"));
			Assert.Equal(0f, s.Local("HowTo").x);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(s.Find("HowTo").collider.enabled);
			Assert.False(s.Find("Pause").collider.enabled);
			Assert.False(s.Find("showMap").collider.enabled);

			// Pressing and releasing the help screen slides it off to x -1000, which starts the
			// Ready/Go sequence.
			s.Do("press HowTo", "release HowTo");
			Assert.Equal(-1000f, s.Local("HowTo").x);
			var ready = new List<string>();
			var go = new List<string>();
			// Steps about one 60 fps frame at a time until time starts again, at most 150 frames
			// (about 2.5 s), recording each sprite name the two animations show while their sprite
			// is enabled.
			for (int frame = 0; frame < 150 && Time.timeScale == 0f; frame++)
			{
				s.Do("wait 0.0167");
				// Each animation object is paired with its own list, so both are sampled every
				// frame.
				foreach (var (name, seen) in new[] { ("ReadyAnimation", ready), ("GoAnimation", go) })
					if (s.Get<UISprite>(name).enabled && !seen.Contains(s.Sprite(name))) seen.Add(s.Sprite(name));
			}
			// Only names not seen before are added, so each list holds every frame once in
			// first-seen order, and count and order check the whole animation.
			Assert.Equal(12, ready.Count);
			Assert.Equal("ef_ready_001", ready[0]);
			Assert.Equal("ef_ready_012", ready[11]);
			Assert.Equal(new[] { "ef_go1_001", "ef_go1_002", "ef_go1_003", "ef_go1_004", "ef_go1_005", "ef_go1_006", "ef_go1_007", "ef_go1_008",
				"ef_go2_001", "ef_go2_002", "ef_go2_003", "ef_go2_004", "ef_go2_005", "ef_go2_006" }, go);
			// Once the clock runs, time flows again, Pause and the map button take taps, and the
			// floor number shows floor 1.
			Assert.Equal(1f, Time.timeScale);
			Assert.True(s.Find("Pause").collider.enabled);
			Assert.True(s.Find("showMap").collider.enabled);
			Assert.Equal("main_num_1", s.Sprite("FloorNb"));
			Assert.True(s.Find("FloorNb").activeInHierarchy);
			// Half a second of running leaves about 119.5 s, and the label floors it to 119.
			s.Do("wait 0.5");
			Assert.Equal("119/120", s.Get<UILabel>("ScoreLabel").text);
			// The floor number is gone by about 1.6 s after the clock starts.
			s.Do("wait 1.1");
			Assert.False(s.Find("FloorNb").activeInHierarchy);
		}
	}

	[Fact]
	public void StickAndHeldButtonsRollAndTurnTheBallWithTheCameraBehind()
	{
		using (Session s = new Session())
		{
			s.Play();
			Vector3 start = s.Position("Sphere");
			// Speed is measured over the second half second only: z grows by 1 there, 2 units a
			// second, with x unchanged.
			s.Do("stick 0 1", "wait 0.5");
			Vector3 a = s.Position("Sphere");
			s.Do("wait 0.5");
			Assert.Equal(1f, s.Position("Sphere").z - a.z, 2);
			Assert.Equal(start.x, s.Position("Sphere").x, 3);
			// The camera trails 1.5 units behind the ball along its facing, here +z.
			Assert.Equal(s.Position("Sphere").z - 1.5f, s.Position("Main Camera").z, 2);
			s.Do("stick 0 -1", "wait 0.5");
			a = s.Position("Sphere");
			s.Do("wait 0.25", "stick 0 0");
			// Backing up reaches the same 2 units a second: -0.5 over 0.25 s.
			Assert.Equal(-0.5f, s.Position("Sphere").z - a.z, 2);

			// 250 degrees a second: 50 in 0.2 s.
			FirstPersonController fpc = s.Get<FirstPersonController>("Main Camera");
			// Yawing 50 degrees from +z gives the facing (sin 50, 0, cos 50), about (0.766, 0,
			// 0.643).
			Vector3 facing = Quaternion.Euler(0, 50, 0) * Vector3.forward;
			s.Do("stick 1 0", "wait 0.2", "stick 0 0");
			Session.Near(facing, fpc.CurrForward);
			a = s.Position("Sphere");
			// Half a second on pushTop and another after release move the ball 2 units along the
			// facing: x by about 1.53 and z by about 1.29.
			s.Do("press pushTop", "wait 0.5", "release pushTop", "wait 0.5");
			Assert.Equal(2f * facing.x, s.Position("Sphere").x - a.x, 2);
			Assert.Equal(2f * facing.z, s.Position("Sphere").z - a.z, 2);
			Assert.Equal(s.Position("Sphere").x - 1.5f * facing.x, s.Position("Main Camera").x, 2);
			// The side buttons turn at the stick's rate: 0.2 s on pushLeft undoes the 50 degrees,
			// and 0.2 s on pushRight brings it back.
			s.Do("press pushLeft", "wait 0.2", "release pushLeft");
			Session.Near(Vector3.forward, fpc.CurrForward);
			s.Do("press pushRight", "wait 0.2", "release pushRight");
			Session.Near(facing, fpc.CurrForward);
			Assert.Equal(Vector3.zero, s.Find("Sphere").rigidbody.velocity);
		}
	}

	[Fact]
	public void CameraIsPulledInFrontOfAWallBetweenItAndTheBall()
	{
		using (Session s = new Session())
		{
			s.Play();
			// The wall (layer 10) stands across z -3.6 .. -3.4; the camera trails 1.5 behind the ball.
			s.Do("stick 0 -1", "wait 1.2", "stick 0 0", "wait 0.1");
			Assert.True(s.Position("Sphere").z > -3.4f);
			Assert.Equal(-3.4f, s.Position("Main Camera").z, 3);
			// With the ball driven away, the wall no longer stands between them, and the camera is
			// back at its 1.5 trail.
			s.Do("stick 0 1", "wait 1", "stick 0 0", "wait 0.1");
			Assert.Equal(s.Position("Sphere").z - 1.5f, s.Position("Main Camera").z, 2);
		}
	}

	[Fact]
	public void NothingMovesInALiftInACameraAnimationOrAfterGameOver()
	{
		using (Session s = new Session())
		{
			s.Play();
			FirstPersonController fpc = s.Get<FirstPersonController>("Main Camera");
			// Each state is switched on through its public property by reflection, the stick is
			// pushed diagonally for half a second, and the ball must keep its position and have
			// zero velocity; the state is switched off again before the next one.
			foreach (string state in new[] { "InLift", "InCamAnimation", "GameOver" })
			{
				typeof(FirstPersonController).GetProperty(state).SetValue(fpc, true);
				Vector3 before = s.Position("Sphere");
				s.Do("stick 1 1", "wait 0.5", "stick 0 0");
				Assert.Equal(before, s.Position("Sphere"));
				Assert.Equal(Vector3.zero, s.Find("Sphere").rigidbody.velocity);
				typeof(FirstPersonController).GetProperty(state).SetValue(fpc, false);
			}
			// On Lift1, pushTop leaves the ball at the lift's x and z.
			s.Do("touch Lift1", "press pushTop", "wait 0.5", "release pushTop");
			Assert.Equal(s.Position("Lift1").x, s.Position("Sphere").x);
			Assert.Equal(s.Position("Lift1").z, s.Position("Sphere").z);
		}
	}

	[Fact]
	public void PauseMenuStopsAndRestartsTimeAndLeavesThroughTheLoadingScene()
	{
		using (Session s = new Session())
		{
			s.Play();
			// Pausing slides PauseGrp in to x 0, stops time and turns touch input off.
			s.Do("tap Pause");
			Assert.Equal(0f, s.Local("PauseGrp").x);
			Assert.Equal(0f, Time.timeScale);
			Assert.False(s.Get<EasyTouch>("EasyTouch").enable);
			// Play slides the menu out to 2000 and restarts time, but touch input comes back only
			// between 0.2 and 0.35 s later.
			s.Do("tap Play");
			Assert.Equal(2000f, s.Local("PauseGrp").x);
			Assert.Equal(1f, Time.timeScale);
			s.Do("wait 0.2");
			Assert.False(s.Get<EasyTouch>("EasyTouch").enable);
			s.Do("wait 0.15");
			Assert.True(s.Get<EasyTouch>("EasyTouch").enable);

			// ReplayStart goes through the Loading scene (index 3) and back to MainScene, with the
			// help screen shown again.
			s.Do("tap Pause", "tap ReplayStart", "wait 0.6");
			Assert.Equal("3 Loading\n", s.Do("scene"));
			s.Do("wait 1");
			Assert.Equal("1 MainScene\n", s.Do("scene"));
			Assert.Equal(0f, s.Local("HowTo").x);
			// Home also goes through Loading but ends on the Title scene (index 0).
			s.Do("wait 0.5", "tap HowTo", "wait 2.5", "tap Pause", "tap Home", "wait 0.6");
			Assert.Equal("3 Loading\n", s.Do("scene"));
			s.Do("wait 1");
			Assert.Equal("0 Title\n", s.Do("scene"));
		}
	}

	[Fact]
	public void MapButtonSwitchesToTheMapViewAndBack()
	{
		using (Session s = new Session())
		{
			s.Play();
			// 0.36 s at 250 degrees a second turns the ball 90 degrees to face +x, so the
			// direction marker sits 0.55 along x from the ball.
			s.Do("stick 1 0", "wait 0.36", "stick 0 0");
			// The map view hides the HUD sprite and Pause, swaps Main Camera for mapCam, and shows
			// the ball's marker at height 12 over its x and z.
			string said = s.Do("tap showMap");
			Assert.Contains("[sound] SE_Enter", said);
			Assert.False(s.Get<UISprite>("Sprite").enabled);
			Assert.False(s.Find("Pause").activeSelf);
			Assert.True(s.Find("mapCam").activeSelf);
			Assert.False(s.Find("Main Camera").activeSelf);
			Vector3 ball = s.Position("Sphere");
			Assert.Equal(new Vector3(ball.x, 12, ball.z), s.Position("playerImageMap"));
			Assert.True(s.Find("playerImageMap").renderer.enabled);
			Assert.Equal(ball.x + 0.55f, s.Position("PlayerDirection").x, 2);
			Assert.Equal(12f, s.Position("PlayerDirection").y);
			Assert.True(s.Find("FloorNb").activeInHierarchy);
			Assert.Equal("main_num_1", s.Sprite("FloorNb"));

			// A second tap undoes each of these and hides the floor number.
			s.Do("tap showMap");
			Assert.True(s.Get<UISprite>("Sprite").enabled);
			Assert.True(s.Find("Pause").activeSelf);
			Assert.False(s.Find("mapCam").activeSelf);
			Assert.True(s.Find("Main Camera").activeSelf);
			Assert.False(s.Find("playerImageMap").renderer.enabled);
			Assert.False(s.Find("FloorNb").activeInHierarchy);

			// With "fingers 2" given, the tap plays no sound and leaves the map closed.
			s.Do("fingers 2");
			Assert.DoesNotContain("[sound]", s.Do("tap showMap"));
			Assert.False(s.Find("mapCam").activeSelf);
		}
	}

	[Fact]
	public void GroundReflectionsBlendBetweenZonesAndSwitchOffFarAway()
	{
		using (Session s = new Session())
		{
			s.Play();
			Material ground = s.Find("Ground").renderer.material;
			Transform ball = s.Find("Sphere").transform;
			// Zone 1's cubemap stands at x -2.8, zone 2's at 9.5: the window is 6.15 ± 1.5 from zone 1.
			ball.position = new Vector3(0f, -0.15f, -8f);
			s.Do("wait 0.05");
			Assert.Equal(0f, ground.GetFloat("_BlendCubeMap"));
			Assert.Equal("cubeMapA", ground.GetTexture("_Cube").name);
			// At 6.15 from zone 1, halfway through the window from 4.65 to 7.65, the blend is 0.5.
			ball.position = new Vector3(-2.8f + 6.15f, -0.15f, -8f);
			s.Do("wait 0.05");
			Assert.Equal(0.5f, ground.GetFloat("_BlendCubeMap"), 2);
			// x 8 is 10.8 from zone 1, past 7.65, so the blend is full at 1 and the cubemap
			// changes to zone 2's one frame later.
			ball.position = new Vector3(8f, -0.15f, -8f);
			s.Do("wait 0.0167");
			Assert.Equal(1f, ground.GetFloat("_BlendCubeMap"));
			s.Do("wait 0.0167");
			Assert.Equal("cubeMapB", ground.GetTexture("_Cube").name);
			// Far from both zones, the cubemap is turned off altogether.
			ball.position = new Vector3(40f, -0.15f, 40f);
			s.Do("wait 0.05");
			Assert.Equal(0f, ground.GetFloat("_UseCubeMap"));
		}
	}

	/// <summary>
	/// Pause keeps x 20 on both screens, while the life bar and the map button move out on the
	/// wider 768x1024 screen.
	/// </summary>
	[Theory]
	[InlineData("640x1136", 320f, 210f)]
	[InlineData("768x1024", 388f, 244f)]
	public void HudIsLaidOutWithTheMarginOfTheScreensAspect(string screen, float lifeBarX, float mapX)
	{
		using (Session s = new Session(screen))
		{
			s.Do("tap GameStartBtn", "wait 0.5");
			Assert.Equal(20f, s.Local("Pause").x);
			Assert.Equal(lifeBarX, s.Local("LifeTimeBarBg").x);
			Assert.Equal(mapX, s.Local("showMap").x);
		}
	}
}
