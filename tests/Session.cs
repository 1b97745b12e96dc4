using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game through the host, with its own prefs file; what the game prints is kept.
public class Session : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	public readonly string Prefs = Path.GetTempFileName();
	string screen;

	public Session(string screen = "640x1136", SystemLanguage language = SystemLanguage.English)
	{
		File.Delete(Prefs);
		Console.SetOut(output);
		Start(screen, language);
	}

	// A new run of the player on the same prefs file.
	public void Start(string screen = "640x1136", SystemLanguage language = SystemLanguage.English)
	{
		this.screen = screen;
		string[] wh = screen.Split('x');
		Game.Boot(int.Parse(wh[0]), int.Parse(wh[1]), language, Prefs);
	}

	// Runs the commands and returns what they printed.
	public string Do(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string c in commands) Game.Run(c);
		return output.ToString();
	}

	// From the title into the game scene, through the start sequence, until the clock runs.
	public void Play(string choice = null)
	{
		Do("tap GameStartBtn", choice == null ? "wait 0" : "tap " + choice, "wait 0.5", "tap HowTo", "wait 2.5");
	}

	// Saves these values, as an earlier run would have, then starts the player again.
	public void Saved(params (string key, object value)[] values)
	{
		foreach (var v in values)
		{
			if (v.value is int i) PlayerPrefs.SetInt(v.key, i);
			else if (v.value is float f) PlayerPrefs.SetFloat(v.key, f);
			else PlayerPrefs.SetString(v.key, (string)v.value);
		}
		PlayerPrefs.Save();
		Start(screen);
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, "expected " + expected + ", got " + actual);
	}

	// What was printed since the last Do.
	public string Said { get { return output.ToString(); } }

	public GameObject Find(string name) { return Game.Find(name); }
	public Vector3 Position(string name) { return Game.Find(name).transform.position; }
	public Vector3 Local(string name) { return Game.Find(name).transform.localPosition; }
	public T Get<T>(string name) where T : Component { return Game.Find(name).GetComponent<T>(); }
	public string Sprite(string name) { return Get<UISprite>(name).spriteName; }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(Prefs);
	}
}
