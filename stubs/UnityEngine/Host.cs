// Stand-in for the Unity engine: what the host (Player, tests) does in place of the Unity player.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		static string _persistentDataPath;

		public static readonly List<Exception> errors = new List<Exception>();
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Data");
		public static bool hasQuit { get; internal set; }
		public static string openedURL { get; internal set; }

		public static string persistentDataPath
		{
			get { return _persistentDataPath ?? Environment.GetEnvironmentVariable("SUDOKU_SAVE_DIR") ?? Path.Combine(AppContext.BaseDirectory, "save"); }
			set { _persistentDataPath = value; PlayerPrefs.Forget(); }
		}

		public static void RegisterScene(string name, Action build) { Runtime.scenes[name] = build; }

		public static void LoadScene(string name) { Runtime.Load(name, false); }

		public static void Step() { Runtime.Frame(); }

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 30 - 1e-4); n > 0; n--) Step();
		}

		public static void SetTouches(params Touch[] touches) { Input.nextTouches = touches; }

		public static void PressKey(KeyCode key) { Input.nextKeys.Add(key); }

		public static T CreateAsset<T>(Action<T> fill) where T : ScriptableObject
		{
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			fill(asset);
			Runtime.Call(asset, "Awake");
			Runtime.Call(asset, "OnEnable");
			return asset;
		}

		public static void Reset()
		{
			Runtime.Reset();
			WWW.running.Clear();
			Time.frames = 0;
			Input.Clear();
			PlayerPrefs.Forget();
			Random.seed = 0;
			hasQuit = false;
			openedURL = null;
			errors.Clear();
		}
	}
}
