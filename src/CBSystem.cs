/*
 * Defines the ad interface every Chartboost backend exposes and the bookkeeping they share. The
 * virtual methods default to doing nothing or returning false, so a subclass overrides only what
 * its platform supports. Subclasses wrap each operation in a BEGIN/END helper pair: BEGIN stores
 * the caller's completion action and raises the matching caching or showing flag, and END, called
 * from the plugin's callback, lowers the flag and invokes the stored action. Every helper reads
 * CBManager.config, so they may only run once a non-null config has been selected.
 */
using UnityEngine;
using System;

/// <summary>
/// Chartboost system abstract
/// </summary>

public abstract class CBSystem : MonoBehaviour
{
    #region completion actions

    /// <summary>
    /// One stored action per operation kind: a second BEGIN before END replaces the first caller's
    /// action, and only the latest is invoked.
    /// </summary>
    Action<bool, string> _cacheInterstitialAction;
    Action _showInterstitialAction;

    Action<bool> _cacheMoreAppsAction;
    Action _showMoreAppsAction;

    Action<bool, string> _cacheRewardedVideoAction;
    Action<int> _showRewardedVideoAction;
    #endregion


    #region properties

    public bool isCachingInterstitial { get; private set; }
    public bool isShowingInterstitial { get; private set; }
    public bool isCachingMoreApps { get; private set; }
    public bool isShowingMoreApps { get; private set; }
    public bool isCachingRewardedVideo { get; private set; }
    public bool isShowingRewardedVideo { get; private set; }
	/// <summary>
	/// Compares the exact runtime type, so a class derived from DummyCB would report false.
	/// </summary>
	public bool isDummy { get { return GetType() == typeof(DummyCB); } }
    #endregion

    
    #region MonoBehaviour

    /// <summary>
    /// Only the interstitial and more-apps flags are reset here; the rewarded-video flags keep
    /// their default false.
    /// </summary>
    protected virtual void Awake()
    {
        isShowingInterstitial = false;
        isCachingInterstitial = false;
        isShowingMoreApps = false;
        isCachingMoreApps = false;
    }

    protected virtual void OnDestroy()
    {
    }

    #endregion


    #region virtual interface
    

    public virtual void Init(string appId, string appSignature)
    {
    }

    /// <summary>
    /// The default ignores the request and never calls onCompletionAction.
    /// </summary>
    public virtual void CacheInterstitial(string location, Action<bool, string> onCompletionAction = null)
    {
    }

    public virtual bool IsInterstitialCached(string location)
    {
        return false;
    }

    /// <summary>
    /// Returning false tells the caller nothing was shown; the default never calls
    /// onCompletionAction.
    /// </summary>
    public virtual bool ShowInterstitial(string location, Action onCompletionAction)
    {
        return false;
    }

    public virtual void CacheMoreApps(Action<bool> onCompletionAction)
    {
    }

    public virtual bool IsMoreAppsCached()
    {
        return false;
    }

    public virtual void ShowMoreApps(Action onCompletionAction)
    {
    }

    public virtual void CacheRewardedVideo(string location, Action<bool, string> onCompletionAction = null)
    {
    }

    public virtual bool IsRewardedVideoCached(string location)
    {
        return false;
    }

    public virtual bool ShowRewardedVideo(string location, Action<int> onCompletionAction)
    {
        return false;
    }


    #endregion


    #region helpers
   
    protected void INIT(string appId, string appSignature)
    {
        if (CBManager.config.debugLogging)
        {
        }
    }

    protected void CACHE_INTERSTITIAL_BEGIN(string location, Action<bool, string> action)
    {
        if (CBManager.config.debugLogging)
        {
        }

        if (isCachingInterstitial)
        {
        }

        if (IsInterstitialCached(location))
        {
        }

        // Stored even when null; END checks for null before invoking it.
        _cacheInterstitialAction = action;

        isCachingInterstitial = true;
    }

    protected void CACHE_INTERSTITIAL_END(bool success, string location)
    {
        if (CBManager.config.debugLogging)
        {
        }

        // The flag is lowered before the action runs, so an action that calls
        // CACHE_INTERSTITIAL_BEGIN again leaves the flag set rather than having it cleared
        // afterwards.
        isCachingInterstitial = false;

        if (_cacheInterstitialAction != null)
        {
            _cacheInterstitialAction(success, location);
        }
    }
    protected void SHOW_INTERSTITIAL_BEGIN(string location, Action action)
    {
        if (CBManager.config.debugLogging)
        {
        }

        if (isShowingInterstitial)
        {
        }

        _showInterstitialAction = action;

        isShowingInterstitial = true;
    }
    protected void SHOW_INTERSTITIAL_END()
    {
        if (CBManager.config.debugLogging)
        {
        }

        isShowingInterstitial = false;

        if (_showInterstitialAction != null)
        {
            _showInterstitialAction();
        }
    }

    protected void CACHE_MORE_APPS_BEGIN(Action<bool> action)
    {
        if (CBManager.config.debugLogging)
        {
        }

        if (isCachingMoreApps)
        {
        }


        _cacheMoreAppsAction = action;

        isCachingMoreApps = true;
    }
    protected void CACHE_MORE_APPS_END(bool success)
    {
        if (CBManager.config.debugLogging)
        {
        }

        isCachingMoreApps = false;

        if (_cacheMoreAppsAction != null)
        {
            _cacheMoreAppsAction(success);
        }
    }
    protected void SHOW_MORE_APPS_BEGIN(Action action)
    {
        if (CBManager.config.debugLogging)
        {
        }

        if (isShowingMoreApps)
        {
        }

        _showMoreAppsAction = action;

        isShowingMoreApps = true;
    }
    protected void SHOW_MORE_APPS_END()
    {
        if (CBManager.config.debugLogging)
        {
        }

        isShowingMoreApps = false;

        if (_showMoreAppsAction != null)
        {
            _showMoreAppsAction();
        }
    }
    protected void CACHE_REWARDED_VIDEO_BEGIN(string location, Action<bool, string> action)
    {
        if (CBManager.config.debugLogging)
        {
        }

        _cacheRewardedVideoAction = action;

        isCachingRewardedVideo = true;
    }

    protected void CACHE_REWARDED_VIDEO_END(bool success, string location)
    {
        if (CBManager.config.debugLogging)
        {
        }

        isCachingRewardedVideo = false;

        if (_cacheRewardedVideoAction != null)
        {
            _cacheRewardedVideoAction(success, location);
        }

    }
    protected void SHOW_REWARDED_VIDEO_BEGIN(string location, Action<int> action)
    {
        if (CBManager.config.debugLogging)
        {
        }

        _showRewardedVideoAction = action;

        isShowingRewardedVideo = true;
    }
    /// <summary>
    /// The reward is passed through unchanged; in CommonCB it is 0 unless a completion event
    /// reported a value.
    /// </summary>
    protected void SHOW_REWARDED_VIDEO_END(int reward)
    {
        if (CBManager.config.debugLogging)
        {
        }

        isShowingRewardedVideo = false;

        if (_showRewardedVideoAction != null)
        {
            _showRewardedVideoAction(reward);
        }
    }
    #endregion
}
