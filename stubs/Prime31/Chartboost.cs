// Stand-in for Prime31's Chartboost plugin for Android: a cache request is filled a frame later, and a shown
// ad closes a frame after it is shown (a rewarded video completes with a reward of 1 first).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroidManager
	{
		public static Action<string> didCacheInterstitialEvent;
		public static Action<string, string> didFailToCacheInterstitialEvent;
		public static Action<string, string> didFinishInterstitialEvent;
		public static Action<string> didCacheMoreAppsEvent;
		public static Action<string, string> didFailToCacheMoreAppsEvent;
		public static Action<string, string> didFinishMoreAppsEvent;
		public static Action<string> didCacheRewardedVideoEvent;
		public static Action<string, string> didFailToLoadRewardedVideoEvent;
		public static Action<string, string> didFinishRewardedVideoEvent;
		public static Action<int> didCompleteRewardedVideoEvent;
	}

	public static class ChartboostAndroid
	{
		static readonly HashSet<string> cached = new HashSet<string>();

		// A new session starts with nothing cached.
		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			cached.Clear();
		}

		/// <summary>
		/// Caching always succeeds a frame later here, so the failure events are never raised,
		/// unlike the real SDK.
		/// </summary>
		static void Cache(string key, Action cachedEvent)
		{
			SdkLater.Run(() => { cached.Add(key); cachedEvent(); });
		}

		static void Show(string key, string what, Action finished)
		{
			cached.Remove(key);
			Debug.Log("Chartboost: " + what + " shown");
			SdkLater.Run(() => { Debug.Log("Chartboost: " + what + " closed"); finished(); });
		}

		public static void cacheInterstitial(string location) { Cache("i:" + location, () => ChartboostAndroidManager.didCacheInterstitialEvent?.Invoke(location)); }
		public static bool hasCachedInterstitial(string location) { return cached.Contains("i:" + location); }
		public static void showInterstitial(string location) { Show("i:" + location, "interstitial at " + location, () => ChartboostAndroidManager.didFinishInterstitialEvent?.Invoke(location, "close")); }

		public static void cacheMoreApps(string location) { Cache("m:" + location, () => ChartboostAndroidManager.didCacheMoreAppsEvent?.Invoke(location)); }
		public static bool hasCachedMoreApps(string location) { return cached.Contains("m:" + location); }
		public static void showMoreApps(string location) { Show("m:" + location, "more apps at " + location, () => ChartboostAndroidManager.didFinishMoreAppsEvent?.Invoke(location, "close")); }

		public static void cacheRewardedVideo(string location) { Cache("v:" + location, () => ChartboostAndroidManager.didCacheRewardedVideoEvent?.Invoke(location)); }
		public static bool hasCachedRewardedVideo(string location) { return cached.Contains("v:" + location); }
		public static void showRewardedVideo(string location)
		{
			Show("v:" + location, "rewarded video at " + location, () => { ChartboostAndroidManager.didCompleteRewardedVideoEvent?.Invoke(1); ChartboostAndroidManager.didFinishRewardedVideoEvent?.Invoke(location, "close"); });
		}
	}
}
