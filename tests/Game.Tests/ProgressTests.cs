/*
 * Drives progress features through the running game, each test starting from its own fresh boot or
 * play via GameRun. Tests often set PlayerProgress values directly to skip long play, then tap
 * controls by name or label. They then check which popup Popup.comp shows, what NuiControlRenderer
 * draws, and what PlayerProgress holds. Helpers here add a second of run time after each tap so
 * popups finish opening before the asserts. Each test ends by checking that Host.errors is still
 * empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Trophies, quests, achievements, stats, the daily reward, free tokens and the coin gift, played through the Player's scenes.
public class ProgressTests
{
	// Flat index of square s of the first puzzle (section 9,8) in the solved-status sheet.
	static int Cell(int s) { return (8 * 9 + s / 9) * 171 + 9 * 9 + s % 9; }

	// Enters the right number in the first n open squares of the first puzzle.
	static void Solve(int n)
	{
		// The open squares are listed before any answer goes in, so entries made in the loop don't
		// change which squares are picked. Cell maps square s to row 72 + s/9 and column 81 + s%9
		// of the 171-wide sheet; for example, s = 10 gives 73 * 171 + 82 = 12565.
		foreach (int s in Enumerable.Range(0, 81).Where(s => PlayerProgress.GetSolvedGridStatus(Cell(s)) == 0).Take(n).ToList())
		{
			GameRun.Tap("square" + s);
			// getNumberAnswer gives a digit character, and subtracting '1' turns '1'..'9' into
			// tile indexes 0..8; for example, '7' taps answertile6.
			GameRun.Tap("answertile" + (TextDataCreator.comp.getNumberAnswer(Cell(s)) - '1'));
		}
	}

	// Taps the front-most control showing this text (a popup button's label lies over its button), or that control.
	static void TapText(string text) { GameRun.TapText(text); Host.Run(1f); }

	/// <summary>
	/// Like TapText, this waits one second after the tap so the popup it opens is in place before
	/// the caller reads it.
	/// </summary>
	static void TapControl(MonoBehaviour c) { GameRun.TapControl(c); Host.Run(1f); }

	/// <summary>
	/// Returns null when the control draws no text or isn't on screen.
	/// </summary>
	static string Text(MonoBehaviour c) { return NuiControlRenderer.Screen().Where(d => d.control == c).Select(d => d.text).FirstOrDefault(); }

	// The pause popup's Progress page, as the player opens it in the first puzzle.
	static void OpenProgress()
	{
		GameRun.Tap("pauseButton");
		TapText("Progress");
		// Checks the page before the callers tap its Trophies, Quests or Stats buttons by label.
		Assert.Equal(Popup.popupid.PROFILE_MENU, Popup.comp.popupID);
	}

	/// <summary>
	/// With cost + 10 coins the player can buy exactly one trophy and keeps 10. The second purchase
	/// then fails.
	/// </summary>
	[Fact]
	public void TrophyPageShowsASetAndBuysAMissingTrophyForCoins()
	{
		GameRun.Play();
		int cost = PlayerProgress.getcostpertrophy();
		PlayerProgress.SetCoins(cost + 10);
		OpenProgress();
		TapText("Trophies");
		TapControl(Popup.comp.trophySet[0].button);
		Assert.Equal(TextDataCreator.comp.GetTrophyCollectionName(0), Text(Popup.comp.popupTitle));
		// Each trophy of the set the player doesn't own shows its name as "???".
		Assert.Equal(new[] { "???", "???", "???" }, new[] { Text(Popup.comp.popuptext1), Text(Popup.comp.popuptext2), Text(Popup.comp.popuptext3) });

		TapControl(Popup.comp.circleButton[1]);
		Assert.Equal(Popup.popupid.BUY_TROPHY, Popup.comp.popupID);
		Assert.Contains(" " + cost + " ", Text(Popup.comp.popuptext1));
		TapText("OK");
		Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(1));
		Assert.Equal(10, PlayerProgress.GetCoins());
		Assert.Equal(Popup.popupid.SHOW_TROPHY, Popup.comp.popupID);
		Assert.Equal(TextDataCreator.comp.getTrophyWord(1), Text(Popup.comp.popuptext2));
		// Once trophy 1 is owned, its buy button is no longer drawn.
		Assert.False(GameRun.Shown("circleButton1"));

		// Too few coins for the next one: nothing is bought, the player is told so.
		TapControl(Popup.comp.circleButton[0]);
		// The OK here confirms the purchase, and the shortfall is only found after that, so the
		// popup turns into NOT_ENOUGH_COINS.
		TapText("OK");
		Assert.Equal(Popup.popupid.NOT_ENOUGH_COINS, Popup.comp.popupID);
		Assert.Equal(0, PlayerProgress.GetDoesPlayerOwnTrophy(0));
		Assert.Equal(10, PlayerProgress.GetCoins());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void QuestsMoveOnInPlayAndSkippingTheLastOfAGroupPaysItsReward()
	{
		GameRun.Play();
		// One solved square moves the first quest to 1/20. The 3 extra seconds let the first-play
		// tutorial appear so its close button can be tapped.
		Solve(1);
		Host.Run(0.5f);
		Assert.Equal(Quests.comp.findNameofValidQuestforSlotNum(0, false, false) + ": 1/20", Text(Popup.comp.questprogresstext1));
		Host.Run(3f);
		GameRun.Tap("tutorialxbutton");

		// With quests 0 and 1 marked beaten and 30 coins, skipping the third for 20 leaves 10
		// coins and beats the whole group.
		PlayerProgress.SetHasBeatenQuest(0, PlayerProgress.SAVEEVERYTHING);
		PlayerProgress.SetHasBeatenQuest(1, PlayerProgress.SAVEEVERYTHING);
		PlayerProgress.SetCoins(30);
		OpenProgress();
		TapText("Quests");
		Assert.Equal(Popup.popupid.QUESTS_MENU, Popup.comp.popupID);
		Assert.Equal(new[] { "Complete!", "Complete!", "Skip for 20 Coins" }, new[] { Text(Popup.comp.quest1Label2), Text(Popup.comp.quest2Label2), Text(Popup.comp.quest3Label2) });
		Assert.Equal(Quests.comp.findNameofValidQuestforSlotNum(2, false, false), Text(Popup.comp.quest3Label));
		GameRun.Tap("quest3background");
		TapText("Yes");
		Assert.Equal(10, PlayerProgress.GetCoins());
		Assert.Equal(3, PlayerProgress.GetNumberOfQuestsBeaten());

		// The whole group beaten: the next group and the new level show, then Continue opens the reward chest.
		Host.Run(12f);
		Assert.Equal(Popup.popupid.QUEST_BEATEN, Popup.comp.popupID);
		Assert.Equal(Quests.comp.findNameofValidQuestforSlotNum(0, false, false), Text(Popup.comp.quest1Label));
		Assert.Equal(Dravevia.TextHandler.GetString("SDstatuslevel2Mess"), Text(Popup.comp.statsDataLabel[7]));
		TapText("Continue");
		Assert.Equal(Popup.popupid.SHOW_QUEST_REWARD, Popup.comp.popupID);
		Host.Run(5f);
		// The group's reward is added to the 10 coins left after the skip.
		Assert.Equal(10 + TextDataCreator.comp.getQuestReward(0), PlayerProgress.GetCoins());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TenSquaresWinTheFirstAchievementShownOnTheAchievementsPage()
	{
		GameRun.Play();
		// The first solved square brings up a tutorial, which is closed before the other nine
		// squares go in, for ten in all.
		Solve(1);
		Host.Run(1f);
		GameRun.Tap("tutorialxbutton");
		Solve(9);
		Host.Run(2f);
		Assert.Equal(1, PlayerProgress.GetAchievementWon(0));
		// Achievement 8 is only partly done at this point, which the page below shows as 10%.
		Assert.Equal(0, PlayerProgress.GetAchievementWon(8));
		Assert.Equal(Popup.popupid.ACHIEVEMENT_X_WORDS_FOUND, Popup.comp.popupID);
		Assert.Equal(Dravevia.TextHandler.GetString("SDach0wonMess"), Text(Popup.comp.popuptext3));

		TapText("Continue");
		Assert.Equal(Popup.popupid.PROFILE_ACHIEVEMENTS, Popup.comp.popupID);
		Assert.Equal(Dravevia.TextHandler.GetString("SDach0titleMess") + " (100%)", Text(Popup.comp.achievements[0].textTitle));
		// Texture index 1 draws a won trophy and 0 an unwon one.
		Assert.Equal(1, Popup.comp.achievements[0].trophyPic.textureIndex);
		TapControl(Popup.comp.page2Button);
		Assert.Equal(Dravevia.TextHandler.GetString("SDach8titleMess") + " (10%)", Text(Popup.comp.achievements[8].textTitle));
		Assert.Equal(0, Popup.comp.achievements[8].trophyPic.textureIndex);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StatsPageFromTheHudShowsTheTotals()
	{
		GameRun.Play();
		// Two trophies, three quests and one achievement set here give the "2/45", "3/57" and
		// "1/10" checked below.
		PlayerProgress.SetPlayerOwnsTrophy(4);
		PlayerProgress.SetPlayerOwnsTrophy(7);
		for (int q = 0; q < 3; q++)
			PlayerProgress.SetHasBeatenQuest(q, PlayerProgress.SAVEEVERYTHING);
		PlayerProgress.SetAchievementWon(1);
		GameRun.Tap("progressbutton");
		Host.Run(1f);
		TapText("Stats");
		Assert.Equal(Popup.popupid.PROFILE_STATS, Popup.comp.popupID);
		string[] shown = Enumerable.Range(1, 5).Select(i => Text(Popup.comp.statsDataLabel[i])).ToArray();
		Assert.Equal(new[] { "0/361", "2/45", "3/57", "1/10", PlayerProgress.getTimeString() }, shown);
		Assert.Equal(Dravevia.TextHandler.GetString("SDstatuslevel2Mess"), Text(Popup.comp.statsDataLabel[7]));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DailyRewardMovesTheStreakOnAndPaysThatDaysReward()
	{
		GameRun.Play();
		// The test computes the day the same way as the stored play date, so that value can be
		// compared directly.
		int today = 365 * DateTime.Now.Year + DateTime.Now.DayOfYear;
		// The first run only notes the day.
		Assert.Equal(today, PlayerProgress.GetLastPlayDate());
		Assert.Equal(0, PlayerProgress.GetTodaysDayNum());
		Assert.Equal(5, PlayerProgress.GetTokens());

		int coins = PlayerProgress.GetCoins();
		// A last play date of yesterday makes the game, within the next second, move the streak
		// from 2 to 3 and pay day 3's reward.
		PlayerProgress.SetLastPlayDate(today - 1);
		PlayerProgress.SetTodaysDayNum(2);
		Host.Run(1f);
		Assert.Equal(Popup.popupid.GIVE_DAILY_REWARDS, Popup.comp.popupID);
		Assert.Equal(3, PlayerProgress.GetTodaysDayNum());
		Assert.Equal(today, PlayerProgress.GetLastPlayDate());
		Assert.Equal(5 + Dravevia.ConfigHandler.GetInt("day3tokenrewards"), PlayerProgress.GetTokens());
		Assert.Equal(coins + Dravevia.ConfigHandler.GetInt("day3coinsrewards"), PlayerProgress.GetCoins());
		Assert.EndsWith(Dravevia.TextHandler.GetString("day3Mess"), Text(Popup.comp.popuptext1));
		GameRun.Tap("popupxbutton");
		Host.Run(1f);

		// Day 5 wraps to day 1; a missed day starts again at day 1.
		PlayerProgress.SetLastPlayDate(today - 1);
		PlayerProgress.SetTodaysDayNum(5);
		Host.Run(1f);
		Assert.Equal(1, PlayerProgress.GetTodaysDayNum());
		// The tokens add up: day 3's reward from before plus day 1's after the wrap.
		Assert.Equal(5 + Dravevia.ConfigHandler.GetInt("day3tokenrewards") + Dravevia.ConfigHandler.GetInt("day1tokenrewards"), PlayerProgress.GetTokens());
		GameRun.Tap("popupxbutton");
		Host.Run(1f);
		// A gap of two days resets the streak to 1 whatever day it had reached.
		PlayerProgress.SetLastPlayDate(today - 2);
		PlayerProgress.SetTodaysDayNum(3);
		Host.Run(1f);
		Assert.Equal(1, PlayerProgress.GetTodaysDayNum());
		GameRun.Tap("popupxbutton");
		Host.Run(1f);

		// The pause popup's Daily Rewards page tells what tomorrow brings.
		GameRun.Tap("pauseButton");
		TapText("Daily Rewards");
		Assert.Equal(Popup.popupid.DAILY_REWARDS, Popup.comp.popupID);
		// With the streak at day 1, the page shows day 2's reward as the next one.
		Assert.EndsWith(Dravevia.TextHandler.GetString("day2Mess"), Text(Popup.comp.popuptext1));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TokensComeBackOnePerStepWhileTheGameIsAway()
	{
		// Boot returns the save folder so the second boot can reopen the same save.
		string save = GameRun.Boot();
		PlayerProgress.SetTokens(2);
		Host.Step();
		// The extra frame lets the game store the new token count before it quits.
		Application.Quit();
		// Back 61 seconds later: two 60-second steps have passed since the refill clock started.
		PlayerPrefs.SetInt("TokenTime", (int)DateTime.Now.TimeOfDay.TotalSeconds - 61);
		PlayerPrefs.Save();

		// The second boot runs the token refill against the rewound clock.
		GameRun.Boot(save);
		Assert.Equal(4, PlayerProgress.GetTokens());
		// The HUD is parked above the screen on the start screen: its text is read from the control.
		Assert.StartsWith("4 (", Info.comp.tokensText.text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void CoinGiftIsGivenOnceThenGetMoreGoesToTheStore()
	{
		// Five coins is below the 20-coin skip price, so the skip has to fail.
		GameRun.Play();
		PlayerProgress.SetCoins(5);
		OpenProgress();
		TapText("Quests");
		GameRun.Tap("quest1background");
		TapText("Yes");
		Assert.Equal(Popup.popupid.NOT_ENOUGH_COINS, Popup.comp.popupID);
		TapText("OK");
		// On the first shortfall OK gives the gift coins and closes the popups, and the quest
		// stays unbeaten.
		Assert.Equal(5 + PlayerProgress.getGiftCoins(), PlayerProgress.GetCoins());
		Assert.Equal(1, PlayerProgress.Getgivenfreecoinsflag());
		Assert.False(Popup.comp.doingPopup);
		Assert.False(Quests.comp.hasPlayerBeatenQuestInSlot(0));

		// With the gift flag already set, the same shortfall offers "Get more", which opens the
		// coin store without adding coins.
		PlayerProgress.SetCoins(5);
		OpenProgress();
		TapText("Quests");
		GameRun.Tap("quest1background");
		TapText("Yes");
		TapText("Get more");
		Assert.Equal(5, PlayerProgress.GetCoins());
		Assert.Equal(Popup.popupid.STORE_COINS, Popup.comp.popupID);
		Assert.Empty(Host.errors);
	}
}
