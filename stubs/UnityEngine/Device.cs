// Stand-in for Unity's device side: Debug, Screen, Input, PlayerPrefs and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode? keyDown;
		public static int touchCount;
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		// The stand-in's own call, for the host: the key is down for the next frame.
		public static void PressKey(KeyCode key) { keyDown = key; }
	}

	// Kept in memory, written to one file on Save and on quitting, read back at start.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static string FilePath;

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		static string Format(object v) { return v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture); }

		public static void Save()
		{
			if (FilePath == null) return;
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + kv.Value.GetType().Name + "\t" + Format(kv.Value)));
		}

		internal static void Load()
		{
			values.Clear();
			if (FilePath == null || !File.Exists(FilePath)) return;
			foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[0]] = p[1] == "Int32" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[1] == "Single" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
		}

		// The stand-in's own call, for the host's prefs command.
		public static IEnumerable<string> Dump() { return values.Select(kv => kv.Key + " = " + Format(kv.Value)); }
	}

	// Stand-in for the Android ad plug-in: each call prints one line.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("[android] " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
