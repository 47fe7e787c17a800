/*
 * Declares the FAA enums and the event parameter type, then implements the Android FAASystem
 * backend on the FlurryAnalytics and FlurryAds plugin classes. Init records settings through INIT
 * and opens an analytics session; focus changes close and reopen that session once events have
 * been logged. Each ad request stores its callback through a base BEGIN helper and subscribes
 * space-filtered handlers to FlurryAndroidManager events. On the first matching event, it reports
 * through the matching END helper and unsubscribes its handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using FAA;

namespace FAA
{
	public enum Ads { None, Flurry }
	public enum AdType { BannerTop, BannerBottom, BannerCenter, Fullscreen }

	public class EventParameters : Dictionary<string, string>
	{
		/// <summary>
		/// Example: a single pair level=3 gives [FAA.EventParameters "level"-&gt;"3" ], with each
		/// pair padded by spaces.
		/// </summary>
		public override string ToString()
		{
			string s = "[FAA.EventParameters";
			
			foreach(var i in this)
			{
				s += string.Format(" \"{0}\"->\"{1}\" ", i.Key, i.Value);
			}
			
			s += "]";
			
			return s;
		}
		
		/// <summary>
		/// Lets integer values be added directly; they are stored as their ToString text.
		/// </summary>
		public void Add(string key, int val)
		{
			Add(key, val.ToString());
		}
	}
}

public class AndroidFAA : FAASystem
{
    /// <summary>
    /// Counts events logged since the last SubmitEvents; only a nonzero count lets losing focus end
    /// the session.
    /// </summary>
    int numQueuedEvends;

    protected override void Awake()
    {
        base.Awake();
        _sessionActive = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// INIT stores ads and analytics in the base fields. The _ads assignment below sets this
    /// class's own field, which hides the base one and is the field the ad methods test.
    /// </summary>
    public override void Init(string key, FAA.Ads ads, bool analytics)
    {
        INIT(key, ads, analytics);

        FlurryAnalytics.startSession(key, false);
        _key            = key;
        _ads            = ads;
        _sessionActive  = true;

        Toolbox.DeviceID.GetID();
    }
    
    public override void SetUserInfo(string id, int? age, string gender)
    {
        SET_USER_INFO(id, age, gender);

        if(id != null)
            FlurryAnalytics.setUserID(id);
            
        if(age != null)
            FlurryAnalytics.setAge(age.Value);
    }

	public override void LogEvent(string eventName, FAA.EventParameters parameters, bool isTimed)
	{
		// When analytics is off, the event is dropped before any plugin call or counting.
		if(!_analytics) return;
		
		LOG_EVENT(eventName, parameters, isTimed);

		if(parameters == null)
		{
			FlurryAnalytics.logEvent(eventName, isTimed);
		}
		else
		{
			// Copies the entries into a plain Dictionary before handing them to the plugin.
			Dictionary<string, string> converted = new System.Collections.Generic.Dictionary<string, string>(parameters);
			FlurryAnalytics.logEvent(eventName, converted, isTimed);
		}
		
        numQueuedEvends++;
	}
	
	public override void LogEvent(string eventName, System.Collections.Generic.Dictionary<string, string> parameters, bool isTimed)
	{
		if(!_analytics) return;
		
		LOG_EVENT(eventName, parameters, isTimed);
		
		if(parameters == null)
		{
			FlurryAnalytics.logEvent(eventName, isTimed);
		}
		else
		{
			FlurryAnalytics.logEvent(eventName, parameters, isTimed);
		}

        numQueuedEvends++;
	}

	public override void EndTimedEvent(string eventName)
	{
		if(!_analytics) return;
		
		END_TIMED_EVENT(eventName);

		FlurryAnalytics.endTimedEvent(eventName);

	}

    bool        _sessionActive       = false;
    /// <summary>
    /// Makes no plugin call. When events were logged, it marks the session inactive so the next
    /// focus gain starts a new one; with no logged events the session stays marked active.
    /// </summary>
    public void SubmitEvents()
    {
        if(numQueuedEvends > 0)
        {
            numQueuedEvends      = 0;

            _sessionActive       = false;
        }
    }

    string      _key;

    public void RestartSession()
    {
        if(!_sessionActive)
        {
            FlurryAnalytics.startSession(_key, false);
            _sessionActive = true;
        }
    }

    new FAA.Ads     _ads;

	/// <summary>
	/// Unity calls this on focus changes: gaining focus reopens a closed session, and losing focus
	/// goes through SubmitEvents.
	/// </summary>
	void OnApplicationFocus( bool state )
	{
		if(state)
        {
			RestartSession();
		}
        else
        {
            SubmitEvents();
        }
	}
	
	public override bool FetchAd(string space, FAA.AdType type, System.Action<bool,string> onCompletionAction)
	{
		if(_ads == Ads.None) return false;
		
		FETCH_AD_BEGIN(space, type, onCompletionAction);
                
        // Declared as null first so the handlers below can capture the variable; the unsubscribe
        // delegate is attached before any plugin event can fire.
        System.Action   cleanUp     = null;

        System.Action<string> onFail     = (s) =>
        {
            // Events for other spaces are ignored, so concurrent requests on different spaces do
            // not answer each other.
            if(s != space)      return;
            
            FETCH_AD_END(false, s);
            cleanUp();
        };
        System.Action<string> onSuccess     = (s) =>
        {
            if(s != space)      return;
            
            FETCH_AD_END(true, s);
            cleanUp();
        };
        cleanUp     += () =>
        {
            FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= onFail;
            FlurryAndroidManager.spaceDidReceiveAdEvent -= onSuccess;
        };

        FlurryAndroidManager.spaceDidFailToReceiveAdEvent += onFail;
        FlurryAndroidManager.spaceDidReceiveAdEvent += onSuccess;

        FlurryAds.fetchAdsForSpace(space, Convert(type));
        
	    return true;
	}
	
	public override bool CheckAdAvailable(string space, FAA.AdType type, System.Action<bool, string> onCompletionAction)
	{
		if(_ads == Ads.None) return false;
		
		CHECK_AD_AVAILABLE_BEGIN(space, type, onCompletionAction);

        System.Action   cleanUp     = null;

        System.Action<string> onFail     = (s) =>
        {
            if(s != space)      return;
            
            CHECK_AD_AVAILABLE_END(false, s);
            cleanUp();
        };
        System.Action<string> onSuccess     = (s) =>
        {
            if(s != space)      return;
            
            CHECK_AD_AVAILABLE_END(true, s);
            cleanUp();
        };
        cleanUp     += () =>
        {
            FlurryAndroidManager.adNotAvailableForSpaceEvent -= onFail;
            FlurryAndroidManager.adAvailableForSpaceEvent -= onSuccess;
        };

        FlurryAndroidManager.adNotAvailableForSpaceEvent += onFail;
        FlurryAndroidManager.adAvailableForSpaceEvent += onSuccess;

        // The fixed 1000 is passed through unchanged, as in the banner and fullscreen display
        // calls.
        FlurryAds.checkIfAdIsAvailable(space, Convert(type), (long)1000);

	    return true;
	}

	public override bool ShowBannerAd(string space, FAA.AdType type)
	{
		if(_ads == Ads.None) return false;
		
		SHOW_BANNER_AD(space, type);

        FlurryAds.displayAd(space, Convert(type), (long)1000);

	    return true;
	}
	
	public override bool ShowFullscreenAd(string space, System.Action<bool,string> onCompletionAction, bool isReward = false)
	{
		if(_ads == Ads.None) return false;

		SHOW_FULLSCREEN_AD_BEGIN(space, onCompletionAction, isReward);
        

        System.Action   cleanUp     = null;

        System.Action<string> onFail     = (s) =>
        {
            if(s != space)      return;
            
            SHOW_FULLSCREEN_AD_END(false, s);
            cleanUp();
        };
        System.Action<string> onSuccess     = (s) =>
        {
            if(s != space)      return;
            
            SHOW_FULLSCREEN_AD_END(true, s);

            // Closing the ad counts as success. For reward ads this broadcasts to FAAListener on
            // this object and its children, so an FAARewards component there starts fetching
            // rewards.
            if(isReward)    BroadcastMessage("FAAListener", FAARewards.FAARewardsMessage.startRewardRetrieveByMacAddress);
            cleanUp();
        };
        cleanUp     += () =>
        {
            FlurryAndroidManager.onRenderFailedEvent -= onFail;
            FlurryAndroidManager.onAdClosedEvent -= onSuccess;
        };

        FlurryAndroidManager.onRenderFailedEvent += onFail;
        FlurryAndroidManager.onAdClosedEvent += onSuccess;


        FlurryAds.displayAd(space, Convert(AdType.Fullscreen), 1000);
	        
	    return true;
	}
	
	public override bool ShowVideoAd(string space, System.Action<bool,int,string> onCompletionAction)
	{
		if(_ads == Ads.None) return false;

		SHOW_VIDEO_AD_BEGIN(space, onCompletionAction);

        System.Action   cleanUp     = null;
        // Starts at 0 and becomes 100 only if this space's completion event arrives before the
        // close event, so an ad closed early reports 0.
        int             percentage  = 0;
        
        System.Action<string> onFail     = (s) =>
        {
            if(s != space)      return;
            
            SHOW_VIDEO_AD_END(false, 0, s);
            cleanUp();
        };
        System.Action<string> onSuccess     = (s) =>
        {
            if(s != space)      return;
            
            SHOW_VIDEO_AD_END(true, percentage, s);
            cleanUp();
        };
        System.Action<string> onVideoFinished     = (s) =>
        {
            if(s != space)      return;
            
            percentage          = 100;
        };
        cleanUp     += () =>
        {
            FlurryAndroidManager.onVideoCompletedEvent -= onVideoFinished;
            FlurryAndroidManager.onRenderFailedEvent -= onFail;
            FlurryAndroidManager.onAdClosedEvent -= onSuccess;
        };

        FlurryAndroidManager.onVideoCompletedEvent += onVideoFinished;
        FlurryAndroidManager.onRenderFailedEvent += onFail;
        FlurryAndroidManager.onAdClosedEvent += onSuccess;


        FlurryAds.displayAd(space, Convert(AdType.Fullscreen), (long)1000);

	    return true;
	}
	
	public override bool RemoveAd(string space)
	{
		if(_ads == Ads.None) return false;
		
		REMOVE_AD(space);

        FlurryAds.removeAd(space);
	        
	    return true;
	}
	
	/// <summary>
	/// Each AdType maps to its matching placement; any other value falls back to BannerBottom.
	/// </summary>
	Prime31.FlurryAdPlacement Convert(FAA.AdType type)
	{
		if(type == FAA.AdType.BannerCenter)     return FlurryAdPlacement.BannerCenter;
	    if(type == FAA.AdType.BannerTop)        return FlurryAdPlacement.BannerTop;
	    if(type == FAA.AdType.BannerBottom)     return FlurryAdPlacement.BannerBottom;
	    if(type == FAA.AdType.Fullscreen)       return FlurryAdPlacement.FullScreen;
	    
	    return FlurryAdPlacement.BannerBottom;
	}

}
