using UnityEngine;
using System.Collections;
using PowerSocial;
using Common;
using Chartboost;
using Prime31;
using Dravevia;
using Facebook.Unity;

public class Main : MonoBehaviour
{
    public static bool rewardscreenrewardedad;
    public static int rewardscreenrewardedadTokensToGive;

    /// <summary>
    /// Each service start runs in its own coroutine and waits for that service's manager to exist,
    /// so the order they become ready does not matter.
    /// </summary>
    void Start()
    {
        StartCoroutine(SocialGamingInit());
        StartCoroutine(TapJoyInit());
        StartCoroutine(VungleInit());
        StartCoroutine(AmazonAdsInit());
        StartCoroutine(UAdsInit());

        // need to know when a video has completed, to update local data, and set any direct video sold fullscreen ad played flag in Example
        VideoAdCascade.instance.SetVideoOnCompleteAction(OnVideoAdPlayed);

        FB.Init();

        bool allowsfb = false;
        string bun =  AndroidUtils.bundleid;
        // The AppsFlyer flags are true only for the matching bundle ID; all other builds pass
        // false.
        if (bun.Contains("com.valterix")) { allowsfb = true; }
        AF.Instance.Init(allowsfb,allowsfb);
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator SocialGamingInit()
    {
        while (SocialGamingManager.system == null)
        {
            yield return null;
        }

        SocialGamingManager.system.Init();            
    }

    IEnumerator TapJoyInit()
    {
        while (TJManager.system == null)
        {
            yield return null;
        }

        TJManager.system.Init();
        
        // The balance is asked for only after initialisation ends, plus one more frame.
        while (TJManager.system.isInitialised == false)
        {
            yield return null;
        }

        yield return null;

        TJManager.system.RequestCurrencyBalance();

        // The store's offerwall and the start screen's boot placement.
        yield return StartCoroutine(RequestTJPlacement("offerwall"));
        yield return StartCoroutine(RequestTJPlacement("MainMenuAfterBootup"));
    }

    // Tapjoy takes one placement request at a time: this one waits for the one before.
    public static IEnumerator RequestTJPlacement(string placement)
    {
        while (TJManager.system.isRequestingPlacement)
        {
            yield return null;
        }
        TJManager.system.RequestPlacement(placement);
    }

    IEnumerator VungleInit()
    {
        while (VGLManager.system == null)
        {
            yield return null;
        }

        int vgender = PlayerProgress.GetVungleGender();
        int vage = PlayerProgress.GetVungleAge();
        string userId = SystemInfo.deviceUniqueIdentifier;
        // Gender codes: 0 is unknown, 1 is male, and any other value is female.
        VGL.Gender gender = VGL.Gender.Female;
        if (vgender == 0) { gender = VGL.Gender.Unknown; }
        if (vgender == 1) { gender = VGL.Gender.Male; }

        // An age of 0 means not set, so the age is left out of the call.
        if (vage != 0)
        {
            VGLManager.system.Init(userId, gender, vage);
        }
        else
        {
            VGLManager.system.Init(userId, gender);
        }
    }

    void OnVungleAdOpened()
    {
    }

    /// <summary>
    /// Called after every completed video. A pending reward screen request pays its stated token
    /// count and is cleared. Otherwise the watched count moves toward the next free token.
    /// </summary>
    void OnVideoAdPlayed()
    {
        Example.comp.showingFAAFullscreenCompletedFlag = true;
        if (rewardscreenrewardedad)
        {
            //give whatever number of tokens the thing that asked for them says
            PlayerProgress.GiveTokens(rewardscreenrewardedadTokensToGive);
            rewardscreenrewardedad = false;

            // report it to flurry
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDSCREENREWARDED_AD_WATCHED);

            // LETTER FLIES FROM CURRENCY ADVERTS
            // lowish
            for (int i=0; i< rewardscreenrewardedadTokensToGive; i++)
            {
                // One flying coin is drawn for each token given.
                Tutorials.comp.GenerateACoin(0.0f, 180.0f, 1);
            }
        }

        else
        {
            int numwatched = PlayerProgress.GetAdvertsWatchedCount();

            numwatched += 1;

            // Uses == rather than >=, so if the needed count is lowered below the saved count, no
            // token is given until the counter wraps past it again.
            if (numwatched == PlayerProgress.GetAdvertsNeededToGetAToken())
            {
                // give us a token
                PlayerProgress.GiveTokens(1);

                // remove it from the ones we can give adverts
                int left = PlayerProgress.GetNumFreeTokensFromWatchingAd();
                // The remaining free token count is lowered with no check at zero, so it can go
                // negative.
                PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(left - 1);

                // zero the count
                numwatched = 0;

                // LETTER FLIES FROM CURRENCY ADVERTS
                // low
                Tutorials.comp.GenerateACoin(0.0f, -320.0f, 1);
            }

            // report it to flurry
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);

            PlayerProgress.SetAdvertsWatchedCount(numwatched);
        }
    }

    void OnVungleAdClosed()
    {
    }

    IEnumerator AmazonAdsInit()
    {
        yield return null;
    }

    void OnAmazonAdPlayed()
    {
        Debug.Log("Interstitial action give reward");
        Example.comp.advertTime = 1;
        Example.comp.showingFAAFullscreenCompletedFlag = true;
    }

    IEnumerator UAdsInit()
    {
        while (Common.UAdsManager.system == null)
        {
            yield return null;
        }

        Common.UAdsManager.system.Init();

        while (Common.UAdsManager.system.isInitialised == false)
        {
            yield return null;
        }
    }
} //End of class
