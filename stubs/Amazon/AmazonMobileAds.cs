// Stand-in for Amazon Mobile Ads for Unity (com.amazon.mas.cpt.ads): an ad loads a frame after it is asked
// for, a floating banner keeps its shown state, and a shown interstitial is dismissed a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.amazon.mas.cpt.ads
{
	public enum AdType { FLOATING, INTERSTITIAL }
	public enum Dock { TOP, BOTTOM }
	public enum HorizontalAlign { CENTER }
	public enum AdFit { FIT_AD_SIZE }

	public class Ad { public AdType AdType { get; set; } }
	public class AdPosition { }
	public class Placement { public Dock Dock { get; set; } public HorizontalAlign HorizontalAlign { get; set; } public AdFit AdFit { get; set; } }
	public class ApplicationKey { public string StringValue { get; set; } }
	public class ShouldEnable { public bool BooleanValue { get; set; } }
	public class LoadingStarted { public bool BooleanValue { get; set; } }
	public class AdShown { public bool BooleanValue { get; set; } }
	public class IsReady { public bool BooleanValue { get; set; } }

	public class AmazonMobileAdsImpl
	{
		public static readonly AmazonMobileAdsImpl Instance = new AmazonMobileAdsImpl();

		public string applicationKey;
		public bool logging, testing, geoLocation;
		public Ad shownBanner;
		Ad interstitial;
		bool interstitialReady;
		readonly List<Action<Ad>> loaded = new List<Action<Ad>>(), dismissed = new List<Action<Ad>>();

		public void SetApplicationKey(ApplicationKey key) { applicationKey = key.StringValue; }
		public void EnableLogging(ShouldEnable enable) { logging = enable.BooleanValue; }
		public void EnableTesting(ShouldEnable enable) { testing = enable.BooleanValue; }
		public void EnableGeoLocation(ShouldEnable enable) { geoLocation = enable.BooleanValue; }

		public void AddAdLoadedListener(Action<Ad> listener) { loaded.Add(listener); }
		/// <summary>
		/// Dropped here, so failed loads, collapses, expansions and resizes are never reported,
		/// unlike the real SDK.
		/// </summary>
		public void AddAdFailedToLoadListener(Action<Ad> listener) { }
		public void AddAdDismissedListener(Action<Ad> listener) { dismissed.Add(listener); }
		public void AddAdCollapsedListener(Action<Ad> listener) { }
		public void AddAdExpandedListener(Action<Ad> listener) { }
		public void AddAdResizedListener(Action<AdPosition> listener) { }

		static void Fire(List<Action<Ad>> listeners, Ad ad)
		{
			foreach (Action<Ad> listener in listeners.ToArray())
				listener(ad);
		}

		/// <summary>
		/// The placement is ignored in this stub; nothing is docked or aligned.
		/// </summary>
		public Ad CreateFloatingBannerAd(Placement placement) { return new Ad { AdType = AdType.FLOATING }; }

		public LoadingStarted LoadAndShowFloatingBannerAd(Ad ad)
		{
			Debug.Log("Amazon Ads: banner shown");
			SdkLater.Run(() => { shownBanner = ad; Fire(loaded, ad); });
			return new LoadingStarted { BooleanValue = true };
		}

		public void CloseFloatingBannerAd(Ad ad)
		{
			Debug.Log("Amazon Ads: banner closed");
			if (shownBanner == ad)
				shownBanner = null;
		}

		public Ad CreateInterstitialAd()
		{
			interstitialReady = false;
			return interstitial = new Ad { AdType = AdType.INTERSTITIAL };
		}

		public LoadingStarted LoadInterstitialAd()
		{
			Ad ad = interstitial;
			SdkLater.Run(() => { interstitialReady = true; Fire(loaded, ad); });
			return new LoadingStarted { BooleanValue = true };
		}

		public IsReady IsInterstitialAdReady() { return new IsReady { BooleanValue = interstitialReady }; }

		public AdShown ShowInterstitialAd()
		{
			if (!interstitialReady)
				return new AdShown { BooleanValue = false };
			interstitialReady = false;
			Ad ad = interstitial;
			Debug.Log("Amazon Ads: interstitial shown");
			SdkLater.Run(() => { Debug.Log("Amazon Ads: interstitial closed"); Fire(dismissed, ad); });
			return new AdShown { BooleanValue = true };
		}
	}
}
