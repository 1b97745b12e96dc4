// The host's scenes: what the scripts look up, with the public fields filled as Unity's inspector would. The art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code when Application loads that scene: every builder clears
/// built, creates objects through Obj and its helpers, then sets component fields by hand or with
/// Wire.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The index is the build index given to Application.RegisterScene: Title 0, MainScene 1,
	/// Ending 2, Loading 3.
	/// </summary>
	public static readonly string[] Names = { "Title", "MainScene", "Ending", "Loading" };

	// The objects of the scene being built, by name; the inspector's references are looked up here.
	static Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

	public static void Register()
	{
		Application.RegisterScene(0, Names[0], BuildTitle);
		Application.RegisterScene(1, Names[1], BuildMainScene);
		Application.RegisterScene(2, Names[2], BuildEnding);
		Application.RegisterScene(3, Names[3], BuildLoading);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to the parent. Only the first
	/// object of each name is recorded, so a later object with the same name, such as the title's
	/// second OffSet, is never found through built or Wire.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (!built.ContainsKey(name)) built[name] = go;
		return go;
	}

	/// <summary>
	/// A sprite defaults to 100 by 100 at its parent's origin.
	/// </summary>
	static GameObject Sprite(string name, GameObject parent, string spriteName, int width = 100, int height = 100, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.SetDimensions(width, height);
		return go;
	}

	/// <summary>
	/// Makes an 80 by 80 sprite with a BoxCollider, which is what lets Game's tap and press reach
	/// the returned behaviour.
	/// </summary>
	static T Button<T>(string name, GameObject parent, string spriteName, float x = 0, float y = 0) where T : MonoBehaviour, new()
	{
		GameObject go = Sprite(name, parent, spriteName, 80, 80, x, y);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The trigger flag decides whether Game's touch and leave send this object OnTrigger or
	/// OnCollision messages.
	/// </summary>
	static BoxCollider Box(GameObject go, bool trigger, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = trigger;
		box.size = size;
		return box;
	}

	// An Animation with linear clips on localPosition; each clip (name, property, from, to, seconds) may end with an event.
	static Animation Clips(GameObject go, params (string name, string property, float from, float to, float length, string evt, int arg)[] clips)
	{
		// An Animation already on the object is reused, so a second call adds its clips to the
		// same Animation.
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (var c in clips)
		{
			AnimationClip clip = new AnimationClip();
			// The empty path animates the object itself, and the curve runs linearly from the
			// value from at time 0 to the value to at length. So ("newRecord", "localPosition.y",
			// 260, 250, 0.5f) moves y from 260 down to 250 in half a second.
			clip.SetCurve("", typeof(Transform), c.property, AnimationCurve.Linear(0f, c.from, c.length, c.to));
			// The event sits at the clip's end and carries arg as its int parameter.
			if (c.evt != null) clip.AddEvent(new AnimationEvent { time = c.length, functionName = c.evt, intParameter = c.arg });
			animation.AddClip(clip, c.name);
			// The first clip added becomes the default clip, and later clips leave it in place.
			animation.clip = animation.clip ?? clip;
		}
		return animation;
	}

	// Fills each empty public GameObject field from the object of that name, or of its alias.
	static void Wire(Component c, Dictionary<string, string> aliases = null)
	{
		// Only public instance fields of type GameObject are filled; other references, such as
		// labels and scripts, are set by hand in the builders.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(GameObject)))
		{
			// An alias maps a field name to an object name, as sphere to Sphere; without an alias,
			// the field's own name is looked up.
			string name = aliases != null && aliases.ContainsKey(f.Name) ? aliases[f.Name] : f.Name;
			// Fields already set are kept, and a name that was not built leaves the field null.
			if ((GameObject)f.GetValue(c) == null && built.ContainsKey(name)) f.SetValue(c, built[name]);
		}
	}

	/// <summary>
	/// manualHeight follows the screen height, 1136 at the default size; SetUIRoot is added only to
	/// the title and ending roots.
	/// </summary>
	static GameObject UIRoot(bool setUIRoot)
	{
		GameObject root = Obj("UI Root");
		root.AddComponent<UIRoot>().manualHeight = Screen.height;
		root.AddComponent<UIPanel>();
		root.AddComponent<UICamera>();
		if (setUIRoot) root.AddComponent<SetUIRoot>();
		return root;
	}

	// A repeated background: the sprite with its looping first child.
	static GameObject Tiled(string name, GameObject parent, float y = 0)
	{
		// The tile is 640 by 464 at the given height, and its child, named with Loop added, starts
		// at the same spot.
		GameObject go = Sprite(name, parent, "bg_maze", 640, 464, 0, y);
		Sprite(name + "Loop", go, "bg_maze", 640, 464);
		return go;
	}

	static void Sound()
	{
		// Makes one clip for each soundName, named after it and kept in the enum's order, so each
		// name's position in the enum picks its clip.
		Obj("SoundManager").AddComponent<SoundManager>().seClips =
			Enum.GetNames(typeof(soundName)).Select(n => new AudioClip { name = n }).ToArray();
	}

	static void BuildTitle()
	{
		// Each builder begins by clearing built, so names from the previous scene are never wired.
		built.Clear();
		GameObject root = UIRoot(true);
		root.AddComponent<Title>();
		// (-320, 568) is the top-left corner of a 640 by 1136 UI, fixed here rather than taken
		// from Screen; the header row sits 60 below it, with buttons at x 60, 180, 300 and 420.
		GameObject header = Obj("OffSet", Obj("AnchorTopLeft", root, -320, 568), 0, -60);
		Button<TitleButton>("VolumeBtn", header, "title_icon_speaker_on", 60);
		Button<TitleButton>("QuestionBtn", header, "title_icon_question", 180);
		Button<TitleButton>("ShareBtn", header, "title_icon_share", 300);
		Button<TitleButton>("CheckBtn", header, "title_icon_check", 420);
		// This second OffSet is not recorded in built, because the first one already holds that
		// name.
		GameObject bottom = Obj("OffSet", Obj("Bottom Left", root, -320, -568), 0, 120);
		string[] icons = { "NorvetroBtn", "GameStartBtn", "ExclamationBtn", "RankingBtn" };
		for (int i = 0; i < icons.Length; i++)
			Button<TitleButton>(icons[i], bottom, "title_icon_bottom_" + i).GetComponent<UISprite>().SetDimensions(100, 100);
		Sprite("Title", root, "title_logo", 600, 300, 0, 200);
		Tiled("Bg", Obj("Center", root));
		Sprite("BgBlack", root, "bg_black");
		// BgHowTo, BgLoading and ChooseLevel sit at y 2000, outside a 1136-high screen. Their
		// tiled children are also named Bg, so built keeps only the Bg under Center.
		Tiled("Bg", Sprite("BgHowTo", root, "bg_black", 100, 100, 0, 2000));
		Button<TitleButton>("HowTo", root, "help_help", 0, 2000).gameObject.AddComponent<LocalizeHelp>();
		Tiled("Bg", Sprite("BgLoading", root, "bg_black", 100, 100, 0, 2000));
		GameObject choose = Obj("ChooseLevel", root, 0, 2000);
		Button<TitleButton>("Restart", choose, "title_btn_restart", 0, 100);
		Button<TitleButton>("Continue", choose, "title_btn_continue", 0, -100);
		Sound();
		// AdManager and FadeManager are built only in the title; FadeManager keeps itself alive
		// through later scenes.
		Obj("AdManager").AddComponent<AdManager>();
		Obj("FadeManager").AddComponent<FadeManager>();
	}

	static void BuildEnding()
	{
		built.Clear();
		GameObject root = UIRoot(true);
		GameObject gameOverBg = Sprite("GameOverBg", root, "result_bg_gameover");
		GameObject gameClearBg = Sprite("GameClearBg", root, "result_bg_clear");
		// Both result backgrounds start inactive and are handed to ScoreDisplay directly.
		gameOverBg.SetActive(false);
		gameClearBg.SetActive(false);
		GameObject score = Obj("ScoreDisplay", root, 0, 100);
		score.AddComponent<UILabel>();
		ScoreDisplay display = score.AddComponent<ScoreDisplay>();
		display.gameOverBg = gameOverBg;
		display.gameClearBg = gameClearBg;
		Obj("ScoreBest", root).AddComponent<UILabel>();
		// Each record badge gets a half-second clip that drops y from 260 to its resting 250.
		Clips(Sprite("NewRecord", root, "result_newrecord", 200, 100, 0, 250), ("newRecord", "localPosition.y", 260, 250, 0.5f, null, 0));
		Clips(Sprite("NewRecordForIPad", root, "result_newrecord", 200, 100, 0, 250), ("newRecord", "localPosition.y", 260, 250, 0.5f, null, 0));
		Tiled("BgMaze", root);
		Obj("LoadNextScene").AddComponent<LoadNextScene>();
	}

	static void BuildLoading()
	{
		built.Clear();
		GameObject group = Sprite("NowLoadingGrp", UIRoot(false), "loading_now");
		// The bar starts with an x scale of 0, so it has no width until something scales it.
		Sprite("LoadingBarFront", group, "loading_bar", 400, 20).transform.localScale = new Vector3(0, 1, 1);
		// When a change was asked to go through this scene, FadeManager sets this loader's
		// LevelName as the scene opens.
		Obj("LoadLevelAsync").AddComponent<LoadLevelAsync>();
	}

	// Each lift: its field name, its tag, its platform's lower and upper stop (floor n stands at (n - 1) * 1.01).
	// From a checkpoint on, movePlateformTo brings these down; before it they stand at their upper stop.
	static readonly string[] DownFirst = { "Lift2", "Lift5-2", "Lift6-2", "Lift8", "Lift7-2", "Lift8-2" };
	/// <summary>
	/// Field names and tags differ only where a field's underscore is a hyphen in the tag, and in
	/// FinalLift, whose tag is finalLift. Lift3, for example, runs from 0 to 2.02, floor 1 to floor
	/// 3. DownFirst lists tags, not field names.
	/// </summary>
	static readonly (string field, string tag, float lower, float upper)[] Lifts =
	{
		("Lift1", "Lift1", 0f, 1.01f), ("Lift2", "Lift2", 0f, 1.01f), ("Lift3", "Lift3", 0f, 2.02f), ("Lift4", "Lift4", 2.02f, 3.03f),
		("Lift5", "Lift5", 3.03f, 4.04f), ("Lift5_2", "Lift5-2", 4.04f, 5.05f), ("Lift6", "Lift6", 4.04f, 5.05f),
		("Lift6_2", "Lift6-2", 5.05f, 6.06f), ("Lift7", "Lift7", 4.04f, 6.06f), ("Lift7_2", "Lift7-2", 6.06f, 7.07f),
		("Lift8", "Lift8", 7.07f, 8.08f), ("Lift8_2", "Lift8-2", 7.07f, 8.08f), ("Lift9", "Lift9", 5.05f, 8.08f),
		("Lift9_2", "Lift9-2", 6.06f, 8.08f), ("Lift10", "Lift10", 7.07f, 9.09f), ("FinalLift", "finalLift", 9.09f, 12.02f),
	};

	static void BuildMainScene()
	{
		built.Clear();
		// The HUD, anchored at the screen's top corners.
		GameObject root = UIRoot(false);
		// The corners come from Screen, so the default 640 by 1136 gives (-320, 568), the same
		// point as the title's fixed corner.
		GameObject topLeft = Obj("Top Left", root, -Screen.width / 2f, Screen.height / 2f);
		Obj("Top Right", root, Screen.width / 2f, Screen.height / 2f);
		Button<PauseButton>("Pause", topLeft, "main_btn_pause");
		// Pause and showMap sit at the same local point in the corner.
		Button<PauseButton>("showMap", topLeft, "main_btn_map");
		GameObject barBg = Sprite("LifeTimeBarBg", topLeft, "main_lifebar_bg", 320, 40);
		Sprite("LifeTimeBar", barBg, "main_lifebar", 300, 30);
		GameObject scoreLabel = Obj("ScoreLabel", barBg);
		scoreLabel.AddComponent<UILabel>();
		Obj("JoyStick", root, -200, -400).AddComponent<UIJoystick>();
		// This child named Sprite under the joystick is the object that the Joystick and joystick
		// aliases wire.
		Sprite("Sprite", built["JoyStick"], "main_joystick");
		// PauseGrp is placed 2000 to the right, outside the screen.
		GameObject pauseGrp = Sprite("PauseGrp", root, "main_pause_bg", 640, 1136, 2000);
		Button<PauseButton>("Home", pauseGrp, "main_btn_home", 0, 100);
		Button<PauseButton>("Play", pauseGrp, "main_btn_play", 0, 0);
		Button<PauseButton>("ReplayStart", pauseGrp, "main_btn_replay", 0, -100);
		HowTo howTo = Button<HowTo>("HowTo", root, "help_help");
		// The help button's collider starts disabled, so a tap on HowTo prints nothing hit until
		// the collider is enabled.
		howTo.collider.enabled = false;
		Sprite("ReadyAnimation", root, "ef_ready_001");
		Sprite("GoAnimation", root, "ef_go1_001");
		Sprite("GameOverAnimation", root, "ef_gameover_001").AddComponent<UISpriteAnimation>();
		GameObject floorNbParent = Sprite("FloorNbBg", root, "main_floor_bg");
		// FloorNb shows main_num_1, with a main_num_0 child 60 to its right; the whole group
		// starts inactive.
		Sprite("main_num_0", Sprite("FloorNb", floorNbParent, "main_num_1", 60, 80), "main_num_0", 60, 80, 60);
		floorNbParent.SetActive(false);
		GameObject manager = Obj("Manager");
		manager.AddComponent<PauseMenu>();
		manager.AddComponent<GameOverAnimation>();
		manager.AddComponent<GameSceneUI>();
		Obj("EasyTouch").AddComponent<EasyTouch>();
		Sound();

		// The maze: floors, platforms, lifts and their beams, save points, walls (layer 10) and the wall traps.
		Obj("Ground").AddComponent<Renderer>();
		// ground1 to ground10 each stand 0.05 below their floor's height: ground1 at -0.05,
		// ground10 at 9.04.
		for (int floor = 1; floor <= 10; floor++) Obj("ground" + floor, null, 0, (floor - 1) * 1.01f - 0.05f);
		for (int i = 0; i < Lifts.Length; i++)
		{
			var lift = Lifts[i];
			// The tag after Lift, or after the nine letters of finalLift, gives the clip suffix:
			// Lift5-2 gives 5-2, and finalLift gives an empty suffix.
			string suffix = lift.tag.Substring(lift.tag.StartsWith("Lift") ? 4 : 9);
			string platformName = lift.field == "FinalLift" ? "finalPlateform" : "plateform" + lift.field.Substring(4);
			string clip = lift.field == "FinalLift" ? "FinalLift" : "animLift" + suffix;
			// Lifts stand 4 apart along x, from -20 for the first to 40 for FinalLift, all at z
			// 20.
			float x = -20 + 4 * i, z = 20;
			// A platform whose tag is in DownFirst starts at its upper stop, the others at their
			// lower stop; the Up clip moves from lower to upper in 1.5 seconds and Down moves
			// back. For Lift5_2 (i is 5), that is plateform5_2 at x 0, starting at 5.05, with
			// clips animLift5-2Up and animLift5-2Down.
			Clips(Obj(platformName, null, x, DownFirst.Contains(lift.tag) ? lift.upper : lift.lower, z), (clip + "Up", "localPosition.y", lift.lower, lift.upper, 1.5f, null, 0),
				(clip + "Down", "localPosition.y", lift.upper, lift.lower, 1.5f, null, 0));
			// The lift's own trigger box stays at the lower stop, whichever stop its platform
			// starts at.
			GameObject liftObject = Obj(lift.field, null, x, lift.lower, z);
			liftObject.tag = lift.tag;
			Box(liftObject, true, Vector3.one);
			// The beamCreator name takes the field after Lift, so Lift5_2 gives beamCreator5_2 and
			// FinalLift gives beamCreatorFinal.
			Obj("beamCreator" + (lift.field == "FinalLift" ? "Final" : lift.field.Substring(4)), null, x, lift.lower, z);
		}
		for (int n = 1; n <= 16; n++)
		{
			// Sixteen save points stand in a row at x -8, z 3 to 48, each a trigger numbered 1 to
			// 16.
			GameObject savePoint = Obj("savePoint" + n, null, -8, 0, 3 * n);
			Box(savePoint, true, Vector3.one);
			savePoint.AddComponent<checkPointCollision>().checkPointNumber = n;
			// Only save points 1 and 3 start active.
			savePoint.SetActive(n == 1 || n == 3);
		}
		// The wall is solid and on layer 10, so touch and leave send it collision messages.
		GameObject wall = Obj("Wall", null, 2, 0.5f, -3.5f);
		wall.layer = 10;
		Box(wall, false, new Vector3(4, 2, 0.2f));
		for (int trap = 1; trap <= 2; trap++)
		{
			// Trap 1 uses wallMove, moveWallAnim, wallAnimCam1, Timer1 and trap1 at x 20; trap 2
			// uses the names ending in 2 at x 24.
			string wallName = trap == 1 ? "wallMove" : "wallMove2";
			GameObject wallMove = Obj(wallName, null, 16 + 4 * trap, 0.5f, 0);
			wallMove.layer = 10;
			Box(wallMove, false, new Vector3(2, 1, 0.2f));
			// The first clip lowers the wall from 0.5 to -0.8 in 2 seconds and is named for its
			// trap; the raising clip is named moveWallAnim2 for both walls.
			Clips(wallMove, (trap == 1 ? "moveWallAnim" : "moveWall2Anim", "localPosition.y", 0.5f, -0.8f, 2f, null, 0),
				("moveWallAnim2", "localPosition.y", -0.8f, 0.5f, 2f, null, 0));
			GameObject wallAnimCam = Obj("wallAnimCam" + trap, null, 16 + 4 * trap, 2, -5);
			wallAnimCam.AddComponent<Camera>();
			// The camera moves z from -5 to -2 in one second, then fires DoShake with the trap
			// number as its int argument.
			Clips(wallAnimCam, ("goToTarget", "localPosition.z", -5, -2, 1f, "DoShake", trap));
			wallAnimCam.AddComponent<ShakeCamera>();
			wallAnimCam.SetActive(false);
			GameObject timer = Obj("Timer" + trap, root, 0, 300);
			TriggerCollision trigger = Obj("trap" + trap, null, 16 + 4 * trap, 0, 2).AddComponent<TriggerCollision>();
			// The trap's box is solid, not a trigger, so touch trap1 sends OnCollisionEnter.
			Box(trigger.gameObject, false, Vector3.one);
			trigger.wallAnimCam = wallAnimCam;
			trigger.wallMove = wallMove;
			// The timer label's object is a child of the UI root at y 300 and starts inactive.
			trigger.timerLabel = timer.AddComponent<UILabel>();
			trigger.timerObject = timer;
			timer.SetActive(false);
		}
		// The cubemaps carry only their names.
		Cubemap[] cubeMaps = new[] { "cubeMapA", "cubeMapB", "cubeMapC" }.Select(n => new Cubemap { name = n }).ToArray();

		// The ball with its camera; the other cameras and the map's markers.
		GameObject sphere = Obj("Sphere", null, 2f, 0.1f, -0.4f);
		// The Player tag is what Game's touch and leave take as the ball, and what the save points
		// check.
		sphere.tag = "Player";
		sphere.AddComponent<Rigidbody>();
		sphere.AddComponent<SphereCollider>();
		Score score = sphere.AddComponent<Score>();
		checkCubeMap cube = sphere.AddComponent<checkCubeMap>();
		cube.cubeMapA = cubeMaps[0];
		cube.cubeMapB = cubeMaps[1];
		cube.cubeMapC = cubeMaps[2];
		// The main camera is the ball's child, 0.6 up and 1.5 behind, pitched down 15 degrees, so
		// it moves with the ball.
		GameObject mainCam = Obj("Main Camera", sphere, 0, 0.6f, -1.5f);
		mainCam.tag = "MainCamera";
		mainCam.transform.localRotation = Quaternion.Euler(15, 0, 0);
		mainCam.AddComponent<Camera>();
		FirstPersonController fpc = mainCam.AddComponent<FirstPersonController>();
		// PlayerKage lies just above the ground under the ball's start; PlayerDirection and
		// playerImageMap stand 12 up with their renderers off.
		Obj("PlayerKage", null, 2f, 0.01f, -0.4f).AddComponent<Renderer>();
		Obj("PlayerDirection", null, 2f, 12f, 0.15f).AddComponent<Renderer>().enabled = false;
		Obj("playerImageMap", null, 2f, 12f, -0.4f).AddComponent<Renderer>().enabled = false;
		GameObject camFollow = Obj("camFollow");
		camFollow.AddComponent<Camera>();
		camFollow.SetActive(false);
		// The map camera sits 30 up, looking straight down, and like camFollow it starts inactive.
		GameObject mapCam = Obj("mapCam", null, 0, 30, 0);
		mapCam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		mapCam.AddComponent<Camera>();
		mapCam.SetActive(false);

		// After the ball, so that its controller reads the camera before a held button rolls the ball.
		foreach (string push in new[] { "pushTop", "pushRight", "pushLeft", "pushBottom" })
			Button<JuujiKey>(push, root, "main_" + push, 200, -400);

		// The inspector's references.
		var aliases = new Dictionary<string, string>
		{
			{ "mainCam", "Main Camera" }, { "sphere", "Sphere" }, { "playerKage", "PlayerKage" },
			{ "Joystick", "Sprite" }, { "joystick", "Sprite" }, { "lifeSprite", "LifeTimeBar" },
		};
		// Wire fills only GameObject fields, so the label and the save point scripts are set here.
		// The aliases map Joystick and joystick both to the joystick's Sprite child, and
		// lifeSprite to LifeTimeBar.
		score.scoreLabel = scoreLabel.GetComponent<UILabel>();
		score.checkPointCollisionScript = built["savePoint1"].GetComponent<checkPointCollision>();
		score.checkPointCollisionScriptlvl4 = built["savePoint4"].GetComponent<checkPointCollision>();
		// Save points 1 and 2 are linked to trap1, and 3 and 4 to trap2; the others get no trap.
		for (int n = 1; n <= 4; n++)
			built["savePoint" + n].GetComponent<checkPointCollision>().triggerCollisionScript = built["trap" + (n <= 2 ? 1 : 2)].GetComponent<TriggerCollision>();
		// Wiring runs only after every object exists, so every name it looks up is already in
		// built.
		Wire(score, aliases);
		Wire(fpc, aliases);
		Wire(howTo, aliases);
		foreach (string name in new[] { "Pause", "showMap", "Home", "Play", "ReplayStart" }) Wire(built[name].GetComponent<PauseButton>(), aliases);
		foreach (string name in new[] { "wallAnimCam1", "wallAnimCam2" }) Wire(built[name].GetComponent<ShakeCamera>(), aliases);
		foreach (string name in new[] { "trap1", "trap2" }) Wire(built[name].GetComponent<TriggerCollision>(), aliases);
		foreach (var lift in Lifts)
		{
			// The liftMovement goes on the lift's trigger object, not on the platform; isUpstairs
			// is true for DownFirst tags, the same lifts whose platforms began at their upper
			// stop.
			liftMovement script = built[lift.field].AddComponent<liftMovement>();
			script.isUpstairs = DownFirst.Contains(lift.tag);
			Wire(script, aliases);
		}
	}
}
