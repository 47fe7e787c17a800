/*
 * Caches Chartboost interstitials, more-apps pages and rewarded videos through the Prime31 Android
 * plugin's static events, and shows rewarded videos; interstitial and more-apps display are left
 * to subclasses such as AndroidCB. Each cache request calls the BEGIN helper, subscribes a success
 * and a failure handler, and then asks the plugin to cache. Whichever handler fires first
 * unsubscribes both through a shared done action and then calls END with the result.
 */
using UnityEngine;
using System;

using Prime31;

/// <summary>
/// Common CB to be extended.
/// </summary>

public abstract class CommonCB : CBSystem
{

    #region init

    protected CommonCB()
        : base()
    {
    }
    public override void Init(string appId, string appSignature)
    {
    }

    #endregion

    #region actions
    public override void CacheInterstitial(string location, Action<bool, string> onCompletionAction)
    {
        CACHE_INTERSTITIAL_BEGIN(location, onCompletionAction);

        // Declared null first because the handlers and done refer to each other; it is assigned
        // before the plugin call, so it is set when any event arrives.
        Action done = null;

        Action<string> onCached = (string loc) => {
            done();

            CACHE_INTERSTITIAL_END(true, loc);
        };

        Action<string, string> onFailed = (string loc, string error) => {
            done();

            CACHE_INTERSTITIAL_END(false, loc);
        };

        done =  () => {
            ChartboostAndroidManager.didCacheInterstitialEvent -= onCached;
            ChartboostAndroidManager.didFailToCacheInterstitialEvent -= onFailed;
        };

        ChartboostAndroidManager.didCacheInterstitialEvent += onCached;
        ChartboostAndroidManager.didFailToCacheInterstitialEvent += onFailed;

        // The handlers are subscribed before this call so an event raised during it is not missed.
        ChartboostAndroid.cacheInterstitial(location);
    }

    public override bool IsInterstitialCached(string location)
    {
        return (ChartboostAndroid.hasCachedInterstitial(location));
    }

    public override bool ShowInterstitial(string location, Action onCompletionAction)
    {
        return false;
    }

    public override void CacheMoreApps(Action<bool> onCompletionAction)
    {
        CACHE_MORE_APPS_BEGIN(onCompletionAction);

        Action done = null;

        Action<string> onCached = (string loc) => {
            done();
            
            CACHE_MORE_APPS_END(true);
        };

        Action<string, string> onFailed = (string loc, string error) => {
            done();
            
            CACHE_MORE_APPS_END(false);
        };

        done =  () => {
            ChartboostAndroidManager.didCacheMoreAppsEvent -= onCached;
            ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= onFailed;
        };

        ChartboostAndroidManager.didCacheMoreAppsEvent += onCached;
        ChartboostAndroidManager.didFailToCacheMoreAppsEvent += onFailed;

        // All more-apps calls use the same "None" location, so IsMoreAppsCached checks what this
        // call cached.
        ChartboostAndroid.cacheMoreApps("None");
    }

    public override bool IsMoreAppsCached()
    {
        return (ChartboostAndroid.hasCachedMoreApps("None"));
    }

    public override void ShowMoreApps(Action onCompletionAction)
    {
    }

    public override void CacheRewardedVideo(string location, Action<bool, string> onCompletionAction)
    {
        CACHE_REWARDED_VIDEO_BEGIN(location, onCompletionAction);

        Action done = null;

        Action<string> onCached = (string loc) => {
            done();
            
            CACHE_REWARDED_VIDEO_END(true, loc);
        };

        Action<string, string> onFailed = (string loc, string error) => {
            done();
            
            CACHE_REWARDED_VIDEO_END(false, loc);
        };

        done =  () => {
            ChartboostAndroidManager.didCacheRewardedVideoEvent -= onCached;
            // Failure comes through didFailToLoadRewardedVideoEvent, while success uses
            // didCacheRewardedVideoEvent.
            ChartboostAndroidManager.didFailToLoadRewardedVideoEvent -= onFailed;
        };

        ChartboostAndroidManager.didCacheRewardedVideoEvent += onCached;
        ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += onFailed;

        ChartboostAndroid.cacheRewardedVideo(location);
    }

    public override bool IsRewardedVideoCached(string location)
    {
        return (ChartboostAndroid.hasCachedRewardedVideo(location));
    }

    public override bool ShowRewardedVideo(string location, Action<int> onCompletionAction)
    {
        // Returns false with no state change when nothing is cached for location.
        if (IsRewardedVideoCached(location))
        {

            SHOW_REWARDED_VIDEO_BEGIN(location, onCompletionAction);

            Action done = null;

            // Set by onComplete and read when the video closes; a close without a completion event
            // gives the caller 0.
            int reward = 0;

            Action<int> onComplete = (int r) => {
                reward = r;
            };

            Action<string, string> onFinished = (string loc, string s) => {
                // Finish events other than "close" are ignored and leave both handlers subscribed,
                // so a reward reported after them is still recorded.
                if (s == "close")
                {
                    done();

                    SHOW_REWARDED_VIDEO_END(reward);
                }
            };

            done =  () => {
                ChartboostAndroidManager.didCompleteRewardedVideoEvent -= onComplete;
                ChartboostAndroidManager.didFinishRewardedVideoEvent -= onFinished;
            };

            ChartboostAndroidManager.didCompleteRewardedVideoEvent += onComplete;
            ChartboostAndroidManager.didFinishRewardedVideoEvent += onFinished;

            ChartboostAndroid.showRewardedVideo(location);

            return true;
        }
        return false;
    }
    #endregion
}
