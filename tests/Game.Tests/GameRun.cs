using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Runs the game as the Player joins it: the Boot and Main scenes of Player.Scenes, in a save folder of the test's own.
public static class GameRun
{
	static readonly List<(FieldInfo field, object value)> fresh = new List<(FieldInfo, object)>();

	// The game's statics as a new process has them, taken before any test runs.
	[ModuleInitializer]
	internal static void TakeFreshStatics()
	{
		foreach (Type t in typeof(Example).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition)
				continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					fresh.Add((f, Copy(f.GetValue(null))));
		}
	}

	static object Copy(object value)
	{
		if (value is Array a)
			return a.Clone();
		if (value is ICollection && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// Each boot here is a new process for the game: its statics start as a new process has them.
	public static void FreshProcess()
	{
		foreach ((FieldInfo field, object value) in fresh)
			field.SetValue(null, Copy(value));
	}

	public static string NewDir(string tag) { return Path.Combine(Path.GetTempPath(), tag + "-" + Guid.NewGuid().ToString("N")); }

	// Boots to the start screen of Main, in the save folder given or a new one; url is SUDOKU_DATA_URL.
	public static string Boot(string save = null, string url = null)
	{
		Host.Reset();
		FreshProcess();
		Host.persistentDataPath = save = save ?? NewDir("save");
		Environment.SetEnvironmentVariable("SUDOKU_DATA_URL", url);
		Player.Scenes.Register();
		Host.LoadScene("Boot");
		for (int i = 0; i < 1000 && (Grid.comp == null || Grid.comp.HudBar == null); i++)
			Host.Step();
		Host.Run(1f);
		Environment.SetEnvironmentVariable("SUDOKU_DATA_URL", null);
		Assert.True(Example.comp != null);
		return save;
	}

	// A fresh game past the Play button and the help shown at the first play: puzzle view of the first puzzle.
	public static void Play()
	{
		Boot();
		PressPlay();
	}

	// Play on the start screen, then the popups it brings (the first-run help) closed with the back key.
	public static void PressPlay()
	{
		Tap("mainmenubutton");
		Host.Run(1f);
		for (int i = 0; i < 5 && Popup.comp.doingPopup; i++)
			Back();
	}

	public static void Back()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Run(1f);
	}

	// Taps the centre of the front-most visible control of that name, as the Player's `tap NAME` does.
	public static void Tap(string name) { TapFront(d => d.name == name); }

	// The front-most control showing this text (a popup button's label lies over its button).
	public static void TapText(string text) { TapFront(d => d.text == text); }

	public static void TapControl(MonoBehaviour c) { TapFront(d => d.control == c); }

	static void TapFront(Func<NuiControlRenderer.Drawn, bool> which)
	{
		Vector2 p = NuiControlRenderer.Screen().Last(which).rect.center;
		TapAt(p.x, p.y);
	}

	public static void TapAt(float x, float y)
	{
		Touch t = new Touch { fingerId = 0, position = new Vector2(x + 320f, y + 480f), phase = TouchPhase.Began };
		Host.SetTouches(t);
		Host.Step();
		t.phase = TouchPhase.Ended;
		Host.SetTouches(t);
		Host.Run(0.2f);
	}

	public static bool Shown(string name)
	{
		return NuiControlRenderer.Screen().Any(d => d.name == name);
	}

	// Every text on screen, one string.
	public static string Texts()
	{
		return string.Join("\n", NuiControlRenderer.Screen().Where(d => d.text != null).Select(d => d.text));
	}
}
