/*
 * Base class for ad backends. Its virtual methods return false or do nothing, and subclasses
 * override them, bracketing each asynchronous ad operation with the protected BEGIN and END calls.
 * A BEGIN call stores the caller's completion callback and raises the matching loading or showing
 * flag. The matching END call lowers the flag, takes the stored callback, clears it and invokes
 * it. Only one callback per kind is kept, and settings must be assigned before these helpers run,
 * since each reads settings.infoLogging.
 */
using System;
//
using UnityEngine;

#pragma warning disable 0414

public abstract class AMASystem : MonoBehaviour
{
    private Action<bool> _loadBannerAction;
    private Action<bool> _loadInterstitialAction;
    private Action _showInterstitialAction;

    //--------------------
    // ACCESSORS
    //--------------------

    public bool isLoadingBanner { get; private set; }
    public bool isShowingBanner { get; private set; }
    public bool isLoadingInterstitial { get; private set; }
    public bool isShowingInterstitial { get; private set; }

    public bool isDummy
    {
        // Exact type comparison, so a class derived from DummyAMA would report false.
        get { return this.GetType() == typeof(DummyAMA); }
    }

    public AMAManager.Settings settings { get; set; }

    //--------------------
    // UNITY
    //--------------------

    protected virtual void Awake()
    {
        // Subclasses that override Awake should call this base version to keep the four flags
        // cleared at start.
        isShowingInterstitial = isLoadingInterstitial = isShowingBanner = isLoadingBanner = false;
    }

    //--------------------
    // METHODS
    //--------------------

    public virtual void Init()
    {

    }

    /// <summary>
    /// The base version returns false and never invokes the callback, so callers get no completion
    /// for a backend that does not override it.
    /// </summary>
    public virtual bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction)
    {
        return false;
    }

    public virtual bool RemoveBanner()
    {
        return false;
    }

    public virtual bool LoadInterstitial(Action<bool> onCompletionAction = null)
    {
        return false;
    }

    public virtual bool IsInterstitialLoaded()
    {
        return false;
    }

    public virtual bool ShowInterstitial(Action onCompletionAction)
    {
        return false;
    }

    //--------------------
    // AMA CALLBACKS
    //--------------------

    protected void INIT()
    {
        if (settings.infoLogging)
        {
        }
    }

    //---
    // BANNER

    protected void LOAD_AND_SHOW_BANNER_BEGIN(AMA.BannerPosition position, Action<bool> action)
    {
        if (settings.infoLogging)
        {
        }
        // A callback still pending from an earlier load is replaced here and will never run.
        _loadBannerAction = action;
        isLoadingBanner = true;
        // Showing is cleared while a load is in progress; END then sets it to the load's success.
        isShowingBanner = false;
    }

    protected void LOAD_AND_SHOW_BANNER_END(bool success)
    {
        if (settings.infoLogging)
        {
        }
        isLoadingBanner = false;
        isShowingBanner = success;
        // Cleared before the callback, so a load the callback starts keeps its own.
        Action<bool> action = _loadBannerAction;
        _loadBannerAction = null;
        if (action != null)
        {
            action(success);
        }
    }

    protected void REMOVE_BANNER()
    {
        if (settings.infoLogging)
        {
        }
        // Only the showing flag changes; a pending load callback stays stored.
        isShowingBanner = false;
    }

    //---
    // INTERSTITIAL

    protected void LOAD_INTERSTITIAL_BEGIN(Action<bool> action)
    {
        if (settings.infoLogging)
        {
        }
        // As with banners, a second BEGIN before END overwrites the first caller's callback.
        _loadInterstitialAction = action;
        isLoadingInterstitial = true;
    }

    protected void LOAD_INTERSTITIAL_END(bool success)
    {
        if (settings.infoLogging)
        {
        }
        // isShowingInterstitial is untouched by loading; showing has its own BEGIN and END pair.
        isLoadingInterstitial = false;
        // Example: a successful load invokes the stored callback once with true; a second END then
        // finds null and calls nothing.
        Action<bool> action = _loadInterstitialAction;
        _loadInterstitialAction = null;
        if (action != null)
        {
            action(success);
        }
    }

    protected void SHOW_INTERSTITIAL_BEGIN(Action action)
    {
        if (settings.infoLogging)
        {
        }
        _showInterstitialAction = action;
        isShowingInterstitial = true;
    }

    protected void SHOW_INTERSTITIAL_END()
    {
        if (settings.infoLogging)
        {
        }
        // The flag and the callback are cleared before the callback runs, so the callback can
        // start another interstitial.
        isShowingInterstitial = false;
        Action action = _showInterstitialAction;
        _showInterstitialAction = null;
        if (action != null)
        {
            action();
        }
    }
}
