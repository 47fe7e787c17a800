/*
 * No-op ad and analytics backend that FAAManager attaches when the selected config is disabled.
 * Every override does nothing. Every ad call returns false without invoking its completion
 * callback, so callers must rely on the return value rather than wait for a callback.
 * FAASystem.isDummy detects exactly this type.
 */
using UnityEngine;
using System.Collections.Generic;
using FAA;

public class DummyFAA : FAASystem
{
    public override void Init(string key, Ads ads, bool analytics)
    {
    }
    
    public override void SetUserInfo(string id, int? age, string gender)
    {
    }
    
    public override void LogEvent(string eventName, EventParameters parameters, bool isTimed)
    {
    }

	public override void LogEvent(string eventName, System.Collections.Generic.Dictionary<string, string> parameters, bool isTimed)
	{}

    public override void EndTimedEvent(string eventName)
    {
    }
    
    public override bool FetchAd(string space, AdType type, System.Action<bool,string> onCompletionAction)
    {
        return false;
    }

    public override bool CheckAdAvailable(string space, AdType type, System.Action<bool,string> onCompletionAction)
    {
        return false;
    }
    
    public override bool ShowBannerAd(string space, AdType type)
    {
        return false;
    }
    
    public override bool ShowFullscreenAd(string space, System.Action<bool,string> onCompletionAction, bool isReward = false)
    {
        return false;
    }
    
    public override bool ShowVideoAd(string space, System.Action<bool,int,string> onCompletionAction)
    {
        return false;
    }
    
    public override bool RemoveAd(string space)
    {
        return false;
    }
}
