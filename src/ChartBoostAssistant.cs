/*
 * Singleton that forwards interstitial requests to InterstitialCascade, either right away with
 * banners suppressed or after a 0.8 second delay with a completion action registered first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dravevia;

using UnityEngine;
using Prime31;

public class ChartBoostAssistant : MonoBehaviour {

	public static ChartBoostAssistant instance {get;private set;}
	public ChartBoostAssistant()
	{
	}
		
	// Use this for initialization
	private void Awake()
	{
		instance = this;
	}

	void Start () 
	{
	}

	public IEnumerator ShowCBInterstitialAfterSmallDelay(Action onCompletionAction)
	{
		yield return new WaitForSeconds(0.8f);
		// The completion action is registered before the ad is requested, so it is in place when
		// the cascade runs.
		InterstitialCascade.instance.SetInterstitialOnCompleteAction(onCompletionAction);
		InterstitialCascade.instance.ShowAnInterstitialAd();
		yield return null;
	}

	public void NewShowInterstitial()
	{
		// Suppressing banners makes BannerAds remove its banner on the next Update and skip
		// loading new ones.
		PlayerProgress.setsuppressbanners (1);
		InterstitialCascade.instance.ShowAnInterstitialAd();
	}
}
