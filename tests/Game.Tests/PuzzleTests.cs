/*
 * Plays the open section by tapping squares and answer tiles, then checks progress, coins, tokens,
 * stars, pencil marks and popups. The helpers address squares 0–80 of whichever puzzle the grid
 * has open, through its gridX and gridY. FillAllBut and SolveFirstPuzzle set cells as solved
 * directly, and ClosePopups and ShowUp press back until the popups are out of the way. Section 161
 * is the first puzzle and 162 is the one to its right.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Playing a section, its hints, reset, trophies, completion, the reward video and the replay.
public class PuzzleTests
{
	// Sheet cell and answer of square s of the open puzzle.
	static int Cell(int s) { return ((int)Grid.comp.gridY + s / 9) * 171 + (int)Grid.comp.gridX + s % 9; }
	/// <summary>
	/// The answer as a digit character, '1' to '9'.
	/// </summary>
	static char Answer(int s) { return TextDataCreator.comp.getNumberAnswer(Cell(s)); }
	static bool Solved(int s) { return PlayerProgress.GetSolvedGridStatus(Cell(s)) != 0; }
	/// <summary>
	/// First open square after index after, searching up to square 80; First throws if every square
	/// is solved.
	/// </summary>
	internal static int Open(int after = -1) { return Enumerable.Range(after + 1, 80 - after).First(s => !Solved(s)); }
	/// <summary>
	/// Text of the digit drawn in square s, or null when none is drawn.
	/// </summary>
	static string Digit(int s) { return NuiControlRenderer.Screen().Where(d => d.name == "digit" + s).Select(d => d.text).FirstOrDefault(); }

	// Selects square s and taps the tile of digit n.
	static void Enter(int s, char n)
	{
		GameRun.Tap("square" + s);
		// Answer tiles are indexed from '1' as 0.
		GameRun.Tap("answertile" + (n - '1'));
	}

	/// <summary>
	/// Any wrong digit will do: 9, or 1 when the answer is 9.
	/// </summary>
	static char Wrong(int s) { return Answer(s) == '9' ? '1' : '9'; }

	// Fills every open square of the open puzzle but one, as the starting point of a finished section.
	static void FillAllBut(int keep)
	{
		for (int s = 0; s < 81; s++)
			if (s != keep && !Solved(s))
				PlayerProgress.SetSolvedGridStatus(Cell(s), (char)1, true);
		Grid.comp.getGridLetters();
	}

	// The first puzzle solved (its popups dropped), so the map, the nav buttons and the replay are there.
	static void SolveFirstPuzzle()
	{
		FillAllBut(-1);
		PlayerProgress.SaveAnIndividualPuzzle((int)Grid.comp.gridX, (int)Grid.comp.gridY);
		// Clears the queued popups that beating the section raised so that they do not block later
		// taps.
		for (int i = 0; i < Popup.popupQueue.Length; i++)
			Popup.popupQueue[i] = Popup.popupid.NONE;
		Host.Run(1f);
	}

	// From the map, taps that puzzle's icon and the title box's tick.
	static void OpenFromMap(int column, int row)
	{
		Grid.comp.SetMapMode();
		Host.Run(0.5f);
		ClosePopups();
		GameRun.TapAt(-314f + column * 34.7f, 317.3f - row * 34.7f);
		Host.Run(1f);
		GameRun.Tap("titleboxtickButton");
		Host.Run(0.5f);
	}

	static void ClosePopups()
	{
		// Presses back, at most ten times, while a popup is shown or queued, then closes the
		// tutorial if it is up.
		for (int i = 0; i < 10 && (Popup.comp.doingPopup || Popup.popupQueue[0] != Popup.popupid.NONE); i++)
			GameRun.Back();
		if (GameRun.Shown("tutorialxbutton"))
			GameRun.Tap("tutorialxbutton");
	}

	// Closes the popups queued before that one.
	static void ShowUp(Popup.popupid id)
	{
		// Presses back, at most ten times, until popup id is the one shown.
		for (int i = 0; i < 10 && !(Popup.comp.doingPopup && Popup.comp.popupID == id); i++)
			GameRun.Back();
		Assert.Equal(id, Popup.comp.popupID);
	}

	// The pencil marks a square can have: the digits not yet solved in its row, column and box.
	static string Candidates(int q)
	{
		// A square's peers share its row (p / 9), its column (p % 9) or its box (band p / 27 and
		// box column p % 9 / 3). For q 40, the peers are row 4, column 4 and the box of squares
		// 30–32, 39–41 and 48–50.
		var seen = Enumerable.Range(0, 81).Where(p => Solved(p) && (p / 9 == q / 9 || p % 9 == q % 9 || (p / 27 == q / 27 && p % 9 / 3 == q % 9 / 3))).Select(Answer);
		// Lists the remaining digits in ascending order, each followed by a space, which is the
		// format of the pencil text.
		return string.Concat("123456789".Except(seen).Select(c => c + " "));
	}

	[Fact]
	public void PenEntryRightFillsAndPaysWrongCostsAStar()
	{
		GameRun.Play();
		int s = Open();
		int coins = PlayerProgress.GetCoins();

		Enter(s, Wrong(s));
		Assert.False(Solved(s));
		// A wrong digit is shown for a moment, costs a star (3 down to 2) and is gone after 1.5
		// seconds.
		Assert.Equal(Wrong(s).ToString(), Digit(s));
		Assert.Equal(2, PlayerProgress.GetStars(161));
		Assert.False(GameRun.Shown("infocompleteStar3"));
		Host.Run(1.5f);
		Assert.Null(Digit(s));

		Enter(s, Answer(s));
		Assert.True(Solved(s));
		Assert.Equal(Answer(s).ToString(), Digit(s));
		// The right digit pays the reward for a found number and marks the section as started with
		// status 1.
		Assert.Equal(coins + PlayerProgress.getRewardForFindingWord(), PlayerProgress.GetCoins());
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(161));
		Assert.Equal(2, PlayerProgress.GetStars(161));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PencilMarksToggleAndARightNumberClearsItsDigitAround()
	{
		GameRun.Play();
		int s = Open();
		// t is an open square in the same row as s.
		int t = Enumerable.Range(s / 9 * 9, 9).First(q => q != s && !Solved(q));
		char n = Answer(s);
		char other = "123456789".First(c => c != n);
		GameRun.Tap("square" + t);
		GameRun.Tap("PencilButton");
		GameRun.Tap("answertile" + (other - '1'));
		GameRun.Tap("answertile" + (n - '1'));
		// The marks are kept sorted whatever order they were entered in, and tapping a mark again
		// removes it.
		Assert.Equal(string.Concat(new[] { n, other }.OrderBy(c => c).Select(c => c + " ")), Grid.comp.pencils[t].text);
		GameRun.Tap("answertile" + (other - '1'));
		Assert.Equal(n + " ", Grid.comp.pencils[t].text);

		// A full save writes the open grid's marks to that grid alone: the last grid's stay empty.
		PlayerProgress.SetToSaveEverything();
		Host.Step();
		Assert.All(Enumerable.Range(0, 23), j => Assert.Equal(0, PlayerPrefs.GetInt("PencilMarksBitWise360A" + j)));

		// t shares its row with s, so the pen entry of n on s clears n from t.
		GameRun.Tap("PenButton");
		Enter(s, n);
		Assert.Equal(string.Empty, Grid.comp.pencils[t].text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FindAllPencilMarksCostsATokenAndFillsEveryCandidate()
	{
		GameRun.Play();
		int tokens = PlayerProgress.GetTokens();
		GameRun.Tap("square" + Open());
		GameRun.Tap("BinLettersButton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.FIND_ALL_PENCILMARKS, Popup.comp.popupID);
		// Button 1 confirms the paid action.
		GameRun.TapControl(Popup.comp.popupButton[1]);

		Assert.Equal(tokens - PlayerProgress.getcostperbin(), PlayerProgress.GetTokens());
		// Every open square must now hold exactly its candidates.
		foreach (int q in Enumerable.Range(0, 81).Where(q => !Solved(q)))
			Assert.Equal(Candidates(q), Grid.comp.pencils[q].text);

		ClosePopups();
		GameRun.Tap("square" + Open());
		GameRun.Tap("BinLettersButton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.ALL_PENCILMARKS_UPTODATE, Popup.comp.popupID);
		// With the marks already complete, the action reports that they are up to date and charges
		// nothing.
		Assert.Equal(tokens - PlayerProgress.getcostperbin(), PlayerProgress.GetTokens());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShowANumberFillsTheSquareForItsCoins()
	{
		GameRun.Play();
		int s = Open();
		int coins = PlayerProgress.GetCoins();
		// The reveal costs coins but still pays the reward for a found number, so paid is the net
		// change.
		int paid = PlayerProgress.getRewardForFindingWord() - PlayerProgress.getcostperreveal();
		GameRun.Tap("square" + s);
		GameRun.Tap("RevealALetterButton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.USE_SHOW_A_LETTER, Popup.comp.popupID);
		GameRun.TapControl(Popup.comp.popupButton[1]);
		Assert.True(Solved(s));
		Assert.Equal(Answer(s).ToString(), Digit(s));
		Assert.Equal(coins + paid, PlayerProgress.GetCoins());

		// Later uses reveal at once.
		ClosePopups();
		int t = Open();
		GameRun.Tap("square" + t);
		GameRun.Tap("RevealALetterButton");
		Assert.True(Solved(t));
		// The second reveal skips the popup and changes the coins by the same net amount.
		Assert.Equal(coins + 2 * paid, PlayerProgress.GetCoins());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PaidActionsWithoutTheirCostOpenTheStorePopups()
	{
		GameRun.Play();
		PlayerProgress.SetTokens(0);
		GameRun.Tap("square" + Open());
		GameRun.Tap("BinLettersButton");
		Host.Run(1f);
		GameRun.TapControl(Popup.comp.popupButton[1]);
		Host.Run(1f);
		Assert.Equal(Popup.popupid.NOT_ENOUGH_TOKENS, Popup.comp.popupID);
		// The refused action leaves the marks empty.
		Assert.Equal(string.Empty, Grid.comp.pencils[Open()].text);

		ClosePopups();
		// Makes the reveal ask through its popup again, as a first use does.
		PlayerProgress.setShowHintPopup();
		PlayerProgress.SetCoins(PlayerProgress.getcostperreveal() - 1);
		GameRun.Tap("square" + Open());
		GameRun.Tap("RevealALetterButton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.NOT_ENOUGH_COINS, Popup.comp.popupID);
		Assert.Equal(PlayerProgress.getcostperreveal() - 1, PlayerProgress.GetCoins());

		ClosePopups();
		SolveFirstPuzzle();
		PlayerProgress.SetTokens(0);
		// Replaying a beaten section costs tokens, so with none the replay is refused and TTStatus
		// stays 0.
		OpenFromMap(9, 8);
		Host.Run(1f);
		Assert.Equal(Popup.popupid.NOT_ENOUGH_TOKENS, Popup.comp.popupID);
		Assert.Equal(0, Example.comp.TTStatus);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ResetClearsTheSectionsNumbersAndStars()
	{
		GameRun.Play();
		SolveFirstPuzzle();
		// Opens section 162, at column 10, row 8.
		PlayerProgress.OpenMiniPuzzle(162);
		OpenFromMap(10, 8);
		Assert.Equal(162, Grid.comp.validGrids[0]);
		int s = Open();
		int t = Open(s);
		Enter(s, Answer(s));
		// One right entry and one wrong one leave the section started with 2 stars.
		Enter(t, Wrong(t));
		Host.Run(1.5f);
		// Tapping a solved square clears the selection, which brings back the nav buttons.
		GameRun.Tap("square" + s);
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(162));
		Assert.Equal(2, PlayerProgress.GetStars(162));

		GameRun.Tap("resetbutton");
		Assert.False(Solved(s));
		Assert.Null(Digit(s));
		Assert.Equal(0, PlayerProgress.GetStatusOfThisPuzzle(162));
		// Reset restores the full 3 stars for both the section and the current attempt.
		Assert.Equal(3, PlayerProgress.GetStars(162));
		Assert.Equal(3, Grid.comp.starsthisattempt);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ARightNumberInATrophyRowFindsTheTrophyOnce()
	{
		GameRun.Play();
		// Trophy 0 is row 4 of the first puzzle.
		int s = Enumerable.Range(36, 9).First(q => !Solved(q));
		int coins = PlayerProgress.GetCoins();
		Enter(s, Answer(s));
		Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(0));
		// The first right number in the row pays the trophy reward on top of the usual reward.
		Assert.Equal(coins + PlayerProgress.getRewardForTrophyWord() + PlayerProgress.getRewardForFindingWord(), PlayerProgress.GetCoins());
		Host.Run(1f);
		Assert.Equal(Popup.popupid.TROPHY_WORD_FOUND, Popup.comp.popupID);
		GameRun.TapControl(Popup.comp.popupButton[0]);
		Host.Run(1f);
		// The trophy set's page opens over the popup, which keeps its id.
		Assert.Equal(Popup.popupid.SHOW_TROPHY, Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex]);
		Assert.Contains("Ruby", GameRun.Texts());
		Assert.Contains("???", GameRun.Texts());

		ClosePopups();
		int t = Enumerable.Range(36, 9).First(q => !Solved(q));
		coins = PlayerProgress.GetCoins();
		Enter(t, Answer(t));
		// A second number in the same row pays only the usual reward.
		Assert.Equal(coins + PlayerProgress.getRewardForFindingWord(), PlayerProgress.GetCoins());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void CompletingASectionKeepsItsStarsAndPaysItsReward()
	{
		GameRun.Play();
		int s = Open();
		Enter(s, Wrong(s));
		Host.Run(1.5f);
		FillAllBut(s);
		int coins = PlayerProgress.GetCoins();
		Enter(s, Answer(s));
		Host.Run(1f);
		// Finishing the section sets status 2 and keeps the star lost to the early mistake.
		Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(161));
		Assert.Equal(2, PlayerProgress.GetStars(161));
		Assert.Equal(Popup.popupid.THEMED_SECTION_BEATEN, Popup.comp.popupID);

		GameRun.TapControl(Popup.comp.popupButton[0]);
		// Six seconds let the section reward popup come up.
		Host.Run(6f);
		Assert.Equal(Popup.popupid.SHOW_SECTION_REWARD, Popup.comp.popupID);
		// Section 161 pays 20 coins.
		Assert.Equal(coins + PlayerProgress.getRewardForFindingWord() + 20, PlayerProgress.GetCoins());
		GameRun.TapControl(Popup.comp.popupButton[0]);
		ClosePopups();
		Host.Run(2f);
		// viewModeAim 1 means the view is heading back to the map.
		Assert.Equal(1f, Grid.comp.viewModeAim);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void RewardScreenVideoPaysItsExtraTokens()
	{
		GameRun.Play();
		PlayerProgress.OpenMiniPuzzle(162);
		OpenFromMap(10, 8);
		int s = Open();
		FillAllBut(s);
		Enter(s, Answer(s));
		Host.Run(1f);
		int before = PlayerProgress.GetTokens();
		GameRun.TapControl(Popup.comp.popupButton[0]);
		Host.Run(6f);
		// Section 162 pays a token reward, the tokens its bubble shows, so the video is offered.
		int tokens = PlayerProgress.GetTokens();
		// The tokens paid equal the number shown in the reward bubble.
		Assert.Equal(before + int.Parse(Popup.comp.TreasureBoxBubbleText1.text), tokens);
		GameRun.Tap("rewardwatchadvertButton");
		Host.Run(1f);
		Assert.Equal(tokens + PlayerProgress.GetVungleRewardScreenRewardTokens(), PlayerProgress.GetTokens());
		Assert.NotEqual(Popup.popupid.SHOW_SECTION_REWARD, Popup.comp.popupID);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ReplayOfACompletedSectionIsWonAndRaisesItsStars()
	{
		GameRun.Play();
		SolveFirstPuzzle();
		PlayerProgress.SetStars(161, 1);
		int tokens = PlayerProgress.GetTokens();
		OpenFromMap(9, 8);
		// TTStatus 2 marks a replay, which opens in puzzle view and charges the replay cost.
		Assert.Equal(2, Example.comp.TTStatus);
		Assert.Equal(0f, Grid.comp.viewModeAim);
		Assert.Equal(tokens - PlayerProgress.getcostpertimedchallenge(), PlayerProgress.GetTokens());
		int s = Open();
		// A replay starts with the open squares blank again.
		Assert.Null(Digit(s));

		// A replay's mistakes cost its own stars only.
		Enter(s, Wrong(s));
		Assert.Equal(1, PlayerProgress.GetStars(161));
		Host.Run(1.5f);
		FillAllBut(s);
		Enter(s, Answer(s));
		Host.Run(1f);
		ShowUp(Popup.popupid.PUZZLE_REPLAY_SECTION_WON);
		// The replay earns 2 stars, which beats the stored 1, and ends with TTStatus back at 0.
		Assert.Equal(2, PlayerProgress.GetStars(161));
		GameRun.TapControl(Popup.comp.popupButton[0]);
		Host.Run(1f);
		Assert.Equal(1f, Grid.comp.viewModeAim);
		Assert.Equal(0, Example.comp.TTStatus);
		Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(161));
		Assert.Empty(Host.errors);
	}
}
