// The host's command loop: turns typed commands into frames, taps, touches and the stick, as Unity's player and NGUI would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// One frame's step at 60 frames a second; every Application.Frame call in this file advances
	/// by it, so a wait of 1 runs 60 frames.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	// A new run of the player: the game's statics start afresh, scene 0 loads.
	public static void Boot(int width, int height, SystemLanguage language, string prefsFile)
	{
		// Setting the invariant culture on both new threads and the current one makes number
		// parsing and printing ignore the machine's locale, so 0.5 is never read as 0,5.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.SetResolution(width, height, true);
		Application.systemLanguage = language;
		PlayerPrefs.FilePath = prefsFile;
		// Sets every static field in the game's assembly to its type's default (0, false, a zeroed
		// struct or null), except constants and readonly fields. DeclaredOnly takes each type's
		// own fields, and base types are walked while they stay in that assembly. Types with open
		// generic parameters are skipped, since their static fields cannot be set.
		foreach (Type type in typeof(Score).Assembly.GetTypes())
			for (Type t = type; t != null && t.Assembly == type.Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		// Builders must be registered before scene 0 starts; one frame then runs, so the first
		// command meets a scene that has already had a frame.
		Scenes.Register();
		Application.Start(0);
		Application.Frame(FrameTime);
	}

	public static void Wait(float seconds)
	{
		// The time is rounded to whole frames: 0.5 gives 30 frames, 0.005 gives 0.3, which rounds
		// to 0, and zero or negative times run none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Application.Frame(FrameTime);
	}

	// By name or path's end, inactive objects included.
	public static GameObject Find(string name)
	{
		// A name that GameObject.Find resolves is returned at once; otherwise every object in
		// Application.Objects is tried.
		GameObject active = GameObject.Find(name);
		if (active != null) return active;
		// The path is matched upward from its last part: Bg/BgLoop matches an object named BgLoop
		// whose parent is named Bg, whatever lies above that, and the first match in
		// Application.Objects wins.
		string[] parts = name.Split('/');
		return Application.Objects.FirstOrDefault(o =>
		{
			Transform t = o.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != parts[i]) return false;
			return true;
		});
	}

	/// <summary>
	/// Returns the object only when a tap could reach it: active in the hierarchy with an enabled
	/// Collider. A missing object prints Error and an unreachable one prints nothing hit; both give
	/// null.
	/// </summary>
	static GameObject Hit(string name)
	{
		GameObject go = Find(name);
		if (go == null) Console.WriteLine("Error: no object " + name);
		else if (!go.activeInHierarchy || go.GetComponent<Collider>() == null || !go.GetComponent<Collider>().enabled)
		{
			Console.WriteLine("nothing hit: " + name);
			return null;
		}
		return go;
	}

	/// <summary>
	/// Tried in the order int, float, bool, so 3 is an int, 3.5 a float, True a bool, and anything
	/// else stays a string.
	/// </summary>
	static object Parse(string s)
	{
		if (int.TryParse(s, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(s, out bool b)) return b;
		return s;
	}

	// Runs one command line; false after quit.
	public static bool Run(string line)
	{
		// Empty entries are dropped, so a run of spaces acts as one; arg joins the other words
		// back with single spaces, so a name with a space, such as Main Camera, passes as one
		// argument.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : null;
		GameObject go;
		try
		{
			switch (w[0])
			{
				// A wait without a number throws IndexOutOfRangeException, which the catch below
				// reports.
				case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
				case "tap":
					// The press and the release each get their own frame, so a handler sees the
					// press before the release.
					if ((go = Hit(arg)) == null) break;
					go.SendMessage("OnPress", true);
					Application.Frame(FrameTime);
					go.SendMessage("OnPress", false);
					Application.Frame(FrameTime);
					break;
				case "press": Hit(arg)?.SendMessage("OnPress", true); break;
				// Release finds the object without the hit test, so a press can still end after
				// the object was hidden or lost its collider.
				case "release": Find(arg)?.SendMessage("OnPress", false); break;
				case "stick":
					// With no UIJoystick in the scene the cast gives null and the next line
					// throws; the catch reports that as no such object.
					UIJoystick stick = (UIJoystick)UnityEngine.Object.FindObjectOfType(typeof(UIJoystick));
					stick.position = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
					break;
				case "fingers": Input.touchCount = int.Parse(w[1]); break;
				case "touch":
				case "leave":
					if ((go = Hit(arg)) == null) break;
					// The ball is the first object tagged Player in Application.Objects, and its
					// collider is what the touched object receives.
					Collider ball = Application.Objects.First(o => o.CompareTag("Player")).GetComponent<Collider>();
					string when = w[0] == "touch" ? "Enter" : "Exit";
					// A trigger collider gets OnTriggerEnter or OnTriggerExit with the ball's
					// collider; a solid one gets OnCollisionEnter or OnCollisionExit with a
					// Collision wrapping it. For example, touch savePoint3 sends OnTriggerEnter.
					if (go.GetComponent<Collider>().isTrigger) go.SendMessage("OnTrigger" + when, ball);
					else go.SendMessage("OnCollision" + when, new Collision(ball));
					break;
				case "key":
					// Key names are matched regardless of case, so key escape gives
					// KeyCode.Escape; an unknown name throws ArgumentException, which is reported.
					Input.PressKey(Enum.Parse<KeyCode>(w[1], true));
					Application.Frame(FrameTime);
					break;
				case "send":
					go = Find(w[1]);
					// At most one argument is passed, converted by Parse; words after the fourth
					// are ignored.
					go.SendMessage(w[2], w.Length > 3 ? Parse(w[3]) : null);
					break;
				case "load":
					// A number picks from Scenes.Names, so load 2 loads Ending; any other text is
					// taken as a scene name.
					Application.LoadLevel(int.TryParse(arg, out int index) ? Scenes.Names[index] : arg);
					Application.Frame(FrameTime);
					break;
				case "show": Console.WriteLine(Show(Find(arg))); break;
				case "prefs": foreach (string p in PlayerPrefs.Dump()) Console.WriteLine(p); break;
				case "scene": Console.WriteLine(Application.loadedLevel + " " + Application.loadedLevelName); break;
				case "quit":
					Application.Quit();
					return false;
				default: Console.WriteLine("Error: unknown command " + w[0]); break;
			}
		}
		catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// Only these four exception kinds are reported and the loop goes on; any other
			// propagates. A NullReferenceException usually comes from a lookup that found nothing,
			// so it is reported as no such object.
			Console.WriteLine("Error: " + line + ": " + (e is NullReferenceException ? "no such object" : e.Message));
		}
		// Errors and unknown commands still return true; only quit stops the loop.
		return true;
	}

	public static string Show(GameObject go)
	{
		Transform t = go.transform;
		string s = go.name + " active=" + go.activeInHierarchy + " position=" + V(t.position) + " local=" + V(t.localPosition)
			+ " euler=" + V(t.eulerAngles) + " scale=" + V(t.localScale);
		// UISprite and UILabel derive from UIWidget, so a sprite or a label also gets the enabled,
		// width and height part.
		if (go.GetComponent<UISprite>() is UISprite sp) s += " sprite=" + sp.spriteName;
		if (go.GetComponent<UILabel>() is UILabel l) s += " text=" + l.text;
		if (go.GetComponent<UIWidget>() is UIWidget wd) s += " enabled=" + wd.enabled + " width=" + wd.width + " height=" + wd.height;
		if (go.GetComponent<Collider>() is Collider col) s += " collider=" + col.enabled;
		// The material is printed in its own string form.
		if (go.GetComponent<Renderer>() is Renderer r) s += " renderer=" + r.enabled + " " + r.material;
		return s;
	}

	/// <summary>
	/// Prints at most three decimals with trailing zeros dropped, so (1.5, 0, -1/3) prints as (1.5,
	/// 0, -0.333).
	/// </summary>
	static string V(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", v.x, v.y, v.z); }
}
