// Stand-in for Facebook Audience Network for Unity (the parts src/AudienceNetwork does not hold): an ad loads a
// frame after LoadAd, a banner keeps its shown state, and a shown interstitial closes a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90 }

	public static class AdSettings
	{
		public static readonly List<string> testDevices = new List<string>();

		public static void AddTestDevice(string deviceIdHash)
		{
			testDevices.Add(deviceIdHash);
		}
	}

	public class AdView
	{
		public Action AdViewDidLoad;
		public Action<string> AdViewDidFailWithError;
		public bool isShown;

		public AdView(string placementId, AdSize size)
		{
		}

		public void Register(GameObject gameObject) { }
		public void LoadAd() { SdkLater.Run(() => AdViewDidLoad?.Invoke()); }
		public bool Show(double y) { Debug.Log("Audience Network: banner shown"); isShown = true; return true; }
		public void Dispose() { Debug.Log("Audience Network: banner closed"); isShown = false; }
	}

	public class InterstitialAd
	{
		public Action InterstitialAdDidLoad;
		public Action<string> InterstitialAdDidFailWithError;
		public Action InterstitialAdDidClose;

		public InterstitialAd(string placementId)
		{
		}

		public void Register(GameObject gameObject) { }
		public void LoadAd() { SdkLater.Run(() => InterstitialAdDidLoad?.Invoke()); }
		public bool Show()
		{
			Debug.Log("Audience Network: interstitial shown");
			SdkLater.Run(() => { Debug.Log("Audience Network: interstitial closed"); InterstitialAdDidClose?.Invoke(); });
			return true;
		}
	}

	public class NativeAd
	{
		public Action NativeAdWillLogImpression;

		public void executeOnMainThread(Action action)
		{
			action();
		}
	}
}

namespace AudienceNetwork.Utility
{
	// With a density of 1 a device-independent pixel is one screen pixel.
	public static class AdUtility
	{
		public static float width() { return Screen.width; }
		public static float height() { return Screen.height; }
		public static double convert(double deviceSize) { return deviceSize; }
	}
}
