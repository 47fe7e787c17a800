#pragma warning disable 618
using UnityEngine;

#if NUI_CHARTBOOST
using ChartBoostNUI;
#endif

#if NUI_NUISCAPE_INTERSTITIAL
using AdsOverrideNUI;
#endif

#if NUI_ADCOLONY
using AdColonyNUI;
#endif

#if NUI_UNITYADS
using UnityEngine.Advertisements;
#endif

#if NUI_APPLOVIN
using AppLovinNUI;
#endif

#if NUI_APPODEAL
using APDNUI;
#endif

#if NUI_AMAZON
using AmazonNUI;
#endif


public partial class Popup : MonoBehaviour
{

    static public Popup.popupid[] popupQueue = new Popup.popupid[10];
    static public int[] whichAchievement = new int[10];
    public NuiButton[] popupButton = new NuiButton[10];
    public NuiFlowingText[] popupLabel = new NuiFlowingText[10];
    public NuiFlowingText[] popupLabel2 = new NuiFlowingText[10];
    public NuiButton[] circleButton = new NuiButton[3];
    public NuiMultiPicture[] priceLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] priceLabelText = new NuiFlowingText[5];
    public NuiMultiPicture[] saleLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] saleLabelText = new NuiFlowingText[5];
    public int[] disabledButtonsArray = new int[50];
    public NuiText[] statsLabel = new NuiText[9];
    public NuiText[] statsDataLabel = new NuiText[9];
    public Popup.TrophySet[] trophySet = new Popup.TrophySet[15];
    public Popup.volumeControls[] volume = new Popup.volumeControls[2];
    public Popup.achievement[] achievements = new Popup.achievement[10];
    static public bool switchedontapjoybutton = false;
    static public float switchedontapjoybuttontimer = 0;
    static public string[] questprogressQueue = new string[10];
    public Color brown = new Color(0.43f, 0.26f, 0.09f, 2.0f);
    static public Popup.popupid[] popupMenuArray = new Popup.popupid[20];
    private Color menuBoxTextCol = new Color(0.1764706f, 0.65882355f, 0.20392157f, 1);
    private string[] restoreNameStringID = new string[8];
    private float helppolldelay = 0f;
    public bool includehelpbutton = false;
    private float rattlecount = 0f;
    private bool offerrewardedadbonus = false;
    private bool fromstorebutton;
    static private Popup m_component = null;
    static public int questtoskip = 0;
    public int currentAchievement = 0;
    public NuiContainer questprogressContainer;
    public bool doingQuestPopup = false;
    public float doingQuestPopupTime = 0f;
    public NuiPicture questprogressbackground;
    public NuiFlowingText questprogresstext0;
    public NuiFlowingText questprogresstext1;




    public NuiPicture popupbackground;
    public NuiButton popuphelpbutton;
    public NuiText popuphelpbuttontext;
    public NuiPicture popuphelpexclamation;
    public NuiPicture specialbackground;
    public NuiContainer popupContainer;
    public NuiFlowingText popuptext1;
    public NuiFlowingText popuptext2;
    public NuiFlowingText popuptext3;
    public NuiFlowingText popuptext4;
    public NuiFlowingText popuptext5;
    public NuiFlowingText popuptext6;
    public NuiFlowingText popuptext7;
    public NuiFlowingText popuptext8;
    public NuiButton iosAchievement;
    public NuiButton CoinDoublerButton;
    public NuiFlowingText coindoublertext1;
    public NuiFlowingText coindoublertext2;
    public NuiFlowingText coindoublerpricetext;
    public NuiButton RemoveAdsButton;
    public NuiFlowingText removeadstext1;
    public NuiFlowingText removeadstext2;
    public NuiFlowingText removeadspricetext;
    public NuiButton[] storeboxButton;
    public NuiFlowingText[] storebuybuttonText;
    public NuiFlowingText[] storeboxtitleText;
    public NuiFlowingText[] storeboxline1Text;
    public NuiFlowingText[] storeboxline2Text;
    public NuiPicture[] strikethrough;
    public NuiPicture[] strikethrough2;
    public NuiButton freetokensButton;
    public NuiText freetokensText;
    public NuiButton watchadvertButton;
    public NuiFlowingText watchadvertText;
    public NuiPicture watchadvertPicture;
    public NuiText noadvertsText;
    public NuiPicture rewardwatchAdBarPicture;
    public NuiButton rewardwatchadvertButton;
    public NuiFlowingText rewardwatchadvertText;
    public NuiPicture TreasureBoxBubble;
    public NuiText TreasureBoxBubbleText1;
    public NuiText TreasureBoxBubbleText2;
    public NuiMultiPicture TreasureChestPicture;
    public NuiPicture TreasureBoxPanel;
    public NuiPicture CreativeUK;
    public NuiPicture PelraTec;
    public NuiText popupTitle;
    public NuiButton xButton;
    public NuiButton backButton;
    public NuiButton faceBookButton;
    public NuiText faceBookButtonText;
    public NuiPicture faceBookButtonPicture;
    public NuiButton twitterButton;
    public NuiText twitterButtonText;
    public NuiPicture twitterButtonPicture;
    public bool doingPopup;
    public Popup.popupstatus popupStatus;
    public float popupDelayTimer;
    public int buttonPress;
    public bool menuFromPopup;
    public Popup.popupid popupID;
    public int disabledButtonsArrayIndex;
    public bool restartTimerFlag;
    public bool disableBackButton = false;
    public bool disableXButton = false;
    public NuiButton quest1background;
    public NuiButton quest2background;
    public NuiButton quest3background;
    public NuiFlowingText quest1Label;
    public NuiFlowingText quest2Label;
    public NuiFlowingText quest3Label;
    public NuiFlowingText quest1Label2;
    public NuiFlowingText quest2Label2;
    public NuiFlowingText quest3Label2;
    public NuiContainer questMenuItemContainer;
    public NuiFlowingText secretmessageLabel;
    public NuiContainer secretmessageMenuItemContainer;
    public NuiPicture statsPanel;
    public NuiPicture spacerAbar;
    public NuiPicture spacerAbar2;
    public NuiPicture spacerAbar3;
    public NuiPicture spacerAbar4;
    public NuiContainer statsMenuItemContainer;
    public NuiContainer trophyContainer;
    public int whichTrophySet;
    public NuiContainer volumeContainer;
    public NuiPicture spacerA;
    public NuiPicture spacerB;
    public NuiButton page1Button;
    public NuiText page1ButtonText;
    public NuiButton page2Button;
    public NuiText page2ButtonText;
    public NuiButton page3Button;
    public NuiText page3ButtonText;
    public NuiButton page4Button;
    public NuiText page4ButtonText;
    public NuiPicture pageTick;
    public NuiButton smallPage1Button;
    public NuiText smallPage1ButtonText;
    public NuiButton smallPage2Button;
    public NuiText smallPage2ButtonText;
    public NuiButton style1Button;
    public NuiText style1ButtonText;
    public NuiButton style2Button;
    public NuiText style2ButtonText;
    public NuiButton style3Button;
    public NuiText style3ButtonText;
    public NuiButton style4Button;
    public NuiText style4ButtonText;
    public NuiButton style5Button;
    public NuiText style5ButtonText;
    public NuiPicture styleTick;
    public NuiContainer achievementsMenuItemContainer;
    public const int TOP_BUTTONS_DISABLED = 0;
    public const int NAV_BUTTONS_DISABLED = 1;
    public const int GRID_DISABLED = 2;
    public const int NAMEMODE_DISABLED = 3;
    public int popupMenuArrayIndex = 0;
    private float popupTimer = 0f;
    public const int POP_UP_BUTTON_Y = 150;
    static public int trophytobuy = 0;
    
    private bool updatedRewards = false;
    private int questGroup = 0;
    private bool gBeatenGroup = false;
    private int whichTokenPack = 0;
    private int whichCoinPack = 0;
    private int whichSpecialPack = 0;
    public bool tryProductsAgain = false;
    private bool ColumnRowFlag = false;
    public Color textCol = Color.white;
    private int numPurchasesRestored = 0;
    private bool donetokens = false;
    private bool setSpecialBackgroundFlag = false;
    private bool backToMapModeFlag = false;
    private int treasureSFXCount = 0;
    public int adprovider;

    public NuiPicture PauseIconStore;
    public NuiPicture PauseIconProgress;
    public NuiPicture PauseIconDailyRewards;
    public NuiPicture PauseIconStoreCoins;
    public NuiPicture PauseIconStoreTokens;
    public NuiPicture PauseIconStoreSpecials;

    public static int AdClickedStatus = 0;

    public int facebookposttype;

    public string PurchaseID;

    static public Popup comp
    {
        get
        {
            return m_component;
        }
    }

    private void Awake()
    {
        m_component = this; // assign the component to the static instance on Awake
        for (int x = 0; x < 10; x++)
        {
            Popup.popupQueue[x] = Popup.popupid.NONE;
            Popup.whichAchievement[x] = 0;
            Popup.questprogressQueue[x] = string.Empty;
        }
    }

    void Start()
    {
        setSpecialBackgroundFlag = false;
        backToMapModeFlag = false;
        FAARewards.onRewardGiven += GivePlayerFlurryReward;
    }

    void OnDestroy()
    {
        FAARewards.onRewardGiven -= GivePlayerFlurryReward;
    }


    private void Update()
    {

    }
}
