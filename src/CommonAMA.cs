/*
 * Implements banner and interstitial ads on the Amazon Mobile Ads plugin for subclasses such as
 * iOSAMA. Init passes the application key and the logging, testing and geolocation switches from
 * settings to the plugin and registers listeners for its ad events. Each load or show starts a
 * coroutine that calls the matching BEGIN helper, clears a done flag and yields each frame until a
 * listener, matched on the ad's type, calls the END helper and sets the flag back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.amazon.mas.cpt.ads;

/// <summary>
/// Common AMA to be extended.
/// </summary>

public abstract class CommonAMA : AMASystem
{
    #region member
    // associated ad objects
    private Ad banner;
    private Ad interstitial;

    // completion flags
    bool doneLoadingBanner = true;
    /// <summary>
    /// Set false by a coroutine once its BEGIN has run and set true again by the listener that ends
    /// it; the coroutine polls it every frame.
    /// </summary>
    bool doneLoadingInterstitial = true;
    bool doneShowingInterstitial = true;
    #endregion


    #region init
    protected CommonAMA()
        : base()
    {
    }

    void Start()
    {
    }

    public override void Init()
    {
        INIT();

        // set the application key
        ApplicationKey ak = new ApplicationKey();
        ak.StringValue = settings.key;
        AmazonMobileAdsImpl.Instance.SetApplicationKey(ak);

        // set logging
        ShouldEnable se1 = new ShouldEnable();
        // Plugin logging needs both the setting and a debug build: amazonLogging true in a release
        // build gives false.
        se1.BooleanValue = settings.amazonLogging && Debug.isDebugBuild;
        AmazonMobileAdsImpl.Instance.EnableLogging(se1);

        // set testing
        ShouldEnable se2 = new ShouldEnable();
        se2.BooleanValue = settings.testAds;
        AmazonMobileAdsImpl.Instance.EnableTesting(se2);

        // set location
        ShouldEnable se3 = new ShouldEnable();
        se3.BooleanValue = settings.locationEnabled;
        AmazonMobileAdsImpl.Instance.EnableGeoLocation(se3);

        // add listeners
        AmazonMobileAdsImpl.Instance.AddAdLoadedListener(OnAdLoaded);
        AmazonMobileAdsImpl.Instance.AddAdFailedToLoadListener(OnAdFailedToLoad);
        AmazonMobileAdsImpl.Instance.AddAdDismissedListener(OnAdDismissed);
        AmazonMobileAdsImpl.Instance.AddAdCollapsedListener(OnAdCollapsed);
        AmazonMobileAdsImpl.Instance.AddAdExpandedListener(OnAdExpanded);
        AmazonMobileAdsImpl.Instance.AddAdResizedListener(OnAdResized);

    }
    #endregion


    #region actions
    public override bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction)
    {
        // StartCoroutine runs the coroutine up to its first yield before returning, so BEGIN has
        // run and the banner has been requested when this returns true; the outcome arrives later
        // through onCompletionAction.
        StartCoroutine(LoadAndShowBannerCR(position, onCompletionAction));
        return true;
    }

    /// <summary>
    /// Returns false when no banner was loaded or it was already removed; otherwise closes the
    /// banner and drops the reference, so a second call returns false.
    /// </summary>
    public override bool RemoveBanner()
    {
        if (banner != null)
        {
            REMOVE_BANNER();

            // remove from screen
            AmazonMobileAdsImpl.Instance.CloseFloatingBannerAd(banner);
            banner = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false without calling onCompletionAction when an interstitial is already ready,
    /// creation returns null, or the plugin reports that loading did not start.
    /// </summary>
    public override bool LoadInterstitial(Action<bool> onCompletionAction)
    {
        if (!IsInterstitialLoaded())
        {
            interstitial = AmazonMobileAdsImpl.Instance.CreateInterstitialAd();
            if (interstitial == null)
                return false;
            LoadingStarted ls = AmazonMobileAdsImpl.Instance.LoadInterstitialAd();
            if (ls.BooleanValue)
            {
                StartCoroutine(LoadInterstitialCR(onCompletionAction));
                return true;
            }
        }
        return false;
    }

    public override bool IsInterstitialLoaded()
    {
        bool result = (AmazonMobileAdsImpl.Instance.IsInterstitialAdReady().BooleanValue);
        return result;
    }

    /// <summary>
    /// If no interstitial is ready or the plugin reports it was not shown, this returns false and
    /// onCompletionAction is never stored.
    /// </summary>
    public override bool ShowInterstitial(Action onCompletionAction)
    {
        if (IsInterstitialLoaded())
        {
            AdShown isShown = AmazonMobileAdsImpl.Instance.ShowInterstitialAd();
            if (isShown.BooleanValue)
            {
                StartCoroutine(ShowInterstitialCR(onCompletionAction));
                return true;
            }
        }
        return false;
    }

    IEnumerator LoadAndShowBannerCR(AMA.BannerPosition position, Action<bool> onCompletionAction)
    {
        LOAD_AND_SHOW_BANNER_BEGIN(position, onCompletionAction);

        doneLoadingBanner = false;

        Placement placement = new Placement();
        // Any position other than Bottom docks the banner at the top; either way it is centred and
        // sized to the ad.
        if (position == AMA.BannerPosition.Bottom) {
            placement.Dock = Dock.BOTTOM;
        }
        else {
            placement.Dock = Dock.TOP;
        }
        placement .HorizontalAlign = HorizontalAlign.CENTER;
        placement.AdFit = AdFit.FIT_AD_SIZE;

        banner = AmazonMobileAdsImpl.Instance.CreateFloatingBannerAd(placement);
        AmazonMobileAdsImpl.Instance.LoadAndShowFloatingBannerAd(banner);

        // wait until done
        while (!doneLoadingBanner)
            yield return null;
    }


    IEnumerator LoadInterstitialCR(Action<bool> onCompletionAction)
    {
        LOAD_INTERSTITIAL_BEGIN(onCompletionAction);

        doneLoadingInterstitial = false;

        // wait until done
        while (!doneLoadingInterstitial)
            yield return null;
    }

    IEnumerator ShowInterstitialCR(Action onCompletionAction)
    {
        SHOW_INTERSTITIAL_BEGIN(onCompletionAction);

        doneShowingInterstitial = false;

        // wait until done
        while (!doneShowingInterstitial)
            yield return null;
    }

    // callbacks
    void OnAdLoaded(Ad ad) {
        if (settings.infoLogging) {
        }

        // Floating ads end the banner operation and interstitials end the interstitial load, with
        // success true here and false in OnAdFailedToLoad.
        if (ad.AdType == AdType.FLOATING) {
            LOAD_AND_SHOW_BANNER_END(true);
            doneLoadingBanner = true;
        }

        if (ad.AdType == AdType.INTERSTITIAL) {
            LOAD_INTERSTITIAL_END(true);
            doneLoadingInterstitial = true;
        }

    }

    void OnAdFailedToLoad(Ad ad) {
        if (settings.infoLogging) {
        }

        if (ad.AdType == AdType.FLOATING) {
            LOAD_AND_SHOW_BANNER_END(false);
            doneLoadingBanner = true;
        }
        if (ad.AdType == AdType.INTERSTITIAL) {

            LOAD_INTERSTITIAL_END(false);
            doneLoadingInterstitial = true;
        }
    }

    void OnAdDismissed(Ad ad) {
        if (settings.infoLogging) {
        }

        // Only an interstitial dismissal ends a show, running the caller's action and releasing
        // ShowInterstitialCR.
        if (ad.AdType == AdType.INTERSTITIAL) {
            SHOW_INTERSTITIAL_END();
            doneShowingInterstitial = true;
        }
    }

    void OnAdCollapsed(Ad ad) {
        if (settings.infoLogging) {
        }
    }

    void OnAdExpanded(Ad ad) {
        if (settings.infoLogging) {
        }
    }

    void OnAdResized(AdPosition pos) {
        if (settings.infoLogging) {
        }
    }

    #endregion

}
