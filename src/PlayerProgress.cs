/*
 * Keeps all player progress and configuration in static fields: currency, ad and offer settings
 * read from the config handler, the lock, status and star values of the 361 mini puzzles in a 19
 * by 19 map, a solved flag per board cell, and pencil marks. InitialisePlayerProgress fills
 * defaults, and LoadProgress runs it and then overwrites them from PlayerPrefs, or writes a full
 * save when no saved data exists. Setters OR bits into NeedtoSave, and SaveProgress writes only
 * the sections whose bits are set, then clears them. Several packing and key-building methods read
 * the shared whichgridtosave index, so it must be set before they run.
 */
using UnityEngine;


/// <summary>
/// All state and methods are static, and the constructor and the Start and OnDestroy stubs have
/// empty bodies.
/// </summary>
public class PlayerProgress {

	/// <summary>
	/// The underlying values 0, 1 and 2 match the raw ints stored in MiniPuzzleStatus and tested
	/// throughout; for example, status 2 is set when all 81 cells are done in
	/// UpdateStatusOfThisPuzzle.
	/// </summary>
	public enum statusType { UNTOUCHED, STARTED, SOLVEDIT }

	/// <summary>
	/// Map coordinates of the one puzzle open at start, index 8*19 + 9 = 161 in the row-major
	/// 19-wide map. SetWhichPuzzlesLocked, HasPlayerBeatenFirstPuzzle and AreFirstNewPuzzlesOpen
	/// use it.
	/// </summary>
	public static int firstpuzzleX=9;
	public static int firstpuzzleY=8;

	/// <summary>
	/// LoadProgress resets this to the number of sections completed plus 2 for players who have the
	/// older rate flag set but not the v2 one.
	/// </summary>
	public static int howmanysectionsbeforeratethisapp=3;
	
	public const int MAXACHIEVEMENTS=20;
	private static int [] AchievementsWon=new int[MAXACHIEVEMENTS];

	public const int MAXQUESTS=100;
	private static int[] HasPlayerBeatenQuests=new int[MAXQUESTS];

	public const int MAXTROPHIES=50;
	private static int[] DoesPlayerOwnTrophies=new int[MAXTROPHIES];

	/// <summary>
	/// One entry per mini puzzle, with pnum = gy*19 + gx and gx, gy each from 0 to 18.
	/// </summary>
	public const int MAXMINIPUZZLES=361; // was 19x19 now 361
	
	public const int MAXTIMES=361+1; // was 19x19 now 361

    /// <summary>
    /// Cells in the whole board: 171 by 171 = 29241, addressed as row*171 + column. A mini puzzle
    /// at map position (gx, gy) therefore starts at gy*1539 + gx*9.
    /// </summary>
    public const int MAXLETTERSINGRID = 9*19*9*19;

	/// <summary>
	/// SetSolvedGridStatus sets these two flags after each square that is not a clue, testing only
	/// the 9 cells of that square's row and column within its mini puzzle.
	/// </summary>
	public static bool DidLastNumberFoundCompleteARow;
	public static bool DidLastNumberFoundCompleteAColumn;
	public static char LastNumberFound;
	public static bool LastWordFoundIsHoriz;
	/// <summary>
	/// Stays -1 until SetPlayerOwnsTrophy records a newly owned trophy.
	/// </summary>
	public static int LastTrophyFound;
	public static int LastThemedPuzzleCompleted;
	/// <summary>
	/// Dirty bits that the setters OR together. SaveProgress writes one section per set bit and
	/// then resets this to NOSAVENEEDED.
	/// </summary>
	private static int NeedtoSave;
	public const int NOSAVENEEDED=0;
	public const int SAVESETTINGS=1;
	public const int SAVE_ACHIEVEMENTS=2;
	public const int SAVE_QUESTS=4;
	public const int SAVE_TROPHIES=8;
	public const int SAVE_LOCKED=16;
	public const int SAVE_MAINTIME=32;
	public const int SAVE_JUSTONEPUZZLE=64;
	/// <summary>
	/// All 16 low bits are set, so this includes every flag above. SaveProgress also tests for
	/// equality with it to decide whether to rewrite all 361 grids.
	/// </summary>
	public const int SAVEEVERYTHING = 65535;

	/// <summary>
	/// One char per board cell, 0 for unsolved and nonzero for solved. DecodeGridBitWise writes
	/// only 0 or 1, and the row and column checks accept only 1.
	/// </summary>
	private static char [] SolvedGridStatus=new char [MAXLETTERSINGRID];

	/* bit wise save method for answers. For each mini puzzle, the answers are 'compressed' 
	 * into 4 int variables. i.e. 4 x 32 bit flags (32 bits in a 32 bit integer (aka an int))
	 * bitwise & | ~ << >> 
	*/
	private static int [] PencilMarksBitWise=new int[19*19*23];


	/// <summary>
	/// A value of 1 means locked. SetWhichPuzzlesLocked leaves only the first puzzle at 0, and
	/// OpenMiniPuzzle clears entries. MiniPuzzleStatus holds 0, 1 or 2, and stars start at 3.
	/// </summary>
	private static int [] MiniPuzzlesLocked=new int [MAXMINIPUZZLES];
	public static int[] MiniPuzzleStatus=new int [MAXMINIPUZZLES];
	public static int[] MiniPuzzleStarsAchieved=new int [MAXMINIPUZZLES];

	/// <summary>
	/// Working pencil marks for the puzzle on screen, indexed (x + y*9)*9 + digit. Of the 23*32 =
	/// 736 entries, 729 are used, so the array packs exactly into the 23 ints per puzzle in
	/// PencilMarksBitWise.
	/// </summary>
	public static char [] PencilMarks=new char[23*32];

	/// <summary>
	/// Count of solved cells per digit in the current puzzle, with index 0 for digit 1.
	/// CalculateNumberofNumbersUsed fills it.
	/// </summary>
	private static int[] NumberofNumbersUsed=new int [9];

	public static int ratethisapptimer;
	public static int salepromotiontimer;
	public static int salepromotionthreshold;
	/// <summary>
	/// Seconds since the start of the year, taken from GetTimeStamp and refreshed on each settings
	/// save.
	/// </summary>
	private static int timestamp;
	public static bool CoinsOnSale;
	public static bool TokensOnSale;

	// special offers
	public static int SpecialOfferTimeStamp;

	// persistent save vars
	private static int EverythingOpen;
	// flag
	private static int givenfreecoinsflag;
	private static int visualstyle;
	private static int AorB;
	private static int PromoOrSocial; // 0 = promo, 1 = social
	private static int Coins;
	private static int TotalCoinsSpent;
	private static int NumTimesShownDoublerAdvert;
	private static int TotalCoinsWon;
	private static int coinsshowing;
	private static int Tokens;
    private static int RewardedTokens;
	private static int NumberOfSquaresSolved;

	public static int TotalCoinsPurchased;
	public static int DateOfLastCoinsPurchase;
	public static int TotalTokensPurchased;
	public static int DateOfLastTokensPurchase;
	private static int CoinDoubler;
	private static int NoAdverts;
	private static int AskedAboutNotifications;
	private static int TodaysDayNum;
	private static int LastPlayDate;
	private static int MusicVol;
	private static int SFXVol;
	private static int NoMoreRateThisApp;
	private static int NoMoreRateThisAppv2point0;
	
	// coins on sale percentage increases
	public static int CoinsOnSpecialOffer;
	public static int TokensOnSpecialOffer;
	public static int CoinsExtraPercentage;
	public static int TokensExtraPercentage;
	public static int SpecialOffer1LastDateOffered;
	public static int SpecialOffer2LastDateOffered;
	public static int SpecialOffer3LastDateOffered;
	public static int SpecialOffer4LastDateOffered;
	
	// game vars
	public static int lastPurchasedIAPTier;
	/// <summary>
	/// Incremented by IncMainTime and saved under the PuzzleTimes key when the SAVE_MAINTIME bit is
	/// set. getTimeString formats it.
	/// </summary>
	private static int PuzzleTime; // seconds
	/// <summary>
	/// Measured in seconds since local midnight, as CalcNewTokenTime computes it and DecTokenTime
	/// compares it.
	/// </summary>
	private static int TokenTime; // timestamp of next token
	private static int NumFreeTokensLeftForWatchingAds;
	private static int AdvertsWatchedCount;
	private static int AdvertsNeededToGetAToken; // this isn't saved, but is read from dravevias
	private static int NumFacebookPosts;
	private static int NumTwitterTweets;
	private static int VideoAdvertStartPoint;
	private static int ChartboostInterstitialOn;
	private static int AmazonInterstitialOn;
	private static int FacebookInterstitialOn;
	private static int ChartboostRewardedAdsPriority;
	private static int TapjoyRewardedAdsPriority;
	private static int UnityRewardedAdsPriority;
	private static int LastTapjoyAmount;
	
	/// <summary>
	/// Set to 365*Year + DayOfYear on initialisation. This day scheme differs from the yyyymmdd
	/// ints used for purchase and offer dates.
	/// </summary>
	private static int DateFirstPlayed;
	
	// cross promotion flags
	public static int promoWBPC;
	public static int promoWBCW;
	public static int promoWBWS;
	public static int promoWBJS;
	public static int promoWBMJ;
	public static int promoOCCW;
	public static int promoWBST;
	
	// flags for social quests
	private static int touchedhintorgoldengrid;
	private static int touchedpausebutton;
	private static int touchedprogressbutton;
	private static int touchedtimebutton;
	private static int hintson;
	
	private static int likedonfacebook;
	private static int followedontwitter;
	private static int lifetimeIAPvalue;
	
	private static int NumUnlockablesUsed;
	
	// banner
	private static int suppressbanners;
	
	//  trackinnns
	private static int tapjoyhasbeenpressed;
	
	//popups pending
	private static int ShowHintPopup;
	private static int ShowGoldenGridPopup;
	
	// settings
	// costs
	private static int costperreveal;
	private static int costperbin;
	private static int costpertrophy;
	private static int costpertimedchallenge;
	private static int CostPerQuest;
	
	// special rewards
	private static int GiftCoins;
	private static int RewardForTrophyWord;
	private static int RewardForFindingWord;
	private static int MaxRegenTokens;
	private static int LastTokenReward;
	
	private static int lastCoinsReward;
	/// <summary>
	/// Seconds the last reward stays displayed. IncreaseCoins sets it to 5, and callers read or
	/// overwrite it through the accessors.
	/// </summary>
	private static float lastCoinsRewardshowtime;
	
	// refill tokens
	private static int TimeToNewToken1; 
	/// <summary>
	/// TimeToNewTokenN is the wait in seconds for the next token while the player holds N-1 tokens.
	/// DecTokenTime uses all ten values; CalcNewTokenTime uses only the first five.
	/// </summary>
	private static int TimeToNewToken2; 
	private static int TimeToNewToken3; 
	private static int TimeToNewToken4; 
	private static int TimeToNewToken5; 
	private static int TimeToNewToken6; 
	private static int TimeToNewToken7; 
	private static int TimeToNewToken8;
	private static int TimeToNewToken9;
	private static int TimeToNewToken10;
	
	public static int SpecialOffer1Available;
	public static int SpecialOffer1LowCoinsThreshold;
	public static int SpecialOffer1TimeOnOffer;
	public static int SpecialOffer1DaysBetween;
	public static int SpecialOffer1CompletedPuzzles;
	public static int SpecialOffer1Extra;
    public static int SpecialOffer2Available;
	public static int SpecialOffer2LowCoinsThreshold;
	public static int SpecialOffer2TimeSinceLastPurchase;
	public static int SpecialOffer2TimeOnOffer;
	public static int SpecialOffer2DaysBetween;
	public static int SpecialOffer2CompletedPuzzles;
	public static int SpecialOffer2Extra;
    public static int SpecialOffer3Available;
	public static int SpecialOffer3LowTokensThreshold;
	public static int SpecialOffer3TimeOnOffer;
	public static int SpecialOffer3DaysBetween;
	public static int SpecialOffer3CompletedPuzzles;
	public static int SpecialOffer3Extra;
    public static int SpecialOffer4Available;
	public static int SpecialOffer4LowCoinsThreshold;
	public static int SpecialOffer4TimeSinceLastPurchase;
	public static int SpecialOffer4TimeOnOffer;
	public static int SpecialOffer4DaysBetween;
	public static int SpecialOffer4CompletedPuzzles;
	public static int SpecialOffer4Extra;

	public static int SaleEndDate;
	public static int ABTestNumber;

	public static int LastQuestBeaten;
	public static int LastAchievementWon;

	public static int LastSectionUnlocked;
	/// <summary>
	/// When set, the next SaveProgress also calls PlayerPrefs.Save to flush to disk. Every save
	/// clears it.
	/// </summary>
	private static bool forceprefssave;

	// vungle rewarded ad section from login
	private static int TapjoyOn;
	private static int VungleRewardedAdsPriority;
	private static int FlurryRewardedAdsPriority;
	private static int ChartBoostOnBootup;
	private static int VungleGender;
	private static int VungleAge;
	private static int VungleRewardScreenRewardTokens;

	/// <summary>
	/// Set to true on initialisation and only read or written through SetPenOrPencil and
	/// GetPenOrPencil.
	/// </summary>
	private static bool penorpencil;

	// this is meant to be a temp variable
	public static int whichgridtosave;

	// preference keys
	private static string EverythingOpen_PrefKey = "EverythingOpen";
	/// <summary>
	/// LoadProgress reads with these key names, but SaveProgress spells the same strings inline, so
	/// a rename must change both places.
	/// </summary>
	private static string givenfreecoinsflag_PrefsKey = "givenfreecoinsflag";
	private static string visualstyle_PrefsKey = "visualstyle";
	private static string AorB_PrefsKey = "AorB";
	private static string PromoOrSocial_PrefsKey = "PromoOrSocial";
	private static string Coins_PrefsKey = "Coins";
	private static string TotalCoinsSpent_PrefsKey = "TotalCoinsSpent";
	private static string NumTimesShownDoublerAdvert_PrefsKey = "NumTimesShownDoublerAdvert";
	private static string TotalCoinsWon_PrefsKey = "TotalCoinsWon";
	private static string Tokens_PrefsKey = "Tokens";
	private static string RewardedTokens_PrefsKey = "RewardedTokens";
	private static string TotalCoinsPurchased_PrefsKey = "TotalCoinsPurchased";
	private static string DateOfLastCoinsPurchase_PrefsKey = "DateOfLastCoinsPurchase";
	private static string TotalTokensPurchased_PrefsKey = "TotalTokensPurchased";
	private static string DateOfLastTokensPurchase_PrefsKey = "DateOfLastTokensPurchase";
	private static string NumberOfSquaresSolved_PrefsKey = "NumberOfSquaresSolved";
	private static string CoinDoubler_PrefsKey = "CoinDoubler";
	private static string NoAdverts_PrefsKey = "NoAdverts";
	private static string AskedAboutNotifications_PrefsKey = "AskedAboutNotifications";
	private static string timestamp_PrefsKey = "timestamp";
	private static string TodaysDayNum_PrefsKey = "TodaysDayNum";
	private static string LastPlayDate_PrefsKey = "LastPlayDate";
	private static string MusicVol_PrefsKey = "MusicVol";
	private static string SFXVol_PrefsKey = "SFXVol";
	private static string NoMoreRateThisApp_PrefsKey = "NoMoreRateThisApp";
	private static string NoMoreRateThisAppv2point0_PrefsKey = "NoMoreRateThisAppv2point0";
	private static string CoinsOnSpecialOffer_PrefsKey = "CoinsOnSpecialOffer";
	private static string TokensOnSpecialOffer_PrefsKey = "TokensOnSpecialOffer";
	private static string CoinsExtraPercentage_PrefsKey = "CoinsExtraPercentage";
	private static string TokensExtraPercentage_PrefsKey = "TokensExtraPercentage";
	private static string SpecialOffer1LastDateOffered_PrefsKey = "SpecialOffer1LastDateOffered";
	private static string SpecialOffer2LastDateOffered_PrefsKey = "SpecialOffer2LastDateOffered";
	private static string SpecialOffer3LastDateOffered_PrefsKey = "SpecialOffer3LastDateOffered";
	private static string SpecialOffer4LastDateOffered_PrefsKey = "SpecialOffer4LastDateOffered";
	private static string SpecialOfferTimeStamp_PrefsKey = "SpecialOfferTimeStamp";
	private static string NumFreeTokensLeftForWatchingAds_PrefsKey = "NumFreeTokensLeftForWatchingAds";
	private static string AdvertsWatchedCount_PrefsKey = "AdvertsWatchedCount";
	private static string VideoAdvertStartPoint_PrefsKey = "VideoAdvertStartPoint";
	private static string NumFacebookPosts_PrefsKey = "NumFacebookPosts";
	private static string NumTwitterTweets_PrefsKey = "NumTwitterTweets";
	private static string LastTapjoyAmount_PrefsKey = "LastTapjoyAmount";
	private static string DateFirstPlayed_PrefsKey = "DateFirstPlayed";
	private static string gridbitwise_PrefKey = "gridbitwise";
	private static string PencilMarksBitWise_PrefKey = "PencilMarksBitWise";
	private static string touchedhintorgoldengrid_PrefsKey = "touchedhintorgoldengrid";
	private static string touchedpausebutton_PrefsKey = "touchedpausebutton";
	private static string touchedprogressbutton_PrefsKey = "touchedprogressbutton";
	private static string touchedtimebutton_PrefsKey = "touchedtimebutton";
	private static string hintson_PrefsKey = "hintson";
	private static string likedonfacebook_PrefsKey = "likedonfacebook";
	private static string followedontwitter_PrefsKey = "followedontwitter";
	private static string lifetimeIAPvalue_PrefsKey = "lifetimeIAPvalue";
	private static string NumUnlockablesUsed_PrefsKey = "NumUnlockablesUsed";
	private static string AchievementsWon_PrefsKey = "AchievementsWon";
	private static string HasPlayerBeatenQuests_PrefsKey = "HasPlayerBeatenQuests";
	private static string DoesPlayerOwnTrophies_PrefsKey = "DoesPlayerOwnTrophies";
	/// <summary>
	/// This key holds the single PuzzleTime value, not a list of times.
	/// </summary>
	private static string PuzzleTimes_PrefsKey = "PuzzleTimes";
	private static string TokenTime_PrefsKey = "TokenTime";
	private static string MiniPuzzlesLocked_PrefsKey = "MiniPuzzlesLocked";
	private static string MiniPuzzleStatus_PrefsKey = "MiniPuzzleStatus";
	private static string MiniPuzzleStarsAchieved_PrefsKey = "MiniPuzzleStarsAchieved";
	
	public PlayerProgress () {
	}
	
	/// <summary>
	/// Resets every field to its first-run value, reading costs, rewards, ad priorities, token
	/// timings and offer rules from the config handler. LoadProgress calls this first. Saved fields
	/// loaded without an explicit default still fall back to 0 when their key is missing, not to
	/// the value set here.
	/// </summary>
	public static void InitialisePlayerProgress() {
		ratethisapptimer=Dravevia.ConfigHandler.GetInt("timeTillFirstRateThisAppPopUp");
		salepromotiontimer=0;
		salepromotionthreshold=Dravevia.ConfigHandler.GetInt("SectionsCompleteBeforePromotingSale");

        EverythingOpen = 0;
        NoMoreRateThisApp = 0;
        NoMoreRateThisAppv2point0 = 0;
        CoinDoubler = 0;
        NoAdverts = 0;
        AskedAboutNotifications = 0;
        LastPlayDate = 0;
        TodaysDayNum = 0;
        MusicVol = 500;
        SFXVol = 500;

        // Volumes are kept as ints out of 1000, so 500 gives 0.5 on the audio component.
        Example.comp.musicVolume = MusicVol / 1000.0f;
        Example.comp.sfxVolume = SFXVol / 1000.0f;
        // right - time to initialise all arrays
        for (int i = 0; i < MAXACHIEVEMENTS; i++)
            AchievementsWon[i] = 0;
        for (int i = 0; i < MAXQUESTS; i++)
            HasPlayerBeatenQuests[i] = 0;
        for (int i = 0; i < MAXTROPHIES; i++)
            DoesPlayerOwnTrophies[i] = 0;
        LastTrophyFound = -1;

        NumberOfSquaresSolved = 0;
        for (int i = 0; i < MAXLETTERSINGRID; i++)
            SolvedGridStatus[i] = (char)0;

        for (int i = 0; i < MAXMINIPUZZLES; i++)
        {
            for (int j = 0; j < 23; j++)
                PencilMarksBitWise[i * 23 + j] = 0;
        }

        for (int i = 0; i < MAXMINIPUZZLES; i++)
        {
            MiniPuzzleStatus[i] = 0;
            // Every puzzle starts at three stars before any play.
            MiniPuzzleStarsAchieved[i] = 3;
        }

        LastThemedPuzzleCompleted = -1;
        PuzzleTime = 0;

        for (int i = 0; i <MAXMINIPUZZLES; i++)
            MiniPuzzlesLocked[i] = SetWhichPuzzlesLocked(i);
        givenfreecoinsflag = 0;
        visualstyle = 0;
        tapjoyhasbeenpressed = 0;
        ShowHintPopup = 0;
        ShowGoldenGridPopup = 0;

        TotalCoinsWon = 0;
        TotalCoinsSpent = 0;
        NumTimesShownDoublerAdvert = 0;

        RewardedTokens = 0;

        penorpencil = true;

        TotalCoinsPurchased = 0;
        DateOfLastCoinsPurchase = -1;
        TotalTokensPurchased = 0;
        DateOfLastTokensPurchase = -1;
		promoWBPC=Dravevia.ConfigHandler.GetInt("promoWBPC");
		promoWBCW=Dravevia.ConfigHandler.GetInt("promoWBCW");
		promoWBWS=Dravevia.ConfigHandler.GetInt("promoWBWS");
		promoWBJS=Dravevia.ConfigHandler.GetInt("promoWBJS");
		promoWBMJ=Dravevia.ConfigHandler.GetInt("promoWBMJ");
		promoOCCW=Dravevia.ConfigHandler.GetInt("promoOCCW");
		promoWBST=Dravevia.ConfigHandler.GetInt("promoWBST");

        suppressbanners = 0;

        // TokenTime starts as the raw interval value, not as an offset from the current time.
        TokenTime = Dravevia.ConfigHandler.GetInt("TimeToNewToken1");
        Coins = Dravevia.ConfigHandler.GetInt("InitialCoins");
        Tokens = Dravevia.ConfigHandler.GetInt("InitialTokens");
        RewardedTokens = Dravevia.ConfigHandler.GetInt("RewardedTokens");

        costperreveal = Dravevia.ConfigHandler.GetInt("CostPerReveal");
        costperbin = Dravevia.ConfigHandler.GetInt("CostPerBin");
        costpertrophy = Dravevia.ConfigHandler.GetInt("CostPerTrophy");
        costpertimedchallenge = Dravevia.ConfigHandler.GetInt("CostPerTimedChallenge");
        CostPerQuest = Dravevia.ConfigHandler.GetInt("CostPerQuest");

        GiftCoins = Dravevia.ConfigHandler.GetInt("GiftCoins");
        RewardForTrophyWord = Dravevia.ConfigHandler.GetInt("RewardForTrophyWord");
        RewardForFindingWord = Dravevia.ConfigHandler.GetInt("RewardForFindingWord");
        MaxRegenTokens = Dravevia.ConfigHandler.GetInt("MaxRegenTokens");
        TapjoyOn = Dravevia.ConfigHandler.GetInt("TapjoyOn");
        VungleRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("VungleRewardedAdsPriority");
        FlurryRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("FlurryRewardedAdsPriority");
        ChartBoostOnBootup = Dravevia.ConfigHandler.GetInt("ChartBoostOnBootup");
        VungleGender = Dravevia.ConfigHandler.GetInt("VungleGender");
        VungleAge = Dravevia.ConfigHandler.GetInt("VungleAge");
        VungleRewardScreenRewardTokens = Dravevia.ConfigHandler.GetInt("VungleRewardScreenRewardTokens");
        ChartboostInterstitialOn = Dravevia.ConfigHandler.GetInt("ChartboostInterstitialOn");
        AmazonInterstitialOn = Dravevia.ConfigHandler.GetInt("AmazonInterstitialOn");
        FacebookInterstitialOn = Dravevia.ConfigHandler.GetInt("FacebookInterstitialOn");
        ChartboostRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("ChartboostRewardedAdsPriority");
        TapjoyRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("TapjoyRewardedAdsPriority");
        UnityRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("UnityRewardedAdsPriority");
        TimeToNewToken1 = Dravevia.ConfigHandler.GetInt("TimeToNewToken1");
        TimeToNewToken2 = Dravevia.ConfigHandler.GetInt("TimeToNewToken2");
        TimeToNewToken3 = Dravevia.ConfigHandler.GetInt("TimeToNewToken3");
        TimeToNewToken4 = Dravevia.ConfigHandler.GetInt("TimeToNewToken4");
        TimeToNewToken5 = Dravevia.ConfigHandler.GetInt("TimeToNewToken5");
        TimeToNewToken6 = Dravevia.ConfigHandler.GetInt("TimeToNewToken6");
        TimeToNewToken7 = Dravevia.ConfigHandler.GetInt("TimeToNewToken7");
        TimeToNewToken8 = Dravevia.ConfigHandler.GetInt("TimeToNewToken8");
        TimeToNewToken9 = Dravevia.ConfigHandler.GetInt("TimeToNewToken9");
        TimeToNewToken10 = Dravevia.ConfigHandler.GetInt("TimeToNewToken10");

        CoinsOnSale = false;
        TokensOnSale = false;

        CoinsOnSpecialOffer = 0;
        TokensOnSpecialOffer = 0;
        CoinsExtraPercentage = 0;
        TokensExtraPercentage = 0;
        SpecialOffer1LastDateOffered = -1;
        SpecialOffer2LastDateOffered = -1;
        SpecialOffer3LastDateOffered = -1;
        SpecialOffer4LastDateOffered = -1;

        ABTestNumber = Dravevia.ConfigHandler.GetInt("ABTestNumber");

        SpecialOffer1Available = Dravevia.ConfigHandler.GetInt("SpecialOffer1Available");
		SpecialOffer1LowCoinsThreshold=Dravevia.ConfigHandler.GetInt("SpecialOffer1LowCoinsThreshold");
		SpecialOffer1TimeOnOffer=Dravevia.ConfigHandler.GetInt("SpecialOffer1TimeOnOffer");
		SpecialOffer1DaysBetween=Dravevia.ConfigHandler.GetInt("SpecialOffer1DaysBetween");
		SpecialOffer1CompletedPuzzles=Dravevia.ConfigHandler.GetInt("SpecialOffer1CompletedPuzzles");
		SpecialOffer1Extra=Dravevia.ConfigHandler.GetInt("SpecialOffer1Extra");
        SpecialOffer2Available = Dravevia.ConfigHandler.GetInt("SpecialOffer2Available");
		SpecialOffer2LowCoinsThreshold=Dravevia.ConfigHandler.GetInt("SpecialOffer2LowCoinsThreshold");
		SpecialOffer2TimeSinceLastPurchase=Dravevia.ConfigHandler.GetInt("SpecialOffer2TimeSinceLastPurchase");
		SpecialOffer2TimeOnOffer=Dravevia.ConfigHandler.GetInt("SpecialOffer2TimeOnOffer");
		SpecialOffer2DaysBetween=Dravevia.ConfigHandler.GetInt("SpecialOffer2DaysBetween");
		SpecialOffer2CompletedPuzzles=Dravevia.ConfigHandler.GetInt("SpecialOffer2CompletedPuzzles");
		SpecialOffer2Extra=Dravevia.ConfigHandler.GetInt("SpecialOffer2Extra");
        SpecialOffer3Available = Dravevia.ConfigHandler.GetInt("SpecialOffer3Available");
		SpecialOffer3LowTokensThreshold=Dravevia.ConfigHandler.GetInt("SpecialOffer3LowTokensThreshold");
		SpecialOffer3TimeOnOffer=Dravevia.ConfigHandler.GetInt("SpecialOffer3TimeOnOffer");
		SpecialOffer3DaysBetween=Dravevia.ConfigHandler.GetInt("SpecialOffer3DaysBetween");
		SpecialOffer3CompletedPuzzles=Dravevia.ConfigHandler.GetInt("SpecialOffer3CompletedPuzzles");
		SpecialOffer3Extra=Dravevia.ConfigHandler.GetInt("SpecialOffer3Extra");
        SpecialOffer4Available = Dravevia.ConfigHandler.GetInt("SpecialOffer4Available");
		SpecialOffer4LowCoinsThreshold=Dravevia.ConfigHandler.GetInt("SpecialOffer4LowCoinsThreshold");
		SpecialOffer4TimeSinceLastPurchase=Dravevia.ConfigHandler.GetInt("SpecialOffer4TimeSinceLastPurchase");
		SpecialOffer4TimeOnOffer=Dravevia.ConfigHandler.GetInt("SpecialOffer4TimeOnOffer");
		SpecialOffer4DaysBetween=Dravevia.ConfigHandler.GetInt("SpecialOffer4DaysBetween");
		SpecialOffer4CompletedPuzzles=Dravevia.ConfigHandler.GetInt("SpecialOffer4CompletedPuzzles");
		SpecialOffer4Extra=Dravevia.ConfigHandler.GetInt("SpecialOffer4Extra");
		
		NumFreeTokensLeftForWatchingAds=Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
		// The Android config key is read here on every build.
		AdvertsNeededToGetAToken=Dravevia.ConfigHandler.GetInt("AdvertsNeededToGetATokenAndroid");
        AdvertsWatchedCount = 0;
        VideoAdvertStartPoint = 0;
		
        NumFacebookPosts = 0;
        NumTwitterTweets = 0;
        LastTapjoyAmount = 0;

        System.DateTime TheTimeNow = System.DateTime.Now;
        // A day number of 365*Year + DayOfYear. It is not a calendar date and cannot be compared
        // with the yyyymmdd values used elsewhere.
        int DayNum = 365 * TheTimeNow.Year + TheTimeNow.DayOfYear;
        DateFirstPlayed = DayNum;

        touchedhintorgoldengrid = 0;
        touchedpausebutton = 0;
        touchedprogressbutton = 0;
        touchedtimebutton = 0;
        hintson = 1;

        likedonfacebook = 0;
        followedontwitter = 0;
        lifetimeIAPvalue = 0;

        lastPurchasedIAPTier = 0;
    }

    /// <summary>
    /// Marks every section dirty. This also triggers the full per-grid rewrite in SaveProgress,
    /// because the equality test there passes.
    /// </summary>
    public static void SetToSaveEverything()
    {
        NeedtoSave = SAVEEVERYTHING;
    }

    /// <summary>
    /// Requests a disk flush on the next SaveProgress and makes sure the settings section is
    /// written then.
    /// </summary>
    public static void ForcePrefsSave()
    {
        forceprefssave = true;
        NeedtoSave |= SAVESETTINGS;
    }

    /// <summary>
    /// Writes each section whose bit is set in NeedtoSave to PlayerPrefs, using keys identical to
    /// those LoadProgress reads. Array sections use one key per entry, named prefix plus index.
    /// Nothing is written when no bit is set, and the PlayerPrefs.Save flush happens only after
    /// ForcePrefsSave.
    /// </summary>
    public static void SaveProgress()
    {
        if (NeedtoSave == NOSAVENEEDED)
            return;

        // This prefix is always empty, so the keys are the bare names.
        string theprefix = string.Empty;

        // main settings
        if ((NeedtoSave & SAVESETTINGS) != 0)
        {
            PlayerPrefs.SetInt(theprefix + "EverythingOpen", EverythingOpen);
			PlayerPrefs.SetInt(theprefix + "givenfreecoinsflag", givenfreecoinsflag);
			PlayerPrefs.SetInt(theprefix + "visualstyle", visualstyle);
			PlayerPrefs.SetInt(theprefix + "AorB", AorB);
			PlayerPrefs.SetInt(theprefix + "PromoOrSocial", PromoOrSocial);
			PlayerPrefs.SetInt(theprefix + "Coins", Coins);
			PlayerPrefs.SetInt(theprefix + "TotalCoinsSpent", TotalCoinsSpent);
			PlayerPrefs.SetInt(theprefix + "NumTimesShownDoublerAdvert", NumTimesShownDoublerAdvert);
			PlayerPrefs.SetInt(theprefix + "TotalCoinsWon", TotalCoinsWon);
			PlayerPrefs.SetInt(theprefix + "Tokens", Tokens);
            PlayerPrefs.SetInt(theprefix + "RewardedTokens", RewardedTokens);
			PlayerPrefs.SetInt(theprefix + "NumberOfSquaresSolved", NumberOfSquaresSolved);
			PlayerPrefs.SetInt(theprefix + "TotalCoinsPurchased", TotalCoinsPurchased);
			PlayerPrefs.SetInt(theprefix + "DateOfLastCoinsPurchase", DateOfLastCoinsPurchase);
			PlayerPrefs.SetInt(theprefix + "TotalTokensPurchased", TotalTokensPurchased);
			PlayerPrefs.SetInt(theprefix + "DateOfLastTokensPurchase", DateOfLastTokensPurchase);
			PlayerPrefs.SetInt(theprefix + "CoinDoubler", CoinDoubler);
			PlayerPrefs.SetInt(theprefix + "NoAdverts", NoAdverts);
			PlayerPrefs.SetInt(theprefix + "AskedAboutNotifications", AskedAboutNotifications);
			PlayerPrefs.SetInt(theprefix + "TodaysDayNum", TodaysDayNum);
			PlayerPrefs.SetInt(theprefix + "LastPlayDate", LastPlayDate);
			// Volumes are read back from the live audio component here, so SetMusicAndSfxVolume
			// only needs to set the settings bit.
			MusicVol = (int)(Example.comp.musicVolume*1000.0f);
			SFXVol = (int)(Example.comp.sfxVolume*1000.0f);
			PlayerPrefs.SetInt(theprefix + "MusicVol", MusicVol);
			PlayerPrefs.SetInt(theprefix + "SFXVol", SFXVol);
			// Records the save time in seconds of the year.
			timestamp=GetTimeStamp();
			PlayerPrefs.SetInt(theprefix + "timestamp",timestamp);
			PlayerPrefs.SetInt(theprefix + "NoMoreRateThisApp",NoMoreRateThisApp);
			PlayerPrefs.SetInt(theprefix + "NoMoreRateThisAppv2point0",NoMoreRateThisAppv2point0);
			PlayerPrefs.SetInt(theprefix + "CoinsOnSpecialOffer",CoinsOnSpecialOffer);
			PlayerPrefs.SetInt(theprefix + "TokensOnSpecialOffer",TokensOnSpecialOffer);
			PlayerPrefs.SetInt(theprefix + "CoinsExtraPercentage",CoinsExtraPercentage);
			PlayerPrefs.SetInt(theprefix + "TokensExtraPercentage",TokensExtraPercentage);
			PlayerPrefs.SetInt(theprefix + "SpecialOffer1LastDateOffered",SpecialOffer1LastDateOffered);
			PlayerPrefs.SetInt(theprefix + "SpecialOffer2LastDateOffered",SpecialOffer2LastDateOffered);
			PlayerPrefs.SetInt(theprefix + "SpecialOffer3LastDateOffered",SpecialOffer3LastDateOffered);
			PlayerPrefs.SetInt(theprefix + "SpecialOffer4LastDateOffered",SpecialOffer4LastDateOffered);
			PlayerPrefs.SetInt(theprefix + "SpecialOfferTimeStamp",SpecialOfferTimeStamp);
			PlayerPrefs.SetInt(theprefix + "NumFreeTokensLeftForWatchingAds",NumFreeTokensLeftForWatchingAds);
			PlayerPrefs.SetInt(theprefix + "AdvertsWatchedCount",AdvertsWatchedCount);
			PlayerPrefs.SetInt(theprefix + "VideoAdvertStartPoint",VideoAdvertStartPoint);
			PlayerPrefs.SetInt(theprefix + "NumFacebookPosts",NumFacebookPosts);
			PlayerPrefs.SetInt(theprefix + "NumTwitterTweets",NumTwitterTweets);
			PlayerPrefs.SetInt(theprefix + "LastTapjoyAmount",LastTapjoyAmount);
			PlayerPrefs.SetInt(theprefix + "DateFirstPlayed",DateFirstPlayed);
			PlayerPrefs.SetInt(theprefix + "touchedhintorgoldengrid",touchedhintorgoldengrid);
			PlayerPrefs.SetInt(theprefix + "touchedpausebutton",touchedpausebutton);
			PlayerPrefs.SetInt(theprefix + "touchedprogressbutton",touchedprogressbutton);
			PlayerPrefs.SetInt(theprefix + "touchedtimebutton",touchedtimebutton);
			PlayerPrefs.SetInt(theprefix + "hintson",hintson);
			PlayerPrefs.SetInt(theprefix + "likedonfacebook",likedonfacebook);
			PlayerPrefs.SetInt(theprefix + "followedontwitter",followedontwitter);
			PlayerPrefs.SetInt(theprefix + "lifetimeIAPvalue",lifetimeIAPvalue);
			PlayerPrefs.SetInt(theprefix + "NumUnlockablesUsed",NumUnlockablesUsed);
		}

		// acheivements
		if ( (NeedtoSave & SAVE_ACHIEVEMENTS)!=0)
		{
			// because I don't know how to properly save an array of arrays I am going to
			// gradually write out the individual variables. Unfortunately, I will have to get them back in later as well
            for (int i = 0; i < MAXACHIEVEMENTS; i++)
			{
				// Keys run from AchievementsWon0 to AchievementsWon19.
				string temp=("AchievementsWon"+i);
				PlayerPrefs.SetInt(theprefix+temp,AchievementsWon[i]);
			}

		}

		// quests
		if ( (NeedtoSave & SAVE_QUESTS)!=0)
		{
			for (int i=0;i<MAXQUESTS;i++)
			{
				string temp=("HasPlayerBeatenQuests"+i);
				PlayerPrefs.SetInt(theprefix+temp,HasPlayerBeatenQuests[i]);
			}
		}
		
		// trophies
		if ( (NeedtoSave & SAVE_TROPHIES)!=0)
		{
			for (int i=0;i<MAXTROPHIES;i++)
			{
				string temp=("DoesPlayerOwnTrophies"+i);
				PlayerPrefs.SetInt(theprefix+temp,DoesPlayerOwnTrophies[i]);
			}
		}
		
		
		// maintime & puzzletime
		if ( (NeedtoSave & SAVE_MAINTIME)!=0)
		{
			// PuzzleTime is saved under the plural key name PuzzleTimes.
			string temp=theprefix+("PuzzleTimes");
			PlayerPrefs.SetInt(temp,PuzzleTime);
			// tokentime
			PlayerPrefs.SetInt(theprefix+"TokenTime",TokenTime);
			
		}

		// puzzles open
		if ( (NeedtoSave & SAVE_LOCKED)!=0)
		{
			string temp=theprefix+("MiniPuzzlesLocked");
            // Each of the three arrays gets 361 keys, such as MiniPuzzlesLocked0 to
            // MiniPuzzlesLocked360.
            for (int i = 0; i <MAXMINIPUZZLES; i++)
			{
				string temp2=(temp+i);
				PlayerPrefs.SetInt(temp2,MiniPuzzlesLocked[i]);
			}

			temp=theprefix+("MiniPuzzleStatus");
            for (int i = 0; i <MAXMINIPUZZLES; i++)
			{
				string temp2=(temp+i);
				PlayerPrefs.SetInt(temp2,MiniPuzzleStatus[i]);
			}
            temp = theprefix + ("MiniPuzzleStarsAchieved");
            for (int i = 0; i <MAXMINIPUZZLES; i++)
            {
                string temp2 = (temp + i);
                PlayerPrefs.SetInt(temp2, MiniPuzzleStarsAchieved[i]);
            }

		}

		// This is an equality test, not a bit test: only a full save rewrites every grid's solved
		// bits and stored pencil ints.
		if (NeedtoSave == SAVEEVERYTHING)
		{
			int editedgrid = whichgridtosave;
            for (int i = 0; i < MAXMINIPUZZLES; i++)
			{
				// PrepareGridBitWise and the key names read the grid index from this shared
				// static. After the loop it is set back to the grid being edited.
				whichgridtosave = i;

				// prepare the bit wise answers for saving as ints
				PrepareGridBitWise();
				// Keys take the form gridbitwiseA12 to gridbitwiseD12 for puzzle 12. The fourth
				// int is always 0, because 81 cells fit in three ints.
				string temp=theprefix+("gridbitwise")+"A"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[0]);
				temp=theprefix+("gridbitwise")+"B"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[1]);
				temp=theprefix+("gridbitwise")+"C"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[2]);
				temp=theprefix+("gridbitwise")+"D"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[3]);

				// same for pencil marks
				for(int j=0;j<23;j++)
				{
					// The stored packed ints are written as they are, not re-encoded from
					// PencilMarks. For puzzle 12, int 3, the key is PencilMarksBitWise12A3.
					temp=theprefix+("PencilMarksBitWise")+whichgridtosave+"A"+j;
					PlayerPrefs.SetInt(temp,PencilMarksBitWise[whichgridtosave*23+j]);
				}
			}
			whichgridtosave = editedgrid;
		}

		// SAVEEVERYTHING contains this bit as well, so after a full save this block runs again for
		// whichgridtosave, the grid being edited, with its pencil marks packed.
		if ( (NeedtoSave & SAVE_JUSTONEPUZZLE) != 0)
		{
			// A negative or out-of-range index skips this whole block.
			if(whichgridtosave>=0 && whichgridtosave<MAXMINIPUZZLES)
			{
				// prepare the bit wise answers for saving as ints
				PrepareGridBitWise();

				string temp=theprefix+("gridbitwise")+"A"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[0]);
				temp=theprefix+("gridbitwise")+"B"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[1]);
				temp=theprefix+("gridbitwise")+"C"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[2]);
				temp=theprefix+("gridbitwise")+"D"+whichgridtosave;
				PlayerPrefs.SetInt(temp,gridbitwise[3]);
				
				// Packs the working PencilMarks into this grid's 23-int slot before writing, so
				// PencilMarks must hold this grid's marks at this point.
				EncodeBitWisePencilMarks();
				
				// same for pencil marks
				for(int j=0;j<23;j++)
				{
					temp=theprefix+("PencilMarksBitWise")+whichgridtosave+"A"+j;
					PlayerPrefs.SetInt(temp,PencilMarksBitWise[whichgridtosave*23+j]);
				}
				
			}
		}

		// The flush happens only when forced; otherwise the writes wait until Unity saves prefs
		// itself, such as on quit.
		if(forceprefssave)
		{
			PlayerPrefs.Save();
		}
		forceprefssave=false;

		// and...
		NeedtoSave = NOSAVENEEDED;

	}
	
	/// <summary>
	/// Chooses AorB from the parity of the current second (0 to 59): an even second gives 0 and an
	/// odd one gives 1.
	/// </summary>
	public static void ChooseAorB()
	{
		System.DateTime theTime = System.DateTime.Now;
		int thisrandomness=theTime.TimeOfDay.Seconds;
		if ((thisrandomness & 1)==0)
		{
			AorB=0;
		}
		else
		{
			AorB=1;
		}		
	}
	
	
	/// <summary>
	/// Makes a random choice first, then lets a saved value win whenever the AorB key exists.
	/// </summary>
	public static void DecideAorBConsideringSaveState()
	{
		ChooseAorB();
		if(PlayerPrefs.HasKey("AorB"))
		{
			AorB=PlayerPrefs.GetInt("AorB",0);
		}
	}
	
	/// <summary>
	/// Resets to defaults. When the AorB key exists, it overwrites every saved field from
	/// PlayerPrefs and unpacks each grid's solved bits into SolvedGridStatus. Without that key it
	/// writes a full save of the defaults, which creates the key, so the next load takes the read
	/// path. In both cases it then sets up any sale, and on Amazon builds it sets every other
	/// rewarded-ad priority to 0 and Chartboost's to 1.
	/// </summary>
	public static void LoadProgress() {
		
		InitialisePlayerProgress();
		
		string theprefix=string.Empty;
		
		bool success = false;
		
		// Only the settings section writes AorB, so an install that never saved settings is
		// treated as new.
		if(PlayerPrefs.HasKey(AorB_PrefsKey)) // best to only look for one key
		{
			
			EverythingOpen=PlayerPrefs.GetInt(theprefix+EverythingOpen_PrefKey);
			// A missing key means 1 here, unlike most fields, which fall back to 0 through the
			// single-argument GetInt.
			givenfreecoinsflag=PlayerPrefs.GetInt(theprefix+givenfreecoinsflag_PrefsKey,1);
			visualstyle=PlayerPrefs.GetInt(theprefix+visualstyle_PrefsKey,0);
			AorB=PlayerPrefs.GetInt(theprefix+AorB_PrefsKey,0);
			PromoOrSocial=PlayerPrefs.GetInt(theprefix+PromoOrSocial_PrefsKey,0);
			Coins=PlayerPrefs.GetInt(theprefix+Coins_PrefsKey);
			TotalCoinsSpent=PlayerPrefs.GetInt(theprefix+TotalCoinsSpent_PrefsKey);
			NumTimesShownDoublerAdvert=PlayerPrefs.GetInt(theprefix+NumTimesShownDoublerAdvert_PrefsKey);
			TotalCoinsWon=PlayerPrefs.GetInt(theprefix+TotalCoinsWon_PrefsKey);
			Tokens=PlayerPrefs.GetInt(theprefix+Tokens_PrefsKey);
            RewardedTokens = PlayerPrefs.GetInt(theprefix + RewardedTokens_PrefsKey);
			NumberOfSquaresSolved=PlayerPrefs.GetInt(theprefix+NumberOfSquaresSolved_PrefsKey,0);
			TotalCoinsPurchased=PlayerPrefs.GetInt(theprefix+TotalCoinsPurchased_PrefsKey);
			DateOfLastCoinsPurchase=PlayerPrefs.GetInt(theprefix+DateOfLastCoinsPurchase_PrefsKey);
            // These two default to the values InitialisePlayerProgress just set, 0 and -1.
            TotalTokensPurchased = PlayerPrefs.GetInt(theprefix + TotalTokensPurchased_PrefsKey, TotalTokensPurchased);
            DateOfLastTokensPurchase = PlayerPrefs.GetInt(theprefix + DateOfLastTokensPurchase_PrefsKey, DateOfLastTokensPurchase);
			CoinDoubler=PlayerPrefs.GetInt(theprefix+CoinDoubler_PrefsKey);
			NoAdverts=PlayerPrefs.GetInt(theprefix+NoAdverts_PrefsKey);
			AskedAboutNotifications=PlayerPrefs.GetInt(theprefix+AskedAboutNotifications_PrefsKey);
			TodaysDayNum=PlayerPrefs.GetInt(theprefix+TodaysDayNum_PrefsKey);
			LastPlayDate=PlayerPrefs.GetInt(theprefix+LastPlayDate_PrefsKey);
			MusicVol = PlayerPrefs.GetInt(theprefix + MusicVol_PrefsKey, 500);
			SFXVol = PlayerPrefs.GetInt(theprefix + SFXVol_PrefsKey, 500);
			Example.comp.musicVolume = MusicVol / 1000.0f;
			Example.comp.sfxVolume = SFXVol / 1000.0f;

            // A missing NoMoreRateThisApp counts as 1, which, with v2 at 0, triggers the rate
            // threshold reset below.
            NoMoreRateThisApp = PlayerPrefs.GetInt(theprefix + NoMoreRateThisApp_PrefsKey, 1);
            NoMoreRateThisAppv2point0 = PlayerPrefs.GetInt(theprefix + NoMoreRateThisAppv2point0_PrefsKey, 0);

            CoinsOnSpecialOffer = PlayerPrefs.GetInt(theprefix + CoinsOnSpecialOffer_PrefsKey, 0);
            TokensOnSpecialOffer = PlayerPrefs.GetInt(theprefix + TokensOnSpecialOffer_PrefsKey, 0);
            CoinsExtraPercentage = PlayerPrefs.GetInt(theprefix + CoinsExtraPercentage_PrefsKey, 0);
            TokensExtraPercentage = PlayerPrefs.GetInt(theprefix + TokensExtraPercentage_PrefsKey, 0);
            SpecialOffer1LastDateOffered = PlayerPrefs.GetInt(theprefix + SpecialOffer1LastDateOffered_PrefsKey, -1);
            SpecialOffer2LastDateOffered = PlayerPrefs.GetInt(theprefix + SpecialOffer2LastDateOffered_PrefsKey, -1);
            SpecialOffer3LastDateOffered = PlayerPrefs.GetInt(theprefix + SpecialOffer3LastDateOffered_PrefsKey, -1);
            SpecialOffer4LastDateOffered = PlayerPrefs.GetInt(theprefix + SpecialOffer4LastDateOffered_PrefsKey, -1);
            SpecialOfferTimeStamp = PlayerPrefs.GetInt(theprefix + SpecialOfferTimeStamp_PrefsKey, 0);

            NumFreeTokensLeftForWatchingAds = PlayerPrefs.GetInt(theprefix + NumFreeTokensLeftForWatchingAds_PrefsKey);
            AdvertsWatchedCount = PlayerPrefs.GetInt(theprefix + AdvertsWatchedCount_PrefsKey);
            VideoAdvertStartPoint = PlayerPrefs.GetInt(theprefix + VideoAdvertStartPoint_PrefsKey);
            NumFacebookPosts = PlayerPrefs.GetInt(theprefix + NumFacebookPosts_PrefsKey, 0);
            NumTwitterTweets = PlayerPrefs.GetInt(theprefix + NumTwitterTweets_PrefsKey, 0);
            LastTapjoyAmount = PlayerPrefs.GetInt(theprefix + LastTapjoyAmount_PrefsKey, 0);
            DateFirstPlayed = PlayerPrefs.GetInt(theprefix + DateFirstPlayed_PrefsKey, 0);
			
            touchedhintorgoldengrid = PlayerPrefs.GetInt(theprefix + touchedhintorgoldengrid_PrefsKey, 0);
            touchedpausebutton = PlayerPrefs.GetInt(theprefix + touchedpausebutton_PrefsKey, 0);
            touchedprogressbutton = PlayerPrefs.GetInt(theprefix + touchedprogressbutton_PrefsKey, 0);
            touchedtimebutton = PlayerPrefs.GetInt(theprefix + touchedtimebutton_PrefsKey, 0);
            hintson = PlayerPrefs.GetInt(theprefix + hintson_PrefsKey, 1);

            likedonfacebook = PlayerPrefs.GetInt(theprefix + likedonfacebook_PrefsKey, 0);
            followedontwitter = PlayerPrefs.GetInt(theprefix + followedontwitter_PrefsKey, 0);
            lifetimeIAPvalue = PlayerPrefs.GetInt(theprefix + lifetimeIAPvalue_PrefsKey, 0);
            NumUnlockablesUsed = PlayerPrefs.GetInt(theprefix + NumUnlockablesUsed_PrefsKey, 0);

            for (int i = 0; i <MAXACHIEVEMENTS; i++)
			{
				string key=(AchievementsWon_PrefsKey+i);
				AchievementsWon[i]=PlayerPrefs.GetInt(theprefix+key);
			}
			
			// quests
			for (int i=0;i<MAXQUESTS;i++)
			{
				string key=(HasPlayerBeatenQuests_PrefsKey+i);
				HasPlayerBeatenQuests[i]=PlayerPrefs.GetInt(theprefix+key);
			}
			
			// trophies
			for (int i=0;i<MAXTROPHIES;i++)
			{
				string key=(DoesPlayerOwnTrophies_PrefsKey+i);
				DoesPlayerOwnTrophies[i]=PlayerPrefs.GetInt(theprefix+key);
			}
			
			// maintime puzzletime
			string temp=PuzzleTimes_PrefsKey;
			PuzzleTime=PlayerPrefs.GetInt(theprefix+temp);
			TokenTime=PlayerPrefs.GetInt(theprefix+TokenTime_PrefsKey);
			
			// puzzles open
			temp=MiniPuzzlesLocked_PrefsKey;
            for (int i = 0; i < MAXMINIPUZZLES; i++)
			{
				string temp2=(temp+i);
				MiniPuzzlesLocked[i]=PlayerPrefs.GetInt(theprefix+temp2);
			}
			
			// puzzle status (incomplete, in progress, done)
			temp=MiniPuzzleStatus_PrefsKey;
            for (int i = 0; i <MAXMINIPUZZLES; i++)
			{
				string temp2=(temp+i);
				MiniPuzzleStatus[i]=PlayerPrefs.GetInt(theprefix+temp2);
			}

            // stars achieved
            temp = MiniPuzzleStarsAchieved_PrefsKey;
            for (int i = 0; i < MAXMINIPUZZLES; i++)
            {
                string temp2 = (temp + i);
                // A value of -1 marks a missing key, and it becomes 3 stars whatever the puzzle's
                // status.
                MiniPuzzleStarsAchieved[i] = PlayerPrefs.GetInt(theprefix + temp2,-1);
                if (MiniPuzzleStarsAchieved[i] == -1)
                {
                    if (MiniPuzzleStatus[i] == 2)
                        MiniPuzzleStarsAchieved[i] = 3;
                    else
                        MiniPuzzleStarsAchieved[i] = 3;
                }
            }
			
			// load the bit wise pencil marks and grid bitwise.
			// Decode them too.
            for (int i = 0; i < MAXMINIPUZZLES; i++)
			{
				// DecodeGridBitWise reads whichgridtosave, so it is set for each puzzle. After the
				// loop it is left at 360.
				whichgridtosave=i;

				temp=theprefix+("gridbitwise")+"A"+whichgridtosave;
				gridbitwise[0]=PlayerPrefs.GetInt(temp);
				temp=theprefix+("gridbitwise")+"B"+whichgridtosave;
				gridbitwise[1]=PlayerPrefs.GetInt(temp);
				temp=theprefix+("gridbitwise")+"C"+whichgridtosave;
				gridbitwise[2]=PlayerPrefs.GetInt(temp);
				temp=theprefix+("gridbitwise")+"D"+whichgridtosave;
				gridbitwise[3]=PlayerPrefs.GetInt(temp);
				
				// and now decode them into grid status arrays
				
				DecodeGridBitWise();
				
				// pencil marks
				for(int j=0;j<23;j++)
				{
					temp=theprefix+("PencilMarksBitWise")+whichgridtosave+"A"+j;
					// Pencil marks stay packed here. DecodeBitWisePencilMarks unpacks a slot into
					// PencilMarks when it is called.
					PencilMarksBitWise[whichgridtosave*23+j]=PlayerPrefs.GetInt(temp);
				}
			}
			SetupMiniPuzzleStatus();

            if (NoMoreRateThisApp == 1 && NoMoreRateThisAppv2point0 == 0)
            {
                // For example, 10 completed sections set the threshold to 12.
                howmanysectionsbeforeratethisapp = GetNumberOfSectionsCompleted()+2;
            }

			success=true;
		}
		
		if(!success)
		{
			//set up to save everything levelwise and version wise now
			NeedtoSave = SAVEEVERYTHING;
			
			// The flush happens here only if ForcePrefsSave was called beforehand.
			SaveProgress();
		}
		
		SetupSaleIfRequired();
		
		// Amazon builds turn off Tapjoy and every rewarded-ad network except Chartboost,
		// overriding both saved and config values.
		if(AndroidUtils.isAmazonBuild)
		{
			TapjoyOn=0;

			UnityRewardedAdsPriority=0;
			VungleRewardedAdsPriority=0;
			FlurryRewardedAdsPriority=0;
			TapjoyRewardedAdsPriority=0;
            ChartboostRewardedAdsPriority = 1;
		}
	}
	
	public static int GetTodaysDayNum()
	{
		return TodaysDayNum;
	}
	
	public static int GetLastPlayDate()
	{
		return LastPlayDate;
	}
	
	public static int GetEverythingOpen()
	{
		return EverythingOpen;
	}
	
	/// <summary>
	/// ORs the given bits in and never clears any.
	/// </summary>
	public static void SetNeedToSave(int flag)
    {
        NeedtoSave |= flag;
	}
	
	public static int Getgivenfreecoinsflag()
	{
		return givenfreecoinsflag;
	}
	
	public static int Getvisualstyle()
	{
		return visualstyle;
	}
	
	public static int GetPromoOrSocial()
	{
		return PromoOrSocial;
	}
	
	public static int GetAorB()
	{
		return AorB;
	}
	
	public static int GetCoins()
	{
		return Coins;
	}
	public static int GetTotalCoinsSpent()
	{
		return TotalCoinsSpent;
	}
	public static int GetNumTimesShownDoublerAdvert()
	{
		return NumTimesShownDoublerAdvert;
	}
	
	public static int GetTotalCoinsWon()
	{
		return TotalCoinsWon;
	}
	
	
	public static int getCoinsShowing()
	{
		return coinsshowing;
	}
	
	public static int GetTokens()
	{
		return Tokens;
	}

    public static int GetRewardedTokens()
	{
		return RewardedTokens;
	}
	
	public static int GetCoinDoubler()
	{
		return CoinDoubler;
	}
	
	public static int GetAskedAboutNotifications()
	{
		return AskedAboutNotifications;
	}
	
	
	
	/// <summary>
	/// There is no range check, so an index outside 0 to 19 throws IndexOutOfRangeException.
	/// </summary>
	public static int GetAchievementWon(int whichachievement)
	{
		return AchievementsWon[whichachievement];
	}
	
	public static int GetHasPlayerBeatenQuests(int questnum)
	{
		return HasPlayerBeatenQuests[questnum];
	}
	
	public static int GetDoesPlayerOwnTrophy(int trophynum)
	{
		return DoesPlayerOwnTrophies[trophynum];
	}
	
	public static int getMainTime()
	{
		return PuzzleTime;
	}
	public static int getTokenTime()
	{
		return TokenTime;
	}
	
	
	public static int getShowGoldenGridPopup()
	{
		return ShowGoldenGridPopup;
	}
	
	
	public static int getShowHintPopup()
	{
		return ShowHintPopup;
		
	}
	
	public static int getcostperreveal()
	{
		return costperreveal;
		
	}
	
	public static int getcostperbin()
	{
		return costperbin;
		
	}
	
	public static int getcostpertrophy()
	{
		return costpertrophy;
	}
	
	public static int getcostpertimedchallenge()
	{
		return costpertimedchallenge;
	}
	
	public static int getCostPerQuest()
	{
		return CostPerQuest;
		
	}
	
	public static int getGiftCoins()
	{
		return GiftCoins;
	}
	
	public static int getRewardForTrophyWord()
	{
		return RewardForTrophyWord;
	}
	
	public static int getRewardForFindingWord()
	{
		return RewardForFindingWord;
	}
	
	public static int getMaxRegenTokens()
	{
		return MaxRegenTokens;
	}
	
	public static int getLastTokenReward()
	{
		return LastTokenReward;
	}
	
	public static int GetNumFreeTokensFromWatchingAd()
	{
		return NumFreeTokensLeftForWatchingAds;
	}
	
	public static int GetVideoAdvertStartPoint()
	{
		return VideoAdvertStartPoint;
	}
	
	public static int GetAdvertsWatchedCount()
	{
		return AdvertsWatchedCount;
	}
	
	
	public static int GetAdvertsNeededToGetAToken()
	{
		return AdvertsNeededToGetAToken;
	}
	public static int GetChartboostInterstitialOn()
	{
		return ChartboostInterstitialOn;
	}
	public static int GetAmazonInterstitialOn()
	{
		return AmazonInterstitialOn;
	}
	public static int GetFacebookInterstitialOn()
	{
		return FacebookInterstitialOn;
	}
	public static int GetChartboostRewardedAdsPriority()
	{
		return ChartboostRewardedAdsPriority;
	}
	public static int GetTapjoyRewardedAdsPriority()
	{
		return TapjoyRewardedAdsPriority;
	}
	public static int GetUnityRewardedAdsPriority()
	{
		return UnityRewardedAdsPriority;
	}
	
	public static int GetNumFaceBookPosts()
	{
		return NumFacebookPosts;
	}
	
	public static int GetNumTwitterTweets()
	{
		return NumTwitterTweets;
	}
	
	public static int GetLastTapjoyAmount()
	{
		return LastTapjoyAmount;
	}
	
	public static int GetDateFirstPlayed()
	{
		return DateFirstPlayed;
	}
	
	/// <summary>
	/// These flags are stored as ints, and only exactly 1 counts as true.
	/// </summary>
	public static bool Gettouchedhintorgoldengrid()
	{
		return (touchedhintorgoldengrid==1);
	}

	public static bool Gettouchedpausebutton()
	{
		return (touchedpausebutton==1);
	}
	
	public static bool Gettouchedprogressbutton()
	{
		return (touchedprogressbutton==1);
	}
	
	public static bool Gettouchedtimebutton()
	{
		return (touchedtimebutton==1);
	}
	
	public static bool Gethintson()
	{
		return (hintson==1);
	}
	
	public static bool Getlikedonfacebook()
	{
		return (likedonfacebook==1);
	}
	
	public static bool Getfollowedontwitter()
	{
		return (followedontwitter==1);
	}
	
	public static int GetlifetimeIAPvalue()
	{
		return lifetimeIAPvalue;
	}
	
	public static bool GetTapjoyOn()
	{
		return TapjoyOn==1;
	}
	
	public static int GetVungleRewardedAdsPriority()
	{
		return VungleRewardedAdsPriority;
	}
	
	public static int GetFlurryRewardedAdsPriority()
	{
		return FlurryRewardedAdsPriority;
	}
	
	public static int GetChartBoostOnBootup()
	{
		return ChartBoostOnBootup;
	}
	
	public static int GetVungleGender()
	{
		return VungleGender;
	}
	
	public static int GetVungleAge()
	{
		return VungleAge;
	}
	
	
	public static int GetNoAdverts()
	{
		return NoAdverts;
	}
	
	public static int GetVungleRewardScreenRewardTokens()
	{
		return VungleRewardScreenRewardTokens;
	}
	
	
	public static void setsuppressbanners(int val)
	{
		suppressbanners=val;
	}
	
	public static int GetSuppressBanners()
	{
		return suppressbanners;
	}
	
	/// <summary>
	/// Also removes the banner ad straight away.
	/// </summary>
	public static void setTapJoyPressed()
	{
		tapjoyhasbeenpressed=1;
		
		// take banner off
		Example.comp.RemoveBannerAd();
	}
	
	public static int GetTapJoyPressed()
	{
		return tapjoyhasbeenpressed;
	}
	
	
	/// <summary>
	/// Counts quests whose stored value equals 65535 (SAVEEVERYTHING), the value SetHasBeatenQuest
	/// treats as final. Any other nonzero status is not counted.
	/// </summary>
	public static int GetNumberOfQuestsBeaten()
	{
		int numsofar=0;
        for (int i = 0; i < MAXQUESTS; i++)
		{
			if(HasPlayerBeatenQuests[i]==SAVEEVERYTHING)
				numsofar++;
		}
		return numsofar;
		
	} 
	
	/// <summary>
	/// Any nonzero entry counts as owned.
	/// </summary>
	public static int GetNumberOfTrophiesOwned()
	{
		int numsofar=0;
        for (int i = 0; i < MAXTROPHIES; i++)
		{
			if(DoesPlayerOwnTrophies[i]!=0)
				numsofar++;
		}
		return numsofar;
	} 
	
	public static int GetNumberOfSquaresFound()
	{
		return NumberOfSquaresSolved;
	}
    /// <summary>
    /// Counts completed puzzles (status 2) whose difficulty from TextDataCreator is 1. The next two
    /// methods do the same for difficulties 2 and 3.
    /// </summary>
    public static int GetNumberOfMediumCompleted()
    {
        int numsofar = 0;
        for (int i = 0; i < MAXMINIPUZZLES; i++)
        {
            if (MiniPuzzleStatus[i] == 2 && TextDataCreator.comp.getDifficulty(i) == 1)
                numsofar++;
        }
        return numsofar;
    }
    public static int GetNumberOfHardCompleted()
    {
        int numsofar = 0;
        for (int i = 0; i < MAXMINIPUZZLES; i++)
        {
            if (MiniPuzzleStatus[i] == 2  && TextDataCreator.comp.getDifficulty(i) == 2)
                numsofar++;
        }
        return numsofar;
    }
    public static int GetNumberOfSuperHardCompleted()
    {
        int numsofar = 0;
        for (int i = 0; i < MAXMINIPUZZLES; i++)
        {
            if (MiniPuzzleStatus[i] == 2 && TextDataCreator.comp.getDifficulty(i) == 3)
                numsofar++;
        }
        return numsofar;
    }
    /// <summary>
    /// Counts puzzles with status 2, while GetNumberOfSectionsStarted counts any nonzero status.
    /// </summary>
    public static int GetNumberOfSectionsCompleted()
    {
        int numsofar = 0;
        for (int i = 0; i < MAXMINIPUZZLES; i++)
        {
            if (MiniPuzzleStatus[i] == 2)
                numsofar++;
        }
        return numsofar;
    }
    public static int GetNumberOfSectionsStarted()
    {
        int numsofar = 0;
        for (int i = 0; i < MAXMINIPUZZLES; i++)
        {
            if (MiniPuzzleStatus[i] != 0)
                numsofar++;
        }
        return numsofar;
    
    }
	
	public static string getTimeString()
	{
		int timeval=getMainTime();
		
		string tempstring=makeatimestring(timeval);
		
		return tempstring;
	}
	
	/// <summary>
	/// Splits seconds into days, hours, minutes and seconds, and zero-pads hours, minutes and
	/// seconds to two digits. For example, 90061 gives 25 hours, 1 minute and 1 second, which
	/// becomes 1 day and 1 hour. The result is 1, a space, the dayMess text, and then 01:01:01 with
	/// no space in between.
	/// </summary>
	public static string makeatimestring(int totalTime)
	{
		int days=0;
		int hours=totalTime/3600;
		totalTime=totalTime%3600;
		int mins=totalTime/60;
		int seconds=totalTime%60;
		
		if(hours>=24)
		{
			days=hours/24;
			hours%=24;
		}
		
		string mins_string;
		if (mins<10)
			mins_string="0"+mins;
		else
			mins_string=""+mins;
		
		string seconds_string;
		if (seconds<10)
			seconds_string="0"+seconds;
		else
			seconds_string=""+seconds;
		
		string hours_string;
		if (hours<10)
			hours_string="0"+hours;
		else
			hours_string=""+hours;
		
		string returnstring=string.Empty;
		
		if(days==1)
		{
			returnstring+=days+" "+Dravevia.TextHandler.GetString("dayMess");
		}
		if(days>1)
		{
			returnstring+=days+" "+Dravevia.TextHandler.GetString("daysMess");
		}
		
		returnstring+=hours_string+":"+mins_string+":"+seconds_string;
		
		return returnstring;
	}
	
	/// <summary>
	/// Keeps only the minutes and seconds within the hour. For example, 3725 seconds gives 125
	/// after the modulo, so the result is 02:05 and the hour is dropped.
	/// </summary>
	public static string makeasmalltimestring(int totalTime)
	{
		int mins=totalTime%3600/60;
		int seconds=totalTime%60;

		string mins_string;
		if (mins<10)
			mins_string="0"+mins;
		else
			mins_string=""+mins;
		
		string seconds_string;
		if (seconds<10)
			seconds_string="0"+seconds;
		else
			seconds_string=""+seconds;
		
		string returnstring=mins_string+":"+seconds_string;

		return returnstring;
	}
	
	public static void setShowHintPopup()
	{
		ShowHintPopup=1;
	}
	
	public static void setShowGoldenGridPopup()
	{
		ShowGoldenGridPopup=1;
	}
	
	/// <summary>
	/// Flips between 0 and 1 and marks settings dirty through SetPromoOrSocial.
	/// </summary>
	public static void AdvancePromoOrSocial()
	{
		int temp=GetPromoOrSocial();
		temp++;
        if (temp > 1)
        {
            temp = 0;
        }
        SetPromoOrSocial(temp);
	}
	public static void SetPromoOrSocial(int val)
	{
		PromoOrSocial=val;
			NeedtoSave |= SAVESETTINGS;
	}
	public static void Settouchedhintorgoldengrid()
	{
		touchedhintorgoldengrid=1;
				NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Settouchedpausebutton()
	{
		touchedpausebutton=1;
				NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Settouchedprogressbutton()
	{
		touchedprogressbutton=1;
				NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Settouchedtimebutton()
	{
		touchedtimebutton=1;
				NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Setgivenfreecoinsflag()
	{
		givenfreecoinsflag=1;
				NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Styles 0 to 4 put the tick at -230, -115, 0, 115 and 230. Any other value leaves the tick
	/// where it is but still marks the save and rebuilds the colours.
	/// </summary>
	public static void Setvisualstyle(int style)
	{
		visualstyle=style;
		
		// take account of the tick which shows that this is the new style
		
		if(style==0)
			Popup.comp.styleTick.localPositionX=-230f;
		if(style==1)
			Popup.comp.styleTick.localPositionX=-115f;
		if(style==2)
			Popup.comp.styleTick.localPositionX=0f;
		if(style==3)
			Popup.comp.styleTick.localPositionX=115f;
		if(style==4)
			Popup.comp.styleTick.localPositionX=230f;
		
		NeedtoSave |= SAVESETTINGS;
		
		Grid.SetupColourSwatches();
		Grid.comp.AdjustVisualStyle();
	}
	
	public static void Sethintson(int onoff)
	{
		hintson=onoff;
				NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Setlikedonfacebook(int onoff)
	{
		likedonfacebook=onoff;
				NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Setfollowedontwitter(int onoff)
	{
		followedontwitter=onoff;
				NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Adds to the lifetime total and records the same amount as the last purchase tier.
	/// </summary>
	public static void AddtolifetimeIAPvalue(int num)
	{
		lifetimeIAPvalue+=num;
		NeedtoSave |= SAVESETTINGS;
		lastPurchasedIAPTier = num;
	}
	
	/// <summary>
	/// Stores today as year*10000 + month*100 + day, so later dates compare greater as plain ints.
	/// The other three offer setters do the same.
	/// </summary>
	public static void SetSpecialOffer1LastDateOffered()
	{
		System.DateTime theTime = System.DateTime.Now;
		int DayNum=theTime.Year * 10000 + theTime.Month * 100 + theTime.Day;
		SpecialOffer1LastDateOffered=DayNum;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetSpecialOffer2LastDateOffered()
	{
		System.DateTime theTime = System.DateTime.Now;
		int DayNum=theTime.Year * 10000 + theTime.Month * 100 + theTime.Day;
		SpecialOffer2LastDateOffered=DayNum;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetSpecialOffer3LastDateOffered()
	{
		System.DateTime theTime = System.DateTime.Now;
		int DayNum=theTime.Year * 10000 + theTime.Month * 100 + theTime.Day;
		SpecialOffer3LastDateOffered=DayNum;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetSpecialOffer4LastDateOffered()
	{
		System.DateTime theTime = System.DateTime.Now;
		int DayNum=theTime.Year * 10000 + theTime.Month * 100 + theTime.Day;
		SpecialOffer4LastDateOffered=DayNum;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Sets the offer end to now plus num seconds on the GetTimeStamp scale.
	/// </summary>
	public static void SetSpecialOfferTimeStamp(int num)
	{
		SpecialOfferTimeStamp=GetTimeStamp()+num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Clears both offer flags but leaves the extra percentages and the end stamp in place.
	/// </summary>
	public static void SwitchOffSpecialOffer()
	{
		CoinsOnSpecialOffer=0;
		TokensOnSpecialOffer=0;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Records the spend first, then SetCoins lowers the balance, drops coinsshowing to match and
	/// refreshes the display.
	/// </summary>
	public static void SpendCoins(int num)
	{
		TotalCoinsSpent+=num;
		SetCoins(Coins-num);
	}
	
	/// <summary>
	/// When the balance drops, coinsshowing jumps straight to the new value. When it rises,
	/// coinsshowing keeps whatever the caller set, which IncreaseCoins sets to the old total.
	/// </summary>
	public static void SetCoins(int num) {
		if(num<Coins)
		{
			SetCoinsShowing(num);
		}
		Coins=num;
		NeedtoSave |= SAVESETTINGS;
		
		Info.comp.UpDateVCText();
	}
	
	public static void SetCoinsShowing(int num)
	{
		coinsshowing=num;
	}
	
	public static void SetNumTimesShownDoublerAdvert(int num)
	{
		NumTimesShownDoublerAdvert=num;
		
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Adds to both the live count and the RewardedTokens total, and remembers the amount for
	/// getLastTokenReward.
	/// </summary>
	public static void GiveTokens(int num)
	{
		LastTokenReward=num;
        RewardedTokens += num;
		SetTokens(Tokens+num);
	}
	
	/// <summary>
	/// Any count below MaxRegenTokens restarts the regeneration timer from now and flags the time
	/// section. Reaching zero cancels all local notifications and schedules a token reminder plus
	/// the standard ones.
	/// </summary>
	public static void SetTokens(int num) {
		
		Tokens=num;
		
		
		if(num<MaxRegenTokens)
		{
			CalcNewTokenTime();
			
			SetMainTimeSave();
		}

		// to adjust the notification and token ic
		NeedtoSave |= SAVESETTINGS;
		
		Info.comp.UpDateTokenText();
		
		if(Tokens==0)
		{
			LocalNotifications.instance.CancelAll();
			
			// The reminder is one hour away by default. From 20:00 to 06:59 it moves to 09:00: at
			// 22:00 the extra is 24+8-22 = 10, giving 11 hours; at 03:00 the hour becomes 27, the
			// extra is 5, giving 6 hours.
			int runoutcalc=1;
			
			System.DateTime theTime = System.DateTime.Now;
			int hour=theTime.Hour;
			// if we are outside the time period where we're not playing, then add hours till we can
			int gotonighttime=20;
			int morninghour=8;
			if(hour>=gotonighttime || hour<7)
			{
				if(hour<7) hour+=24;
				int hourstonextperiodtopass=24+morninghour-hour;
				runoutcalc+=hourstonextperiodtopass*1;
			}
			
			LocalNotifications.instance.CreateNew(runoutcalc*60*60,Dravevia.TextHandler.GetString("SDlocalnotificationnagtokensMess"));
			
			SetupStandardLocalNotifications();
		}
		
	}
	
	public static void SetNumFreeTokensLeftForWatchingAdverts(int num)
	{
		NumFreeTokensLeftForWatchingAds=num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetVideoAdvertStartPoint(int num)
	{
		VideoAdvertStartPoint=num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetAdvertsWatchedCount(int num)
	{
		AdvertsWatchedCount=num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetNumNumFacebookPosts(int num)
	{
		NumFacebookPosts=num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetNumTwitterTweets(int num)
	{
		NumTwitterTweets=num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetLastTapjoyAmount(int num)
	{
		LastTapjoyAmount=num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetAskedAboutNotifications()
	{
		AskedAboutNotifications=1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetCoinDoubler()
	{
		CoinDoubler=1;
		NeedtoSave |= SAVESETTINGS;
	}
	public static void SetNoAdverts()
	{
		NoAdverts=1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetLastPlayDate(int num)
	{
		NeedtoSave |= SAVESETTINGS;
		LastPlayDate=num;
	}
	
	/// <summary>
	/// Clamps the value to the range 0 to 5 before storing it.
	/// </summary>
	public static void SetTodaysDayNum(int num)
	{
		NeedtoSave |= SAVESETTINGS;
        if (num > 5)
        {
            num = 5;
        }
        if (num < 0)
        {
            num = 0;
        }
		TodaysDayNum=num;
	}
	
	/// <summary>
	/// The volumes themselves are read when the save runs.
	/// </summary>
	public static void SetMusicAndSfxVolume()
	{
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Only the first win counts; a repeat changes neither the value nor LastAchievementWon.
	/// </summary>
	public static void SetAchievementWon(int whichachievement)
	{
		if(AchievementsWon[whichachievement]==0)
		{
			NeedtoSave |= SAVE_ACHIEVEMENTS;
			
			AchievementsWon[whichachievement]=1;
			LastAchievementWon=whichachievement;
		}
		
	}

	/// <summary>
	/// Once a quest's value is 65535 it never changes again. Any other value can be overwritten,
	/// including with 0.
	/// </summary>
	public static void SetHasBeatenQuest(int qnum,int status)
	{
		if(HasPlayerBeatenQuests[qnum]!=SAVEEVERYTHING)
		{
			NeedtoSave |= SAVE_QUESTS;
			
			HasPlayerBeatenQuests[qnum]=status;
			LastQuestBeaten=qnum;

		}
		
	}
	
	/// <summary>
	/// Marks the trophy only once, and LastTrophyFound changes only for a new trophy.
	/// </summary>
	public static void SetPlayerOwnsTrophy(int tnum)
	{
		if(DoesPlayerOwnTrophies[tnum]==0)
		{
			NeedtoSave |= SAVE_TROPHIES;
			DoesPlayerOwnTrophies[tnum]=1;
			LastTrophyFound=tnum;
		}
	}
	
	/// <summary>
	/// Always returns false, so seeIfWholePuzzleFinished also returns false.
	/// </summary>
	public static bool allStandardWordsFound()
	{
		return(false);
	}
	
	public static bool seeIfWholePuzzleFinished()
	{
		if(!allStandardWordsFound())
			return(false);
		
		return(true);
	}
	
	protected virtual void Start() {
		
	}
	
	protected virtual void OnDestroy() {
		
	}
	
	/// <summary>
	/// Seconds since the start of the year: DayOfYear*86400 plus the seconds of the day. DayOfYear
	/// starts at 1, so day 2 at 01:00:05 gives 172800 + 3600 + 5 = 176405.
	/// </summary>
	public static int GetTimeStamp()
	{
		System.DateTime theTime = System.DateTime.Now;
		int TimeStamp=theTime.DayOfYear * 24 * 60 * 60 + theTime.TimeOfDay.Hours * 60 * 60 + theTime.TimeOfDay.Minutes * 60 + theTime.TimeOfDay.Seconds;
		return (TimeStamp);
	}

    /// <summary>
    /// Reads only the v2 flag; the older flag matters only in LoadProgress.
    /// </summary>
    public static bool GetNoMoreRateThisApp()
    {
        return (NoMoreRateThisAppv2point0 == 1);
    }

    public static void SetNoMoreRateThisApp()
    {
        NoMoreRateThisApp = 1;
        NoMoreRateThisAppv2point0 = 1;
        NeedtoSave |= SAVESETTINGS;
    }
	
	/// <summary>
	/// Runs after a square is solved in the puzzle given by Grid.comp.validGrids[0]. It recounts
	/// that puzzle's solved squares and marks the puzzle started when the count is exactly 1, then
	/// refreshes the overall total and awards coins with one animated coin each. Finally it updates
	/// the puzzle's status and runs the achievement and quest checks.
	/// </summary>
	public static void IncreaseNumberOfNumbersFound()
	{
        numsquaressolvedperpuzzle[Grid.comp.validGrids[0]] = CalculateNumSquaresSolvedFromPnum(Grid.comp.validGrids[0]);
        if (numsquaressolvedperpuzzle[Grid.comp.validGrids[0]] == 1)
        {
            MiniPuzzleStatus[Grid.comp.validGrids[0]] = 1;
            NeedtoSave |= SAVE_LOCKED;
        }


        NumberOfSquaresSolved = sumofnumsquaressolvedperpuzzle();

		NeedtoSave |= SAVESETTINGS;
		
		// The animation shows the base reward, while IncreaseCoins may double the amount credited.
		int numberofcoinstoaward=getRewardForFindingWord();
		
		Sfx.instance.Play("whoosh");
		
		for(int i=0;i<numberofcoinstoaward;i++)
		{
			Tutorials.comp.GenerateACoin(Grid.comp.currenttouchpos.x,Grid.comp.currenttouchpos.y,0);
		}
		IncreaseCoins(numberofcoinstoaward);
		
		Info.comp.UpDateProgressText();
		
		
		// get the status of the puzzle involved and see if it is a newly complete puzzle

		UpdateStatusOfThisPuzzle((int)Grid.comp.gridX/9,(int)Grid.comp.gridY/9);
		
		if(seeIfWholePuzzleFinished())
		{
			Popup.comp.QueueAPopup(Popup.popupid.EVERYTHING_FOUND,false);
		}
		
		// handle achievements etc
		Achievements.comp.seeIfAchievement();
		
		// Quests
		Quests.comp.DealWithQuestsAfterSquareSolved();
	}
	
	/// <summary>
	/// Adds to the purchased total and stamps the date as yyyymmdd.
	/// </summary>
	public static void LogCoinsPurchase(int num)
	{
		System.DateTime theTime = System.DateTime.Now;
		int DayNum=theTime.Year * 10000 + theTime.Month * 100 + theTime.Day;
		TotalCoinsPurchased+=num;
		DateOfLastCoinsPurchase=DayNum;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void LogTokensPurchase(int num)
	{
		System.DateTime theTime = System.DateTime.Now;
		int DayNum=theTime.Year * 10000 + theTime.Month * 100 + theTime.Day;
		TotalTokensPurchased+=num;
		DateOfLastTokensPurchase=DayNum;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Doubles the credit when CoinDoubler is 1, and the doubled figure goes to lastCoinsReward,
	/// TotalCoinsWon and the balance. For example, a reward of 5 with the doubler adds 10.
	/// </summary>
	public static void IncreaseCoins(int amountToAdd)
	{
		int orignumofcoins=GetCoins();
		coinsshowing=orignumofcoins;
		
		if(CoinDoubler==1)
			amountToAdd*=2;
		
		lastCoinsReward=amountToAdd;
		lastCoinsRewardshowtime=5.0f; // seconds to show it
		
		TotalCoinsWon+=amountToAdd;
		SetCoins(orignumofcoins+amountToAdd);
		
		Quests.comp.EventHappened(Quests.questType.EARNXCOINS);
	}
	
	public static int getlastCoinsReward()
	{
		return lastCoinsReward;
	}
	public static float getlastCoinsRewardshowtime()
	{
		return lastCoinsRewardshowtime;
	}
	
	public static void setlastCoinsRewardshowtime(float tt)
	{
		lastCoinsRewardshowtime=tt;
	}

	/// <summary>
	/// The values -1 and -2 read as status 0; any other value indexes the array directly.
	/// </summary>
	public static int GetStatusOfThisPuzzle(int pnum)
	{
		if(pnum==-1) return 0;
		if(pnum==-2) return 0;
		return MiniPuzzleStatus[pnum];
	}

    public static int GetStars(int pnum)
    {
        return MiniPuzzleStarsAchieved[pnum];
    }

    /// <summary>
    /// Negative star counts are clamped to 0. Stars are saved in the SAVE_LOCKED section.
    /// </summary>
    public static void SetStars(int pnum, int stars)
    {
        if (stars < 0)
            stars = 0;
        MiniPuzzleStarsAchieved[pnum] = stars;
        NeedtoSave |= SAVE_LOCKED;
    }
	
	/// <summary>
	/// gx and gy are map coordinates from 0 to 18. An out-of-range value or a nonzero TTStatus
	/// returns without any change.
	/// </summary>
	static void UpdateStatusOfThisPuzzle(int gx,int gy)
	{
        if (gx < 0)
            return;
        if (gx > 18)
            return;
        if (gy < 0)
            return;
        if (gy > 18)
            return;

        if (Example.comp.TTStatus != 0)
            return;

		int pnum=gy*19+gx;
		
		int done=0;
		
		// get puzzle info
		
		int reveals=0;
		for(int i=0;i<9;i++)
		{
			for(int j=0;j<9;j++)
			{
				// This is cell (i, j) of the puzzle in board coordinates. reveals counts the cells
				// whose answer character is at or below '9'.
				int pos=gy*9*9*19+gx*9+i*9*19+j;
				if(GetSolvedGridStatus(pos) != 0) {done++;}
				if(TextDataCreator.comp.getAnswer(pos)<='9') {reveals++;}
			}
		}
		
		// All 81 done gives status 2, more done than reveals gives 1, and anything else gives 0.
		// With 30 reveals, 30 done gives 0 and 31 gives 1. Only completion flags a save here.
		if(done==81)
		{
			MiniPuzzleStatus[pnum]=2;
			LastThemedPuzzleCompleted=pnum;
			
			NeedtoSave |= SAVE_LOCKED;
		}
		else if(done>reveals)
		{
			MiniPuzzleStatus[pnum]=1;
		}
		else
			MiniPuzzleStatus[pnum]=0;
		
	}
	
	private static void SetupMiniPuzzleStatus()
	{
	}
	
	
	
	/// <summary>
	/// Adds one second to PuzzleTime; it is not flagged for saving here.
	/// </summary>
	public static void IncMainTime()
	{
		PuzzleTime++;
	}
	
	/// <summary>
	/// Grants every token that has come due while Tokens is below MaxRegenTokens, looping so that
	/// one call can grant several. The current count picks the wait for this token and the wait for
	/// the next. All times are seconds since local midnight.
	/// </summary>
	public static void DecTokenTime()
	{
		bool done=false;
		
		bool newtokens=false;
		
		int temp;
		int time2newtoken=0;
		int nexttime=0;
		
		while(!done)
		{
			done=true;
			temp=Tokens;
			switch(temp)
			{
			case(0):
				time2newtoken=TimeToNewToken1;
				nexttime=TimeToNewToken2;
				break;
			case(1):
				time2newtoken=TimeToNewToken2;
				nexttime=TimeToNewToken3;
				break;
			case(2):
				time2newtoken=TimeToNewToken3;
				nexttime=TimeToNewToken4;
				break;
			case(3):
				time2newtoken=TimeToNewToken4;
				nexttime=TimeToNewToken5;
				break;
			case(4):
				time2newtoken=TimeToNewToken5;
				nexttime=TimeToNewToken6;
				break;
			case(5):
				time2newtoken=TimeToNewToken6;
				nexttime=TimeToNewToken7;
				break;
			case(6):
				time2newtoken=TimeToNewToken7;
				nexttime=TimeToNewToken8;
				break;
			case(7):
				time2newtoken=TimeToNewToken8;
				nexttime=TimeToNewToken9;
				break;
			case(8):
				time2newtoken=TimeToNewToken9;
				nexttime=TimeToNewToken10;
				break;
			default:
				// Counts of 9 or more use 1800 seconds for both waits.
				time2newtoken=30*60;
				nexttime=30*60;
				break;
			}
			
			if(Tokens<MaxRegenTokens )
			{						
				System.DateTime theTime = System.DateTime.Now;
				int NowTime=theTime.Second;
				NowTime+=theTime.Minute*60;
				NowTime+=theTime.Hour*60*60;
				
				// A token is due when the target time has passed or lies more than one full
				// interval ahead. For example, with Tokens 2, TimeToNewToken3 600, TokenTime 36000
				// and now 36100, Tokens becomes 3 and TokenTime grows by TimeToNewToken4; the loop
				// then checks again with the new count.
				if(NowTime>=TokenTime || TokenTime-NowTime>time2newtoken )
				{
					Tokens++;
					TokenTime += nexttime;
					
					newtokens=true;
					
					done=false;
				}
				
				
			}
			else
				done=true;
		}
		
		// Flags a save and refreshes the display only when at least one token was added.
		if(newtokens)
		{
			SetMainTimeSave();
			NeedtoSave |= SAVESETTINGS; // to adjust the notification
			Info.comp.UpDateTokenText();
		}
	}
	
	/// <summary>
	/// Sets TokenTime to now plus the wait for the current count: TimeToNewToken1 for 0 tokens up
	/// to TimeToNewToken5 for 4, and TimeToNewToken1 again for 5 or more. For example, at 10:00:00
	/// with 2 tokens the result is 36000 plus TimeToNewToken3.
	/// </summary>
	public static void CalcNewTokenTime()
	{
		int timetoadd=TimeToNewToken1;
		if(Tokens==1)
			timetoadd=TimeToNewToken2;
		if(Tokens==2)
			timetoadd=TimeToNewToken3;
		if(Tokens==3)
			timetoadd=TimeToNewToken4;
		if(Tokens==4)
			timetoadd=TimeToNewToken5;
		
		
		System.DateTime theTime = System.DateTime.Now;
		int TokenTimeNow=theTime.Second;
		TokenTimeNow+=theTime.Minute*60;
		TokenTimeNow+=theTime.Hour*60*60;
		// TokenTimeNow is in seconds
		
		TokenTimeNow+=timetoadd;
		
		TokenTime=TokenTimeNow;
		
	}
	
	// handle main timer
	public static void SetMainTimeSave()
	{
		NeedtoSave |= SAVE_MAINTIME;
	}
	
	
	public static char GetLastNumberFound()
	{
		return LastNumberFound;
	}

	public static string GetLastWordFoundString()
	{
		return "fixme";
	}
	
	public static bool GetDidLastNumberFoundCompleteARow()
	{
		return DidLastNumberFoundCompleteARow;
	}
	
	public static bool GetDidLastNumberFoundCompleteAColumn()
	{
		return DidLastNumberFoundCompleteAColumn;
	}
	
	public static bool GetLastWordFoundIsHoriz()
	{
		return LastWordFoundIsHoriz;
	}
	
	public static int GetLastTrophyFound()
	{
		return LastTrophyFound;
	}
	
	public static int GetLastThemedPuzzleCompleted()
	{
		return LastThemedPuzzleCompleted;
	}
	
	/// <summary>
	/// Indexes at or past 361 count as locked, and among stored values only 1 means locked.
	/// </summary>
	public static bool IsThisPuzzleLocked(int pnum)
	{
		if(pnum>=MAXMINIPUZZLES) return true;
		if(MiniPuzzlesLocked[pnum]==1) return true;
		return false;
	}
	
	/// <summary>
	/// Counts every entry not equal to 1.
	/// </summary>
	public static int HowManyPuzzlesUnlocked()
	{
		int numans=0;
        for(int counter=0;counter<MAXMINIPUZZLES;counter++)
		{
			if(MiniPuzzlesLocked[counter]!=1) numans++;
		}
		return(numans);
	}
	
	/// <summary>
	/// Unlocks the puzzle, refreshes the map icons, flags the locked section for saving and logs an
	/// analytics event.
	/// </summary>
	public static void OpenMiniPuzzle(int pnum)
	{
		MiniPuzzlesLocked[pnum]=0;
		Grid.comp.SetMapModeIconTextures();
		
		NeedtoSave |= SAVE_LOCKED;
		
		LastSectionUnlocked=pnum;
        Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
	}
	
	
	/// <summary>
	/// Returns 0 (open) only for index 161, the first puzzle, and 1 for every other index.
	/// </summary>
	public static int SetWhichPuzzlesLocked(int pnum)
	{
		// set these as the opened ones
        if (pnum == firstpuzzleY * 19 + firstpuzzleX)
            return (0);
        

		// else
		return 1;
	}
	
	/// <summary>
	/// Counts only the first 10 of the 20 achievement slots, and only entries equal to 1.
	/// </summary>
	public static int getNumberOfAchievements()
	{
		int numso_far=0;
		int offset=0;
        for (int i = 0; i < 10; i++)
		{
			if(AchievementsWon[offset]==1)
				numso_far++;
			offset+=1;
		}
		return(numso_far);
	}
	
	public static bool HasPlayerBeatenFirstPuzzle()
	{
		if(GetStatusOfThisPuzzle(firstpuzzleY*19+firstpuzzleX)==2)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns true when index 162, the map neighbour just after the first puzzle, is unlocked.
	/// </summary>
	public static bool AreFirstNewPuzzlesOpen()
	{
		if(IsThisPuzzleLocked(firstpuzzleY*19+firstpuzzleX+1))
		{
			return false;
		}
		return true;
	}
	
	
	// static functions
    static void SetupSaleIfRequired()
    {
        // The sale flags are cleared first, so they stay false whenever an offer is active or the
        // sale does not apply.
        CoinsOnSale = false;
        TokensOnSale = false;

        if (CoinsOnSpecialOffer == 1) { return; } // no sales during these special offers

        if (TokensOnSpecialOffer == 1) { return; } // no sales during these special offers

        // A sale needs SaleOn at 1, a positive extra, and today (yyyymmdd) between SaleStartDate
        // and SaleEndDate inclusive.
        if (Dravevia.ConfigHandler.GetInt("SaleOn") == 1 && Dravevia.ConfigHandler.GetInt("CoinsExtra") > 0) { CoinsOnSale = true; }
		if(Dravevia.ConfigHandler.GetInt("SaleOn")==1 && Dravevia.ConfigHandler.GetInt("TokensExtra")>0) {TokensOnSale=true;}

        System.DateTime theTime = System.DateTime.Now;
		int Todaynum=theTime.Year*10000+theTime.Month*100+theTime.Day;
		
		int SaleStartDate=Dravevia.ConfigHandler.GetInt("SaleStartDate");
		SaleEndDate=Dravevia.ConfigHandler.GetInt("SaleEndDate");
		
		
		if(Todaynum<SaleStartDate || Todaynum> SaleEndDate) {CoinsOnSale=TokensOnSale=false;}
		
		// The percentages are copied from config whether or not a sale is on, except when an
		// active offer returned early above.
		CoinsExtraPercentage=Dravevia.ConfigHandler.GetInt("CoinsExtra");
		TokensExtraPercentage=Dravevia.ConfigHandler.GetInt("TokensExtra");
	}
	
	// Seconds from now to the end of the sale's last day, SaleEndDate (yyyymmdd), at local midnight.
	public static int GetSaleSecondsLeft()
	{
		return (int)(new System.DateTime(SaleEndDate/10000, SaleEndDate/100%100, SaleEndDate%100).AddDays(1).ToUniversalTime()-System.DateTime.UtcNow).TotalSeconds;
	}
	
	/// <summary>
	/// Returns false as soon as any unlocked puzzle is not completed, or once the number of puzzles
	/// with lock value 0 exceeds the allowance. The allowance is 3, raised to 5 when
	/// InitialOpenedPuzzles is at least 4 and to 9 when it is at least 8. So true means every open
	/// puzzle is done and few enough are open.
	/// </summary>
	public static bool OnlyLockedSectionsAvailable()
	{
		int numunlocked=0;
		
		int numinitiallyopenedpuzzles=Dravevia.ConfigHandler.GetInt("InitialOpenedPuzzles");
		int numallowedopenextrapuzzleswhenrestrictingopenings=3;
		if(numinitiallyopenedpuzzles >=4 )
			numallowedopenextrapuzzleswhenrestrictingopenings+=2;
		if(numinitiallyopenedpuzzles >=8 )
			numallowedopenextrapuzzleswhenrestrictingopenings+=4;
		
        for (int i = 0; i <MAXMINIPUZZLES; i++)
		{
			if(MiniPuzzlesLocked[i]!=1 && MiniPuzzleStatus[i]!=2)
				return false;
			
			if(MiniPuzzlesLocked[i]==0)
				numunlocked++;
			
			if(numunlocked>numallowedopenextrapuzzleswhenrestrictingopenings)
				return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Schedules reminders at 1, 2 and 7 days. It adds one an hour before a sale or special offer
	/// ends, but only when that moment is still in the future.
	/// </summary>
	public static void SetupStandardLocalNotifications()
	{
		// overall check in once a day
		LocalNotifications.instance.CreateNew(24*60*60,Dravevia.TextHandler.GetString("SDlocalnotificationnagMess"));
		LocalNotifications.instance.CreateNew(24*60*60*2,Dravevia.TextHandler.GetString("SDlocalnotificationnaglongtimeMess"));
		LocalNotifications.instance.CreateNew(24*60*60*7,Dravevia.TextHandler.GetString("SDlocalnotificationnaglongtimeMess"));
		
		// sales
		if(Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
		{
			// how long till sales end
			
			int timetilloffofsales = GetSaleSecondsLeft();
			
			timetilloffofsales-=3600; // to get an hour before it ends
			
			if(timetilloffofsales>0)
				LocalNotifications.instance.CreateNew(timetilloffofsales,Dravevia.TextHandler.GetString("SDlocalnotificationrunoutMess"));
		}
		
		// special offers
		if(Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
		{
			// Both values are on the GetTimeStamp seconds-of-year scale.
			int timetilloffofsales = SpecialOfferTimeStamp-GetTimeStamp();
			
			timetilloffofsales-=3600; // to get an hour before it ends
			
			if(timetilloffofsales>0)
				LocalNotifications.instance.CreateNew(timetilloffofsales,Dravevia.TextHandler.GetString("SDlocalnotificationrunoutMess"));
		}
		
		
		
	}
	
	/// <summary>
	/// Scratch space for one puzzle's packed solved bits, shared by the prepare and decode methods
	/// and by the save and load loops.
	/// </summary>
	static int [] gridbitwise=new int[4];

    /// <summary>
    /// Cache of solved-square counts per puzzle. IncreaseNumberOfNumbersFound refreshes one entry
    /// and recalculatenumsquaressolvedperpuzzle refreshes all of them.
    /// </summary>
    static int[] numsquaressolvedperpuzzle = new int[MAXMINIPUZZLES];

	// Manipulate grid progress status
	public static void SetSolvedGridStatus(int place,char value,bool clue)
	{
        // In TT mode the value is also mirrored into the 81-entry Example.tempSolvedStatus at
        // local index row*9 + column. place splits as gy*1539 + row*171 + gx*9 + column, so checkw
        // is gy, checkz is the row, and testval is the column once gx*9 is removed.
        if (Example.comp.TTStatus != 0)
        {
            int checkw = place / (9 * 9 * 19);
            int checkpos = place - checkw * (9 * 9 * 19);
            int checkz = checkpos / (9 * 19);
            int testval = checkpos - checkz * 9 * 19;
            testval -= testval / 9 * 9;
            Example.tempSolvedStatus[testval + checkz * 9] = value;
        }
		SolvedGridStatus[place]=value;
		
		// For a square the player solved (not a clue), this checks for a trophy and whether the
		// square completed its 9-cell row and column within the mini puzzle.
		if(!clue)
		{
			DidLastNumberFoundCompleteARow=false;
			DidLastNumberFoundCompleteAColumn=false;
			
			int trophynum=TextDataCreator.comp.IsSquareaTrophySquare(place);

			
			if(trophynum!=-1) // it is a trophy word
			{
				IncreaseCoins(getRewardForTrophyWord());
				int numberofcoinstoaward=getRewardForTrophyWord();

				SetPlayerOwnsTrophy (trophynum);
				Popup.comp.QueueAPopup(Popup.popupid.TROPHY_WORD_FOUND,false);
				
				// Quests
				Quests.comp.EventHappened(Quests.questType.FINDATROPHY);

                // Caps the coin animation at MAXACHIEVEMENTS, which is 20; the amount already
                // credited above is not capped.
                if (numberofcoinstoaward > MAXACHIEVEMENTS)
                    numberofcoinstoaward = MAXACHIEVEMENTS;

                for (int i = 0; i < numberofcoinstoaward; i++)
                {
                    Tutorials.comp.GenerateACoin(Grid.comp.currenttouchpos.x, Grid.comp.currenttouchpos.y, 0);
                }
			}
			
			// is this a completed horizontal?
			DidLastNumberFoundCompleteARow=true;
			// basenum is place rounded down to a multiple of 9, which is the first cell of this
			// puzzle's row because each puzzle starts at a multiple of 9. For example, place 3632
			// (gy 2, row 3, gx 4, column 5) gives 3627.
			int basenum=place-(place/9)*9;
			basenum=place-basenum;
			for(int j=0;j<9;j++)
			{
				// Only the value 1 counts as solved here, unlike the nonzero tests elsewhere.
				if(GetSolvedGridStatus(basenum+j)!=1)
				{
					DidLastNumberFoundCompleteARow=false;
				}
			}
			
			// test for vertical completion
			DidLastNumberFoundCompleteAColumn=true;
			// checkv starts as the board row and basenum becomes the board column. Dividing the
			// row by 9 and multiplying by 1539 gives the puzzle's top row. For place 3632 this is
			// row 21, column 41 and top 3078, so cells 3119 + j*171 are checked.
			int checkv=place/(9*19);
			basenum=place-checkv*9*19;
			checkv/=9;
				checkv*=19*9*9;
			basenum+=checkv;
			for(int j=0;j<9;j++)
			{
				if(GetSolvedGridStatus(basenum+j*19*9)!=1)
				{
					DidLastNumberFoundCompleteAColumn=false;
				}
			}
		} // not if it is a clue
	}

	/// <summary>
	/// In TT mode, cells whose answer character is at or below '9' read as solved (1), and others
	/// come from the temporary 81-entry array. Otherwise the board array is read directly.
	/// </summary>
	public static char GetSolvedGridStatus(int place)
	{
        if (Example.comp.TTStatus != 0)
        {
            char value = TextDataCreator.comp.getAnswer(place);
            if (value <= '9')
                return '\x01';
            else
            {
                int numW = place / (9 * 9 * 19);
                int placeSW = place - numW * (9 * 9 * 19);
                int numZ = placeSW / (9 * 19);
                int posT = placeSW - numZ * 9 * 19;
                posT -= posT / 9 * 9;

                return (char)Example.tempSolvedStatus[posT + numZ * 9];
            }
        }

        return SolvedGridStatus[place];
	}
	
	/// <summary>
	/// Converts cell coordinates to a puzzle index (gy/9*19 + gx/9) and schedules that puzzle's
	/// save. Outside TT mode it records stars and fires the completion events only when the status
	/// changes to 2. In TT mode it only raises the stars when this attempt beats the stored count.
	/// </summary>
	public static void SaveAnIndividualPuzzle(int gx,int gy)
	{
		
		whichgridtosave=gy/9*19+gx/9;
		
		NeedtoSave |= SAVE_JUSTONEPUZZLE;
		
        if (Example.comp.TTStatus == 0)
        {
            int puzzle = Grid.comp.validGrids[0];

            int status = GetStatusOfThisPuzzle(puzzle);
            UpdateStatusOfThisPuzzle((int)Grid.comp.gridX / 9, (int)Grid.comp.gridY / 9);
            int statusnow = GetStatusOfThisPuzzle(puzzle);

            if (status != 2 && statusnow == 2)
            {
                SetStars(Grid.comp.validGrids[0], Grid.comp.starsthisattempt);
                Popup.comp.QueueAPopup(Popup.popupid.THEMED_SECTION_BEATEN, false);

                Achievements.comp.seeIfAchievement();

                // Quests
                Quests.comp.EventHappened(Quests.questType.COMPLETETHEMEDSECTION);
                if (TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]) == 1)
                    Quests.comp.EventHappened(Quests.questType.COMPLETEMEDIUMSECTION);

                if (TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]) == 2)
                    Quests.comp.EventHappened(Quests.questType.COMPLETEHARDSECTION);

                if (TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]) == 3)
                    Quests.comp.EventHappened(Quests.questType.COMPLETESUPERHARDSECTION);
            }
        }
        else if(Grid.comp.starsthisattempt > GetStars(Grid.comp.validGrids[0]))
        {
            SetStars(Grid.comp.validGrids[0], Grid.comp.starsthisattempt);
        }
	}
	
	/// <summary>
	/// Packs the 81 solved flags of puzzle whichgridtosave into gridbitwise, with cell (i, j) at
	/// bit i*9 + j. Bits 0 to 31 go in int 0, 32 to 63 in int 1 and 64 to 80 in int 2, while int 3
	/// stays 0. For example, cell (3, 5) is bit 32, which is bit 0 of int 1.
	/// </summary>
	public static void PrepareGridBitWise()
	{
		if(whichgridtosave<0 || whichgridtosave>(MAXMINIPUZZLES-1)) {return;}
		
		int yoff=whichgridtosave/19;
		int xoff=whichgridtosave-yoff*19;
		
		int zoff=yoff*9*9*19+xoff*9;
		
		gridbitwise[0]=0;
		gridbitwise[1]=0;
		gridbitwise[2]=0;
		gridbitwise[3]=0;
		
		int val=1;
		
		int num_per_wordand=0;
		int wordandindex=0;
		for(int i=0;i<9;i++)
		{
			for(int j=0;j<9;j++)
			{
				int status=SolvedGridStatus[zoff+j+i*9*19];
				if(status!=0)
				{
					gridbitwise[wordandindex]|=val;
				}
				
				num_per_wordand++;
				// The 32nd cell of each int uses the sign bit, because val is int.MinValue after
				// 31 doublings, so packed ints can be negative. Decoding uses the same masks, so
				// the values round-trip.
				if(num_per_wordand==32)
				{
					val=1;
					wordandindex++;
					num_per_wordand=0;
				}
				else
					val*=2;
			}
		}
	}
	
	/// <summary>
	/// Reverses PrepareGridBitWise with the same bit order, writing 0 or 1 into SolvedGridStatus
	/// for puzzle whichgridtosave.
	/// </summary>
	public static void DecodeGridBitWise()
	{
		if(whichgridtosave<0 || whichgridtosave>(MAXMINIPUZZLES-1)) {return;}
		
		int yoff=whichgridtosave/19;
		int xoff=whichgridtosave-yoff*19;
		
		int zoff=yoff*9*9*19+xoff*9;
		
		int val=1;

		int num_per_wordand=0;
		int wordandindex=0;
		for(int i=0;i<9;i++)
		{
			for(int j=0;j<9;j++)
			{
				int num=(gridbitwise[wordandindex]&val);
				if(num==0)
				{
					SolvedGridStatus[zoff+j+i*9*19]=(char)0;
				}
				else
				{
					SolvedGridStatus[zoff+j+i*9*19]=(char)1;
				}
				
				num_per_wordand++;
				if(num_per_wordand==32)
				{
					val=1;
					wordandindex++;
					num_per_wordand=0;
				}
				else
					val*=2;
			}
		}
	}
	
	/// <summary>
	/// Totals the cached per-puzzle counts without recomputing them.
	/// </summary>
	public static int sumofnumsquaressolvedperpuzzle()
	{
		int runningtotal=0;
        for(int i=0;i<MAXMINIPUZZLES;i++)
		{
            runningtotal += numsquaressolvedperpuzzle[i];
        }
		return runningtotal;
	}
	
	public static void recalculatenumsquaressolvedperpuzzle()
	{
        for(int i=0;i<MAXMINIPUZZLES;i++)
		{
            numsquaressolvedperpuzzle[i]=CalculateNumSquaresSolvedFromPnum(i);
        }
    }
	

	
	/// <summary>
	/// Status 0 gives 0, and status 2 gives 81 minus the puzzle's clue count. Status 1 first builds
	/// the puzzle's answers with MakeASinglePuzzle, then counts solved cells whose answer code is
	/// above 58, which leaves out the digit characters '0' to '9'.
	/// </summary>
	public static int CalculateNumSquaresSolvedFromPnum(int pnum)
	{
		int numsolved=0;
		int yoff=pnum/19;
		int xoff=pnum-yoff*19;
		
		int status=GetStatusOfThisPuzzle(pnum);
		
		if(status==0)
			numsolved=0;
		if(status==2)
		{
			numsolved=(81-(TextDataCreator.comp.GetNumCluesForAPuzzle(xoff,yoff)));
		}
		if(status==1)
		{
			TextDataCreator.comp.MakeASinglePuzzle(xoff,yoff);
			xoff*=9;
			yoff*=9;
			for(int j=0;j<9;j++)
			{
				for(int k=0;k<9;k++)
				{
					// Board index of column j, row k of the puzzle, with xoff and yoff now scaled
					// to cells.
					int place=yoff*9*19+xoff;
					place=place+k*9*19+j;
					if(GetSolvedGridStatus(place)!=0)
					{
						int num=TextDataCreator.comp.getAnswer(place);
						if(num>58)
							numsolved++;
					}
				}
			}
		}
		
		return numsolved;
	}
	
	
	/// <summary>
	/// Counts solved cells per digit in the puzzle at Grid.comp.gridX and gridY, which are used
	/// directly as board cell coordinates. Subtracting 49 ('1') from getNumberAnswer maps digits 1
	/// to 9 onto indexes 0 to 8.
	/// </summary>
	public static void CalculateNumberofNumbersUsed()
	{
		for(int j=0;j<9;j++)
		{
			NumberofNumbersUsed[j]=0;
		}
		
		for(int i=0;i<9;i++)
		{
			for(int j=0;j<9;j++)
			{
				
				int whichgrid=(int)Grid.comp.gridY*9*19+(int)Grid.comp.gridX;
				whichgrid=whichgrid+j*9*19+i;
				
				if(GetSolvedGridStatus(whichgrid)!=0)
				{
					int numhere=TextDataCreator.comp.getNumberAnswer(whichgrid);
					numhere-=49;
					NumberofNumbersUsed[numhere]++;
				}
			}
		}
	}
	
	public static int GetNumberOfNumbersUsed(int num)
	{
		return NumberofNumbersUsed[num];
	}

	public static void SetPenOrPencil(bool flag)
	{
		penorpencil=flag;
	}
	
	public static bool GetPenOrPencil()
	{
		return penorpencil;
	}
	
	/// <summary>
	/// Unpacks the 23 ints of puzzle whichgridtosave into the 736 PencilMarks entries, low bit
	/// first, as 0 or 1.
	/// </summary>
	public static void DecodeBitWisePencilMarks()
	{
		if(whichgridtosave<0 || whichgridtosave>(MAXMINIPUZZLES-1)) {return;}

		int transferindex=0;

		int offset=whichgridtosave*23;
		for(int i=0;i<23;i++)
		{
			int val=1;
			for(int j=0;j<32;j++)
			{
				int num=(PencilMarksBitWise[offset+i]&val); 
				if(num==0)
				{
					PencilMarks[transferindex]='\x00';
				}
				else
				{
					PencilMarks[transferindex]='\x01';
				}
				transferindex++;
				val*=2;
			}
		}
	}
	
	/// <summary>
	/// Packs PencilMarks back into the slot for puzzle whichgridtosave. Each set entry adds its bit
	/// once, so the sum equals a bitwise OR, including the sign bit at position 31.
	/// </summary>
	public static void EncodeBitWisePencilMarks()
	{
		if(whichgridtosave<0 || whichgridtosave>(MAXMINIPUZZLES-1)) {return;}
		
		int transferindex=0;
		
		int offset=whichgridtosave*23;
		for(int i=0;i<23;i++)
		{
			int val=1;
			int runningtotal=0;
			for(int j=0;j<32;j++)
			{
				if(PencilMarks[transferindex]!='\x00')
				{
					runningtotal+=val;
				}
				transferindex++;
				val*=2;
			}
			PencilMarksBitWise[offset+i]=runningtotal;
		}
	}
	
	/// <summary>
	/// Places from 729 up are ignored. The puzzle index comes from the current grid position, so
	/// this must run while that puzzle is on screen.
	/// </summary>
	public static void SetPencilMarks(int place, char type)
	{
		
		if(place >=9*9*9)
			return;

		PencilMarks[place]=type;
		
		whichgridtosave=((int)Grid.comp.gridY/9*19+(int)Grid.comp.gridX/9);
		
		NeedtoSave |= SAVE_JUSTONEPUZZLE;
		
	}
	
	/// <summary>
	/// Flips a mark between 0 and 1 with the same range check and save scheduling as
	/// SetPencilMarks; any nonzero mark becomes 0.
	/// </summary>
	public static void TogglePencilMarks(int place)
	{
		if(place >=9*9*9)
			return;
		if(PencilMarks[place]=='\x00')
			PencilMarks[place]='\x01';
		else
			PencilMarks[place]='\x00';
		
		whichgridtosave=((int)Grid.comp.gridY/9*19+(int)Grid.comp.gridX/9);
		
		NeedtoSave |= SAVE_JUSTONEPUZZLE;
		
	}
	
	public static char GetPencilMarks(int place)
	{
		if(place >=9*9*9)
			return '\x00';
		
		return PencilMarks[place];
	}
	
	/// <summary>
	/// Lists the digits marked for the cell at column xpos, row ypos, each followed by a space, so
	/// marks for 1 and 3 give "1 3 ".
	/// </summary>
	public static string GetPencilMarksString(int xpos,int ypos)
	{
		// create printable string from pencil marks
		string temp=string.Empty;

		for(int i=0;i<9;i++)
		{
			if(GetPencilMarks((xpos+ypos*9)*9+i)=='\x01')
			{
				temp += (i+ 1).ToString();
				temp +=" ";
			}
		}
		
		return temp;
	}
	
	/// <summary>
	/// Clears digit nm's mark from every cell that shares pos's row, column or 3 by 3 box, and
	/// refreshes each changed cell's pencil text. pos is a local index row*9 + col, and nm is a
	/// character from '1' to '9'. For example, pos 40 is row 4, column 4, in the box starting at
	/// (3, 3).
	/// </summary>
	public static void RemoveRowColBoxPencilMarks(int pos,char nm)
	{
		int number=nm-49;
		
		string temps=string.Empty;
		
		int row=pos/9;
		int col=pos-row*9;
		
		for(int i=0;i<9;i++)
		{
			if(GetPencilMarks((i+row*9)*9+number)=='\x01')
			{
				TogglePencilMarks((i+row*9)*9+number);
				temps=GetPencilMarksString(i,row);
				Grid.comp.pencils[i+row*9].text=temps;
			}
			
			if(GetPencilMarks((col+i*9)*9+number)=='\x01')
			{
				TogglePencilMarks((col+i*9)*9+number);
				temps=GetPencilMarksString(col,i);
				Grid.comp.pencils[col+i*9].text=temps;
			}
		}
		
		int temp=col/3;
		temp*=3;
		int temp2=row/3;
		temp2*=3;
		for(int j=0;j<3;j++)
		{
			for(int k=0;k<3;k++)
			{
				if(GetPencilMarks((temp+k+(temp2+j)*9)*9+number)=='\x01') 
				{
					TogglePencilMarks((temp+k+(temp2+j)*9)*9+number);
					temps=GetPencilMarksString(temp+k,temp2+j);
					Grid.comp.pencils[temp+k+(temp2+j)*9].text=temps;
				}
			}
		}
	}
	
}
