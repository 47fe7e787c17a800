using UnityEngine;

/// <summary>
/// Editor (debug) Chartboost for testing.
/// </summary>
public class EditorCB : CBSystem
{
    #region member

    // specify the results of the next calls

    public int cacheInterstitialFramesDelay = 60 * 1;
    public bool cacheInterstitialResult = true;

    public int cacheMoreAppsFramesDelay = 60 * 1;
    public bool cacheMoreAppsResult = true;

    public int cacheVideoFramesDelay = 60 * 1;
    public bool cacheRewardedVideoResult = true;
    public int showRewardedVideoResult = 1;

    #endregion


}
