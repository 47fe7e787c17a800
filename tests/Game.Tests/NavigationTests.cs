/*
 * Runs whole boots through GameRun and checks the screens, popups, saved progress and the back key
 * that the player reaches. ToMap sets the first puzzle as beaten before Play, so the map opens in
 * place of that puzzle. Sections are indexed row * 19 + column, both for taps and for sheet cells,
 * and every test ends by asserting that Host logged no errors.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Boot, saving, the start screen, the map, pause, main menu and the back key.
public class NavigationTests
{
	/// <summary>
	/// Section index of the first puzzle.
	/// </summary>
	static readonly int First = PlayerProgress.firstpuzzleY * 19 + PlayerProgress.firstpuzzleX;

	static void TapText(string text)
	{
		GameRun.TapText(text);
		Host.Run(0.5f);
	}

	static void TapSection(int section)
	{
		// Turns a section index into its map icon position, 34.7 units per column and row.
		GameRun.TapAt(-314f + section % 19 * 34.7f, 317.3f - section / 19 * 34.7f);
		Host.Run(0.5f);
	}

	// A later run: the first puzzle beaten, Play taken to the map, its promotion popups closed (its tip stays up).
	static void ToMap()
	{
		GameRun.Boot();
		// Status 2 marks the section as beaten before Play is pressed.
		PlayerProgress.MiniPuzzleStatus[First] = 2;
		GameRun.PressPlay();
	}

	static int Cell(int section, int s)
	{
		// Sheet cell of square s of a section, on a sheet 171 cells wide; for example, section 20,
		// square 0 is 9 * 171 + 9 = 1548.
		return (section / 19 * 9 + s / 9) * 171 + section % 19 * 9 + s % 9;
	}

	[Fact]
	public void BootWithNoDataServerReachesTheStartScreenWithTheBundledTexts()
	{
		Prime31.EtceteraAndroid.toasts.Clear();
		GameRun.Boot();
		// A boot raises exactly these two toasts in this order, and the list is cleared first so
		// that earlier tests do not show up in it.
		Assert.Equal(new[] { "Welcome", "Loading" }, Prime31.EtceteraAndroid.toasts);
		Assert.Null(Splash.instance);
		Assert.Equal(Example.START_MENU, Example.gameStatus);
		Assert.Contains("Play", GameRun.Texts().Split('\n'));
		Assert.True(GameRun.Shown("logo"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ProgressAndTheABGroupOutliveARestart()
	{
		string save = GameRun.Boot();
		GameRun.Tap("mainmenubutton");
		Host.Run(1f);
		GameRun.Back();
		// Enters the right digit into the first open square; answertile indexes run from digit '1'
		// as 0.
		int s = Enumerable.Range(0, 81).First(q => PlayerProgress.GetSolvedGridStatus(Cell(First, q)) == 0);
		GameRun.Tap("square" + s);
		GameRun.Tap("answertile" + (TextDataCreator.comp.getNumberAnswer(Cell(First, s)) - '1'));
		Host.Run(1f);
		GameRun.Tap("tutorialxbutton");
		// Eleven seconds are enough for the main clock to reach at least 10.
		Host.Run(11f);
		int coins = PlayerProgress.GetCoins(), time = PlayerProgress.getMainTime(), group = PlayerProgress.GetAorB();
		Assert.True(coins > 0 && time >= 10);
		Application.Quit();

		// Restart in a second whose parity would pick the other group.
		while ((DateTime.Now.Second & 1) == group || DateTime.Now.Millisecond > 500)
			Thread.Sleep(10);
		GameRun.Boot(save);
		Assert.Equal(group, PlayerProgress.GetAorB());
		Assert.Equal(coins, PlayerProgress.GetCoins());
		// The saved time may lag the live clock by up to 10.
		Assert.InRange(PlayerProgress.getMainTime(), time - 10, time);
		Assert.NotEqual(0, PlayerProgress.GetSolvedGridStatus(Cell(First, s)));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PlayOpensTheFirstPuzzleAfterItsHelpThenTheMapOnceItIsBeaten()
	{
		GameRun.Boot();
		GameRun.Tap("mainmenubutton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.SETTINGS_HELP_AT_START, Popup.comp.popupID);
		GameRun.Tap("popupxbutton");
		Host.Run(1f);
		Assert.False(Popup.comp.doingPopup);
		Assert.Equal(Example.PLAYING_GAME, Example.gameStatus);
		Assert.Equal(0f, Grid.comp.viewMode);
		Assert.Equal(First, Grid.comp.validGrids[0]);
		Assert.True(GameRun.Shown("square40") && !GameRun.Shown("mainmenubutton"));

		// A second boot in the same test, this time with the first puzzle beaten.
		GameRun.Boot();
		PlayerProgress.MiniPuzzleStatus[First] = 2;
		GameRun.Tap("mainmenubutton");
		Host.Run(1f);
		// A player who has beaten the first puzzle gets no start help.
		Assert.NotEqual(Popup.popupid.SETTINGS_HELP_AT_START, Popup.comp.popupID);
		Assert.Equal(Example.MAP_SELECTION, Example.gameStatus);
		Assert.Equal(1f, Grid.comp.viewMode);
		Assert.False(GameRun.Shown("square40") || GameRun.Shown("mainmenubutton"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheTickOfAnOpenSectionsTitleBoxEntersThatSection()
	{
		ToMap();
		GameRun.Tap("tutorialxbutton");
		TapSection(First + 1);
		Assert.False(Titles.comp.titleboxContainer.hidden);
		GameRun.Tap("titleboxtickButton");
		Host.Run(0.5f);
		Assert.True(Titles.comp.titleboxContainer.hidden);
		Assert.Equal(First + 1, Grid.comp.validGrids[0]);
		Assert.Equal(0f, Grid.comp.viewMode);
		Assert.Equal(Example.PLAYING_GAME, Example.gameStatus);
		int given = Enumerable.Range(0, 81).First(q => PlayerProgress.GetSolvedGridStatus(Cell(First + 1, q)) != 0);
		Assert.Equal(TextDataCreator.comp.getNumberAnswer(Cell(First + 1, given)).ToString(),
			NuiControlRenderer.Screen().Single(d => d.name == "digit" + given).text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ALockedSectionOpensForItsTokensOrSendsAPlayerShortOfThemToTheStore()
	{
		ToMap();
		GameRun.Tap("tutorialxbutton");
		// The section two to the right must be locked and affordable with the starting tokens.
		int section = First + 2, cost = TextDataCreator.comp.getTokenCost(section), tokens = PlayerProgress.GetTokens();
		Assert.True(PlayerProgress.IsThisPuzzleLocked(section) && cost <= tokens);
		TapSection(section);
		Assert.Equal(Popup.popupid.SECTION_LOCKED, Popup.comp.popupID);
		TapText("OK");
		Assert.False(PlayerProgress.IsThisPuzzleLocked(section));
		// Unlocking takes exactly the section's token cost and opens it in puzzle view.
		Assert.Equal(tokens - cost, PlayerProgress.GetTokens());
		Assert.Equal(section, Grid.comp.validGrids[0]);
		Assert.Equal(0f, Grid.comp.viewMode);

		Grid.comp.SetMapMode();
		Host.Run(0.5f);
		section = First + 3;
		// Leaves the player one token short of this section's cost.
		PlayerProgress.SetTokens(TextDataCreator.comp.getTokenCost(section) - 1);
		TapSection(section);
		TapText("Buy more");
		Assert.True(PlayerProgress.IsThisPuzzleLocked(section));
		// Choosing to buy more leaves the section locked and the tokens unchanged.
		Assert.Equal(TextDataCreator.comp.getTokenCost(section) - 1, PlayerProgress.GetTokens());
		Assert.Contains(Popup.comp.popupID, new[] { Popup.popupid.STORE_TOKENS, Popup.popupid.PRE_STORE_TOKENS });
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BeatingTheFirstPuzzleOpensItsFourNeighboursFree()
	{
		ToMap();
		// Only the four neighbours at ±1 and ±19 open; the diagonals at ±18 and ±20 stay locked.
		foreach (int open in new[] { First - 19, First - 1, First + 1, First + 19 })
			Assert.False(PlayerProgress.IsThisPuzzleLocked(open));
		foreach (int shut in new[] { First - 20, First - 18, First + 18, First + 20 })
			Assert.True(PlayerProgress.IsThisPuzzleLocked(shut));
		// The tokens still equal InitialTokens, so opening the neighbours cost none.
		Assert.Equal(Dravevia.ConfigHandler.GetInt("InitialTokens"), PlayerProgress.GetTokens());
		Assert.Contains("Well done! New", GameRun.Texts());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PauseStopsTheClockUntilThePopupCloses()
	{
		GameRun.Play();
		GameRun.Tap("pauseButton");
		Host.Run(0.5f);
		Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Popup.comp.popupID);
		Assert.True(PlayerProgress.Gettouchedpausebutton());
		int time = PlayerProgress.getMainTime();
		Host.Run(3f);
		// While paused, the clock reads no more than at the pause.
		Assert.InRange(PlayerProgress.getMainTime(), time - 10, time);
		GameRun.Tap("popupxbutton");
		Host.Run(3f);
		Assert.False(Popup.comp.doingPopup);
		// After the popup closes, three seconds of play must add at least two.
		Assert.True(PlayerProgress.getMainTime() >= time + 2);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MainMenuFromPauseAsksThenReturnsToTheStartScreen()
	{
		GameRun.Play();
		int promo = PlayerProgress.GetPromoOrSocial();
		GameRun.Tap("pauseButton");
		Host.Run(0.5f);
		TapText("Main");
		Assert.Equal(Popup.popupid.MAIN_MENU_RETURN, Popup.comp.popupID);
		TapText("No");
		Assert.False(Popup.comp.doingPopup);
		Assert.Equal(Example.PLAYING_GAME, Example.gameStatus);

		GameRun.Tap("pauseButton");
		Host.Run(0.5f);
		TapText("Main");
		TapText("Yes");
		Assert.False(Popup.comp.doingPopup);
		Assert.Equal(Example.START_MENU, Example.gameStatus);
		Assert.True(GameRun.Shown("mainmenubutton") && !GameRun.Shown("square40"));
		// Leaving to the main menu must not change the promo-or-social value.
		Assert.Equal(promo, PlayerProgress.GetPromoOrSocial());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BackKeyStepsBackThroughPopupPages()
	{
		GameRun.Play();
		// The back key during play opens the pause popup.
		GameRun.Back();
		Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Popup.comp.popupID);
		TapText("Store");
		Assert.NotEqual(Popup.popupid.MAIN_GAME_PAUSE, Popup.comp.popupID);
		// Back from a page opened from pause returns to pause; a further back closes it and goes
		// back to the grid.
		GameRun.Back();
		Assert.True(Popup.comp.doingPopup);
		Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Popup.comp.popupID);
		GameRun.Back();
		Assert.False(Popup.comp.doingPopup);
		Assert.Equal(0f, Grid.comp.viewMode);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BackKeyGoesFromTheMapToTheStartScreenAndThenQuits()
	{
		ToMap();
		Assert.Equal(1f, Grid.comp.viewMode);
		GameRun.Back();
		Assert.Equal(Example.START_MENU, Example.gameStatus);
		Assert.True(GameRun.Shown("mainmenubutton"));
		Assert.False(Host.hasQuit);
		// Back on the start screen quits.
		GameRun.Back();
		Assert.True(Host.hasQuit);
		Assert.Empty(Host.errors);
	}
}
