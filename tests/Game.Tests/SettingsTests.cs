/*
 * Drives the settings and information pages through GameRun taps and simulated touch drags,
 * reading the drawn controls from NuiControlRenderer.Screen. It checks both the effect in the game
 * and the values saved to PlayerPrefs. Positions given to TapAt and Drag are relative to the
 * screen centre, and Drag adds (320, 480) to turn them into screen positions. The tips test walks
 * the tutorial state over long Host.Run spans, so its waits and its order of steps matter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The settings page, the help/credits/notices pages and the tips gated by the hints setting.
public class SettingsTests
{
	/// <summary>
	/// Sends a Began touch, then nine Moved steps and a final Ended step, with one host step each,
	/// so the slider sees a continuous drag. At i = 5 the touch is halfway from `from` to `to`.
	/// </summary>
	static void Drag(Vector2 from, Vector2 to)
	{
		Touch t = new Touch { fingerId = 0, position = from + new Vector2(320f, 480f), phase = TouchPhase.Began };
		Host.SetTouches(t);
		Host.Step();
		for (int i = 1; i <= 10; i++)
		{
			t.phase = i < 10 ? TouchPhase.Moved : TouchPhase.Ended;
			t.position = from + (to - from) * (i / 10f) + new Vector2(320f, 480f);
			Host.SetTouches(t);
			Host.Step();
		}
		Host.Run(0.2f);
	}

	/// <summary>
	/// Opens the pause menu, then taps the centre-relative point where the wanted item is drawn.
	/// </summary>
	static void OpenPauseItem(float x, float y)
	{
		GameRun.Tap("pauseButton");
		GameRun.TapAt(x, y);
	}

	[Fact]
	public void SettingsSetVolumesHintsAndStyleAndStoreThem()
	{
		GameRun.Play();
		OpenPauseItem(-175f, -146f);
		Assert.Equal(Popup.popupid.SETTINGS_AUDIO, Popup.comp.popupID);
		Vector2[] sliders = NuiControlRenderer.Screen().Where(d => d.name == "slider").Select(d => d.rect.center).ToArray();
		Drag(sliders[0], sliders[0] + new Vector2(117f, 0f));
		// Dragging 400 left runs past the left end of the second slider, so the sound-effects
		// volume ends at 0.
		Drag(sliders[1], sliders[1] - new Vector2(400f, 0f));
		Assert.Equal(0.75f, Music.instance.GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0f, Example.comp.sfxVolume);

		GameRun.Tap("page2button");
		Assert.False(PlayerProgress.Gethintson());
		Assert.True(GameRun.Shown("page1button") && !GameRun.Shown("page2button"));
		// The third style button stores visual style 2, counted from zero, and switches the
		// background to Background_C.png.
		GameRun.Tap("style3button");
		Assert.Equal(2, PlayerProgress.Getvisualstyle());
		Assert.Contains(NuiControlRenderer.Screen(), d => d.name == "background" && d.texture == "Background_C.png");

		GameRun.Tap("popupxbutton");
		Assert.False(Popup.comp.doingPopup);
		// The values are stored on close. The music volume is saved times 1000, so 0.75 becomes
		// 750.
		Assert.Equal(750, PlayerPrefs.GetInt("MusicVol"));
		Assert.Equal(0, PlayerPrefs.GetInt("SFXVol"));
		Assert.Equal(0, PlayerPrefs.GetInt("hintson"));
		Assert.Equal(2, PlayerPrefs.GetInt("visualstyle"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HelpAtFirstPlayThenHelpCreditsAndNoticesWithTheDataVersion()
	{
		// Builds a local bucket holding data/android/wbsd/live, with a wad of the bundled config
		// and its version file, and boots with the bucket's file URI. The notices page can then
		// show wad.version.
		string bucket = GameRun.NewDir("bucket"), dir = Path.Combine(bucket, "data", "android", "wbsd", "live");
		Directory.CreateDirectory(dir);
		string config = ((TextAsset)Resources.Load("config", typeof(TextAsset))).text;
		Toolbox.TextWad.CreateWadOutput wad = Toolbox.TextWad.CreateWad(new Dictionary<string, string> { { "config", config } });
		File.WriteAllText(Path.Combine(dir, "wbsd.txt"), wad.wad);
		File.WriteAllText(Path.Combine(dir, "dv.txt"), wad.version);
		GameRun.Boot(null, new Uri(bucket).AbsoluteUri);

		GameRun.Tap("mainmenubutton");
		Host.Run(1f);
		// On the first play the help popup opens by itself, one second after the main-menu tap.
		Assert.Equal(Popup.popupid.SETTINGS_HELP_AT_START, Popup.comp.popupID);
		Assert.Contains("Trophies hide", GameRun.Texts());
		GameRun.Back();
		Assert.False(Popup.comp.doingPopup);

		OpenPauseItem(175f, -268f);
		Assert.Equal(Popup.popupid.SETTINGS_MENU, Popup.comp.popupID);
		GameRun.TapAt(0f, 130f);
		Assert.Equal(Popup.popupid.SETTINGS_HELP, Popup.comp.popupID);
		Assert.Contains("Fill every row, column", GameRun.Texts());
		GameRun.Tap("popupbackbutton");
		GameRun.TapAt(0f, -10f);
		Assert.Equal(Popup.popupid.SETTINGS_CREDITS, Popup.comp.popupID);
		Assert.Contains("Thank you for playing!", GameRun.Texts());
		GameRun.Tap("popupbackbutton");
		GameRun.TapAt(0f, -150f);
		Assert.Equal(Popup.popupid.SETTINGS_NOTICES, Popup.comp.popupID);
		// Splitting the texts into lines means the version must appear as a whole line.
		Assert.Contains(wad.version, GameRun.Texts().Split('\n'));
		Assert.True(GameRun.Shown("PelraTec"));
		Assert.Empty(Host.errors);
	}

	// Selects the first open square of the puzzle in view and places its right number.
	static void PlaceARightNumber()
	{
		// The solved grid is 171 squares wide and the view shows 9 by 9, so q / 9 is the row and q
		// % 9 the column. With gridX 9 and gridY 18, corner is 18 * 171 + 9 = 3087, and q = 10
		// maps to 3087 + 171 + 1.
		int corner = (int)Grid.comp.gridY * 171 + (int)Grid.comp.gridX;
		int s = Enumerable.Range(0, 81).First(q => PlayerProgress.GetSolvedGridStatus(corner + q / 9 * 171 + q % 9) == 0);
		GameRun.Tap("square" + s);
		// Subtracting '1' from the answer character gives the zero-based tile: '7' selects
		// answertile6.
		GameRun.Tap("answertile" + (TextDataCreator.comp.getNumberAnswer(corner + s / 9 * 171 + s % 9) - '1'));
		Host.Run(1.5f);
	}

	[Fact]
	public void TipsShowWhileHintsAreOnUntilLearned()
	{
		GameRun.Play();
		PlaceARightNumber();
		// The first right number brings up the WIN_COINS1 tip. After it is closed, a second
		// placement shows no tip.
		Assert.Equal(Tutorials.tutorialid.WIN_COINS1, Tutorials.comp.tutorialID);
		Assert.True(GameRun.Shown("tutorialtext1"));
		GameRun.Tap("tutorialxbutton");
		PlaceARightNumber();
		Assert.False(GameRun.Shown("tutorialtext1"));

		Grid.comp.SetMapMode();
		Host.Run(6f);
		Assert.Equal(Tutorials.tutorialid.MAP_VIEW_NAVIGATION, Tutorials.comp.tutorialID);
		Assert.Contains("Each square on the\nmap is a section.", GameRun.Texts());
		GameRun.Tap("tutorialxbutton");
		Assert.False(GameRun.Shown("tutorialtext1"));

		// With hints off, 25 s passes with no tip. Once hints are back on, a tip appears within 21
		// s.
		PlayerProgress.Sethintson(0);
		Host.Run(25f);
		Assert.False(Tutorials.comp.doingTutorial || GameRun.Shown("tutorialtext1"));
		PlayerProgress.Sethintson(1);
		Host.Run(21f);
		Assert.True(GameRun.Shown("tutorialtext1"));
		GameRun.Tap("tutorialxbutton");
		// Taps the map square in column 9, row 8, on a grid with a 34.7 pitch starting at (-314,
		// 317.3). That opens the title box.
		GameRun.TapAt(-314f + 9 * 34.7f, 317.3f - 8 * 34.7f);
		Host.Run(0.5f);
		Assert.False(Titles.comp.titleboxContainer.hidden);
		GameRun.Tap("titleboxxButton");
		Assert.True(Titles.comp.titleboxContainer.hidden);
		Host.Run(41f);
		Assert.False(Tutorials.comp.doingTutorial || GameRun.Shown("tutorialtext1"));

		// A new game whose first placement happens with hints off does not show that tip when
		// hints are turned back on.
		GameRun.Play();
		PlayerProgress.Sethintson(0);
		PlaceARightNumber();
		PlayerProgress.Sethintson(1);
		Host.Run(2f);
		Assert.False(Tutorials.comp.doingTutorial || GameRun.Shown("tutorialtext1"));
		Assert.Empty(Host.errors);
	}
}
