/*
 * Boots and drives the game from one MonoBehaviour that other code reaches through the static comp
 * accessor. Awake fits the main camera to a 2:3 frame and sizes the grid camera's viewport. Start
 * loads text, config and progress, builds every UI component under one NuiRoot, and starts timed
 * coroutines for in-app products, ads and the analytics user id. Update runs each frame: it ticks
 * the token and play-time counters, runs popups, tutorials and fades, and switches on the static
 * gameStatus, where the map and puzzle states also check for sale popups and daily rewards. The
 * remaining methods are store, ad and reward callbacks, which record results in public status
 * fields that other code polls, plus setUpFlurryAnalyticsEvent, which turns a flurryEvent into a
 * logged event with parameters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Example : MonoBehaviour
	{
	/// <summary>
	/// Each value with a case in setUpFlurryAnalyticsEvent is logged under its own name as text; a
	/// value with no case there falls through the switch and nothing is sent.
	/// </summary>
	public enum flurryEvent //REMEMBER: You will need to add the new ones to setUpFlurryAnalyticsEvent() as well
	{
	FE_PUZZLE_SECTION_UNLOCKED,
	FE_SECTION_COMPLETE,
	FE_TROPHY_FOUND,
	FE_QUEST_BEATEN,
	FE_ACHIEVEMENT_COMPLETED,
	FE_MORE_GAMES_CLICKED,
	FE_REPLAY_PUZZLE_START,
	FE_REPLAY_PUZZLE_WON,
	FE_DAILY_REWARD1,
	FE_DAILY_REWARD2,
	FE_DAILY_REWARD3,
	FE_DAILY_REWARD4,
	FE_DAILY_REWARD5,
	FE_POSTED_TO_FACEBOOK,
	FE_TWEETED_TO_TWITTER,
	FE_PROGRESS_PAGE_SHOWN,
	FE_QUESTS_PAGE_SELECTED,
	FE_TROPHIES_PAGE_SELECTED,
	FE_ACHIEVEMENTS_PAGE_SELECTED,
	FE_STATS_PAGE_SELECTED,
	FE_FACEBOOK_LIKE,
	FE_TWITTER_FOLLOW,
	FE_PICTURECROSS_CLICKED,
	FE_WORDSEARCH_CLICKED,
	FE_CROSSWORD_CLICKED,
	FE_JIGSAW_CLICKED,
	FE_SUDOKU_CLICKED,
	FE_MAHJONG_CLICKED,
	FE_OCCW_CLICKED,
	FE_SOLITAIRE_CLICKED,
	FE_PURCHASE_MADE,
	FE_TOKEN_HUD_ICON_CLICKED,
	FE_COIN_HUD_ICON_CLICKED,
	FE_TOKENS_PURCHASED_ITEM0,
	FE_TOKENS_PURCHASED_ITEM1,
	FE_TOKENS_PURCHASED_ITEM2,
	FE_TOKENS_PURCHASED_ITEM3,
	FE_COINS_PURCHASED_ITEM1,
	FE_COINS_PURCHASED_ITEM2,
	FE_COINS_PURCHASED_ITEM3,
	FE_COINS_PURCHASED_ITEM4,
	FE_COINS_PURCHASED_ITEM5,
	FE_STORE_MENU_CLICKED,
	FE_COINS_MENU_CLICKED,
	FE_TOKENS_MENU_CLICKED,
	FE_SPECIALS_MENU_CLICKED,
	FE_NEW_REWARDED_AD_CLICKED,
	FE_NEW_REWARDED_AD_WATCHED,
	FE_GET_MORE_COINS_POPUP_SHOWN,
	FE_GET_MORE_TOKENS_POPUP_SHOWN,
	FE_GET_MORE_COINS_OK_CLICKED,
	FE_GET_MORE_TOKENS_OK_CLICKED,
	FE_BUY_COIN_DOUBLER_AD_SHOWN,
	FE_BUY_COIN_DOUBLER_AD_CLICKED,
	FE_COINDOUBLER_PURCHASED,
	FE_REMOVEADS_PURCHASED,
	FE_CHARTBOOST_INTERSTITIAL_CLICK,
	FE_BOUGHT_TROPHY,
	FE_QUEST_BOUGHT,
	FE_USED_FIND_PENCILMARKS,
	FE_USED_SHOW_A_NUMBER,
	FE_SALE_POPUP_SHOWN,
	FE_SALE_POPUP_CLICKED,
	FE_SPECIALOFFER1_POPUP_SHOWN,
	FE_SPECIALOFFER1_POPUP_CLICKED,
	FE_SPECIALOFFER2_POPUP_SHOWN,
	FE_SPECIALOFFER2_POPUP_CLICKED,
	FE_SPECIALOFFER3_POPUP_SHOWN,
	FE_SPECIALOFFER3_POPUP_CLICKED,
	FE_SPECIALOFFER4_POPUP_SHOWN,
	FE_SPECIALOFFER4_POPUP_CLICKED,
	FE_NEW_REWARDSCREENREWARDED_AD_WATCHED
	}
	
	/// <summary>
	/// Tracks the product request made in doRequestProducts: KICK_FAIL while the request has not
	/// been accepted, GETTING_PRODUCTS while waiting for OnRequestCompleted, then FAIL or SUCCESS
	/// from that callback.
	/// </summary>
	public enum PRODUCTSStatus
	{
		PRODUCTS_KICK_FAIL,
		PRODUCTS_GETTING_PRODUCTS,
		PRODUCTS_FAIL,
		PRODUCTS_SUCCESS
	}
	/// <summary>
	/// Shared by the more-apps cache and by both FAAManager ad slots. NOTREADY means a fetch is in
	/// flight, READY means it succeeded, and FAIL means it failed or was removed, which the retry
	/// coroutines take as the cue to fetch again.
	/// </summary>
	public enum CBStatus
	{
		CB_CACHE_NOTREADY,
		CB_CACHE_READY,
		CB_CACHE_FAIL
	}
	
	public enum lang
	{
		NONE,
		ENGLISH,
		FRENCH,
		GERMAN,
		ITALIAN,
		SPANISH,
		PORTUGUESE,
		RUSSIAN
	}	
	
	/// <summary>
	/// Set in Awake and exposed through comp, so other components must not use comp before this
	/// object's Awake has run.
	/// </summary>
	private static Example m_component = null;
	/// <summary>
	/// Holds one of the START_MENU, PLAYING_GAME or MAP_SELECTION constants below and picks the
	/// branch Update runs each frame.
	/// </summary>
	public static int gameStatus = START_MENU;
	/// <summary>
	/// Rewritten every frame by Update from the current state and view mode; it is never read in
	/// this class.
	/// </summary>
	public static int backStatus = START_MENU;
	public Camera referenceCamera;
	public NuiControlRenderer fontRenderer;
	public NuiControlRenderer mainBlendRenderer;
	public NuiControlRenderer mainSolidRenderer;
	public NuiControlRenderer gridBlendRenderer;
	public NuiControlRenderer gridFontRenderer;
	public NuiControlRenderer fadeBlendRenderer;
	public NuiControlRenderer popupBlendRenderer;
	public NuiControlRenderer popupFontRenderer;
	public NuiControlRenderer popupTrophyRenderer;
	public NuiControlRenderer backgroundSolidRenderer;
	public Camera pcam;
	private NuiRoot root;
	/// <summary>
	/// Cache for GetLanguageEnum; NONE means the system language has not been read yet.
	/// </summary>
	private static lang langnum = lang.NONE;
	/// <summary>
	/// While false, PLAYING_GAME frames neither add main play time nor check for a finished replay.
	/// </summary>
	public bool updateTimeFlag;
	/// <summary>
	/// Sub-second remainder of play time, carried between frames so whole seconds can be counted.
	/// </summary>
	public float timeDelta;
	/// <summary>
	/// Seconds since the last quest-time tick and save of main time; reset to zero every 10
	/// seconds.
	/// </summary>
	public float timeDelta5;
	/// <summary>
	/// Sub-second remainder for the per-second token timer in Update.
	/// </summary>
	public float tokentimeDelta;
	/// <summary>
	/// Counts down by frame time in Update and is clamped at zero; it is not read in this class.
	/// </summary>
	public float advertTime;
	public static int newGameStatus = 0;

	/// <summary>
	/// Static, so once the after-bootup placement has been shown it is not shown again during this
	/// process.
	/// </summary>
	public static bool DoneTapjoyPlacementOnBootup = false;
	/// <summary>
	/// Starting at 2.0 means the first eligible start-menu frame checks the placement at once, with
	/// no wait.
	/// </summary>
	private static float DelayOnTapjoyPlacementOnBootup = 2.0f;


	/// <summary>
	/// Returns the instance registered in Awake; null before then.
	/// </summary>
	public static Example comp{get{return m_component;}}

    public const int START_MENU = 0;
    public const int PLAYING_GAME = 1;
    public const int MAP_SELECTION = 2;

    public bool mapFromMenuFlag = true;



    /// <summary>
    /// Allocated with 50 entries in Start, with entry 0 set to the start menu; menuArrayIndex
    /// points at the current entry.
    /// </summary>
    public int[] menuArray;
    public int menuArrayIndex;


    public float musicVolume;
    public float sfxVolume;

    /// <summary>
    /// Replay state used by Update: 0 not replaying, 1 replay requested, 2 replay running, 3 replay
    /// won and its popup queued.
    /// </summary>
    public int TTStatus;


	// IAP
	public bool requestPurchaseOK;
	public bool requestRestoreOK;
	public IAP.PurchaseResult requestPurchaseResult;
	public bool requestRestoreResult;	
	/// <summary>
	/// Filled by IAPInit with one id per Exchange item, in Exchange's item order.
	/// </summary>
	public string[] productIds;
	public IAP.ProductList allProducts = new IAP.ProductList();
	/// <summary>
	/// The product being bought; OnPurchaseCompleted reads its price and currencyCode, so it must
	/// be set before a purchase starts.
	/// </summary>
	public IAP.Product iapproduct;
	/// <summary>
	/// Replaced only by a successful OnRestoreCompleted; didWeRestore searches it, and it starts
	/// empty.
	/// </summary>
	public IAP.TransactionList allTransactions = new IAP.TransactionList();

	// Chartboost
	public CBStatus CBMainInterstitialStatus;
	public bool showingCBMainInterstitialCompletedFlag;
	public CBStatus CBMoreAppsStatus;
	public bool showingCBMoreAppsCompletedFlag;
	
	// Flurry Analytics
	public CBStatus FAABottomBannerStatus;
	public CBStatus FAAFullscreenRewardStatus;
	public bool showingFAAFullscreenCompletedFlag;
	public bool showingFAAFullscreenSucess;	
	public PRODUCTSStatus requestProductsStatus;
	
	/// <summary>
	/// A static 121-entry buffer that is not read or written in this class.
	/// </summary>
	public static int[] tempSolvedStatus = new int[121];
	
	/// <summary>
	/// Assigned in FAABootStuff one second after Start; every analytics event sends it as playerID.
	/// </summary>
	public string userID;
	
	/// <summary>
	/// Name of the banner slot used to fetch, show and remove the top banner.
	/// </summary>
	public static string topBannerAdSpace = "WBSudoku Android - Banner Top";
	/// <summary>
	/// Name of the slot used to fetch the fullscreen rewarded ad.
	/// </summary>
	public static string fullscreenAdSpace = "WBSudoku Android - Rewards";
	
	/// <summary>
	/// Aspect read before Awake clamps the camera; SetupGridCamera sizes the grid viewport from
	/// this value, not the clamped one.
	/// </summary>
	public float realAspectRatio;
	public float realorthographicSize;
	public float orthosizescalefactor;
	/// <summary>
	/// Copy of the viewport rect last applied to the grid font camera by SetupGridCamera.
	/// </summary>
	public Rect BaseGridRect;
	
	/// <summary>
	/// Fits the reference camera to a 2:3 frame before Start measures it. realAspectRatio and
	/// realorthographicSize must be saved before SetupGridCamera runs, since it reads them, and
	/// before orthographicSize changes.
	/// </summary>
	void Awake()
	{
	m_component = this;
	
	// save the real aspect ratio
	realAspectRatio = referenceCamera.aspect;
	
	// The ratio of 2:3 to the real aspect. It is above 1 only for screens narrower than 2:3; for
	// example, aspect 0.5 gives 1.333, and aspect 0.75 gives 0.889.
	float aspecttest = 0.666667f / referenceCamera.aspect; // need to maintain the ratio 2:3
	orthosizescalefactor =  aspecttest;
	
	// Narrower than 2:3: the view is made taller instead of wider. With aspect 0.5 and
	// orthographicSize 5, the size becomes 6.67, so the visible width of 2 × 6.67 × 0.5 = 6.67
	// matches a 2:3 frame of height 10.
	if(orthosizescalefactor > 1.0f)
		{
		// save the real orthographicsize
		//
		realorthographicSize = referenceCamera.orthographicSize;
	
		// Called while orthographicSize still holds the saved real value, before it is scaled
		// below.
		SetupGridCamera();
		
		aspecttest = aspecttest * referenceCamera.orthographicSize;
		referenceCamera.orthographicSize = aspecttest;
		
		// Also must adjust the temporary camera for original Holloween back ground
		
		pcam.orthographicSize = aspecttest;
		}
	else
		{
		//if the aspect ratio to small make it 2:3, stretches things horizonatally
		if(referenceCamera.aspect < 0.666667f)
			{
			referenceCamera.aspect = 0.666667f;	 
			}
		
		// The second camera is clamped separately, because its aspect is checked on its own Camera
		// component.
		if(pcam.GetComponent<Camera>().aspect < 0.666667f)
			{
			pcam.GetComponent<Camera>().aspect = 0.666667f;	 // temp camera as well though, in case of black screen when using 3:4 aspect)
			}
		// save the real orthographicsize
		//
		realorthographicSize = referenceCamera.orthographicSize;

		SetupGridCamera();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	// Publishes the camera's visible size in world units for touch hit-testing. For example,
	// orthographicSize 5 and aspect 0.667 give 6.67 wide by 10 high.
	float Ysz;
	float Xsz;
	float Xrt;
	Vector2 ortho;
	
	Ysz = referenceCamera.orthographicSize * 2;
	Xsz = Ysz * referenceCamera.aspect;
	Xrt = Xsz;
		
	ortho = new Vector2(Xrt, Ysz);		
	TouchBox.orthoSize = ortho;
	
	// Every Create call below parents its UI under this root, so it must exist first.
	root = NuiRoot.Create("root", transform);

	// Must run before SetupAllExternalData, because ReloadConfig chooses between the two config
	// texts from GetAorB.
	PlayerProgress.DecideAorBConsideringSaveState();

	// Shown before any text file is loaded, so it uses hard-coded strings chosen by
	// GetLanguageEnum.
	showLoadingToast();
	
	SetupAllExternalData();

	PlayerProgress.LoadProgress();
	PlayerProgress.recalculatenumsquaressolvedperpuzzle();

	// Register for placement closed events
	TJSystem.onPlacementClosed += (placementName) =>
	{
		TJManager.system.RequestCurrencyBalance();
		StartCoroutine( RequestTJPoints() );
		// The placement is requested again so it can be shown again.
		StartCoroutine( Main.RequestTJPlacement(placementName) );
		PlayerProgress.setsuppressbanners(0);
	};
	
	// Register to receive currnecy balancy response
	TJSystem.onCurrencyBalanceReceived += (success, response, amount) =>
	{
	if (success)
		{
		if (amount > 0)
			{
			PlayerProgress.SetTokens(PlayerProgress.GetTokens() + amount);

			PlayerProgress.ForcePrefsSave();
			
			// Spend currency
			TJManager.system.SpendCurrency (amount);
			}
	}
	else
		{
//See what went wrong
		}
	};

	// Puts each per-session counter back at its starting value before Update can read it.
	TTStatus = 0; //Not watching a TT replay
		
	updateTimeFlag = false;
	timeDelta = 0;
	timeDelta5 = 0;
	tokentimeDelta = 0;
	
    Grid.comp.Createbackground(root);

    FrontEnd.comp.CreatePuzzleMap(root);
		
	Titles.comp.CreateTitles(root, fontRenderer);
		
	Grid.comp.CreateGrid(referenceCamera, root, fontRenderer);

	Info.comp.CreateInfo(fontRenderer,root);
	
	FrontEnd.comp.CreateMainMenu(fontRenderer,root);
	
	Popup2.comp.CreatePopup(root);

	Tutorials.comp.CreateTutorial(root);
	
	// A fixed depth of 50; nothing in this class checks menuArrayIndex against it.
	menuArray = new int[50];
	
    menuArrayIndex = 0;
    menuArray[menuArrayIndex] = 0;  //First screen is the start menu

	Info.comp.MoveHeadingsBar(240);
	

	Info.comp.UpDateVCText();
	Info.comp.UpDateProgressText();


	// Runs after progress and quests are loaded, since it works on the current quests.
	Quests.comp.ensureCurrentQuestsAreBeatable();

	// These three coroutines each wait one second, so store, ad and analytics setup starts only
	// after the first frames have rendered.
	StartCoroutine( IAPInit( 1f ) );

	StartCoroutine( CBandFAAInit( 1f ) );

	// Needs the config loaded by SetupAllExternalData above, because it reads the daily free-token
	// limit from it.
	seeIfRefreshRewardAds();

	// A completed rating prompt is rewarded once: the prompt is switched off, then 20 tokens are
	// given.
	RateThisApp.onRateNowOk += () =>
	{
	//give the user some tokens for doing a review
	PlayerProgress.SetNoMoreRateThisApp();
	PlayerProgress.GiveTokens (20);
	};

	StartCoroutine( FAABootStuff ( 1f ) );


	PlayerProgress.AdvancePromoOrSocial();

		// The splash object is deactivated and then destroyed once the scene is built; with no
		// splash present, this step is skipped.
		if (Splash.instance != null)
			{
			Splash.instance.gameObject.SetActive (false);
			Destroy (Splash.instance.gameObject);
			}


	}

	/// <summary>
	/// Polls the currency balance about 3, 13 and 33 seconds after it starts. Each inner loop
	/// retries once per frame until RequestCurrencyBalance returns true, so a refused request
	/// delays the later waits.
	/// </summary>
	IEnumerator RequestTJPoints()
	{
	
	yield return new WaitForSeconds(3f);
	Debug.Log("REQUEST TJ POINTS 2");
	while (!TJManager.system.RequestCurrencyBalance ()) {
			yield return null;
	}	
	yield return new WaitForSeconds(10f);
	Debug.Log("REQUEST TJ POINTS 3");
	while (!TJManager.system.RequestCurrencyBalance ()) {
			yield return null;
	}	
	yield return new WaitForSeconds(20f);
	Debug.Log("REQUEST TJ POINTS 4");
	while (!TJManager.system.RequestCurrencyBalance ()) {
			yield return null;
	}	
	}
	
/// <summary>
/// After a delay, sends the device's unique identifier as the analytics user. On non-Amazon builds
/// it then checks for rewards earned earlier but not yet claimed.
/// </summary>
IEnumerator FAABootStuff(float secs)
	{
	yield return new WaitForSeconds(secs);
		
	userID = SystemInfo.deviceUniqueIdentifier;
	FAAManager.system.SetUserInfo(userID);
		
	if(!AndroidUtils.isAmazonBuild)
		{
		FAARewards.comp.checkForUnclaimedRewards();
		}
	}

/// <summary>
/// After a delay, copies every Exchange item id into productIds, then starts the store product
/// request.
/// </summary>
IEnumerator IAPInit(float secs)
	{
	yield return new WaitForSeconds(secs);

	productIds = new string[Exchange.comp.HowManyItems()];
			
	int i = 0;
	while(i < Exchange.comp.HowManyItems())
		{
		productIds[i] = Exchange.comp.GetItemID(i);
		i++;
		}

	// productIds must be filled before this call, since the request sends that array.
	doRequestProducts();
	}


/// <summary>
/// Starts the store product request and sets requestProductsStatus. On Amazon builds, a restore is
/// started first; that restore grants owned specials through OnRestoreCompletedAmazon.
/// </summary>
public void doRequestProducts()
	{
	if(AndroidUtils.isAmazonBuild)
		{
		IAPManager.system.Restore(OnRestoreCompletedAmazon);
		}
	
	// Set before the call, so it stays KICK_FAIL if the store refuses to start the request.
	requestProductsStatus = PRODUCTSStatus.PRODUCTS_KICK_FAIL;
	if (IAPManager.system.Request(productIds, OnRequestCompleted))
		{
	        // The callback may already have run during Request and set SUCCESS or FAIL; only if it
	        // has not does the status become GETTING_PRODUCTS.
	        if(requestProductsStatus != PRODUCTSStatus.PRODUCTS_SUCCESS && requestProductsStatus != PRODUCTSStatus.PRODUCTS_FAIL )
				{
				requestProductsStatus = PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS;
				}
		}
	}


	
/// <summary>
/// Despite its name, only starts caching the more-apps page, with CBMoreAppsStatus set to NOTREADY
/// until OnCBCacheMoreAppsCompleted reports.
/// </summary>
IEnumerator CBandFAAInit(float secs)
{
yield return new WaitForSeconds(secs);

CBMoreAppsStatus = CBStatus.CB_CACHE_NOTREADY;
CBManager.system.CacheMoreApps(OnCBCacheMoreAppsCompleted);
}	
	
/// <summary>
/// Waits 3 seconds, then fetches the fullscreen reward ad when the banner is no longer mid-fetch or
/// adverts are switched off. In either case it then starts the 30-second retry loop in
/// FlurryFullscreenInit.
/// </summary>
IEnumerator FAAFullscreenReward()
	{
	yield return new WaitForSeconds(3f);
			
		
	if(FAABottomBannerStatus != CBStatus.CB_CACHE_NOTREADY || PlayerProgress.GetNoAdverts() == 1)
		{		
		FAAFullscreenRewardStatus = CBStatus.CB_CACHE_NOTREADY;
		FAA.AdType tpe = FAA.AdType.Fullscreen;
		FAAManager.system.FetchAd(fullscreenAdSpace, tpe, onFAAFetchFullscreenRewardsCompleted);
		}	
		

		
	StartCoroutine(FlurryFullscreenInit());
	}

/// <summary>
/// Fetch result for the top banner. The status becomes FAIL unless the fetch succeeded and
/// GetTapJoyPressed is 0, in which case the banner is shown and the status becomes READY.
/// </summary>
public void onFAAFetchCompleted(bool success, string s)
	{	
	FAA.AdType tpe = FAA.AdType.BannerTop;
	FAABottomBannerStatus = CBStatus.CB_CACHE_FAIL;
		
	if(success && PlayerProgress.GetTapJoyPressed()==0)
		{
		FAABottomBannerStatus = CBStatus.CB_CACHE_READY;
		FAAManager.system.ShowBannerAd(topBannerAdSpace, tpe);	
		}
	}

/// <summary>
/// Only records the outcome; FlurryFullscreenInit refetches when it sees FAIL.
/// </summary>
public void onFAAFetchFullscreenRewardsCompleted(bool success, string s)
	{		
	FAAFullscreenRewardStatus = CBStatus.CB_CACHE_FAIL;
	if(success)
		{	
		FAAFullscreenRewardStatus = CBStatus.CB_CACHE_READY;
		}
	}	

/// <summary>
/// Setting FAIL here lets FlurryBottomBannerInit try to fetch again on its next pass, where it
/// checks whether adverts are still allowed.
/// </summary>
public void RemoveBannerAd()
	{	
	FAABottomBannerStatus = CBStatus.CB_CACHE_FAIL;
	FAAManager.system.RemoveAd(topBannerAdSpace);
    if(AndroidUtils.isAmazonBuild)
        {
        }
	}

/// <summary>
/// Checks the banner every 30 seconds, forever, until a fetch reports READY. On FAIL it moves to
/// NOTREADY first. If adverts are not allowed at that point, no fetch starts and the status stays
/// NOTREADY, so later passes do nothing until something sets FAIL again.
/// </summary>
IEnumerator FlurryBottomBannerInit()
	{
	while(true)
		{
		yield return new WaitForSeconds(30f);
			
		if( FAABottomBannerStatus == CBStatus.CB_CACHE_FAIL )
			{
			FAABottomBannerStatus = CBStatus.CB_CACHE_NOTREADY;

			if(PlayerProgress.GetNoAdverts()==0 && PlayerProgress.GetTapJoyPressed()==0)
				{
				FAA.AdType tpe = FAA.AdType.BannerTop;
				FAAManager.system.FetchAd(topBannerAdSpace, tpe, onFAAFetchCompleted);
				}
			}
		if( FAABottomBannerStatus == CBStatus.CB_CACHE_READY)
			{
			yield break;
			}
		}	
	}
		
/// <summary>
/// Every 30 seconds, refetches the fullscreen reward ad, but only after a failed fetch. It skips
/// the pass while the player has no free ad tokens left today or while viewModeAim is not 0.
/// </summary>
IEnumerator FlurryFullscreenInit()
	{	
	while(true)
		{
		yield return new WaitForSeconds(30f);
		
		if( PlayerProgress.GetNumFreeTokensFromWatchingAd() == 0)
			{
			continue; //don't want unnecessary fetches if not allowed any more for this day
			}
		
		if(Grid.comp.viewModeAim != 0f)
			{
			continue; // don't try if not in puzzle mode
			}
			
		if(FAAFullscreenRewardStatus == CBStatus.CB_CACHE_FAIL)
			{
			startFAAFullscreenRewardFetchCache();
			}
		}	
	}
	
/// <summary>
/// Records whether the fullscreen ad played and raises a completion flag for code waiting on it;
/// the flag is never cleared here.
/// </summary>
public void onShowingFAAFullscreenCompleted(bool success, string str)
	{
	showingFAAFullscreenSucess = success;
	showingFAAFullscreenCompletedFlag = true;
	}
	
/// <summary>
/// Marks the fullscreen slot as NOTREADY before fetching, so the retry loop does not start a second
/// fetch while this one is in flight.
/// </summary>
public void startFAAFullscreenRewardFetchCache()
{
	FAAFullscreenRewardStatus = CBStatus.CB_CACHE_NOTREADY;
	FAA.AdType tpe = FAA.AdType.Fullscreen;
	FAAManager.system.FetchAd(fullscreenAdSpace, tpe, onFAAFetchFullscreenRewardsCompleted);
}

/// <summary>
/// Stores the more-apps cache outcome as READY or FAIL.
/// </summary>
public void OnCBCacheMoreAppsCompleted( bool success )
	{
	if ( success )
		{
		CBMoreAppsStatus = CBStatus.CB_CACHE_READY;
		}
	else
		{
		CBMoreAppsStatus = CBStatus.CB_CACHE_FAIL;
		}
	}
	
public void onShowingCBMainInterstitialCompleted()
{
	showingCBMainInterstitialCompletedFlag = true;
}

public void onShowingCBMoreAppsCompleted()
{
	showingCBMoreAppsCompletedFlag = true;
}



// IAP WRAPPER CALLBACK FUNCTIONS
 
public void OnRequestCompleted(bool success, string error, IAP.ProductList products)
	{
	// Set on every response, success or not.
	Popup.comp.tryProductsAgain = true;
	// Starts at FAIL and becomes SUCCESS only at the end of the success branch, so a failed
	// response leaves FAIL and keeps the previous allProducts.
	requestProductsStatus = PRODUCTSStatus.PRODUCTS_FAIL;
		
	if (success)
		{
		// Amazon builds skip this loop; there, owned specials come from OnRestoreCompletedAmazon
		// instead.
		if (!AndroidUtils.isAmazonBuild)
			{
			foreach (IAP.Product p in products)
				{
		    	// Each product's consumable flag is set from Exchange's own record for that id,
		    	// overwriting what the store returned.
		    	if (Exchange.comp.getConsumableFromProductID(p.id))
					{
					p.isConsumable = true;
					}
				else
					{
					p.isConsumable = false;
					}
				// A product with any purchase state counts as owned. Of the two special ids, only
				// the coin doubler and remove-ads products grant something, and remove-ads also
				// takes down the banner at once.
				if(p.purchaseState != null)
		    		{
		    		if(p.id == "wbsd.iap.special.coindoubler") PlayerProgress.SetCoinDoubler();
					if(p.id == "wbsd.iap.special.removeads")
						{
		    			PlayerProgress.SetNoAdverts();
		    			RemoveBannerAd();
						}
		    		}
				}
			}
		allProducts = products;
		requestProductsStatus = PRODUCTSStatus.PRODUCTS_SUCCESS;
		}
	}

/// <summary>
/// True only after a successful product request; a failed, pending or refused request all return
/// false.
/// </summary>
public bool doWeHaveOurProducts()
	{
	if(requestProductsStatus == PRODUCTSStatus.PRODUCTS_SUCCESS)
		{
		return true;
		}
	return false;
	}

// IAP WRAPPER CALLBACK FUNCTIONS

public void OnPurchaseCompleted(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
	{
	requestPurchaseOK=true;
	requestPurchaseResult = result;

	if (result == IAP.PurchaseResult.Succeeded)
		{
		double revenue = 0.00d;
		

		// Index of the first digit in the price text, or -1 when it has none.
		int firstnumber = iapproduct.price.IndexOfAny("0123456789".ToCharArray());

		if(firstnumber != -1)
			{
			string newpricestr = iapproduct.price.Substring(firstnumber);

			Dictionary<string, string> eventValues = new Dictionary<string, string>();
			{
			eventValues.Add("af_revenue", newpricestr);
			eventValues.Add("af_content_type", "category_a");
  			eventValues.Add("af_content_id", transaction.receipt);
			eventValues.Add("af_currency", iapproduct.currencyCode);
			Common.AF.Instance.TrackRichEvent("af_purchase", eventValues);
			}	
			}
		else
			{
			}		
		}
	}

/// <summary>
/// Records completion and result; allTransactions is replaced only on success, so a failed restore
/// keeps the last list.
/// </summary>
public void OnRestoreCompleted(bool success, string error, IAP.TransactionList transactions)
	{	
	requestRestoreOK=true;
	requestRestoreResult = success;
	if (success)
		{
		allTransactions = transactions;
		}
	}

/// <summary>
/// Runs for Amazon restores. It grants the coin doubler and remove-ads for any matching
/// transaction, whether or not the restore succeeded, and does not store the list.
/// </summary>
public void OnRestoreCompletedAmazon(bool success, string error, IAP.TransactionList transactions)
	{	
		foreach (IAP.Transaction t in transactions)
			{
				if (t.productId == "wbsd.iap.special.coindoubler")
					{
						PlayerProgress.SetCoinDoubler();
					}
				if(t.productId == "wbsd.iap.special.removeads")
					{
		    			PlayerProgress.SetNoAdverts();
		    			RemoveBannerAd();
					}
			}
	}



/// <summary>
/// True when any transaction from the last successful restore has this product id; before any
/// restore, the list is empty and this returns false.
/// </summary>
public bool didWeRestore(string itemID)
	{
	foreach (IAP.Transaction transaction in allTransactions)
		{
			if (itemID == transaction.productId)
			{
				return true;
			}
		}
	return false;
	}
	
	
	
/// <summary>
/// Reports progress for all ten achievements. Ids in achList are paired by index with
/// Achievements.achievementPerCent, so both must keep the same order and length.
/// </summary>
public void GameCenterReportManager()
	{
    string [] achList = 
   	{"wbsd_ach_upandrunning",
    "wbsd_ach_makingprogress",
    "wbsd_ach_mediummachine",
    "wbsd_ach_hardlogic",
    "wbsd_ach_superhardstar",
    "wbsd_ach_sectionmaster",
    "wbsd_ach_squaremaster",
    "wbsd_ach_doublegrand",
    "wbsd_ach_squareexpert",
    "wbsd_ach_sectionexpert"}; 
	
	// Must run first, because the loop below reads the percentages it refreshes.
	Achievements.comp.getAchievementPerCent();  //Must update achievementPerCent[]
	
	// The bound of 10 is the length of achList.
	for(int j = 0; j < 10; j++)
		{
	    SocialGamingManager.system.ReportAchievement(achList[j], Achievements.achievementPerCent[j]);
		}
	}	
	
	/// <summary>
	/// Per-frame driver. Shared timers and systems run every frame whatever the state, then the
	/// gameStatus switch runs the work for the current state.
	/// </summary>
	private void Update()
	{
	
	Grid.comp.TimeDoingNothing = Grid.comp.TimeDoingNothing + Time.deltaTime;
	
	Popup.comp.processPopup();

	Tutorials.comp.processTutorial();
	
	FrontEnd.comp.processFade();
		
	// Called every frame; any throttling is up to PlayerProgress.
	PlayerProgress.SaveProgress();
	
	// Counts whole seconds only, carrying the remainder. For example, frames of 0.4, 0.4 and 0.4
	// seconds give one tick on the third frame with 0.2 left, and a 2.5-second stall gives two
	// ticks with 0.5 left.
	tokentimeDelta = tokentimeDelta + Time.deltaTime;
	while(tokentimeDelta >=1.0f)
		{
		tokentimeDelta = tokentimeDelta - 1.0f;
		PlayerProgress.DecTokenTime();
		Info.comp.UpDateTokenText();
		}
	
	advertTime = advertTime - Time.deltaTime;
	if(advertTime < 0) advertTime = 0.0f;
		
	switch (gameStatus)
			{
	
			case START_MENU:
                {
		    	backStatus = START_MENU;

				if(AndroidUtils.isAmazonBuild)
					{
					}


				// The after-bootup placement is offered only once per process, on the start menu,
				// when that placement is switched on and the first puzzle is beaten.
				if(PlayerProgress.GetTapjoyOn() && PlayerProgress.HasPlayerBeatenFirstPuzzle()==true && DoneTapjoyPlacementOnBootup==false)
					{
	
					// Counts up to 2 seconds of start-menu time between availability checks.
					if(DelayOnTapjoyPlacementOnBootup < 2.0f)
						{
						DelayOnTapjoyPlacementOnBootup = DelayOnTapjoyPlacementOnBootup + Time.deltaTime;
						}
					else
						{
		
						if (TJManager.system.IsPlacementAvailable ("MainMenuAfterBootup"))
							{				
							// Banners stay suppressed until the placement's close handler in Start
							// sets this back to 0.
							PlayerProgress.setsuppressbanners(1); //Must suppress the appearance of ads after the TJ placement has closed, it takes about 2 secs.
							TJManager.system.ShowPlacement ("MainMenuAfterBootup");
							DoneTapjoyPlacementOnBootup = true;
							}
						else
							{
							// Restarting the counter at 1.0 instead of 0 makes the next
							// availability check come one second later, not two.
							DelayOnTapjoyPlacementOnBootup = 1.0f; // To give the tapjoy placement 1 sec to appear
							}
						}	
	
					}

		        break;
                }  
                
            case MAP_SELECTION:
                {

		    	backStatus = PLAYING_GAME;
				Info.comp.AnimateVCText();
				Grid.comp.ScrollAroundGrid(fontRenderer);

				Grid.comp.DealWithToggleViewMode();

		    	// A requested replay (1) is switched to puzzle mode with its words loaded, and
		    	// moves to running (2) so this setup happens only once.
		    	if(TTStatus == 1)
		    		{
		    		TTStatus = 2;
		    		Grid.comp.SetPuzzleMode();
		    		Grid.comp.setWordsForTT();
					Info.comp.UpDateProgressText();
		    		Grid.comp.updateValidGrids();
					Grid.comp.getGridLetters();
		    		Titles.comp.updateGridTitles();
		    		}

				SeeIfPromoteASaleOrSpecialOfferPopup();
				DealWithGivingDailyRewards();
		        break;
                }  

		            
		    case PLAYING_GAME:
		    	{
	    		// backStatus changes only when viewMode has reached its target at either end, 0 or
	    		// 1; while the view is moving between them, it keeps its last value.
	    		if(Grid.comp.viewMode == 0f && Grid.comp.viewModeAim == 0f) backStatus = MAP_SELECTION;

				if(Grid.comp.viewMode == 1f && Grid.comp.viewModeAim == 1f) backStatus = PLAYING_GAME;
				SeeIfPromoteASaleOrSpecialOfferPopup();
				DealWithGivingDailyRewards();

		    	// Once a replay is running or won, a view move toward 1 ends it, and TTStatus goes
		    	// back to 0.
		    	if(TTStatus >= 2) // this means finished puzzle
		    		{
		    		if(Grid.comp.viewModeAim > 0f) //starts at 0f going to 1f
		    			{
		    			TTStatus = 0;
						Info.comp.UpDateProgressText();
		    			}
		    		}
		    	// Same one-time replay setup as in MAP_SELECTION, without the grid refresh and
		    	// titles update.
		    	if(TTStatus == 1)
		    		{
		    		TTStatus = 2;
		    		Grid.comp.SetPuzzleMode();
		    		Grid.comp.setWordsForTT();
					Info.comp.UpDateProgressText();
					
		    		}

		    	
			Info.comp.AnimateVCText();
		    Grid.comp.DealWithToggleViewMode();
		    Grid.comp.ScrollAroundGrid(fontRenderer);
		   	Grid.comp.HighlightTouchedSquareInGrid();
		   	Grid.comp.UpdateMeshForGridText();

		    Info.comp.DealWithHint();
		   	
		    if(updateTimeFlag == true)
		    	{
		    	// During a running replay, time is drained without adding to main play time, and
		    	// the 9×9 section is checked for completion.
		    	if(TTStatus == 2)
		    		{
		    		timeDelta = timeDelta + Time.deltaTime;
		    		while(timeDelta >=1.0f)
							{
		    				timeDelta = timeDelta - 1.0f;
							}
							
		    		// Solved status is stored in rows of 9 × 19 = 171 cells. For example, gridX 9
		    		// and gridY 2 give a base of 2 × 171 + 9 = 351, and cell (i, j) is at 351 + i
		    		// + 171j.
		    		int baseoffset = ((int)(Grid.comp.gridY))*(9 * 19) +((int)( Grid.comp.gridX));
		    		int countsolved = 0;
		    		for(int j =0; j < 9 ; j++)
		    			{
		    			for(int i = 0; i < 9; i++)
		    				{
							if(PlayerProgress.GetSolvedGridStatus(((baseoffset + i + j*(9*19)))) == 1)
				    			{
		    					countsolved++;
				    			}
		    				}		    			
		    			}
		    		// All 81 cells solved: moving TTStatus to 3 means this branch is not entered
		    		// again, so the won popup is queued once.
		    		if(countsolved == 81)
		    			{

		    			TTStatus = 3; // done putting the Popup on the list

		    			Popup.comp.QueueAPopup(Popup.popupid.PUZZLE_REPLAY_SECTION_WON, false);

						}		    		
		    		}
		    	else
		    		{
					// Each whole second of play adds one to main time, with the fraction carried
					// to the next frame.
					timeDelta = timeDelta + Time.deltaTime;
		    		while(timeDelta >=1.0f)
							{
		    				timeDelta = timeDelta - 1.0f;
							PlayerProgress.IncMainTime();
		    				}

		    		timeDelta5 = timeDelta5 + Time.deltaTime;
		    		// Every 10 seconds, quest time advances and main time is saved. The reset to
		    		// zero drops any overshoot, so 10.03 seconds counts as 10.
		    		if(timeDelta5 >= 10.0f )
		    			{
		    			timeDelta5 = 0f;
		    			Quests.comp.QuestTimeProgressed();
		    			PlayerProgress.SetMainTimeSave();
		    			}
		    		}
		    	}
		        break;
                }   
			}
	}
	
/// <summary>
/// Resolves the language once and caches it in langnum. Any system language other than the six
/// handled is treated as ENGLISH.
/// </summary>
public static lang GetLanguageEnum() 
{
	if(langnum == lang.NONE)
	{
		langnum = lang.ENGLISH;
		switch(systemLanguage)
		{
			case "FRENCH":
			langnum = lang.FRENCH;
			break;
			
			case "GERMAN":
			langnum = lang.GERMAN;
			break;
			
			case "ITALIAN":
			langnum = lang.ITALIAN;
			break;
			
			case "SPANISH":
			langnum = lang.SPANISH;
			break;
			
			case "PORTUGUESE":
			langnum = lang.PORTUGUESE;
			break;
			
			case "RUSSIAN":
			langnum = lang.RUSSIAN;
			break;
		}
	}
	return langnum;
}
	
/// <summary>
/// The upper-cased Unity system language name, for example "FRENCH", when it is one of the six
/// listed; "ENGLISH" for anything else. It is read fresh on every access.
/// </summary>
public static string systemLanguage
{
    get
	{
			string language = Application.systemLanguage.ToString().ToUpper();					
			
			switch(language)
			{
				case "FRENCH":
				return language;
				
				case "GERMAN":
				return language;
				
				case "ITALIAN":
				return language;
				
				case "SPANISH":
				return language;
				
				case "PORTUGUESE":
				return language;
				
				case "RUSSIAN":
				return language;
			}
			
			return "ENGLISH"; 	
	}
}
		   	   
		   	   
	/// <summary>
	/// Loads, in order, the in-game text for the current language, the puzzles, the config, quests,
	/// achievements and the exchange.
	/// </summary>
	public void SetupAllExternalData()
		{
		string text = Data.instance.GetText("ingametext");
		
		Dravevia.TextHandler.SetUpTextFile(text, systemLanguage);
		
		TextDataCreator.comp.setupSudokuPuzzles();

       	ReloadConfig();

		Quests.comp.setupQuests();
		
		Achievements.comp.setupAchievements();

		Exchange.comp.setupExchange();
		}

   	/// <summary>
   	/// A/B group 0 reads the text asset "config", and any other group reads "config_B". The chosen
   	/// text is then handed to ConfigHandler.Init.
   	/// </summary>
   	public void ReloadConfig()
		{
		string configName;
  
		if (PlayerProgress.GetAorB() == 0) {
			configName = "config";
		} else {
			configName = "config_B";
		}

		string config = Data.instance.GetText(configName);		
 		
		Dravevia.ConfigHandler.Init(config);
		}

		
	/// <summary>
	/// Fits the grid font camera's viewport to 97% of a width of 682 units, centred. For example, a
	/// real view 682 wide gives width 0.97 and x 0.015. If the view is narrower than that, the
	/// width would pass 1. In that case the viewport is made full width, and its height shrinks
	/// inside a 0.648-high band starting at 0.215, keeping it centred.
	/// </summary>
	void SetupGridCamera()
		{
		Rect offsetRect = gridFontRenderer.renderingCamera.GetComponent<Camera>().rect;
		
		float Ysz = realorthographicSize * 2;
		float Xsz = Ysz * realAspectRatio;

		offsetRect.width = (0.970f) * (682f/Xsz);
		
		offsetRect.x = (1f-offsetRect.width)/2f;
		
		if(offsetRect.width > 1f)
			{
			// For example, a view 600 wide gives width 1.1026, so the height is 0.648 / 1.1026 =
			// 0.5877 and y is 0.215 + 0.0302 = 0.2452.
			offsetRect.height = 0.648f / offsetRect.width;
			float newy = 0.215f + (0.648f - offsetRect.height)/2f;
			offsetRect.y = newy;
			offsetRect.x = 0f;
			offsetRect.width = 1f;
			}
		
		gridFontRenderer.renderingCamera.GetComponent<Camera>().rect = offsetRect;
		
		BaseGridRect = offsetRect;
		}
		

		//Reclaculates the number of free tokens to collect once per day
	void seeIfRefreshRewardAds()
		{
		// Days are counted as 365 × year + day of year. Within one year, consecutive days differ
		// by 1; for example, day 40 and day 41.
		System.DateTime now = System.DateTime.Now;
		int dateinteger = 365 * now.Year +( now.DayOfYear);
		
        int previousdateinteger = PlayerProgress.GetLastPlayDate();

        // Only the free-token count is refilled here, and the last play date is left alone.
        // SeeIfDailyRewardToBeGiven still sees the same new day later and handles the reward.
        if (dateinteger > previousdateinteger)
        	{
        	//Bring the number of free tokens back up as it's a new day
			int freeticketsLeft = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
        	PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(freeticketsLeft);
  			}
		}
		

	/// <summary>
	/// Returns true once per new calendar day, but never on the very first play. It also advances
	/// the 1–5 reward day cycle, stores today as the last play date and refills the free ad tokens.
	/// Callers run it every frame; after the first true, the stored date stops repeats that day.
	/// </summary>
	bool SeeIfDailyRewardToBeGiven()
		{
		bool returnvalue = false;
		
		System.DateTime now = System.DateTime.Now;
		int dateinteger = 365 * now.Year +( now.DayOfYear);
		
        int previousdateinteger = PlayerProgress.GetLastPlayDate();

		
        if (dateinteger > previousdateinteger)
        	{
        	// Bump the day number by 1, if it makes 6 day make 1
        	int newdate = 0;
        	
        	// A day played right after the previous one moves one step in the cycle, so day 5
        	// followed by the next day gives 6, which wraps to 1.
        	if((dateinteger - previousdateinteger) == 1)
        		{
        		newdate = 1 + PlayerProgress.GetTodaysDayNum();
        		if(newdate > 5) 
        			{
        			newdate = 1;
        			}
        		}
        	else
        		{
        		// A longer gap restarts the cycle at 1. With no previous play date (0), the day
        		// number stays 0.
        		if(previousdateinteger != 0)
        			{
        			newdate = 1;
        			}
        		}
        	PlayerProgress.SetTodaysDayNum(newdate);

        	//Set the date
        	PlayerProgress.SetLastPlayDate(dateinteger);
        	
        	//Bring the free tickets back up as it's a new day
			int freeticketsLeft = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
        	PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(freeticketsLeft);
        	
        	// The first-ever play stores the date and refills tokens, but reports no reward.
        	if(previousdateinteger != 0)
				{
				returnvalue = true;
				}
  			}

		return returnvalue;
		}
		
		
	/// <summary>
	/// Builds one analytics event. Every event carries playerID, AorB and ABTestNumber, and most
	/// cases add the wallet or progress values that matter to them. Each case logs under a name
	/// identical to its enum value, so the enum and the logged name must be kept in step.
	/// </summary>
	public void setUpFlurryAnalyticsEvent(flurryEvent fEvent)
		{
		int amt=0;
		
		FAA.EventParameters param = new FAA.EventParameters();
		param.Add("playerID", userID);
		param.Add("AorB", PlayerProgress.GetAorB().ToString());
		param.Add("ABTestNumber", PlayerProgress.ABTestNumber.ToString());
		
		switch(fEvent)
		{ 
		  case flurryEvent.FE_PUZZLE_SECTION_UNLOCKED:        
		   param.Add("Section number", PlayerProgress.LastSectionUnlocked.ToString());
		   param.Add("Total number unlocked", PlayerProgress.HowManyPuzzlesUnlocked().ToString());
		   FAAManager.system.LogEvent("FE_PUZZLE_SECTION_UNLOCKED", param, false);
		   break;
		
		  case flurryEvent.FE_SECTION_COMPLETE:
		   param.Add("Section number", PlayerProgress.GetLastThemedPuzzleCompleted().ToString());
		   param.Add("Number completed", PlayerProgress.GetNumberOfSectionsCompleted().ToString());
		   param.Add("Squares found", PlayerProgress.GetNumberOfSquaresFound().ToString());
		   param.Add("total time in game", PlayerProgress.getMainTime().ToString());
		   FAAManager.system.LogEvent("FE_SECTION_COMPLETE", param, false);
		   break;
		
		  case flurryEvent.FE_TROPHY_FOUND:  
		   param.Add("Trophy number", PlayerProgress.GetLastTrophyFound().ToString());       
		   param.Add("Total number found", PlayerProgress.GetNumberOfTrophiesOwned().ToString());     
		   FAAManager.system.LogEvent("FE_TROPHY_FOUND", param, false);
		   break;
		
		  case flurryEvent.FE_QUEST_BEATEN:      
		   param.Add("Number", PlayerProgress.GetNumberOfQuestsBeaten().ToString()); 
		   FAAManager.system.LogEvent("FE_QUEST_BEATEN", param, false);
		   break;
		
		  case flurryEvent.FE_ACHIEVEMENT_COMPLETED:
		   param.Add("Achievement just won", PlayerProgress.LastAchievementWon.ToString());       
		   param.Add("Number", PlayerProgress.getNumberOfAchievements().ToString());       
		   FAAManager.system.LogEvent("FE_ACHIEVEMENT_COMPLETED", param, false);       
		   break;
		
		  case flurryEvent.FE_MORE_GAMES_CLICKED:
		   FAAManager.system.LogEvent("FE_MORE_GAMES_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_REPLAY_PUZZLE_START:
		   // Sends the first entry of Grid's validGrids as the section number of the replay.
		   param.Add("Section number", Grid.comp.validGrids[0].ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_REPLAY_PUZZLE_START", param, false);
		   break;
		   
		  case flurryEvent.FE_REPLAY_PUZZLE_WON:
		   param.Add("Section number", Grid.comp.validGrids[0].ToString());
		   FAAManager.system.LogEvent("FE_REPLAY_PUZZLE_WON", param, false);
		   break; 
		   
		  case flurryEvent.FE_DAILY_REWARD1:
		   param.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day1coinsrewards").ToString());       
		   param.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day1tokenrewards").ToString());       
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());       
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());       
		   FAAManager.system.LogEvent("FE_DAILY_REWARD1", param, false);
		   break;	
		   
		  case flurryEvent.FE_DAILY_REWARD2:
		   param.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day2coinsrewards").ToString());       
		   param.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day2tokenrewards").ToString());       
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());       
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());       
		   FAAManager.system.LogEvent("FE_DAILY_REWARD2", param, false);
		   break;	
		   
		  case flurryEvent.FE_DAILY_REWARD3:
		   param.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day3coinsrewards").ToString());       
		   param.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day3tokenrewards").ToString());       
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());       
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());       
		   FAAManager.system.LogEvent("FE_DAILY_REWARD3", param, false);
		   break;
		   
		  case flurryEvent.FE_DAILY_REWARD4:
		   param.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day4coinsrewards").ToString());       
		   param.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day4tokenrewards").ToString());       
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());       
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());       
		   FAAManager.system.LogEvent("FE_DAILY_REWARD4", param, false);
		   break;
		   
		  case flurryEvent.FE_DAILY_REWARD5:
		   param.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day5coinsrewards").ToString());       
		   param.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day5tokenrewards").ToString());       
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());       
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());       
		   FAAManager.system.LogEvent("FE_DAILY_REWARD5", param, false);
		   break;
		   
		  case flurryEvent.FE_POSTED_TO_FACEBOOK:
		   param.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("NumTokensForFacebookPost").ToString());       
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());       
		   FAAManager.system.LogEvent("FE_POSTED_TO_FACEBOOK", param, false);
		   break;
		   
		  case flurryEvent.FE_TWEETED_TO_TWITTER:
		   param.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("NumTokensForTweet").ToString());       
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());       
		   FAAManager.system.LogEvent("FE_TWEETED_TO_TWITTER", param, false);
		   break;
           
		  case flurryEvent.FE_PROGRESS_PAGE_SHOWN:
		   param.Add("Squares found", PlayerProgress.GetNumberOfSquaresFound().ToString());
		   param.Add("total time in game", PlayerProgress.getMainTime().ToString());
		   FAAManager.system.LogEvent("FE_PROGRESS_PAGE_SHOWN", param, false);
		   break;
		
		  case flurryEvent.FE_QUESTS_PAGE_SELECTED:
		   param.Add("total quests beaten", PlayerProgress.GetNumberOfQuestsBeaten().ToString());
		   FAAManager.system.LogEvent("FE_QUESTS_PAGE_SELECTED", param, false);
		   break;
		
		
		  case flurryEvent.FE_TROPHIES_PAGE_SELECTED:
		   param.Add("Total trophies owned", PlayerProgress.GetNumberOfTrophiesOwned().ToString());
		   FAAManager.system.LogEvent("FE_TROPHIES_PAGE_SELECTED", param, false);
		   break;
		   
		  case flurryEvent.FE_ACHIEVEMENTS_PAGE_SELECTED:
		   param.Add("Total achievements gained", PlayerProgress.getNumberOfAchievements().ToString());
		   FAAManager.system.LogEvent("FE_ACHIEVEMENTS_PAGE_SELECTED", param, false);
		   break;
		
		  case flurryEvent.FE_STATS_PAGE_SELECTED:
		   param.Add("Number of sections completed", PlayerProgress.GetNumberOfSectionsCompleted().ToString());		  
		   param.Add("Squares found", PlayerProgress.GetNumberOfSquaresFound().ToString());
		   param.Add("total time in game", PlayerProgress.getMainTime().ToString());
		   FAAManager.system.LogEvent("FE_STATS_PAGE_SELECTED", param, false);
		   break;
		
		  case flurryEvent.FE_FACEBOOK_LIKE:
		   FAAManager.system.LogEvent("FE_FACEBOOK_LIKE", param, false);
		   break;
		
		
		  case flurryEvent.FE_TWITTER_FOLLOW:
		   FAAManager.system.LogEvent("FE_TWITTER_FOLLOW", param, false);
		   break;

		  case flurryEvent.FE_PICTURECROSS_CLICKED:
		   FAAManager.system.LogEvent("FE_PICTURECROSS_CLICKED", param, false);
		   break;
		   
		  case flurryEvent.FE_WORDSEARCH_CLICKED:
		   FAAManager.system.LogEvent("FE_WORDSEARCH_CLICKED", param, false);
		   break;
		   
		  case flurryEvent.FE_CROSSWORD_CLICKED:
		   FAAManager.system.LogEvent("FE_CROSSWORD_CLICKED", param, false);
		   break;
		   
		  case flurryEvent.FE_JIGSAW_CLICKED:
		   FAAManager.system.LogEvent("FE_JIGSAW_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_MAHJONG_CLICKED:
		   FAAManager.system.LogEvent("FE_MAHJONG_CLICKED", param, false);
		   break;
		   
		  case flurryEvent.FE_OCCW_CLICKED:
		   FAAManager.system.LogEvent("FE_OCCW_CLICKED", param, false);
		   break;
		   
		  case flurryEvent.FE_SOLITAIRE_CLICKED:
		   FAAManager.system.LogEvent("FE_SOLITAIRE_CLICKED", param, false);
		   break;

		case flurryEvent.FE_PURCHASE_MADE:
		   param.Add("Date first played", PlayerProgress.GetDateFirstPlayed().ToString());
		   // Uses the same 365 × year + day-of-year count as the daily reward code, so the
		   // difference is in those units.
		   System.DateTime now = System.DateTime.Now;
		   int dateinteger = 365 * now.Year +( now.DayOfYear);
		   int numDaysSinceFirstPlayed = dateinteger - PlayerProgress.GetDateFirstPlayed();
		   param.Add("Days since first played", numDaysSinceFirstPlayed.ToString()); 
		   param.Add("PurchaseID", Popup.comp.PurchaseID); 
		   param.Add("Lifetime Tokens Purchased", PlayerProgress.TotalTokensPurchased); 
		   param.Add("Lifetime Coins Purchased", PlayerProgress.TotalCoinsPurchased); 
		   param.Add("Lifetime IAP Value", PlayerProgress.GetlifetimeIAPvalue()); 
		   FAAManager.system.LogEvent("FE_PURCHASE_MADE", param, false);
		   // This event is also sent to FacebookWBCW with the same parameters.
		   FacebookWBCW.comp.LogEvent("FE_PURCHASE_MADE",param);
		   break; 

		  case flurryEvent.FE_TOKEN_HUD_ICON_CLICKED:
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString()); 
		   FAAManager.system.LogEvent("FE_TOKEN_HUD_ICON_CLICKED", param, false);
		   break;
		   
		  case flurryEvent.FE_COIN_HUD_ICON_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString()); 
		   FAAManager.system.LogEvent("FE_COIN_HUD_ICON_CLICKED", param, false);
		   break;		   
		   
		  // Token events name items from 0, and ITEMn reads token item n.
		  case flurryEvent.FE_TOKENS_PURCHASED_ITEM0:
		   amt = Exchange.comp.GetTokensForItemNumber(0);	
		   param.Add("Tokens owned now", PlayerProgress.GetTokens().ToString()); 
		   param.Add("Tokens bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM0", param, false);
		   break;

		  case flurryEvent.FE_TOKENS_PURCHASED_ITEM1:
		   amt = Exchange.comp.GetTokensForItemNumber(1);
		   param.Add("Tokens owned now", PlayerProgress.GetTokens().ToString()); 
		   param.Add("Tokens bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM1", param, false);
		   break;

		  case flurryEvent.FE_TOKENS_PURCHASED_ITEM2:
		   amt = Exchange.comp.GetTokensForItemNumber(2);
		   param.Add("Tokens owned now", PlayerProgress.GetTokens().ToString()); 
		   param.Add("Tokens bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM2", param, false);
		   break; 

		  case flurryEvent.FE_TOKENS_PURCHASED_ITEM3:
		   amt = Exchange.comp.GetTokensForItemNumber(3);
		   param.Add("Tokens owned now", PlayerProgress.GetTokens().ToString()); 
		   param.Add("Tokens bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM3", param, false);
		   break;
		   
		  // Coin events name items from 1, so ITEMn reads coin item n − 1; for example, ITEM1
		  // reads item 0.
		  case flurryEvent.FE_COINS_PURCHASED_ITEM1:
		   amt = Exchange.comp.GetCoinsForItemNumber(0);
		   param.Add("Coins owned now", PlayerProgress.GetCoins().ToString()); 
		   param.Add("Coins bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM1", param, false);
		   break;

		  case flurryEvent.FE_COINS_PURCHASED_ITEM2:
		   amt = Exchange.comp.GetCoinsForItemNumber(1);
		   param.Add("Coins owned now", PlayerProgress.GetCoins().ToString()); 
		   param.Add("Coins bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM2", param, false);
		   break; 

		  case flurryEvent.FE_COINS_PURCHASED_ITEM3:
		   amt = Exchange.comp.GetCoinsForItemNumber(2);
		   param.Add("Coins owned now", PlayerProgress.GetCoins().ToString()); 
		   param.Add("Coins bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM3", param, false);
		   break;

		  case flurryEvent.FE_COINS_PURCHASED_ITEM4:
		   amt = Exchange.comp.GetCoinsForItemNumber(3);
		   param.Add("Coins owned now", PlayerProgress.GetCoins().ToString()); 
		   param.Add("Coins bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM4", param, false);
		   break;

		  case flurryEvent.FE_COINS_PURCHASED_ITEM5:
		   amt = Exchange.comp.GetCoinsForItemNumber(4);
		   param.Add("Coins owned now", PlayerProgress.GetCoins().ToString()); 
		   param.Add("Coins bought", amt.ToString()); 
		   FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM5", param, false);
		   break;

		  case flurryEvent.FE_STORE_MENU_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString()); 
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString()); 

		   FAAManager.system.LogEvent("FE_STORE_MENU_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_COINS_MENU_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString()); 
		   FAAManager.system.LogEvent("FE_COINS_MENU_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_TOKENS_MENU_CLICKED:
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString()); 
		   FAAManager.system.LogEvent("FE_TOKENS_MENU_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_SPECIALS_MENU_CLICKED:
		   FAAManager.system.LogEvent("FE_SPECIALS_MENU_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_NEW_REWARDED_AD_CLICKED:
		   param.Add("Status", Popup.comp.GetAdClickedStatus().ToString()); 
		   param.Add("Flurry priority", PlayerProgress.GetFlurryRewardedAdsPriority().ToString()); 
		   param.Add("Vungle priority", PlayerProgress.GetVungleRewardedAdsPriority().ToString()); 
		   
		   FAAManager.system.LogEvent("FE_NEW_REWARDED_AD_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_NEW_REWARDED_AD_WATCHED:
		   param.Add("Tokens owned now", PlayerProgress.GetTokens().ToString()); 
		   param.Add("Tokens rewarded", PlayerProgress.getLastTokenReward().ToString()); 
		   param.Add("Status", Popup.comp.GetAdClickedStatus().ToString()); 
		   param.Add("Flurry priority", PlayerProgress.GetFlurryRewardedAdsPriority().ToString()); 
		   param.Add("Vungle priority", PlayerProgress.GetVungleRewardedAdsPriority().ToString()); 
		   
		   FAAManager.system.LogEvent("FE_NEW_REWARDED_AD_WATCHED", param, false);
		   break;

		  case flurryEvent.FE_NEW_REWARDSCREENREWARDED_AD_WATCHED:
		   param.Add("Tokens owned now", PlayerProgress.GetTokens().ToString()); 
		   param.Add("Tokens rewarded", PlayerProgress.getLastTokenReward().ToString()); 
		   param.Add("Status", Popup.comp.GetAdClickedStatus().ToString()); 
		   param.Add("Flurry priority", PlayerProgress.GetFlurryRewardedAdsPriority().ToString()); 
		   param.Add("Vungle priority", PlayerProgress.GetVungleRewardedAdsPriority().ToString()); 
		   
		   FAAManager.system.LogEvent("FE_NEW_REWARDSCREENREWARDED_AD_WATCHED", param, false);
		   break;
		   
		  case flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString()); 
		   FAAManager.system.LogEvent("FE_GET_MORE_COINS_POPUP_SHOWN", param, false);
		   break;

		  case flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN:
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString()); 
		   FAAManager.system.LogEvent("FE_GET_MORE_TOKENS_POPUP_SHOWN", param, false);
		   break;

		  case flurryEvent.FE_GET_MORE_COINS_OK_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString()); 
		   FAAManager.system.LogEvent("FE_GET_MORE_COINS_OK_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED:
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString()); 
		   FAAManager.system.LogEvent("FE_GET_MORE_TOKENS_OK_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_BUY_COIN_DOUBLER_AD_SHOWN:
		   FAAManager.system.LogEvent("FE_BUY_COIN_DOUBLER_AD_SHOWN", param, false);
		   break;	

		  case flurryEvent.FE_BUY_COIN_DOUBLER_AD_CLICKED:
		   FAAManager.system.LogEvent("FE_BUY_COIN_DOUBLER_AD_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_COINDOUBLER_PURCHASED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString()); 
		   FAAManager.system.LogEvent("FE_COINDOUBLER_PURCHASED", param, false);
		   break;

		  case flurryEvent.FE_REMOVEADS_PURCHASED:  
		   FAAManager.system.LogEvent("FE_REMOVEADS_PURCHASED", param, false);
		   break;
	   
		  case flurryEvent.FE_CHARTBOOST_INTERSTITIAL_CLICK:
		   FAAManager.system.LogEvent("FE_CHARTBOOST_INTERSTITIAL_CLICK", param, false);
		   break;

		  case flurryEvent.FE_BOUGHT_TROPHY:  
		   param.Add("Trophy number", PlayerProgress.GetLastTrophyFound().ToString());       
		   param.Add("Total number owned", PlayerProgress.GetNumberOfTrophiesOwned().ToString());     
		   FAAManager.system.LogEvent("FE_BOUGHT_TROPHY", param, false);
		   break;

		  case flurryEvent.FE_QUEST_BOUGHT:      
		   param.Add("Which one bought", PlayerProgress.LastQuestBeaten.ToString());       
		   param.Add("Number", PlayerProgress.GetNumberOfQuestsBeaten().ToString()); 
		   FAAManager.system.LogEvent("FE_QUEST_BOUGHT", param, false);
		   break;

		   
		  case flurryEvent.FE_USED_FIND_PENCILMARKS:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString()); 
		   FAAManager.system.LogEvent("FE_USED_FIND_PENCILMARKS", param, false);
		   break;
		   
		  case flurryEvent.FE_USED_SHOW_A_NUMBER:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString()); 
		   FAAManager.system.LogEvent("FE_USED_SHOW_A_NUMBER", param, false);
		   break;
		   
		   case flurryEvent.FE_SALE_POPUP_SHOWN:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SALE_POPUP_SHOWN", param, false);
		   break;
		   
		  case flurryEvent.FE_SALE_POPUP_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SALE_POPUP_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_SPECIALOFFER1_POPUP_SHOWN:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER1_POPUP_SHOWN", param, false);
		   break;
		   
		  case flurryEvent.FE_SPECIALOFFER1_POPUP_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER1_POPUP_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_SPECIALOFFER2_POPUP_SHOWN:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER2_POPUP_SHOWN", param, false);
		   break;
		   
		  case flurryEvent.FE_SPECIALOFFER2_POPUP_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER2_POPUP_CLICKED", param, false);
		   break;
		   
		  case flurryEvent.FE_SPECIALOFFER3_POPUP_SHOWN:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER3_POPUP_SHOWN", param, false);
		   break;
		   
		  case flurryEvent.FE_SPECIALOFFER3_POPUP_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER3_POPUP_CLICKED", param, false);
		   break;

		  case flurryEvent.FE_SPECIALOFFER4_POPUP_SHOWN:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER4_POPUP_SHOWN", param, false);
		   break;
		   
		  case flurryEvent.FE_SPECIALOFFER4_POPUP_CLICKED:
		   param.Add("Coins owned", PlayerProgress.GetCoins().ToString());
		   param.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
		   FAAManager.system.LogEvent("FE_SPECIALOFFER4_POPUP_CLICKED", param, false);
		   break;
		} 
		} 
		
		
	/// <summary>
	/// Run from the map and puzzle states each frame, it first expires an active special offer.
	/// Then, in the table puzzle view only, it queues at most one sale or special-offer popup,
	/// returning as soon as one is queued. Offers are tried in order 1 to 4, so an earlier one that
	/// qualifies blocks the later ones for that frame.
	/// </summary>
	void SeeIfPromoteASaleOrSpecialOfferPopup()
		{
		//See if a special offer is about to time out
		if(Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
			{
			// Expiry is checked when the current popup is none of these store or purchase popups,
			// or when no popup is running.
			if((Popup.comp.popupID != Popup.popupid.PRE_STORE_COINS 
			    && Popup.comp.popupID != Popup.popupid.PRE_STORE_TOKENS
			    && Popup.comp.popupID != Popup.popupid.STORE_COINS
			    && Popup.comp.popupID != Popup.popupid.STORE_TOKENS
			    && Popup.comp.popupID != Popup.popupid.PURCHASE_FAIL
			    && Popup.comp.popupID != Popup.popupid.PURCHASE_CANCELLED
			    && Popup.comp.popupID != Popup.popupid.PURCHASE_TOKENS_SUCCESS
			    && Popup.comp.popupID != Popup.popupid.PURCHASE_COINS_SUCCESS
			    && Popup.comp.popupID != Popup.popupid.PURCHASE_COINS_PROCESSING
			    ) || Popup.comp.doingPopup == false )
			    	{
			    	int previous = PlayerProgress.SpecialOfferTimeStamp;
			    	int curtimestamp = PlayerProgress.GetTimeStamp();
			    	// Time left on the offer. For example, a stored stamp of 1000 against a
			    	// current stamp of 1200 gives −200, so the offer is switched off.
			    	previous = previous - curtimestamp;
			    	if(previous <= 0)
			    		{
			    		PlayerProgress.SwitchOffSpecialOffer();
			    		}
			    	
			    	}
			}
			
			if(Grid.comp.viewMode == 1.0f) // only do if in table puzzle view mode
				{
				if(PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.salepromotionthreshold)
					{
					if(Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
						{
						if(!Exchange.comp.AreCoinsOnSpecialOffer() && !Exchange.comp.AreTokensOnSpecialOffer())
							{
							// Time.time is in seconds since startup; the next sale popup is held
							// back by the config gap. For example, 500.7 plus a gap of 300 stores
							// 800.
							if(Time.time > PlayerProgress.salepromotiontimer)
								{
								int delayamt = Dravevia.ConfigHandler.GetInt("timeBetweenSalePopUps");
							
								PlayerProgress.salepromotiontimer = (int) (Time.time + delayamt); 	// secs between checking again
								
									Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_THE_SALE, false);
							
								return;
								}
							}
						}
					}
				
				// Special offers are considered only when nothing is on sale or on special offer.
				if(!Exchange.comp.AreCoinsOnSale() && !Exchange.comp.AreTokensOnSale() 
					 && !Exchange.comp.AreCoinsOnSpecialOffer() && !Exchange.comp.AreTokensOnSpecialOffer() )
					{
					// A stored last-offered date of −1 lets the offer run at once, whatever the
					// day gap.
					int laststamp = -1;
					System.DateTime now = System.DateTime.Now;
					// Packs the date as year × 10000 + month × 100 + day; for example, month 3 and
					// day 7 add 307.
					int currentdate = 10000 * now.Year + 100 * now.Month + now.Day;

	
					// Offer 1 goes to players low on coins who have never bought coins.
					if( PlayerProgress.SpecialOffer1Available == 1 && 
						PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer1CompletedPuzzles
						&& PlayerProgress.GetCoins() <= PlayerProgress.SpecialOffer1LowCoinsThreshold )
						{
						laststamp = PlayerProgress.SpecialOffer1LastDateOffered;
						if(laststamp == -1 || currentdate - laststamp > PlayerProgress.SpecialOffer1DaysBetween)
							{
							if(PlayerProgress.TotalCoinsPurchased == 0)
								{
								PlayerProgress.SpecialOffer1LastDateOffered = currentdate;
								PlayerProgress.CoinsOnSpecialOffer = 1;
								PlayerProgress.CoinsExtraPercentage = PlayerProgress.SpecialOffer1Extra;
								// Offer lengths are set in minutes and passed in seconds; for
								// example, 30 minutes passes 1800.
								PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer1TimeOnOffer * 60);
								Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER1, false);
								return;
								}
							}
					
						}
					// Offer 2 goes to players low on coins who have bought coins, once the gap
					// since their last coin purchase is long enough.
					if( PlayerProgress.SpecialOffer2Available == 1 &&
						PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer2CompletedPuzzles
						&& PlayerProgress.GetCoins() <= PlayerProgress.SpecialOffer2LowCoinsThreshold )
						{
						laststamp = PlayerProgress.SpecialOffer2LastDateOffered;
						if(laststamp == -1 || currentdate - laststamp > PlayerProgress.SpecialOffer2DaysBetween)
							{
							if(PlayerProgress.TotalCoinsPurchased != 0) // must have purchased something
								{
								laststamp = PlayerProgress.DateOfLastCoinsPurchase;
								if(currentdate - laststamp >= PlayerProgress.SpecialOffer2TimeSinceLastPurchase)
									{
									PlayerProgress.SpecialOffer2LastDateOffered = currentdate;
									PlayerProgress.CoinsOnSpecialOffer = 1;
									PlayerProgress.CoinsExtraPercentage = PlayerProgress.SpecialOffer2Extra;
									PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer2TimeOnOffer * 60);
									Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER2, false);
									return;
									}
								}
							}
						}
					// Offer 3 goes to players low on tokens who have never bought tokens.
					if( PlayerProgress.SpecialOffer3Available == 1 && 
						PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer3CompletedPuzzles
						 && PlayerProgress.GetTokens() <= PlayerProgress.SpecialOffer3LowTokensThreshold )

						{
						laststamp = PlayerProgress.SpecialOffer3LastDateOffered;
						if(laststamp == -1 || currentdate - laststamp > PlayerProgress.SpecialOffer3DaysBetween)
							{
							if(PlayerProgress.TotalTokensPurchased == 0)
								{
								PlayerProgress.SpecialOffer3LastDateOffered = currentdate;
								PlayerProgress.TokensOnSpecialOffer = 1;
								PlayerProgress.TokensExtraPercentage = PlayerProgress.SpecialOffer3Extra;
								PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer3TimeOnOffer * 60);
								Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER3, false);
								return;
								}
							}
						}
					// Offer 4 goes to players who have bought tokens, once the gap since their
					// last token purchase is long enough. Its low-balance test compares tokens
					// with SpecialOffer4LowCoinsThreshold.
					if( PlayerProgress.SpecialOffer4Available == 1 &&
						PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer4CompletedPuzzles
						 && PlayerProgress.GetTokens() <= PlayerProgress.SpecialOffer4LowCoinsThreshold )

						{
						laststamp = PlayerProgress.SpecialOffer4LastDateOffered;
						if(laststamp == -1 || currentdate - laststamp > PlayerProgress.SpecialOffer4DaysBetween)
							{
						
							if(PlayerProgress.TotalTokensPurchased != 0) // must have purchased something
								{
								laststamp = PlayerProgress.DateOfLastTokensPurchase;
								if(currentdate - laststamp >= PlayerProgress.SpecialOffer4TimeSinceLastPurchase)
									{
									PlayerProgress.SpecialOffer4LastDateOffered = currentdate;
									PlayerProgress.TokensOnSpecialOffer = 1;
									PlayerProgress.TokensExtraPercentage = PlayerProgress.SpecialOffer4Extra;
									PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer4TimeOnOffer * 60);
									Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER4, false);
									return;
									}
								}
							}
						}
				
					}				
				}
		}
		
	/// <summary>
	/// On the one frame a daily reward is due, queues the reward popup, gives that cycle day's
	/// tokens and coins from config, and logs the matching event.
	/// </summary>
	void DealWithGivingDailyRewards()
		{
		if(SeeIfDailyRewardToBeGiven())	
			{
						
			//insert daily reward, and flurry call
			
			Popup.comp.QueueAPopup(Popup.popupid.GIVE_DAILY_REWARDS, false);
			// Day 1 values are the defaults. The day number is clamped to 1–5, so a day number of
			// 0 also gets day 1's rewards.
			int tickets = Dravevia.ConfigHandler.GetInt("day1tokenrewards");			
			int coins   = Dravevia.ConfigHandler.GetInt("day1coinsrewards");			

			int i = PlayerProgress.GetTodaysDayNum();
			if(i < 1) i = 1;
			if(i > 5) i = 5;
			if(i == 2)
				{
				tickets = Dravevia.ConfigHandler.GetInt("day2tokenrewards");			
				coins   = Dravevia.ConfigHandler.GetInt("day2coinsrewards");	
				}
			if(i == 3)
				{
				tickets = Dravevia.ConfigHandler.GetInt("day3tokenrewards");			
				coins   = Dravevia.ConfigHandler.GetInt("day3coinsrewards");	
				}
			if(i == 4)
				{
				tickets = Dravevia.ConfigHandler.GetInt("day4tokenrewards");			
				coins   = Dravevia.ConfigHandler.GetInt("day4coinsrewards");	
				}
			if(i == 5)
				{
				tickets = Dravevia.ConfigHandler.GetInt("day5tokenrewards");			
				coins   = Dravevia.ConfigHandler.GetInt("day5coinsrewards");
				}
				
			//Give the rewards		
			PlayerProgress.GiveTokens(tickets);		
			PlayerProgress.IncreaseCoins(coins);

        	// Brings the displayed coin count straight up to the new total.
        	PlayerProgress.SetCoinsShowing(PlayerProgress.GetCoins());
			
			if(i==1)comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_DAILY_REWARD1);
			if(i==2)comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_DAILY_REWARD2);
			if(i==3)comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_DAILY_REWARD3);
			if(i==4)comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_DAILY_REWARD4);
			if(i==5)comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_DAILY_REWARD5);
				
			}
		}

	/// <summary>
	/// Shows a native Android toast with a loading word chosen by language. English and any case
	/// not listed keep "Loading".
	/// </summary>
	void showLoadingToast()
		{
		string loadingtext = "Loading";
			
		switch(GetLanguageEnum())
			{
			case lang.FRENCH:
			loadingtext = "Chargement";
			break;
					
			case lang.GERMAN:
			loadingtext = "Verladung";
			break;
			
			case lang.ITALIAN:
			loadingtext = "Caricamento";
			break;
			
			case lang.PORTUGUESE:
			loadingtext = "Carregamento";
			break;
			
			case lang.RUSSIAN:
			loadingtext = "загрузка";
			break;
			
			case lang.SPANISH:
			loadingtext = "Loading";
			break;
			}
		Prime31.EtceteraAndroid.showToast (loadingtext);
		}	
		
}
