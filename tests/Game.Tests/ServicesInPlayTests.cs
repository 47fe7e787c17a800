using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Adverts, the social and promotion buttons, the help FAQ, reminders and
// analytics, through the game as the Player joins it.
public class ServicesInPlayTests
{
	// Square s (row*9 + column) of the first puzzle, map column 9 row 8, on the 171x171 sheet.
	static int Cell(int s) { return (8 * 9 + s / 9) * 171 + 9 * 9 + s % 9; }

	static void Tap(NuiControl c)
	{
		Vector2 p = NuiControlRenderer.Screen().Last(d => d.control == c).rect.center;
		GameRun.TapAt(p.x, p.y);
	}

	// A touch and its release, one frame each, so what the tap starts can be seen before it ends a frame later.
	static void Touch(NuiControl c)
	{
		Vector2 p = NuiControlRenderer.Screen().Last(d => d.control == c).rect.center;
		Touch t = new Touch { fingerId = 0, position = new Vector2(p.x + 320f, p.y + 480f), phase = TouchPhase.Began };
		Host.SetTouches(t);
		Host.Step();
		t.phase = TouchPhase.Ended;
		Host.SetTouches(t);
		Host.Step();
	}

	static bool Until(Func<bool> done, float seconds = 5f)
	{
		for (float t = 0f; t < seconds && !done(); t += Time.deltaTime)
			Host.Step();
		return done();
	}

	static bool InterstitialShowing()
	{
		return CBManager.system.isShowingInterstitial || AMAManager.system.isShowingInterstitial || Common.FBAN.Instance.isShowingInterstitial;
	}

	static Dictionary<string, string> Logged(string name)
	{
		return Prime31.FlurryAnalytics.loggedEvents.LastOrDefault(e => e.Key == name).Value;
	}

	// In the first puzzle, fills every open square but one as the game's own givens do (no trophy, no coins), then
	// enters the last by taps: the section is completed and its popup comes up.
	static void CompleteFirstSection()
	{
		int[] open = Enumerable.Range(0, 81).Where(s => PlayerProgress.GetSolvedGridStatus(Cell(s)) == 0).ToArray();
		int last = open.First(s => TextDataCreator.comp.IsSquareaTrophySquare(Cell(s)) == -1);
		foreach (int s in open.Where(s => s != last))
			PlayerProgress.SetSolvedGridStatus(Cell(s), (char)1, true);
		Grid.comp.getGridLetters();
		GameRun.Tap("square" + last);
		string answer = TextDataCreator.comp.getNumberAnswer(Cell(last)).ToString();
		Tap(Titles.comp.answertile.First(a => a.label.text.StartsWith(answer)).answerbutton);
		Assert.True(Until(() => Popup.comp.popupID == Popup.popupid.THEMED_SECTION_BEATEN && Popup.comp.popupStatus == Popup.popupstatus.WAITING_FOR_INPUT));
	}

	// Closes the app, as the device would, and starts it again on the same save. The game stores what changed in
	// its next frame.
	static void Restart(string save)
	{
		Host.Step();
		Application.Quit();
		GameRun.Boot(save);
	}

	// Pause, "Main menu", "Yes": back on the start screen.
	static void ToStartScreen()
	{
		GameRun.Tap("pauseButton");
		Tap(Popup.comp.popupButton[9]);
		Host.Run(0.5f);
		Tap(Popup.comp.popupButton[1]);
		Host.Run(1f);
		Assert.Equal(Example.START_MENU, Example.gameStatus);
	}

	[Fact]
	public void PlayShowsTheBootInterstitialOnceARun()
	{
		GameRun.Boot();
		// The boot advert waits for more than one section started.
		PlayerProgress.MiniPuzzleStatus[8 * 19 + 9] = 1;
		PlayerProgress.MiniPuzzleStatus[8 * 19 + 10] = 1;
		// The cascade first asks its networks for adverts 30 s after start.
		Host.Run(31f);

		Touch(FrontEnd.comp.mainMenuButton);
		Assert.True(InterstitialShowing());
		Assert.Equal(1, PlayerProgress.GetSuppressBanners());

		Host.Run(1f);
		GameRun.Back();
		ToStartScreen();
		Assert.True(InterstitialCascade.instance.IsAnInterstitialAdAvailable());
		Touch(FrontEnd.comp.mainMenuButton);
		Assert.False(InterstitialShowing());
		Assert.Equal(Example.PLAYING_GAME, Example.newGameStatus);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnInterstitialFollowsASectionReward()
	{
		GameRun.Play();
		Host.Run(31f);
		CompleteFirstSection();
		Tap(Popup.comp.popupButton[0]);
		Assert.True(Until(() => Popup.comp.popupID == Popup.popupid.SHOW_SECTION_REWARD && !Popup.comp.popupButton[0].hidden, 10f));
		// The achievement and quest popups the section also queued belong to other tests.
		for (int i = 0; i < Popup.popupQueue.Length; i++)
			Popup.popupQueue[i] = Popup.popupid.NONE;

		Tap(Popup.comp.popupButton[0]);
		Assert.True(Until(InterstitialShowing));
		Assert.Equal(Popup.popupid.SHOWING_CHARTBOOST, Popup.comp.popupID);
		Assert.Equal(1, PlayerProgress.GetSuppressBanners());
		Assert.True(Until(() => !Popup.comp.doingPopup));
		Assert.Equal(0, PlayerProgress.GetSuppressBanners());
		Assert.Equal(1f, Grid.comp.viewModeAim);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AMistakeSoonAfterAnotherAtNoStarsShowsAnInterstitial()
	{
		GameRun.Play();
		Host.Run(31f);
		int open = Enumerable.Range(0, 81).First(s => PlayerProgress.GetSolvedGridStatus(Cell(s)) == 0);
		string answer = TextDataCreator.comp.getNumberAnswer(Cell(open)).ToString();
		// Three stars to start: the third mistake, at no stars and within 30 s of the second, brings the advert.
		for (int stars = 2; stars >= 0; stars--)
		{
			GameRun.Tap("square" + open);
			Touch(Titles.comp.answertile.First(a => !a.answerbutton.hidden && !a.label.text.StartsWith(answer)).answerbutton);
			Assert.Equal(stars, Grid.comp.starsthisattempt);
			Assert.Equal(stars == 0, InterstitialShowing());
			Host.Run(1f);
		}
		Assert.Empty(Host.errors);
	}

	static bool BannerShowing()
	{
		return AMAManager.system.isShowingBanner || Common.FBAN.Instance.isShowingBanner;
	}

	[Fact]
	public void BannersTakeTurnsOnceTheFirstPuzzleIsBeatenAndGoWithNoAds()
	{
		GameRun.Play();
		Assert.False(Until(BannerShowing, 31f));
		PlayerProgress.MiniPuzzleStatus[8 * 19 + 9] = 2;

		Assert.True(Until(() => AMAManager.system.isShowingBanner, 31f));
		Assert.True(Until(() => Common.FBAN.Instance.isShowingBanner, 31f));
		Assert.False(AMAManager.system.isShowingBanner);

		PlayerProgress.SetNoAdverts();
		Host.Step();
		Assert.False(BannerShowing());
		Assert.False(Until(BannerShowing, 61f));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MoreGamesShowsChartboostsPageAndComesBackToThePause()
	{
		GameRun.Play();
		GameRun.Tap("pauseButton");
		Prime31.FlurryAnalytics.loggedEvents.Clear();

		Touch(Popup.comp.popupButton[6]);
		Assert.True(Until(() => CBManager.system.isShowingMoreApps));
		Assert.True(Popup.comp.popupContainer.hidden);
		Assert.NotNull(Logged("FE_MORE_GAMES_CLICKED"));
		Assert.True(Until(() => !CBManager.system.isShowingMoreApps));
		Host.Run(0.5f);
		Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Popup.comp.popupID);
		Assert.Contains("Paused", GameRun.Texts());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void RatingTheAppPaysTwentyTokensAndIsNotAskedAgain()
	{
		string save = GameRun.Boot();
		// The game's threshold, a static it sets once a process; with hints off no tip holds the prompt back.
		PlayerProgress.howmanysectionsbeforeratethisapp = 3;
		PlayerProgress.Sethintson(0);
		foreach (int section in new[] { 8 * 19 + 9, 8 * 19 + 10, 7 * 19 + 9 })
			PlayerProgress.MiniPuzzleStatus[section] = 2;
		GameRun.Tap("mainmenubutton");
		// A special offer comes first on the map; the player closes it.
		Assert.True(Until(() => GameRun.Shown("popupxbutton")));
		GameRun.Tap("popupxbutton");
		Assert.False(Until(() => GameRun.Shown("ratenowbutton"), 100f));
		Assert.True(Until(() => GameRun.Shown("ratenowbutton"), 30f));
		int tokens = PlayerProgress.GetTokens();

		GameRun.Tap("ratenowbutton");
		Assert.Equal("market://details?id=" + AndroidUtils.bundleid, Host.openedURL);
		Assert.Equal(tokens + 20, PlayerProgress.GetTokens());
		Assert.False(Until(() => GameRun.Shown("ratenowbutton")));
		Restart(save);
		Assert.True(PlayerProgress.GetNoMoreRateThisApp());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SharingACompletedSectionPaysTokens()
	{
		GameRun.Play();
		CompleteFirstSection();
		int tokens = PlayerProgress.GetTokens();
		int shares = Facebook.Unity.FB.shares.Count, tweets = Prime31.TwitterAndroid.posts.Count;
		Assert.Equal("+2", Popup.comp.faceBookButtonText.text);
		Assert.Equal("+2", Popup.comp.twitterButtonText.text);

		Tap(Popup.comp.faceBookButton);
		Host.Run(0.5f);
		Assert.Equal(shares + 1, Facebook.Unity.FB.shares.Count);
		Assert.Equal(tokens + 2, PlayerProgress.GetTokens());
		Assert.Equal(1, PlayerProgress.GetNumFaceBookPosts());
		Assert.False(GameRun.Shown("facebookbutton"));

		Tap(Popup.comp.twitterButton);
		Host.Run(0.5f);
		Assert.Equal(tweets + 1, Prime31.TwitterAndroid.posts.Count);
		Assert.Equal(tokens + 4, PlayerProgress.GetTokens());
		Assert.Equal(1, PlayerProgress.GetNumTwitterTweets());
		Assert.False(GameRun.Shown("twitterButton"));
		Assert.Empty(Host.errors);
	}

	// Beats the first section of a new game, then starts the app again: each start swaps the start screen's social
	// buttons (0) and its promotion row (1), so this start shows the layout asked for.
	static string StartScreenAfterTheFirstSection(int promoOrSocial)
	{
		string save = GameRun.Boot();
		GameRun.Tap("mainmenubutton");
		Host.Run(1f);
		GameRun.Back();
		CompleteFirstSection();
		PlayerProgress.SetPromoOrSocial(1 - promoOrSocial);
		Restart(save);
		Assert.Equal(promoOrSocial, PlayerProgress.GetPromoOrSocial());
		Prime31.FlurryAnalytics.loggedEvents.Clear();
		return save;
	}

	static bool OnScreen(NuiControl c)
	{
		return NuiControlRenderer.Screen().Any(d => d.control == c && Mathf.Abs(d.rect.center.y) < 480f);
	}

	[Fact]
	public void TheStartScreenAsksForALikeAndAFollowUntilGiven()
	{
		GameRun.Boot();
		Assert.False(OnScreen(Grid.comp.logoFacebook) || OnScreen(Grid.comp.logoTwitter));
		string save = StartScreenAfterTheFirstSection(0);

		Tap(Grid.comp.logoFacebook);
		Assert.True(PlayerProgress.Getlikedonfacebook());
		Assert.NotNull(Logged("FE_FACEBOOK_LIKE"));
		Assert.Equal(Dravevia.TextHandler.GetString("SDfacebooklinkURLMess"), Host.openedURL);
		Assert.False(OnScreen(Grid.comp.logoFacebook));
		Tap(Grid.comp.logoTwitter);
		Assert.True(PlayerProgress.Getfollowedontwitter());
		Assert.NotNull(Logged("FE_TWITTER_FOLLOW"));
		Assert.Equal(Dravevia.TextHandler.GetString("SDtwitterURLMess"), Host.openedURL);
		Assert.False(OnScreen(Grid.comp.logoTwitter));

		PlayerProgress.SetPromoOrSocial(1);
		Restart(save);
		Assert.Equal(0, PlayerProgress.GetPromoOrSocial());
		Assert.False(OnScreen(Grid.comp.logoFacebook) || OnScreen(Grid.comp.logoTwitter));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheOtherStartsShowTheCrossPromotionRow()
	{
		StartScreenAfterTheFirstSection(1);
		Grid g = Grid.comp;
		Assert.False(OnScreen(g.logoFacebook) || OnScreen(g.logoTwitter));
		// The config turns on every promotion but WBST, which is kept off the screen.
		Assert.False(OnScreen(g.PromoWBST));
		var promos = new[] { g.PromoWBPC, g.PromoWBCW, g.PromoWBWS, g.PromoWBJS, g.PromoWBMJ, g.PromoOCCW };
		string[] events = { "FE_PICTURECROSS_CLICKED", "FE_CROSSWORD_CLICKED", "FE_WORDSEARCH_CLICKED", "FE_JIGSAW_CLICKED", "FE_MAHJONG_CLICKED", "FE_OCCW_CLICKED" };
		string[] pages = { "wbpc", "wbcw", "wbws", "wbjs", "wbmj", "occw" };
		for (int i = 0; i < promos.Length; i++)
		{
			Assert.True(OnScreen(promos[i]));
			Tap(promos[i]);
			Assert.Equal(i + 1, Prime31.FlurryAnalytics.loggedEvents.Count);
			Assert.NotNull(Logged(events[i]));
			Assert.Equal("https://example.com/" + pages[i], Host.openedURL);
		}
		Assert.Contains("More Games", GameRun.Texts());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AWonAchievementIsReportedToThePlatform()
	{
		GameRun.Play();
		Social.reported.Clear();
		CompleteFirstSection();
		Tap(Popup.comp.popupButton[0]);
		Assert.True(Until(() => Popup.comp.popupID == Popup.popupid.SHOW_SECTION_REWARD && !Popup.comp.popupButton[0].hidden, 10f));
		Assert.Empty(Social.reported);

		Tap(Popup.comp.popupButton[0]);
		Assert.True(Until(() => Popup.comp.popupID == Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND));
		Host.Run(1f);
		Assert.Equal(new[] { ("wbsd_ach_makingprogress", 100.0) }, Social.reported);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HelpOnThePauseOpensTheFaqWithThePlayersDetails()
	{
		GameRun.Play();
		Helpshift.HelpshiftSdk helpshift = Helpshift.HelpshiftSdk.getInstance();
		helpshift.shown = null;
		GameRun.Tap("pauseButton");

		GameRun.Tap("popuphelpbutton");
		Assert.Equal("FAQs", helpshift.shown);
		Assert.Equal(PlayerProgress.GetTokens(), helpshift.meta["Tokens balance"]);
		Assert.Equal(PlayerProgress.GetCoins(), helpshift.meta["Coins balance"]);
		Assert.Equal(new[] { "non-payer" }, helpshift.meta["hs-tags"]);
		Assert.Equal(1, PlayerProgress.GetSuppressBanners());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void RunningOutOfTokensLeavesAReminderScheduled()
	{
		GameRun.Play();
		Prime31.EtceteraAndroid.notifications.Clear();
		PlayerProgress.SetTokens(1);
		GameRun.Tap("square" + Enumerable.Range(0, 81).First(s => PlayerProgress.GetSolvedGridStatus(Cell(s)) == 0));
		GameRun.Tap("BinLettersButton");
		Host.Run(0.5f);
		Assert.Empty(Prime31.EtceteraAndroid.notifications);

		Tap(Popup.comp.popupButton[1]);
		Assert.Equal(0, PlayerProgress.GetTokens());
		// Each new reminder replaces the one before: the last of the standard set stays, in group B (sale on) the sale's.
		string last = PlayerProgress.GetAorB() == 1 ? "Hurry, the offer ends in one hour!" : "We miss you! Come back and solve a puzzle.";
		Assert.Equal("WBPC: " + last, Assert.Single(Prime31.EtceteraAndroid.notifications).Value);
		Assert.Empty(Host.errors);
	}

	// The player taps the coins box in the puzzle view; the event carries the player and the A/B group.
	static void CoinsTapIsLoggedForGroup(int group)
	{
		GameRun.Tap("mainmenubutton");
		Host.Run(1f);
		GameRun.Back();
		Prime31.FlurryAnalytics.loggedEvents.Clear();
		GameRun.Tap("coinsbutton");
		Dictionary<string, string> clicked = Logged("FE_COIN_HUD_ICON_CLICKED");
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, clicked["playerID"]);
		Assert.Equal(group.ToString(), clicked["AorB"]);
		// Group A plays by config (test number 1), group B by config_B (2).
		Assert.Equal((group + 1).ToString(), clicked["ABTestNumber"]);
	}

	[Fact]
	public void EventsGoToAnalyticsWithThePlayerAndTheABGroup()
	{
		string save = GameRun.Boot();
		Assert.Equal("YOUR_FLURRY_KEY", Prime31.FlurryAnalytics.apiKey);
		Assert.Equal("YOUR_APPSFLYER_KEY", AppsFlyer.devKey);
		int group = PlayerProgress.GetAorB();
		CoinsTapIsLoggedForGroup(group);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Prime31.FlurryAnalytics.userId);

		// The same save, written by the other group.
		Host.Step();
		PlayerPrefs.SetInt("AorB", 1 - group);
		Application.Quit();
		GameRun.Boot(save);
		Assert.Equal(1 - group, PlayerProgress.GetAorB());
		CoinsTapIsLoggedForGroup(1 - group);
		Assert.Empty(Host.errors);
	}
}
