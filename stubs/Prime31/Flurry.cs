// Stand-in for Prime31's Flurry analytics and ads plugin for Android: analytics keep what they log; an ad space
// is filled a frame after it is fetched, and a displayed ad keeps its shown state until removed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum FlurryAdPlacement { BannerTop, BannerBottom, BannerCenter, FullScreen }

	public static class FlurryAnalytics
	{
		public static string apiKey;
		public static string userId;
		public static int age;
		public static readonly List<KeyValuePair<string, Dictionary<string, string>>> loggedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public static void startSession(string apiKey, bool enableCrashReporting) { FlurryAnalytics.apiKey = apiKey; }
		public static void setUserID(string userId) { FlurryAnalytics.userId = userId; }
		public static void setAge(int age) { FlurryAnalytics.age = age; }
		public static void logEvent(string eventName, bool isTimed) { logEvent(eventName, null, isTimed); }
		/// <summary>
		/// Does nothing in this stub, and isTimed is ignored, so no event is ever timed.
		/// </summary>
		public static void endTimedEvent(string eventName) { }

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			Debug.Log("Flurry: event " + eventName + " " + SdkLog.Params(parameters));
			loggedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
		}
	}

	public static class FlurryAndroidManager
	{
		public static Action<string> spaceDidReceiveAdEvent;
		public static Action<string> spaceDidFailToReceiveAdEvent;
		public static Action<string> adAvailableForSpaceEvent;
		public static Action<string> adNotAvailableForSpaceEvent;
		public static Action<string> onAdClosedEvent;
		public static Action<string> onRenderFailedEvent;
		public static Action<string> onVideoCompletedEvent;
	}

	public static class FlurryAds
	{
		static readonly HashSet<string> fetched = new HashSet<string>();
		public static readonly HashSet<string> displayed = new HashSet<string>();

		public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement adSize)
		{
			// Every fetch succeeds here, so the failure event is never raised, and the ad size is
			// ignored.
			SdkLater.Run(() => { fetched.Add(adSpace); FlurryAndroidManager.spaceDidReceiveAdEvent?.Invoke(adSpace); });
		}

		public static void checkIfAdIsAvailable(string adSpace, FlurryAdPlacement adSize, long timeout)
		{
			bool available = fetched.Contains(adSpace);
			SdkLater.Run(() => (available ? FlurryAndroidManager.adAvailableForSpaceEvent : FlurryAndroidManager.adNotAvailableForSpaceEvent)?.Invoke(adSpace));
		}

		public static void displayAd(string adSpace, FlurryAdPlacement adSize, long timeout)
		{
			Debug.Log("Flurry: ad shown in " + adSpace);
			fetched.Remove(adSpace);
			displayed.Add(adSpace);
		}

		public static void removeAd(string adSpace)
		{
			Debug.Log("Flurry: ad removed from " + adSpace);
			displayed.Remove(adSpace);
		}
	}
}
