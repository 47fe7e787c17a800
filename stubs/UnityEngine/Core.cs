// Stand-in for the Unity engine: application, time, screen, input, logging and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public sealed class Application
	{
		public static string persistentDataPath
		{
			get { string path = Host.persistentDataPath; Directory.CreateDirectory(path); return path; }
		}

		/// <summary>
		/// Always English in this stub, unlike Unity, which reports the device language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static bool isEditor { get { return false; } }

		public static void LoadLevel(string name) { Runtime.loads.Add((name, false, null)); }

		// Opens nothing here: logs the address and keeps it for the host.
		public static void OpenURL(string url) { Host.openedURL = url; Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			foreach (MonoBehaviour b in Runtime.behaviours.ToArray()) if (b.awakened && !b.destroyed) Runtime.Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			Host.hasQuit = true;
		}
	}

	public sealed class Time
	{
		internal static int frames;
		/// <summary>
		/// Time follows only the frame count at a fixed 30 per second (frame 45 reads 1.5 s);
		/// unlike Unity, no value here follows the wall clock.
		/// </summary>
		public static float time { get { return (float)(frames / 30.0); } }
		public static float deltaTime { get { return 1f / 30f; } }
		public static float unscaledDeltaTime { get { return 1f / 30f; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get { return frames; } }
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed 640 by 960 here, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class Input
	{
		internal static Touch[] nextTouches = new Touch[0];
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static Touch[] now = new Touch[0];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return now.Length; } }
		public static Touch GetTouch(int index) { return now[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void BeginFrame()
		{
			now = nextTouches;
			keys = nextKeys;
			nextTouches = new Touch[0];
			nextKeys = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			now = new Touch[0];
			keys = new HashSet<KeyCode>();
		}

		internal static void Clear()
		{
			EndFrame();
			nextTouches = new Touch[0];
			nextKeys = new HashSet<KeyCode>();
		}
	}

	public sealed class Debug
	{
		/// <summary>
		/// Logs go to standard error only while SUDOKU_LOG is set, unlike Unity, which always logs;
		/// contexts are ignored.
		/// </summary>
		static readonly bool on = Environment.GetEnvironmentVariable("SUDOKU_LOG") != null;

		public static bool isDebugBuild { get { return false; } }

		static void Write(string kind, object message) { if (on) Console.Error.WriteLine(kind + message); }

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
		public static void Break() { }
	}

	public sealed class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			// Hex MD5 of the machine name here, not the id Unity would report.
			get { return string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)).Select(b => b.ToString("x2"))); }
		}
	}

	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(file))
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
							prefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
				return prefs;
			}
		}

		internal static void Forget() { prefs = null; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Prefs)); }
	}

	public sealed class Random
	{
		/// <summary>
		/// Seeded with 0, so each run repeats the same numbers, unlike Unity, which seeds randomly
		/// at launch.
		/// </summary>
		static System.Random rng = new System.Random(0);
		static int _seed;

		public static int seed { get { return _seed; } set { _seed = value; rng = new System.Random(value); } }
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
	}
}
