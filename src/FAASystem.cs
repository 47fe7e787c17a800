/*
 * Abstract base for the ad and analytics backends. Its public virtual methods do nothing and
 * return false by default; subclasses override them and call the upper-case helpers around the
 * plugin work. BEGIN helpers store the caller's callback and mark the request as in progress. END
 * helpers clear that state first and then invoke the stored callback, so the isFetchingAd,
 * isCheckingAd and isShowingAd flags are already false inside the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using FAA;

public abstract class FAASystem : MonoBehaviour
{
    #region Data
    protected Ads       _ads;
    protected bool      _analytics      = true;
    #endregion


    #region Actions
    /// <summary>
    /// One callback slot per request kind: starting a second fetch, check or show before the first
    /// ends replaces the earlier callback, and only the newer one is called.
    /// </summary>
    System.Action<bool, string> _fetchAction;
    System.Action<bool, string> _checkAction;
    System.Action<bool, string> _showAction;
    System.Action<bool, int, string>    _videoAction;
    #endregion


    #region Properties
    public bool isFetchingAd    { get { return spaceBeingFetched != null; } }
    public bool isCheckingAd    { get { return spaceBeingChecked != null; } }
    /// <summary>
    /// Shared by fullscreen and video ads, so either kind sets and clears it.
    /// </summary>
    public bool isShowingAd     { get; private set; }

    public string spaceBeingFetched     { get; private set; }
    public string spaceBeingChecked     { get; private set; }
    #endregion


    /// <summary>
    /// Exact type comparison, so a subclass of DummyFAA would not count.
    /// </summary>
    public bool isDummy     { get { return GetType() == typeof(DummyFAA); } }

    #region MonoBehaviour
    protected virtual void Awake()
    {
        isShowingAd     = false;
        spaceBeingFetched = spaceBeingChecked = null;
    }

    protected virtual void OnDestroy()
    {
    }
    #endregion


    public virtual void Init(string key, Ads ads, bool analytics)
    {}
    
    public virtual void SetUserInfo(string id, int? age = null, string gender = null)
    {}
    
    public virtual void LogEvent(string eventName, EventParameters parameters, bool isTimed)
    {}
    
	public virtual void LogEvent(string eventName, System.Collections.Generic.Dictionary<string, string> parameters, bool isTimed)
	{}

    public virtual void EndTimedEvent(string eventName)
    {}
    
    public virtual bool FetchAd(string space, AdType type, System.Action<bool,string> onCompletionAction)
    {   return false;   }

    public virtual bool CheckAdAvailable(string space, AdType type, System.Action<bool,string> onCompletionAction)
    {   return false;   }
    
    public virtual bool ShowBannerAd(string space, AdType type)
    {   return false;   }
    
    public virtual bool ShowFullscreenAd(string space, System.Action<bool,string> onCompletionAction, bool isReward = false)
    {   return false;   }
    
    public virtual bool ShowVideoAd(string space, System.Action<bool, int, string> onCompletionAction)
    {   return false;   }
    
    public virtual bool RemoveAd(string space)
    {   return false;   }
    

    #region Implementations
    /// <summary>
    /// Init overrides must call this, or _analytics keeps its default of true.
    /// </summary>
    protected void INIT(string key, Ads ads, bool analytics)
    {
        _ads            = ads;
        _analytics      = analytics;
    }
    
    /// <summary>
    /// The logging, banner and remove helpers have empty bodies, so calling them changes no state.
    /// </summary>
    protected void SET_USER_INFO(string id, int? age, string gender)
    {
    }
    
    protected void LOG_EVENT(string eventName, EventParameters parameters, bool isTimed)
    {
    }
    
    protected void LOG_EVENT(string eventName, System.Collections.Generic.Dictionary<string,string> parameters, bool isTimed)
    {
    }

    protected void END_TIMED_EVENT(string eventName)
    {
    }
    

    protected void FETCH_AD_BEGIN(string space, AdType type, System.Action<bool,string> action)
    {
        _fetchAction        = action;

        spaceBeingFetched   = space;
    }
    
    /// <summary>
    /// Clears the flag before invoking the callback, so the callback can start a new fetch. The
    /// stored callback itself is kept and runs again if END is reached without a new BEGIN.
    /// </summary>
    protected void FETCH_AD_END(bool success, string s)
    {
        spaceBeingFetched = null;
        
        if(_fetchAction != null)
            _fetchAction(success, s);
    }
    
    
    protected void CHECK_AD_AVAILABLE_BEGIN(string space, AdType type, System.Action<bool,string> action)
    {
        _checkAction        = action;

        spaceBeingChecked   = space;
    }
    
    protected void CHECK_AD_AVAILABLE_END(bool success, string s)
    {
        spaceBeingChecked = null;
        
        if(_checkAction != null)
            _checkAction(success, s);
    }
    

    protected void SHOW_BANNER_AD(string space, AdType type)
    {
    }
    
    protected void SHOW_FULLSCREEN_AD_BEGIN(string space, System.Action<bool,string> action, bool isReward)
    {
        _showAction         = action;

        isShowingAd         = true;
    }
    
    protected void SHOW_FULLSCREEN_AD_END(bool success, string s)
    {
        isShowingAd = false;
        
        if(_showAction != null)
            _showAction(success, s);
    }
    
    protected void SHOW_VIDEO_AD_BEGIN(string space, System.Action<bool,int,string> action)
    {
        _videoAction        = action;

        isShowingAd         = true;
    }
    
    /// <summary>
    /// percentage comes from the subclass; AndroidFAA passes either 0 or 100.
    /// </summary>
    protected void SHOW_VIDEO_AD_END(bool success, int percentage, string s)
    {
        isShowingAd = false;
        
        if(_videoAction != null)
            _videoAction(success, percentage, s);
    }
    
    protected void REMOVE_AD(string space)
    {
    }
    #endregion
}
