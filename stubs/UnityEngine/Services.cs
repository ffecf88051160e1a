// Stand-in for Unity's Time, Input, Screen, Debug, PlayerPrefs, Application, AudioListener and Gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float scaledTime, realTime, lastDelta, lastUnscaled;
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime;
		public static float time { get { return inFixed ? fixedTime : scaledTime; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : lastDelta; } }
		public static float unscaledDeltaTime { get { return lastUnscaled; } }
		public static float realtimeSinceStartup { get { return realTime; } }
		public static float timeSinceLevelLoad { get { return scaledTime - levelLoadTime; } }
		internal static float levelLoadTime;

		internal static void advance(float dt)
		{
			lastUnscaled = dt;
			lastDelta = dt * timeScale;
			realTime += dt;
			scaledTime += lastDelta;
		}

		internal static void reset()
		{
			scaledTime = realTime = lastDelta = lastUnscaled = fixedTime = levelLoadTime = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			inFixed = false;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		/// <summary>Host side: touches on the screen this frame.</summary>
		public static int touchCount;

		/// <summary>Host side: presses a key for the coming frame.</summary>
		public static void hostPressKey(KeyCode key) { down.Add(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void endFrame() { down.Clear(); }
		internal static void reset() { down.Clear(); touchCount = 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable values here; Unity reports the real screen size through
		/// read-only properties.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug
	{
		/// <summary>Host side: everything the game logs, in order.</summary>
		public static event Action<string> onLog;

		static void write(string kind, object message)
		{
			string text = kind + (message == null ? "Null" : message.ToString());
			if (onLog != null) onLog(text); else Console.WriteLine(text);
		}

		public static void Log(object message) { write("", message); }
		public static void LogError(object message) { write("Error: ", message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Host side: the file that Save writes and that is read back now.</summary>
		public static void hostUseFile(string path)
		{
			file = path;
			values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) : new Dictionary<string, object>();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && (v is int || v is long) ? Convert.ToInt32(v) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Writes nothing until hostUseFile has named a file, and nothing saves on quit, whereas
		/// Unity also writes prefs to disk when the application quits.
		/// </summary>
		public static void Save() { if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(values)); }
	}

	public static class Application
	{
		/// <summary>
		/// Only logs here; Unity's Quit closes the running player.
		/// </summary>
		public static void Quit() { Debug.Log("Quit"); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed value here; Unity gives an identifier of the device it runs on.
		/// </summary>
		public static string deviceUniqueIdentifier = "device-0001";
	}
}
