/*
 * Shows Chartboost interstitials and the more-apps page on Android through the Prime31 plugin, on
 * top of the caching inherited from CommonCB. Init keeps the credentials and starts a coroutine
 * that passes them to the plugin. Each show call brackets the plugin call with the base BEGIN and
 * END helpers, using a one-shot handler on the plugin's finish event that unsubscribes itself
 * before running END.
 */
using UnityEngine;
using System;
using System.Collections;
using Prime31;

/// <summary>
/// Android chartboost.
/// </summary>

public class AndroidCB : CommonCB
{
    #region member
    /// <summary>
    /// Kept so DelayedInit, which may run seconds after Init returns, can still reach the
    /// credentials.
    /// </summary>
    private string aid = string.Empty;
    private string asig = string.Empty;
    #endregion


    #region init

    public AndroidCB()
        : base()
    {
    }

    public override void Init(string appId, string appSignature)
    {
        INIT(appId, appSignature);

        this.aid = appId;
        this.asig = appSignature;
        StartCoroutine(DelayedInit());
    }

    IEnumerator DelayedInit()
    {
        // On low-spec Kindle devices the plugin waits ten seconds before init; elsewhere it starts
        // in the same frame as Init.
        if (AndroidUtils.getLowSpecKindle())
            yield return new WaitForSeconds(10);
        Debug.Log("Chartboost Init");
        Prime31.ChartboostAndroid.init(aid, asig, true);
    }
    #endregion

    
    #region actions
    public override bool ShowInterstitial(string location, Action onCompletionAction)
    {
        Debug.Log("Chartboost Show Interstitial " + IsInterstitialCached(location));
        // When nothing is cached for location this returns false, changes no state and never calls
        // onCompletionAction.
        if (IsInterstitialCached(location))
        {
            SHOW_INTERSTITIAL_BEGIN(location, onCompletionAction);

            // Declared null first because onFinished and done refer to each other; it is assigned
            // before any event can arrive.
            Action done = null;

            Action<string, string> onFinished = (string loc, string s) => {
                done();

                SHOW_INTERSTITIAL_END();
            };

            done =  () => {
                ChartboostAndroidManager.didFinishInterstitialEvent -= onFinished;
            };

            // Subscribing before the show call means a finish event raised during that call is
            // still caught.
            ChartboostAndroidManager.didFinishInterstitialEvent += onFinished;

            ChartboostAndroid.showInterstitial(location);
            return true;
        }
        return false;
    }

    public override void ShowMoreApps(Action onCompletionAction)
    {
        SHOW_MORE_APPS_BEGIN(onCompletionAction);

        Action done = null;

        Action<string, string> onFinished = (string loc, string s) => {
            // The first of "dismiss", "close" and "click" ends the show and unsubscribes.
            if (s == "dismiss" || s == "close" || s == "click")
            {
                done();

                SHOW_MORE_APPS_END();
            }
        };

        done =  () => {
            ChartboostAndroidManager.didFinishMoreAppsEvent -= onFinished;
        };

        ChartboostAndroidManager.didFinishMoreAppsEvent += onFinished;

        ChartboostAndroid.showMoreApps("None");
    }
    #endregion
}
