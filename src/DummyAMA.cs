/*
 * Stands in for AMASystem where ads are off: Init does nothing, and every action returns false
 * without calling its completion action.
 */
using UnityEngine;
using System;

/// <summary>
/// Dummy (do nothing) implementation of AMASystem.
/// </summary>

public class DummyAMA : AMASystem
{

    #region init

    public DummyAMA()
        : base()
    {
    }

    public override void Init()
    {
    }

    #endregion


    #region actions

    public override bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction)
    {
        return false;
    }

    /// <summary>
    /// Returns false like the other actions, since no banner can exist.
    /// </summary>
    public override bool RemoveBanner()
    {
        return false;
    }

    public override bool LoadInterstitial(Action<bool> onCompletionAction)
    {
        return false;
    }

    public override bool IsInterstitialLoaded()
    {
        return false;
    }

    public override bool ShowInterstitial(Action onCompletionAction)
    {
        return false;
    }

    #endregion
}
