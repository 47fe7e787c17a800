/*
 * Builds one GameObject carrying every service manager with an Android configuration, then runs
 * the host briefly so each manager picks its implementation into a static system field. The tests
 * then check those choices, follow a purchase back through its callbacks, and walk the
 * interstitial and rewarded-video cascades. Host.Reset at the start of Services clears what a
 * previous test left behind. Each test ends by asserting that Host.errors is empty, which catches
 * errors raised while the managers ran.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The service managers choose their Android classes, the ad cascades fall through to a provider that has an ad,
// and an unpaid purchase comes back to the game as a failure.
public class ServiceTests
{
	/// <summary>
	/// Applies the same disabled flag to every manager's config, whose field name differs per
	/// manager: android, android_google or google. The 0.2 s run lets the managers start before the
	/// caller reads their system fields.
	/// </summary>
	static GameObject Services(bool disabled)
	{
		Host.Reset();
		var go = new GameObject("services");
		go.AddComponent<TJManager>().android = new TJManager.Config { disabled = disabled, appId = "tj" };
		go.AddComponent<CBManager>().android_google = new CBManager.Config { disabled = disabled, appId = "cb", appSignature = "sig" };
		go.AddComponent<FAAManager>().google = new FAAManager.Config { disabled = disabled, key = "faa", ads = FAA.Ads.Flurry };
		go.AddComponent<VGLManager>().android = new VGLManager.Settings { disabled = disabled };
		go.AddComponent<AMAManager>().google = new AMAManager.Settings { disabled = disabled, key = "ama" };
		go.AddComponent<Common.UAdsManager>().android = new Common.UAdsManager.Settings { disabled = disabled };
		go.AddComponent<SocialGamingManager>().android = new SocialGamingManager.Settings { disabled = disabled };
		var iap = go.AddComponent<IAPManager>();
		iap.android = new IAPManager.Settings { disabled = disabled };
		// The three IAP events are created here so that a test can add listeners, as the purchase
		// test does with onPurchase.
		iap.onRequest = new IAPManager.OnRequestUnityEvent();
		iap.onPurchase = new IAPManager.OnPurchaseUnityEvent();
		iap.onRestore = new IAPManager.OnRestoreUnityEvent();
		Host.Run(0.2f);
		return go;
	}

	/// <summary>
	/// Writes a private static int field of PlayerProgress by reflection. A misspelt name makes
	/// GetField return null, and the call then throws.
	/// </summary>
	static void SetPlayerProgress(string field, int value)
	{
		typeof(PlayerProgress).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	[Fact]
	public void EnabledManagersPickTheirAndroidClasses()
	{
		Services(false);

		Assert.IsType<AndroidTJ>(TJManager.system);
		Assert.IsType<AndroidCB>(CBManager.system);
		Assert.IsType<AndroidFAA>(FAAManager.system);
		Assert.IsType<CommonVGL>(VGLManager.system);
		Assert.IsType<AndroidAMA>(AMAManager.system);
		Assert.IsType<Common.CommonUAds>(Common.UAdsManager.system);
		Assert.IsType<GoogleV2IAP>(IAPManager.system);
		Assert.IsType<AndroidSocialGaming>(SocialGamingManager.system);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DisabledManagersPickTheirDummies()
	{
		Services(true);

		Assert.IsType<DummyTJ>(TJManager.system);
		Assert.IsType<DummyCB>(CBManager.system);
		Assert.IsType<DummyFAA>(FAAManager.system);
		Assert.IsType<DummyVGL>(VGLManager.system);
		Assert.IsType<DummyAMA>(AMAManager.system);
		Assert.IsType<Common.DummyUAds>(Common.UAdsManager.system);
		Assert.IsType<DummyIAP>(IAPManager.system);
		Assert.IsType<DummySocialGaming>(SocialGamingManager.system);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnUnpaidPurchaseReachesTheGameAsAFailure()
	{
		GameObject go = Services(false);
		// The results are nullable so that a callback that never ran shows up as null rather than
		// as a default result.
		IAP.PurchaseResult? fromAction = null, fromEvent = null;
		go.GetComponent<IAPManager>().onPurchase.AddListener((result, error, transaction) => fromEvent = result);

		// Purchase only accepts the request. The result reaches the action and the onPurchase
		// event after the following Run, and it is Failed because GoogleIAB.testPays is left false
		// here.
		Assert.True(IAPManager.system.Purchase(new IAP.Product { id = "wbsd.iap.tokens.1" }, (result, error, transaction) => fromAction = result));
		Host.Run(0.2f);

		Assert.Equal(IAP.PurchaseResult.Failed, fromAction);
		Assert.Equal(IAP.PurchaseResult.Failed, fromEvent);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void InterstitialCascadeFallsThroughToTheProviderWithAnAd()
	{
		Services(false);
		// Turns on the three interstitial providers. Amazon then loads an ad, so that by the time
		// of the show it is the only provider holding one.
		SetPlayerProgress("ChartboostInterstitialOn", 1);
		SetPlayerProgress("AmazonInterstitialOn", 1);
		SetPlayerProgress("FacebookInterstitialOn", 1);
		AMAManager.system.LoadInterstitial();
		var cascade = new GameObject("cascade").AddComponent<InterstitialCascade>();
		Host.Run(0.2f);
		// From Start the search goes Facebook (none in the scene), Chartboost (nothing cached), then Amazon.
		FieldInfo next = typeof(InterstitialCascade).GetField("nextAdToPlay", BindingFlags.NonPublic | BindingFlags.Instance);
		// Sets nextAdToPlay to enum value 0, so the search starts at the beginning of the order
		// described above.
		next.SetValue(cascade, Enum.ToObject(next.FieldType, 0));
		bool played = false;
		cascade.SetInterstitialOnCompleteAction(() => played = true);

		Assert.False(CBManager.system.IsInterstitialCached("MainMenu"));
		Assert.True(cascade.ShowAnInterstitialAd());
		Assert.True(AMAManager.system.isShowingInterstitial);
		Assert.False(CBManager.system.isShowingInterstitial);
		// The completion action set earlier only fires after the ad finishes, which happens during
		// this run.
		Host.Run(0.2f);
		Assert.True(played);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void VideoAdCascadeFallsThroughToTheProviderWithAnAd()
	{
		Services(false);
		// The other three providers get priority 1 and Unity gets 0, so Unity is not the one
		// expected to play.
		SetPlayerProgress("VungleRewardedAdsPriority", 1);
		SetPlayerProgress("ChartboostRewardedAdsPriority", 1);
		SetPlayerProgress("TapjoyRewardedAdsPriority", 1);
		SetPlayerProgress("UnityRewardedAdsPriority", 0);
		PlayerProgress.SetVideoAdvertStartPoint(0);
		// Tapjoy is initialised and asked for the rewarded placement before the cascade is
		// created, so it holds content when the search reaches it.
		TJManager.system.Init();
		Host.Run(0.2f);
		TJManager.system.RequestPlacement("Rewarded Video");
		var cascade = new GameObject("cascade").AddComponent<VideoAdCascade>();
		Host.Run(0.2f);

		// From Start the search goes Vungle (never has an ad), Chartboost (nothing cached), then Tapjoy.
		Assert.False(CBManager.system.IsRewardedVideoCached("Rewarded Video"));
		Assert.True(cascade.ShowAVideoAd());
		Assert.True(TJManager.system.isShowingPlacement);
		Assert.False(CBManager.system.isShowingRewardedVideo);
		Assert.Empty(Host.errors);
	}
}
