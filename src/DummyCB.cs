/*
 * Stands in for CBSystem when the selected Chartboost config is disabled: every method does
 * nothing or returns false, and none calls the BEGIN or END helpers, so no completion action runs
 * and CBManager.config may be null.
 */
using UnityEngine;
using System;

/// <summary>
/// Dummy (do nothing) Chartboost.
/// </summary>

public class DummyCB : CBSystem
{

    #region init

    public DummyCB()
        : base()
    {
    }

    public override void Init(string appId, string appSignature)
    {
    }

    /// <summary>
    /// onCompletionAction is dropped, so a caller waiting on a cache result never receives one.
    /// </summary>
    public override void CacheInterstitial(string location, Action<bool, string> onCompletionAction)
    {
    }

    public override bool IsInterstitialCached(string location)
    {
        return false;
    }

    public override bool ShowInterstitial(string location, Action onCompletionAction)
    {
        return false;
    }

    public override void CacheMoreApps(Action<bool> onCompletionAction)
    {
    }

    public override void ShowMoreApps(Action onCompletionAction)
    {
    }

    public override void CacheRewardedVideo(string location, Action<bool, string> onCompletionAction)
    {
    }

    public override bool IsRewardedVideoCached(string location)
    {
        return false;
    }

    public override bool ShowRewardedVideo(string location, Action<int> onCompletionAction)
    {
        return false;
    }
    #endregion
}
