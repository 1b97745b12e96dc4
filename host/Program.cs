// The host's start: dotnet run --project host [-- --screen 640x1136] [--language Japanese] [--prefs FILE]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int width = 640, height = 1136;
		SystemLanguage language = SystemLanguage.English;
		// The prefs file defaults to .maze-game-prefs in the user's home folder.
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".maze-game-prefs");
		// Options are read in pairs; a last option without a value is skipped.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--screen":
					// The size is written WIDTHxHEIGHT, as in 750x1334; a value without an x, or
					// with a non-number, throws, and since nothing here catches it the program
					// ends.
					string[] wh = args[i + 1].Split('x');
					width = int.Parse(wh[0]);
					height = int.Parse(wh[1]);
					break;
				case "--language": language = Enum.Parse<SystemLanguage>(args[i + 1]); break;
				case "--prefs": prefs = args[i + 1]; break;
				default: Console.WriteLine("Error: unknown option " + args[i]); break;
			}
		}
		Game.Boot(width, height, language, prefs);
		string line;
		while ((line = Console.ReadLine()) != null && Game.Run(line)) { }
		// When input ends without a quit, quit still runs, so Application.Quit is reached either
		// way.
		if (line == null) Game.Run("quit");
	}
}
