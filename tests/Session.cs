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

	public Session(string screen = "640x1136", SystemLanguage language = SystemLanguage.English)
	{
		File.Delete(Prefs);
		Console.SetOut(output);
		Start(screen, language);
	}

	// A new run of the player on the same prefs file.
	public void Start(string screen = "640x1136", SystemLanguage language = SystemLanguage.English)
	{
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

	public GameObject Find(string name) { return Game.Find(name); }
	public T Get<T>(string name) where T : Component { return Game.Find(name).GetComponent<T>(); }
	public string Sprite(string name) { return Get<UISprite>(name).spriteName; }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(Prefs);
	}
}
