using UnityEngine;

/// <summary>
/// Editor (debug) AMA for testing.
/// </summary>
public class EditorAMA : AMASystem
{
    #region member

    // specify the results of the next calls
    public bool loadBannerSuccess = true;
    /// <summary>
    /// Counted in frames, so 100 frames is about 1.7 seconds at 60 fps.
    /// </summary>
    public int loadBannerFramesDelay = 100;
    public bool loadInterstitialSuccess = true;
    public int loadInterstitialFramesDelay = 100;

    #endregion


    #region init

    public EditorAMA()
        : base()
    {
    }
    #endregion
}
