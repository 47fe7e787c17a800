using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Runs the game as the Player joins it: the Boot and Main scenes of Player.Scenes, in a save folder of the test's own.
public static class GameRun
{
	// The game sets up its texts once a process; each boot here is a new process for it.
	public static void ForgetTexts()
	{
		typeof(Dravevia.TextHandler).GetField("m_LastDictionary", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	public static string NewDir(string tag) { return Path.Combine(Path.GetTempPath(), tag + "-" + Guid.NewGuid().ToString("N")); }

	// Boots to the start screen of Main, in the save folder given or a new one; url is SUDOKU_DATA_URL.
	public static string Boot(string save = null, string url = null)
	{
		Host.Reset();
		ForgetTexts();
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
	public static void Tap(string name)
	{
		Vector2 p = NuiControlRenderer.Screen().Last(d => d.name == name).rect.center;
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
