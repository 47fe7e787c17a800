/*
 * Tests the store end to end: the pages reached from the pause menu, purchase outcome popups,
 * credited coins and tokens, restores of owned specials, free tokens, rewards from a local server,
 * the sale and offer popups, and the doubler advert. Purchases succeed only while
 * Prime31.GoogleIAB.testPays is true. Tests set it inside try/finally and consume the specials in
 * finally, so a failed assertion leaves neither paid purchases nor owned products to later tests.
 * A fresh game starts with 100 coins and 5 tokens, the baseline the sums below build on.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The store, purchases, restores, free tokens, server rewards, sales and offers, the doubler advert.
public class StoreTests
{
	/// <summary>
	/// Product ids of the two one-off specials, used for buying and for consuming them afterwards.
	/// </summary>
	const string Doubler = "wbsd.iap.special.coindoubler", NoAds = "wbsd.iap.special.removeads";

	// A fresh game in A/B group 0 (no sale) or 1 (sale on), past the help: the first puzzle.
	static void PlayAs(int group)
	{
		// The first boot only creates a save. The group is written to the prefs, then the game
		// boots again on that save, so the group is set when the game starts.
		string save = GameRun.Boot();
		PlayerPrefs.SetInt("AorB", group);
		PlayerPrefs.Save();
		GameRun.Boot(save);
		GameRun.PressPlay();
	}

	static string Text(string name)
	{
		// Takes the last drawn control with the name, so the most recent copy wins when a name
		// appears more than once.
		return NuiControlRenderer.Screen().Last(d => d.name == name).text;
	}

	// Pause, Store, then the page ("Coins", "Tokens" or "Specials").
	static void OpenStore(string page)
	{
		GameRun.Tap("pauseButton");
		GameRun.TapText("Store");
		GameRun.TapText(page);
		// The half-second run lets the chosen page open before its controls are read.
		Host.Run(0.5f);
	}

	[Fact]
	public void StorePagesShowThePacksAtTheStorePrices()
	{
		PlayAs(0);
		OpenStore("Coins");
		Assert.Equal(Popup.popupid.STORE_COINS, Popup.comp.popupID);
		Assert.Equal("Starter Coins", Text("storeboxtitleText0"));
		Assert.Equal("100 Coins", Text("storeboxline1Text0"));
		Assert.Equal("$0.99", Text("storebuybuttonText0"));
		Assert.True(GameRun.Shown("storeboxButton2") && GameRun.Shown("storebuybuttonText2"));

		GameRun.Tap("popupbackbutton");
		GameRun.TapText("Tokens");
		Assert.Equal(Popup.popupid.STORE_TOKENS, Popup.comp.popupID);
		Assert.Equal("10 Tokens", Text("storeboxline1Text3"));
		Assert.Equal("$0.99", Text("storebuybuttonText3"));
		Assert.True(GameRun.Shown("storeboxButton6") && GameRun.Shown("watchadvertButton"));

		GameRun.Tap("popupbackbutton");
		GameRun.TapText("Specials");
		Assert.Equal(Popup.popupid.STORE_SPECIALS, Popup.comp.popupID);
		Assert.Equal("Buy $0.99", Text("coindoublerpricetext"));
		Assert.Equal("Buy $0.99", Text("removeadspricetext"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void APackIsCreditedWithItsSaleBonusOnlyWhenPaid()
	{
		PlayAs(1);
		OpenStore("Coins");
		Assert.Equal("750 Coins $0.99", Text("storebuybuttonText1"));
		GameRun.Tap("storeboxButton1");
		// Without payment the tap ends in PURCHASE_FAIL, and the coins stay at the starting 100.
		Assert.Equal(Popup.popupid.PURCHASE_FAIL, Popup.comp.popupID);
		Assert.Equal(100, PlayerProgress.GetCoins());

		Prime31.GoogleIAB.testPays = true;
		try
		{
			GameRun.Tap("popupbackbutton");
			GameRun.Tap("storeboxButton1");
			Assert.Equal(Popup.popupid.PURCHASE_COINS_SUCCESS, Popup.comp.popupID);
			// 100 + 750 from the sale pack gives 850.
			Assert.Equal(850, PlayerProgress.GetCoins());

			GameRun.Tap("popupxbutton");
			OpenStore("Tokens");
			Assert.Equal("52 Tokens $0.99", Text("storebuybuttonText4"));
			GameRun.Tap("storeboxButton4");
			Assert.Equal(Popup.popupid.PURCHASE_TOKENS_SUCCESS, Popup.comp.popupID);
			Assert.Equal(5 + 52, PlayerProgress.GetTokens());
		}
		finally { Prime31.GoogleIAB.testPays = false; }
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BoughtDoublerAndNoAdsAreOwnedAndNoLongerForSale()
	{
		GameRun.Play();
		Prime31.GoogleIAB.testPays = true;
		try
		{
			OpenStore("Specials");
			GameRun.Tap("CoinDoublerButton");
			Assert.Equal(Popup.popupid.PURCHASE_SPECIALS_SUCCESS, Popup.comp.popupID);
			Assert.Equal(1, PlayerProgress.GetCoinDoubler());

			GameRun.Tap("popupxbutton");
			OpenStore("Specials");
			GameRun.Tap("RemoveAdsButton");
			Assert.Equal(Popup.popupid.PURCHASE_SPECIALS_SUCCESS, Popup.comp.popupID);
			Assert.Equal(1, PlayerProgress.GetNoAdverts());

			GameRun.Tap("popupxbutton");
			OpenStore("Specials");
			// Once both specials are owned, no "Buy" price text is left on the Specials page.
			Assert.DoesNotContain("Buy", GameRun.Texts());
		}
		finally
		{
			Prime31.GoogleIAB.testPays = false;
			Prime31.GoogleIAB.consumeProducts(new[] { Doubler, NoAds });
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SpecialsOwnedOnTheStoreAccountComeBackWhenProductsLoad()
	{
		// Both specials are bought on the store account before boot, and testPays is reset before
		// boot. The credit therefore comes from the products loaded at boot.
		Prime31.GoogleIAB.testPays = true;
		Prime31.GoogleIAB.purchaseProduct(Doubler);
		Prime31.GoogleIAB.purchaseProduct(NoAds);
		Prime31.GoogleIAB.testPays = false;
		try
		{
			GameRun.Boot();
			Host.Run(2f);
			Assert.Equal(1, PlayerProgress.GetCoinDoubler());
			Assert.Equal(1, PlayerProgress.GetNoAdverts());
		}
		finally { Prime31.GoogleIAB.consumeProducts(new[] { Doubler, NoAds }); }
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EachRewardedVideoPaysATokenUpToTheDailyAllowance()
	{
		GameRun.Play();
		// With an allowance of one, the first video pays a token (5 to 6). The second shows
		// USED_UP_FLURRY_ADS and pays nothing.
		PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(1);
		OpenStore("Tokens");
		GameRun.Tap("watchadvertButton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.STORE_TOKENS, Popup.comp.popupID);
		Assert.Equal(6, PlayerProgress.GetTokens());

		GameRun.Tap("watchadvertButton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.USED_UP_FLURRY_ADS, Popup.comp.popupID);
		Assert.Contains("Come back tomorrow!", GameRun.Texts());
		Assert.Equal(6, PlayerProgress.GetTokens());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TapjoyBalanceIsCreditedAtBootAndWhenTheOfferwallCloses()
	{
		// The balance variable is set only while the game boots. Its 2 tokens are credited and the
		// Tapjoy balance then reads 0.
		Environment.SetEnvironmentVariable("SUDOKU_TAPJOY_BALANCE", "2");
		try { GameRun.Play(); }
		finally { Environment.SetEnvironmentVariable("SUDOKU_TAPJOY_BALANCE", null); }
		Assert.Equal(5 + 2, PlayerProgress.GetTokens());
		Assert.Equal(0, Prime31.Tapjoy.balance);

		OpenStore("Tokens");
		Prime31.Tapjoy.balance = 3;
		// The button hides while the offerwall is open. After it closes, the balance of 3 set
		// meanwhile is added to the 7 and zeroed again.
		GameRun.Tap("freetokensButton");
		Assert.False(GameRun.Shown("freetokensButton"));
		Host.Run(1f);
		Assert.True(GameRun.Shown("freetokensButton"));
		Assert.Equal(7 + 3, PlayerProgress.GetTokens());
		Assert.Equal(0, Prime31.Tapjoy.balance);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public async System.Threading.Tasks.Task ServerRewardsForThisDeviceAreCreditedAndClaimed()
	{
		string url = RewardsServer.Start(), udid = Toolbox.DeviceID.GetID();
		string g1 = Guid.NewGuid().ToString("N"), g2 = Guid.NewGuid().ToString("N");
		// Two rewards are queued for this device and one for another device. Only 3 + 2 are
		// credited, and the retrieve query afterwards no longer lists the claimed ids.
		RewardsServer.Queue(udid, g1, 3);
		RewardsServer.Queue(udid, g2, 2);
		RewardsServer.Queue("another device", Guid.NewGuid().ToString("N"), 4);
		Environment.SetEnvironmentVariable(RewardsServer.UrlSetting, url);
		try { GameRun.Boot(); }
		finally { Environment.SetEnvironmentVariable(RewardsServer.UrlSetting, null); }
		Host.Run(2f);

		Assert.Equal(5 + 3 + 2, PlayerProgress.GetTokens());
		string unclaimed = await new HttpClient().GetStringAsync(url + "retrieve?udid=" + udid);
		Assert.DoesNotContain(g1, unclaimed);
		Assert.DoesNotContain(g2, unclaimed);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SpecialOfferPopupOnTheMapLeadsToTheStoreWithItsBonus()
	{
		PlayAs(0);
		// Setting mini puzzle 161 to status 2 brings no popup on the puzzle screen. The offer
		// appears only on entering map mode.
		PlayerProgress.MiniPuzzleStatus[161] = 2;
		Host.Run(1f);
		Assert.False(Popup.comp.doingPopup);

		Grid.comp.SetMapMode();
		Host.Run(1f);
		Assert.Equal(Popup.popupid.PROMOTE_SPECIALOFFER1, Popup.comp.popupID);
		// A countdown just started shows 00:30:00 or 00:29:xx.
		Assert.Matches("^00:(29:[0-5][0-9]|30:00)$", Text("popuptext3"));
		GameRun.TapControl(Popup.comp.popupButton[0]);
		Assert.Equal(Popup.popupid.STORE_MENU, Popup.comp.popupID);
		GameRun.TapText("Coins");
		Assert.Equal("675 Coins $0.99", Text("storebuybuttonText1"));
		Assert.Empty(Host.errors);
	}

	// popuptext3 shows the time to the end of the config's SaleEndDate day, as taken a moment ago.
	static void AssertSaleTimeLeftShown()
	{
		Match m = Regex.Match(Text("popuptext3"), @"^(\d+) days (\d\d):(\d\d):(\d\d)$");
		Assert.True(m.Success, Text("popuptext3"));
		// Turns days and h:m:s into seconds: "2 days 03:04:05" gives ((2 * 24 + 3) * 60 + 4) * 60
		// + 5 = 183845.
		int shown = ((int.Parse(m.Groups[1].Value) * 24 + int.Parse(m.Groups[2].Value)) * 60 + int.Parse(m.Groups[3].Value)) * 60 + int.Parse(m.Groups[4].Value);
		DateTime end = DateTime.ParseExact(Dravevia.ConfigHandler.GetString("SaleEndDate"), "yyyyMMdd", null).AddDays(1);
		// The end is local midnight after SaleEndDate, taken as UTC. The shown value was read
		// moments earlier, so it may lead the fresh difference by up to 10 s, or trail it by up to
		// 1 s.
		Assert.InRange(shown - (end.ToUniversalTime() - DateTime.UtcNow).TotalSeconds, -1, 10);
	}

	[Fact]
	public void SalePopupOnTheMapIsNotRepeatedAtOnce()
	{
		PlayAs(1);
		PlayerProgress.MiniPuzzleStatus[161] = 2;
		Grid.comp.SetMapMode();
		Host.Run(1f);
		Assert.Equal(Popup.popupid.PROMOTE_THE_SALE, Popup.comp.popupID);
		Assert.Contains("Coins and tokens are on", GameRun.Texts());
		AssertSaleTimeLeftShown();
		GameRun.TapControl(Popup.comp.popupButton[0]);
		Assert.Equal(Popup.popupid.STORE_MENU, Popup.comp.popupID);
		AssertSaleTimeLeftShown();

		GameRun.Tap("popupxbutton");
		// Five seconds after closing the store, the sale popup has not come back.
		Host.Run(5f);
		Assert.False(Popup.comp.doingPopup);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DoublerAdvertShowsAtAShowANumberOnceEnoughCoinsAreSpent()
	{
		GameRun.Play();
		PlayerProgress.SpendCoins(40);
		Host.Run(1f);
		Assert.False(Popup.comp.doingPopup);

		// Past the 30 coins of the first advert, the next Show a number brings it (its help seen before).
		PlayerProgress.setShowHintPopup();
		GameRun.Tap("square" + PuzzleTests.Open());
		GameRun.Tap("RevealALetterButton");
		Host.Run(1f);
		Assert.Equal(Popup.popupid.SPECIALS_ADVERT, Popup.comp.popupID);
		GameRun.TapControl(Popup.comp.popupButton[0]);
		Assert.Equal(Popup.popupid.STORE_SPECIALS, Popup.comp.popupID);

		GameRun.Tap("popupxbutton");
		Host.Run(1f);
		Assert.False(Popup.comp.doingPopup);
		// Showing the doubler advert once increments its counter.
		Assert.Equal(1, PlayerProgress.GetNumTimesShownDoublerAdvert());
		Assert.Empty(Host.errors);
	}
}
