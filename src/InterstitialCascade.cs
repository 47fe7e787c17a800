/*
 * Rotates interstitial adverts among three providers. Start picks a random first slot and starts a
 * coroutine that, every 30 seconds, asks each enabled provider whether an advert is ready and
 * requests one if not; each completion callback repeats that check at once. ShowAnInterstitialAd
 * moves nextAdToPlay to the next provider with a ready advert and shows it, so successive calls
 * take turns round the providers. A provider is skipped whenever its manager is null or its
 * PlayerProgress switch is 0.
 */
using UnityEngine;
using Common;
using System;
using System.Collections;

// Class that handles cascading multiple ad providers for interstitial ads
public class InterstitialCascade : MonoBehaviour
{
    public static InterstitialCascade instance { get; private set; }

    /// <summary>
    /// Start and End are not providers: Start only ever serves as an initial value, and End marks
    /// the wrap point and gives the count used by the search loop.
    /// </summary>
    private enum InterstitialAdProviderState
    {
        Start = 0,
        Facebook,
        Chartboost,
        Amazon,
        End
    }

    private Action interstitialAdPlayed;
    private bool FBAdAvailable = false;
    private bool CBAdAvailable = false;
    private bool AMAAdAvailable = false;
    private string FBPlacementID;

    /// <summary>
    /// Holds the last provider chosen; the next search begins with the one after it.
    /// </summary>
    private InterstitialAdProviderState nextAdToPlay;

    private void Awake()
    {
        instance = this;

        FBPlacementID = "YOUR_FB_PLACEMENT_ID";
    }

    private void Start()
    {
        // Reseeds the shared UnityEngine.Random from the clock. Range with int bounds excludes its
        // maximum, so the first slot is one of Start, Facebook, Chartboost or Amazon.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
        var idx = UnityEngine.Random.Range(0, (int)InterstitialAdProviderState.End);
        nextAdToPlay = (InterstitialAdProviderState)idx;

        StartCoroutine(MonitorInterstitialAdAvailabilty());
    }

    private IEnumerator MonitorInterstitialAdAvailabilty()
    {
        while (true)
        {
            // Waits before checking, so the first check happens 30 seconds after Start.
            yield return new WaitForSeconds(30.0f);
            CheckInterstitialAdProviderStatus();
        }
    }

    /// <summary>
    /// For each enabled provider, either records that an advert is ready or asks the provider to
    /// load one, so that a later check can find it.
    /// </summary>
    private void CheckInterstitialAdProviderStatus()
    {
        if (CBManager.system != null && PlayerProgress.GetChartboostInterstitialOn() != 0)
        {
            if (CBManager.system.IsInterstitialCached("MainMenu"))
            {
                CBAdAvailable = true;
            }
            else
            {
                CBManager.system.CacheInterstitial("MainMenu");
            }
        }

        if (AMAManager.system != null && PlayerProgress.GetAmazonInterstitialOn() != 0)
        {
            if (AMAManager.system.IsInterstitialLoaded())
            {
                AMAAdAvailable = true;
            }
            else
            {
                AMAManager.system.LoadInterstitial();
            }
        }

        if (FBAN.Instance != null && PlayerProgress.GetFacebookInterstitialOn() != 0)
        {
            if (FBAN.Instance.IsInterstitialLoaded(FBPlacementID))
            {
                FBAdAvailable = true;
            }
            else
            {
                FBAN.Instance.LoadInterstitial(FBPlacementID);
            }
        }
    }

    /// <summary>
    /// Sets the current ad provider if an ad is available from that provider,
    /// otherwise tries the next ad provider until either an ad becomes available, making it the current ad,
    /// or it loops back around to itself, in which case no ad is available and it returns false
    /// </summary>
    private bool SetNextAdToPlay()
    {
        // Steps before testing, so the provider shown last time is not tried first. Four steps
        // over three providers test each one at least once; from Start the order is Facebook,
        // Chartboost, Amazon, Facebook.
        var count = (int)InterstitialAdProviderState.End;
        for (var i = 0; i < count; i++)
        {
            nextAdToPlay += 1;
            if (nextAdToPlay == InterstitialAdProviderState.End)
            {
                nextAdToPlay = InterstitialAdProviderState.Facebook;
            }

            if (IsAdAvailable(nextAdToPlay)) return true;
        }

        return false;
    }

    /// <summary>
    /// Queries the provider live rather than reading the stored availability flags.
    /// </summary>
    private bool IsAdAvailable(InterstitialAdProviderState adProvider)
    {
        var available = false;

        switch (adProvider)
        {
            case InterstitialAdProviderState.Facebook:
                if (FBAN.Instance != null && PlayerProgress.GetFacebookInterstitialOn() != 0)
                {
                    if (FBAN.Instance.IsInterstitialLoaded(FBPlacementID))
                    {
                        available = true;
                    }
                }
                break;
            case InterstitialAdProviderState.Chartboost:
                if (CBManager.system != null && PlayerProgress.GetChartboostInterstitialOn() != 0)
                {
                    if (CBManager.system.IsInterstitialCached("MainMenu"))
                    {
                        available = true;
                    }
                }
                break;
            case InterstitialAdProviderState.Amazon:
                if (AMAManager.system != null && PlayerProgress.GetAmazonInterstitialOn() != 0)
                {
                    if (AMAManager.system.IsInterstitialLoaded())
                    {
                        available = true;
                    }
                }
                break;
            case InterstitialAdProviderState.End:
                break;
        }

        return available;
    }

    public void SetInterstitialOnCompleteAction(Action action)
    {
        // Replaces any earlier action; only one is kept, and it runs after whichever provider
        // finishes.
        interstitialAdPlayed = action;
    }
    
    /// <summary>
    /// Checks to see if any interstitial ads are cached and available to be played
    /// </summary>
    /// <returns>true if we think ad play will return an ad</returns>
    public bool IsAnInterstitialAdAvailable()
    {
        // Reads provider state directly and leaves nextAdToPlay unchanged.
        if (CBManager.system != null && PlayerProgress.GetChartboostInterstitialOn() != 0)
        {
            if (CBManager.system.IsInterstitialCached("MainMenu"))
            {
                return true;
            }
        }

        if (AMAManager.system != null && PlayerProgress.GetAmazonInterstitialOn() != 0)
        {
            if (AMAManager.system.IsInterstitialLoaded())
            {
                return true;
            }
        }

        if (FBAN.Instance != null && PlayerProgress.GetFacebookInterstitialOn() != 0)
        {
            if (FBAN.Instance.IsInterstitialLoaded(FBPlacementID))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Attempts to show an interstitial ad.
    /// </summary>
    /// <returns>true if we think we will be able to show an interstitial ad</returns>
    public bool ShowAnInterstitialAd()
    {
        // A true result means a show call was made, not that the advert finished; completion
        // arrives later through the matching callback.
        if (SetNextAdToPlay())
        {
            switch (nextAdToPlay)
            {
                case InterstitialAdProviderState.Amazon:
                    AMAManager.system.ShowInterstitial(AMACompleteAction);
                    AMAAdAvailable = false;
                    break;
                case InterstitialAdProviderState.Chartboost:
                    CBManager.system.ShowInterstitial("MainMenu", CBCompleteAction);
                    CBAdAvailable = false;
                    break;
                case InterstitialAdProviderState.Facebook:
                    FBAN.Instance.ShowInterstitial(FBPlacementID, FBCompleteAction);
                    FBAdAvailable = false;
                    break;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs the caller's action if one is set, then checks the providers again at once so a
    /// replacement advert starts loading without waiting for the 30-second cycle.
    /// </summary>
    private void AMACompleteAction()
    {
        if (interstitialAdPlayed != null)
        {
            interstitialAdPlayed();
        }

        CheckInterstitialAdProviderStatus();
    }

    private void CBCompleteAction()
    {
        if (interstitialAdPlayed != null)
        {
            interstitialAdPlayed();
        }

        CheckInterstitialAdProviderStatus();
    }

    private void FBCompleteAction()
    {
        if (interstitialAdPlayed != null)
        {
            interstitialAdPlayed();
        }

        CheckInterstitialAdProviderStatus();
    }
}
