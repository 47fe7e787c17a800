/*
 * Builds the game's popup interface in one pass, then turns its button presses into menu changes,
 * purchases, adverts and social posts. CreatePopup creates the containers, texts, pictures,
 * buttons and sliders into fields of Popup.comp, parents them into one tree under the given root
 * and wires their touch handlers. It then hides the popup tree and sets popupStatus to START. Most
 * handlers either push a popup id onto Popup.popupMenuArray at the next popupMenuArrayIndex and
 * set popupStatus to GOTO_MENU, or call player progress, store, advert and social services. Which
 * action a shared button takes is chosen by Popup.comp.popupID when it is pressed, so one button
 * serves several menus.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MonoBehaviour exposed through the static comp property; besides m_component it declares no
/// fields and writes every widget it builds into Popup.comp.
/// </summary>
public class Popup2 : MonoBehaviour
{

	/// <summary>
	/// Empty constructor; Unity creates the component, and all setup is done in Awake and
	/// CreatePopup.
	/// </summary>
	public Popup2 ()
	{
	}

	/// <summary>
	/// Set only by Awake, so it stays null until an instance has woken.
	/// </summary>
	private static Popup2 m_component = null;
	/// <summary>
	/// Returns m_component: null before any Awake, afterwards the instance that woke most recently.
	/// </summary>
	public static Popup2 comp {
		get {
			return m_component;
		}
	}

	void Awake ()
	{
		// Registers this instance for comp; a second instance waking later replaces the first one.
		m_component = this;
	}

	/// <summary>
	/// Empty; the class does nothing on start.
	/// </summary>
	void Start ()
	{
	}

	/// <summary>
	/// Empty; the class does no per-frame work.
	/// </summary>
	void Update ()
	{
	}

	/// <summary>
	/// Builds the popup tree under root; Popup.comp and Example.comp must already exist because
	/// every widget is stored on one and drawn by renderers of the other. Each call creates a fresh
	/// set of widgets and also adds one more handler to the static
	/// FacebookWBCW.postSuccessfulAction event. The locals size and scale are reassigned between
	/// sections and read by later Create calls, so moving a block can change the scale or depth a
	/// widget receives.
	/// </summary>
	public void CreatePopup (NuiRoot root)
	{ 
		//make colour swatches
		Grid.SetupColourSwatches ();
		// SetupColourSwatches must run first, because popuptextcol and popuptextcol2 are read from
		// Grid straight after it; the text colour is stored on Popup.comp and copied into a local
		// for the text widgets below.
		Popup.comp.textCol = Grid.popuptextcol;
        Color popupTextCol = Popup.comp.textCol;
        Color cGreenBlue = Grid.popuptextcol2;
        Color cRed = Color.black;

        // The channels of a copy of a built-in colour are overwritten one by one, which keeps its
        // alpha of 1; each byte value is divided by 255 to reach Unity's 0 to 1 channel range.
        cRed.r = 79.00f / 255f;
        cRed.g = 89.00f / 255f;
        cRed.b = 111.00f / 255f;

        Color cGrey = Color.grey;

        // Opaque light grey, used below as the pressed and locked colour of several buttons and
        // sliders.
        cGrey.r = 224.0f / 255f;
        cGrey.g = 224.0f / 255f;
        cGrey.b = 224.0f / 255f;

        Color cBlue = Color.blue;

        cBlue.r = 46.0f / 255f;
        cBlue.g = 124.0f / 255f;
        cBlue.b = 173.0f / 255f;

        Color cWhite = Color.white;

        // Only alpha changes here: white at 0.75 opacity, used as the pressed colour of the big
        // popup buttons, store boxes and trophy buttons.
        cWhite.a = 0.75f;
        Color cYellowGreen = Color.white;
        

        // Hex byte components divided by 255; this colour is shared by most button labels and
        // headings created below.
        cYellowGreen.r = 0x2d / 255f;
        cYellowGreen.g = 0xa8 / 255f;
        cYellowGreen.b = 0x34 / 255f;

		//container
		Popup.comp.popupContainer = NuiContainer.Create ("popupContainer", new Vector2 (0, -20));
		// popupContainer holds the popup, 20 units below the root centre; questprogressContainer
		// is a separate branch 440 units up, so the final hide of popupContainer leaves it
		// untouched.
		Popup.comp.popupContainer.parent = root;
		Popup.comp.questprogressContainer = NuiContainer.Create ("questprogressContainer", new Vector2 (0, 440));
		Popup.comp.questprogressContainer.parent = root;

		// size is passed as the final Create argument and scale as the font scale; a widget takes
		// whatever values were last assigned.
		int size;
		float scale; // scale of font

		//questprogress bar
		size = 5;
		scale = 0.375f;
		// The first progress line gets its heading text now; the second starts empty 40 units
		// lower, both wrapped at a width of 500.
		Popup.comp.questprogresstext0 = NuiFlowingText.Create ("questprogresstext0", Example.comp.popupFontRenderer, new Vector2 (0, 40), 500, Dravevia.TextHandler.GetString ("questprogressMess"), scale, popupTextCol, size);
		Popup.comp.questprogresstext0.parent = Popup.comp.questprogressContainer;
		Popup.comp.questprogresstext1 = NuiFlowingText.Create ("questprogresstext1", Example.comp.popupFontRenderer, new Vector2 (0, 0), 500, string.Empty, scale, popupTextCol, size);
		Popup.comp.questprogresstext1.parent = Popup.comp.questprogressContainer;
		// Background tinted with Grid.questpopupcol; created after the two texts but attached to
		// the same container.
		Popup.comp.questprogressbackground = NuiPicture.Create ("questprogressbackground", Example.comp.popupBlendRenderer, new Vector2 (0, 0), "Button_A.png", 9);
		Popup.comp.questprogressbackground.colour = Grid.questpopupcol;
		Popup.comp.questprogressbackground.parent = Popup.comp.questprogressContainer;

		// Highlight image scaled 5.5 times and turned 45 degrees, attached to popupContainer
		// rather than to the quest banner.
		Popup.comp.specialbackground = NuiPicture.Create ("popupspecialbackground", Example.comp.popupBlendRenderer, new Vector2 (0, 0), "MessageBoxHighlight_An.png", 9);
		Popup.comp.specialbackground.scale = new Vector2 (5.50f, 5.50f);
		Popup.comp.specialbackground.parent = Popup.comp.popupContainer;
		Popup.comp.specialbackground.localRotation = 45.0f;

		// size is 5 again for the popup text lines and stays 5 until the quest list below.
		size = 5;

		//popuptext
		scale = 0.50f;
		// Eight empty text lines of width 615 at fixed heights 260, 80, 40, 0, -60, -100, -140 and
		// -180; the gap between the first and second line is far larger than between the rest.
		Popup.comp.popuptext1 = NuiFlowingText.Create ("popuptext1", Example.comp.popupFontRenderer, new Vector2 (0, 260), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext1.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext2 = NuiFlowingText.Create ("popuptext2", Example.comp.popupFontRenderer, new Vector2 (0, 80), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext2.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext3 = NuiFlowingText.Create ("popuptext3", Example.comp.popupFontRenderer, new Vector2 (0, 40), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext3.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext4 = NuiFlowingText.Create ("popuptext4", Example.comp.popupFontRenderer, new Vector2 (0, 0), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext4.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext5 = NuiFlowingText.Create ("popuptext5", Example.comp.popupFontRenderer, new Vector2 (0, -60), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext5.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext6 = NuiFlowingText.Create ("popuptext6", Example.comp.popupFontRenderer, new Vector2 (0, -100), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext6.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext7 = NuiFlowingText.Create ("popuptext7", Example.comp.popupFontRenderer, new Vector2 (0, -140), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext7.parent = Popup.comp.popupContainer;
		Popup.comp.popuptext8 = NuiFlowingText.Create ("popuptext8", Example.comp.popupFontRenderer, new Vector2 (0, -180), 615, string.Empty, scale, popupTextCol, size);
		Popup.comp.popuptext8.parent = Popup.comp.popupContainer;
		// The same 0.8 line spacing is applied to all eight lines so wrapped text stays compact.
		Popup.comp.popuptext1.lineSpacingScale = 0.8f;
		Popup.comp.popuptext2.lineSpacingScale = 0.8f;
		Popup.comp.popuptext3.lineSpacingScale = 0.8f;
		Popup.comp.popuptext4.lineSpacingScale = 0.8f;
		Popup.comp.popuptext5.lineSpacingScale = 0.8f;
		Popup.comp.popuptext6.lineSpacingScale = 0.8f;
		Popup.comp.popuptext7.lineSpacingScale = 0.8f;
		Popup.comp.popuptext8.lineSpacingScale = 0.8f;

		//popup background
		Popup.comp.popupbackground = NuiPicture.Create ("popupfadebackground", Example.comp.popupBlendRenderer, new Vector2 (0, 0), "PopupBox.png", 5);
		// The background is a child of popupContainer, and the help button below is parented to
		// this background, so it moves and hides with it.
		Popup.comp.popupbackground.parent = Popup.comp.popupContainer;

		//popup helpbutton
		Popup.comp.popuphelpbutton = NuiButton.Create ("popuphelpbutton", Example.comp.popupBlendRenderer, new Vector2 (0, -364), "Button_Help.png", "Button_Help.png", 4f);
		// The help button sits 364 units below the popup centre and dims to light grey while
		// pressed.
		Popup.comp.popuphelpbutton.downColour = cGrey;
		Popup.comp.popuphelpbutton.parent = Popup.comp.popupbackground;
        // On release the handler gathers the player's lifetime IAP value, token and coin balances,
        // completed puzzle count and time in game into a dictionary, adds one spending tag,
        // suppresses banners and opens the FAQ view with those options.
        Popup.comp.popuphelpbutton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        { 
            Dictionary<string, object> options = new Dictionary<string, object>()
            {
            };

            int iapvalue = PlayerProgress.GetlifetimeIAPvalue();
            options.Add("Lifetime IAP", iapvalue);
            int tokens = PlayerProgress.GetTokens();
            options.Add("Tokens balance", tokens);
            int coins = PlayerProgress.GetCoins();
            options.Add("Coins balance", coins);
            int sectionscompleted = PlayerProgress.GetNumberOfSectionsCompleted();
            options.Add("Puzzles complete", sectionscompleted);
            string timestr = PlayerProgress.getTimeString();
            options.Add("Time in game", timestr);

            // Exactly one hs-tags entry is added because the ranges do not overlap: 0 non-payer, 1
            // to 3 tier0, 4 to 9 tier1, 10 to 19 tier2, above 19 big-spender. A value of 12 fails
            // the first three tests and passes 9 < 12 <= 19, giving paid and tier2. A negative
            // value matches no range and sends no tag, and because Dictionary.Add throws on a
            // repeated key, the ranges must stay disjoint.
            if (iapvalue == 0)
            {
                options.Add("hs-tags", new string[] { "non-payer" });
            }

            if (iapvalue > 0 && iapvalue <= 3)
            {
                options.Add("hs-tags", new string[] { "paid", "tier0" });
            }

            if (iapvalue > 3 && iapvalue <= 9)
            {
                options.Add("hs-tags", new string[] { "paid", "tier1" });
            }

            if (iapvalue > 9 && iapvalue <= 19)
            {
                options.Add("hs-tags", new string[] { "paid", "tier2" });
            }

            if (iapvalue > 19)
            {
                options.Add("hs-tags", new string[] { "paid", "big-spender" });
            }

            // Banners are suppressed before the FAQ view opens, through the same call used before
            // the offerwall and before rewarded adverts.
            PlayerProgress.setsuppressbanners(1);
            Common.HS.Instance.ShowFAQs(options);
        };
		// Label and exclamation icon are children of the help button, 28 units above and 128 units
		// right of its centre.
		Popup.comp.popuphelpbuttontext = NuiText.Create ("popuphelpbuttontext", Example.comp.popupFontRenderer, new Vector2 (0, 28), Dravevia.TextHandler.GetString ("helShiftpMess"), 0.55f, cYellowGreen, 4);
		Popup.comp.popuphelpbuttontext.parent = Popup.comp.popuphelpbutton;
		Popup.comp.popuphelpexclamation = NuiPicture.Create ("popuphelpexclamation", Example.comp.popupBlendRenderer, new Vector2 (128, 0), "Button_Exclamation.png", 4);
		// The icon is shrunk to 65 percent after creation.
		Popup.comp.popuphelpexclamation.scale = new Vector2 (0.65f, 0.65f);
		Popup.comp.popuphelpexclamation.parent = Popup.comp.popuphelpbutton;

		//facebook button
		Popup.comp.faceBookButton = NuiButton.Create ("facebookbutton", Example.comp.popupBlendRenderer, new Vector2 (230, 40), "Button_Facebook_An.png", "Button_Facebook_Ap.png", 4f);
		// Share button 230 units right of centre; its text starts empty and its token icon is
		// scaled to 45 percent.
		Popup.comp.faceBookButton.parent = Popup.comp.popupContainer;
		Popup.comp.faceBookButtonText = NuiText.Create ("facebookbuttonText", Example.comp.popupFontRenderer, new Vector2 (16, -40), string.Empty, 0.375f, Color.white, 4);
		Popup.comp.faceBookButtonText.parent = Popup.comp.faceBookButton;
		Popup.comp.faceBookButtonPicture = NuiPicture.Create ("facebookbuttonPicture", Example.comp.popupBlendRenderer, new Vector2 (-24, -60), "Hud_Tokens.png", 5f);
		Popup.comp.faceBookButtonPicture.scale = new Vector2 (0.45f, 0.45f);
		Popup.comp.faceBookButtonPicture.parent = Popup.comp.faceBookButton;
        // On release the button hides itself and its children, then posts text chosen by
        // facebookposttype: 0 joins the themed-section and get-it-free strings with a space, 1
        // joins the beaten-quest string, a status level string and get-it-free. Any other type
        // posts an empty string.
        Popup.comp.faceBookButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.faceBookButton.hiddenRecursive = true;
            string myText = string.Empty;
            if (Popup.comp.facebookposttype == 0)
            {
                myText = Dravevia.TextHandler.GetString("SDthemedsectionMess");
                myText += " ";
                myText += Dravevia.TextHandler.GetString("getitfreeMess");
            }
            if (Popup.comp.facebookposttype == 1)
            {
                myText = Dravevia.TextHandler.GetString("SDfbbeatenquestMess");
                // The level key is quests beaten divided by three with integer division, plus one;
                // with 7 quests beaten, 7 / 3 = 2, so the key is SDstatuslevel3Mess.
                string numstr = "SDstatuslevel" + ((PlayerProgress.GetNumberOfQuestsBeaten() / 3) + 1) + "Mess";
                myText += Dravevia.TextHandler.GetString(numstr);
                myText += ".  ";
                myText += Dravevia.TextHandler.GetString("getitfreeMess");
            }
            FacebookWBCW.comp.Post(myText);
        };
        // Subscribed to a static event, so this reward logic runs after every successful post
        // while the handler stays attached, and each CreatePopup call adds another copy.
        // facebookposttype is read when the callback fires, not when the post was made.
        FacebookWBCW.postSuccessfulAction += delegate (bool a, string b)
        {
            if (Popup.comp.facebookposttype == 0)
            {
                // For type 0 the first post pays NumTokensForFacebookPost tokens and raises the
                // counter to 1. Later posts only count up, and once the count passes
                // NumFaceBookPostsForFreeToken it returns to 0, so the next post pays again. With
                // the setting at 3, posts give counts 1 (paid), 2, 3, then 4 which is reset to 0,
                // and the fifth post pays.
                if (PlayerProgress.GetNumFaceBookPosts() == 0)
                {
                    PlayerProgress.GiveTokens(Dravevia.ConfigHandler.GetInt("NumTokensForFacebookPost"));
                    PlayerProgress.SetNumNumFacebookPosts(PlayerProgress.GetNumFaceBookPosts() + 1);
                }
                else
                {
                    // The counter is raised first and re-read, so the comparison uses the value
                    // after this post.
                    PlayerProgress.SetNumNumFacebookPosts(PlayerProgress.GetNumFaceBookPosts() + 1);
                    int nofbp = PlayerProgress.GetNumFaceBookPosts();
                    int nnfpfft = Dravevia.ConfigHandler.GetInt("NumFaceBookPostsForFreeToken");
                    if (nofbp > nnfpfft)
                    {
                        PlayerProgress.SetNumNumFacebookPosts(0);
                    }
                }
            }
            if (Popup.comp.facebookposttype == 1)
            {
                // Type 1 pays NumTokensForQuestFacebookPost on every successful post, without any
                // counter.
                PlayerProgress.GiveTokens(Dravevia.ConfigHandler.GetInt("NumTokensForQuestFacebookPost"));
            }
            // The analytics event is sent for any post type, including values other than 0 and 1.
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_POSTED_TO_FACEBOOK);
        };

        //twitter button
        Popup.comp.twitterButton = NuiButton.Create("twitterButton", Example.comp.popupBlendRenderer, new Vector2(-230, 40), "Button_Twitter_An.png", "Button_Twitter_Ap.png", 4f);
		// Mirror of the share button at x -230, with the same child text and icon layout.
		Popup.comp.twitterButton.parent = Popup.comp.popupContainer;
		Popup.comp.twitterButtonText = NuiText.Create ("twitterButtonText", Example.comp.popupFontRenderer, new Vector2 (16, -40), string.Empty, 0.375f, Color.white, 4);
		Popup.comp.twitterButtonText.parent = Popup.comp.twitterButton;
		Popup.comp.twitterButtonPicture = NuiPicture.Create ("twitterButtonPicture", Example.comp.popupBlendRenderer, new Vector2 (-24, -60), "Hud_Tokens.png", 5f);
		Popup.comp.twitterButtonPicture.scale = new Vector2 (0.45f, 0.45f);
		Popup.comp.twitterButtonPicture.parent = Popup.comp.twitterButton;
        // Same flow as the share button: hide itself, build text from facebookposttype and hand it
        // to Twitter.comp.PostTweet. No reward is granted in this handler.
        Popup.comp.twitterButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.twitterButton.hiddenRecursive = true;
            string tweetText = string.Empty;
            if (Popup.comp.facebookposttype == 0)
            {
                tweetText = Dravevia.TextHandler.GetString("SDthemedsectionTwitterMess");
                // The URL string is appended after two \n\r pairs for both post types.
                tweetText = tweetText + "\n\r\n\r" + Dravevia.TextHandler.GetString("SDtwitterURLMess");
            }
            if (Popup.comp.facebookposttype == 1)
            {
                tweetText = Dravevia.TextHandler.GetString("SDtwitterbeatenquestMess");
                // Same level formula as the share post: quests beaten / 3 + 1, so 0 beaten gives
                // SDtwitterstatuslevel1Mess; type 1 wraps that string in single quotes.
                string numstr = "SDtwitterstatuslevel" + ((PlayerProgress.GetNumberOfQuestsBeaten() / 3) + 1) + "Mess";
                tweetText = tweetText + " '" + Dravevia.TextHandler.GetString(numstr);
                tweetText = tweetText + "'\n\r\n\r" + Dravevia.TextHandler.GetString("SDtwitterURLMess");
            }

            Twitter.comp.PostTweet(tweetText);
        };

        // Declared without an initializer, so all four channels must be assigned before the struct
        // is read; the alpha line is needed for that as well as for opacity.
        Color cDarkGreen;
		cDarkGreen.r = 0x50 / 255f;
		cDarkGreen.g = 0x6f / 255f;
		cDarkGreen.b = 0x4f / 255f;
		cDarkGreen.a = 1f;

		// Title 360 units up, filled at creation with the pause text.
		Popup.comp.popupTitle = NuiText.Create ("popupTitle", Example.comp.popupFontRenderer, new Vector2 (0, 360), Dravevia.TextHandler.GetString ("pauseMess"), 0.85f, cDarkGreen, 5);
		Popup.comp.popupTitle.parent = Popup.comp.popupContainer;

		//popup x button
		Color cGreyTick;
		// Chained assignment gives an opaque light grey; the struct is not initialized, so every
		// channel has to be set here.
		cGreyTick.r = cGreyTick.g = cGreyTick.b = 224.0f / 255f;
		cGreyTick.a = 1.0f;
		Color cGreyTick2;
		cGreyTick2.r = cGreyTick2.g = cGreyTick2.b = 224.0f / 255f;
		cGreyTick2.a = 0.4f;

		// Close button at the top right and back button mirrored at the top left; both forward to
		// Popup.comp, which decides what closing or going back means for the current menu.
		Popup.comp.xButton = NuiButton.Create ("popupxbutton", Example.comp.popupBlendRenderer, new Vector2 (295, 395), "Button_X.png", "Button_X.png", 4f);
		Popup.comp.xButton.parent = Popup.comp.popupContainer;
		Popup.comp.xButton.downColour = cGreyTick;
        Popup.comp.xButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processXButtonPress();
        };

        Popup.comp.backButton = NuiButton.Create("popupbackbutton", Example.comp.popupBlendRenderer, new Vector2(-295, 395), "Button_Back.png", "Button_Back.png", 4f);
		Popup.comp.backButton.parent = Popup.comp.popupContainer;
		Popup.comp.backButton.downColour = cGreyTick;
        Popup.comp.backButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processBackButtonPress();
        };

		// Five stacked wide buttons 100 units apart: i = 0 to 4 gives y 150, 50, -50, -150 and
		// -250.
		float ypos = 150.0f;
		for (int i = 0; i < 5; i++) {
            // The three-image overload is used here, and each button gets white up, translucent
            // white down and grey locked colours.
            Popup.comp.popupButton[i] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(0, ypos - (i * 100)), "Button_A.png", "Button_A.png", "Button_A.png", 4f);
			Popup.comp.popupButton [i].upColour = Color.white;
			Popup.comp.popupButton [i].downColour = cWhite;
			Popup.comp.popupButton [i].lockedColour = cGrey;
			Popup.comp.popupButton [i].parent = Popup.comp.popupContainer;
		}
        // Buttons 0 and 1 forward to Popup.comp, while 2 to 9 call this class's own handlers,
        // which switch on Popup.comp.popupID.
        Popup.comp.popupButton[0].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress0();
        };
        Popup.comp.popupButton[1].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress1();
        };
        Popup.comp.popupButton[2].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress2();
        };
        Popup.comp.popupButton[3].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress3();
        };
        Popup.comp.popupButton[4].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress4();
        };

        // Buttons 5 and 6 sit side by side at x 175 and -175, y = 150 - 300 + 40 = -110.
        Popup.comp.popupButton[5] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(175, ypos - 300 + 40), "Button_C.png", "Button_C.png", 4f);
		Popup.comp.popupButton [5].downColour = cGreyTick;
		Popup.comp.popupButton [5].parent = Popup.comp.popupContainer;
        Popup.comp.popupButton[5].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress5();
        };

        Popup.comp.popupButton[6] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(-175, ypos - 300 + 40), "Button_C.png", "Button_C.png", 4f);
		Popup.comp.popupButton [6].downColour = cGreyTick;
		Popup.comp.popupButton [6].parent = Popup.comp.popupContainer;
        Popup.comp.popupButton[6].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress6();
        };
        // Button 7 sits at (-30, 150 - 437 + 40 = -247).
        Popup.comp.popupButton[7] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(-30, ypos - 437 + 40), "Button_C.png", "Button_C.png", 4f);
		Popup.comp.popupButton [7].downColour = cGreyTick;
		Popup.comp.popupButton [7].parent = Popup.comp.popupContainer;
		// Squeezed to 70 percent width while keeping full height.
		Popup.comp.popupButton [7].scale = new Vector2 (0.7f, 1.0f);
        Popup.comp.popupButton[7].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress7();
        };

        // Buttons 8 and 9 sit at x -175 and 175, y = 150 - 316 + 40 = -126, 16 units below buttons
        // 5 and 6.
        Popup.comp.popupButton[8] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(-175, ypos - 316 + 40), "Button_C.png", "Button_C.png", 4f);
		Popup.comp.popupButton [8].downColour = cGreyTick;
		Popup.comp.popupButton [8].parent = Popup.comp.popupContainer;
        Popup.comp.popupButton[8].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress8();
        };

        Popup.comp.popupButton[9] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(175, ypos - 316 + 40), "Button_C.png", "Button_C.png", 4f);
		Popup.comp.popupButton [9].downColour = cGreyTick;
		Popup.comp.popupButton [9].parent = Popup.comp.popupContainer;
        Popup.comp.popupButton[9].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress9();
        };

        // Large labels (scale 0.75, 40 above centre) go on buttons 0 to 4 and small centred labels
        // (scale 0.4) on buttons 0 to 8; each label array is indexed by the button it belongs to.
        for (int i = 0; i < 5; i++) {
			scale = 0.75f;
			Popup.comp.popupLabel [i] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 40), 500, string.Empty, scale, cYellowGreen, 3);
			Popup.comp.popupLabel [i].parent = Popup.comp.popupButton [i];
		}
		for (int i = 0; i < 9; i++) { 
			scale = 0.4f;
			Popup.comp.popupLabel2 [i] = NuiFlowingText.Create ("popuplabel2", Example.comp.popupFontRenderer, new Vector2 (0, 0), 500, string.Empty, scale, cYellowGreen, 3);
			Popup.comp.popupLabel2 [i].parent = Popup.comp.popupButton [i];
		}

		scale = 0.75f;
		// Labels 5 to 9 get fixed text and narrower wrap widths (240, 240, 150, 200, 200) to fit
		// the smaller buttons.
		Popup.comp.popupLabel [5] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 40), 240, Dravevia.TextHandler.GetString ("moreMess"), scale, cYellowGreen, 3);
		Popup.comp.popupLabel [5].parent = Popup.comp.popupButton [5];

        scale = 0.45f;
		Popup.comp.popupLabel [6] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 40), 240, Dravevia.TextHandler.GetString ("mainmenuMess"), scale, cYellowGreen, 3);
		Popup.comp.popupLabel [6].parent = Popup.comp.popupButton [6];
		// Tighter line spacing for the two-line labels on buttons 6, 7 and 9.
		Popup.comp.popupLabel [6].lineSpacingScale = 0.85f;
		scale = 0.45f;
		Popup.comp.popupLabel [7] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 40), 150, Dravevia.TextHandler.GetString ("mainmenuMess"), scale, cYellowGreen, 3);
		Popup.comp.popupLabel [7].parent = Popup.comp.popupButton [7];
		Popup.comp.popupLabel [7].lineSpacingScale = 0.85f;
		// Label 7 is created with the main menu text and then immediately given the free tokens
		// text.
		Popup.comp.popupLabel [7].text = Dravevia.TextHandler.GetString ("freetokensFlurryMess");

		scale = 0.75f;
		Popup.comp.popupLabel [8] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 40), 200, Dravevia.TextHandler.GetString ("settingsMess"), scale, cYellowGreen, 3);
		Popup.comp.popupLabel [8].parent = Popup.comp.popupButton [8];

		scale = 0.6f;
		Popup.comp.popupLabel [9] = NuiFlowingText.Create ("popuplabel", Example.comp.popupFontRenderer, new Vector2 (0, 30), 200, Dravevia.TextHandler.GetString ("mainmenuMess"), scale, cYellowGreen, 3);
		Popup.comp.popupLabel [9].parent = Popup.comp.popupButton [9];
		Popup.comp.popupLabel [9].lineSpacingScale = 0.85f;

		// Six menu icons share position (225, 150), so they overlap and only the hidden flags
		// decide which one shows.
		Popup.comp.PauseIconStore = NuiPicture.Create ("PauseIconStore", Example.comp.popupBlendRenderer, new Vector2 (225, 150), "Icon_Store.png", 3);
		Popup.comp.PauseIconStore.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconProgress = NuiPicture.Create ("PauseIconProgress", Example.comp.popupBlendRenderer, new Vector2 (225, 150), "Icon_Progress.png", 3);
		Popup.comp.PauseIconProgress.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconDailyRewards = NuiPicture.Create ("PauseIconSettings", Example.comp.popupBlendRenderer, new Vector2 (225, 150), "Icon_DailyRewards.png", 3);
		Popup.comp.PauseIconDailyRewards.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconStoreCoins = NuiPicture.Create ("PauseIconStoreCoins", Example.comp.popupBlendRenderer, new Vector2 (225, 150), "Icon_StoreCoins.png", 3);
		Popup.comp.PauseIconStoreCoins.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconStoreTokens = NuiPicture.Create ("PauseIconStoreTokens", Example.comp.popupBlendRenderer, new Vector2 (225, 150), "Icon_StoreTokens.png", 3);
		Popup.comp.PauseIconStoreTokens.parent = Popup.comp.popupContainer;
		Popup.comp.PauseIconStoreSpecials = NuiPicture.Create ("PauseIconStoreSpecials", Example.comp.popupBlendRenderer, new Vector2 (225, 150), "Icon_SpecialItems.png", 3);
		Popup.comp.PauseIconStoreSpecials.parent = Popup.comp.popupContainer;


		// Achievements button at y -250; it opens the social gaming achievement view directly,
		// without pushing a menu id.
		Popup.comp.iosAchievement = NuiButton.Create ("iosachievement", Example.comp.popupBlendRenderer, new Vector2 (0, -250), "Button_GameCircle_An.png", "Button_GameCircle_An.png", 4f);
		Popup.comp.iosAchievement.parent = Popup.comp.popupContainer;
		Popup.comp.iosAchievement.downColour = cGreyTick;
        Popup.comp.iosAchievement.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            // Goes through SocialGamingManager.system rather than the popup menu stack.
            SocialGamingManager.system.ShowAchievements();
        };

        //treasure chest
        string[] t4filelist = { "TreasureChest_Ac.png", "TreasureChest_Ao.png" };
		// Two-frame chest picture; the bubble and advert bar below are its children and follow it.
		Popup.comp.TreasureChestPicture = NuiMultiPicture.Create ("TreasureChestPicture", Example.comp.popupBlendRenderer, new Vector2 (0, 0), t4filelist, 5);
		Popup.comp.TreasureChestPicture.parent = Popup.comp.popupContainer;
		//bubble
		Popup.comp.TreasureBoxBubble = NuiPicture.Create ("TreasureBoxBubble", Example.comp.popupBlendRenderer, new Vector2 (-160, 70), "SectionRewardBubble.png", 5);
		Popup.comp.TreasureBoxBubble.parent = Popup.comp.TreasureChestPicture;
		// Bubble texts start as "75" and "Coins" in yellow, 76 units apart vertically.
		Popup.comp.TreasureBoxBubbleText1 = NuiText.Create ("TreasureBoxBubbleText1", Example.comp.popupFontRenderer, new Vector2 (0, 70), "75", 0.95f, Color.yellow, 5f);
		Popup.comp.TreasureBoxBubbleText1.parent = Popup.comp.TreasureBoxBubble;
		Popup.comp.TreasureBoxBubbleText2 = NuiText.Create ("TreasureBoxBubbleText2", Example.comp.popupFontRenderer, new Vector2 (0, -6), "Coins", 0.45f, Color.yellow, 5f);
		Popup.comp.TreasureBoxBubbleText2.parent = Popup.comp.TreasureBoxBubble;

        //bar
		Popup.comp.rewardwatchAdBarPicture = NuiPicture.Create ("rewardwatchAdBarPicture", Example.comp.popupBlendRenderer, new Vector2 (0, -150), "SectionWatchAdBar.png", 5);
		Popup.comp.rewardwatchAdBarPicture.parent = Popup.comp.TreasureChestPicture;
		// Advert button 170 units right on the bar, with separate up and pressed images.
		Popup.comp.rewardwatchadvertButton = NuiButton.Create ("rewardwatchadvertButton", Example.comp.popupBlendRenderer, new Vector2 (170, 0), "SectionWatchAdButton_n.png", "SectionWatchAdButton_p.png", 5f);
		Popup.comp.rewardwatchadvertButton.parent = Popup.comp.rewardwatchAdBarPicture;
        Popup.comp.rewardwatchadvertButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            // Starts the rewarded video and then runs processPopupButtonPress0, through
            // WatchARewardScreenRewardedAd.
            WatchARewardScreenRewardedAd();
        };

        // Empty advert text 86 units left of the bar centre, wrapped at 360.
        Popup.comp.rewardwatchadvertText = NuiFlowingText.Create ("rewardwatchadvertText", Example.comp.popupFontRenderer, new Vector2 (-86, 54), 360, string.Empty, 0.425f, Color.yellow, 5);
		Popup.comp.rewardwatchadvertText.lineSpacingScale = 0.8f;
		Popup.comp.rewardwatchadvertText.parent = Popup.comp.rewardwatchAdBarPicture;

		// These green tints overwrite the yellow colours given at creation to the bubble, its
		// texts, the advert button and the advert text.
		Popup.comp.TreasureBoxBubble.colour = Color.green;
		Popup.comp.rewardwatchadvertButton.upColour = Color.green;
		Popup.comp.rewardwatchadvertButton.downColour = Color.green;
		Popup.comp.rewardwatchadvertText.colour = Color.green;
		Popup.comp.TreasureBoxBubbleText1.colour = Color.green;
		Popup.comp.TreasureBoxBubbleText2.colour = Color.green;

		//creative uk logo
		Popup.comp.CreativeUK = NuiPicture.Create ("CreativeUK", Example.comp.popupBlendRenderer, new Vector2 (0, -80), "Logo_MadeInCreativeUk_An.png", 5);
		// Two logo pictures share position (0, -80) under popupContainer.
		Popup.comp.CreativeUK.parent = Popup.comp.popupContainer;
		Popup.comp.PelraTec = NuiPicture.Create ("PelraTec", Example.comp.popupBlendRenderer, new Vector2 (0, -80), "Logo_PelraTec.png", 5);
		Popup.comp.PelraTec.parent = Popup.comp.popupContainer;

        //coin doubler and remove ads buttons
        Color cWhite2 = Color.white;

        // Opaque white at 90 percent brightness, used as the pressed colour of the coin doubler
        // and remove-ads buttons.
        cWhite2.r = cWhite2.g = cWhite2.b = 0.9f;

        Popup.comp.CoinDoublerButton = NuiButton.Create("CoinDoublerButton", Example.comp.popupBlendRenderer, new Vector2(-140, 150), "CoinDoubler.png", "CoinDoubler.png", "CoinDoubler.png", 5);
		Popup.comp.CoinDoublerButton.parent = Popup.comp.popupContainer;
        Popup.comp.CoinDoublerButton.downColour = cWhite2;
		Popup.comp.CoinDoublerButton.lockedColour = cGrey;
		Popup.comp.coindoublertext1 = NuiFlowingText.Create ("coindoublertext1", Example.comp.popupFontRenderer, new Vector2 (0, 114), 250, Dravevia.TextHandler.GetString ("COINDOUBLERmess"), 0.45f, cYellowGreen, 3);
		Popup.comp.coindoublertext1.parent = Popup.comp.CoinDoublerButton;
		Popup.comp.coindoublertext2 = NuiFlowingText.Create ("coindoublertext2", Example.comp.popupFontRenderer, new Vector2 (0, 80), 250, Dravevia.TextHandler.GetString ("COINDOUBLER2mess"), 0.35f, cYellowGreen, 3);
		Popup.comp.coindoublertext2.parent = Popup.comp.CoinDoublerButton;
		Popup.comp.coindoublertext2.lineSpacingScale = 0.7f;
		Popup.comp.coindoublerpricetext = NuiFlowingText.Create ("coindoublerpricetext", Example.comp.popupFontRenderer, new Vector2 (0, -60), 280, "TODO", 0.45f, Color.white, 4);
		Popup.comp.coindoublerpricetext.parent = Popup.comp.CoinDoublerButton;
        // Coin doubler forwards to processPopupButtonPress0 and remove-ads to
        // processPopupButtonPress1, the same handlers as popup buttons 0 and 1.
        Popup.comp.CoinDoublerButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress0();
        };

        Popup.comp.RemoveAdsButton = NuiButton.Create("RemoveAdsButton", Example.comp.popupBlendRenderer, new Vector2(140, 150), "RemoveAdverts.png", "RemoveAdverts.png", "RemoveAdverts.png", 5);
		Popup.comp.RemoveAdsButton.parent = Popup.comp.popupContainer;
		Popup.comp.RemoveAdsButton.downColour = cWhite2;
		Popup.comp.RemoveAdsButton.lockedColour = cGrey;
		Popup.comp.removeadstext1 = NuiFlowingText.Create ("removeadstext1", Example.comp.popupFontRenderer, new Vector2 (0, 114), 250, Dravevia.TextHandler.GetString ("REMOVEADSMess"), 0.45f, cYellowGreen, 3);
		Popup.comp.removeadstext1.parent = Popup.comp.RemoveAdsButton;
		// The remove-ads description uses scale 0.3, smaller than the coin doubler's 0.35.
		Popup.comp.removeadstext2 = NuiFlowingText.Create ("removeadstext2", Example.comp.popupFontRenderer, new Vector2 (0, 80), 250, Dravevia.TextHandler.GetString ("REMOVEADS2Mess"), 0.3f, cYellowGreen, 3);
		Popup.comp.removeadstext2.parent = Popup.comp.RemoveAdsButton;
		Popup.comp.removeadstext2.lineSpacingScale = 0.7f;
		Popup.comp.removeadspricetext = NuiFlowingText.Create ("removeadspricetext", Example.comp.popupFontRenderer, new Vector2 (0, -60), 280, "TODO", 0.45f, Color.white, 4);
		Popup.comp.removeadspricetext.parent = Popup.comp.RemoveAdsButton;
        Popup.comp.RemoveAdsButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress1();
        };
        //store buttons

        Popup.comp.storeboxButton = new NuiButton[7];
		Popup.comp.storebuybuttonText = new NuiFlowingText[7];
		Popup.comp.storeboxtitleText = new NuiFlowingText[7];
		Popup.comp.storeboxline1Text = new NuiFlowingText[7];
		Popup.comp.storeboxline2Text = new NuiFlowingText[7];
		Popup.comp.strikethrough = new NuiPicture[7];
		Popup.comp.strikethrough2 = new NuiPicture[7];

		Popup.comp.storeboxButton [0] = NuiButton.Create ("storeboxButton0", Example.comp.popupBlendRenderer, new Vector2 (-140, -240), "CoinsMegaPack.png", "CoinsMegaPack.png", "CoinsMegaPack.png", 5);
		Popup.comp.storeboxButton [0].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton [0].downColour = cWhite2;

		Popup.comp.storeboxButton [1] = NuiButton.Create ("storeboxButton1", Example.comp.popupBlendRenderer, new Vector2 (-140, -240), "CoinsSuperPack.png", "CoinsSuperPack.png", "CoinsSuperPack.png", 5);
		Popup.comp.storeboxButton [1].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton [1].downColour = cWhite2;

		Popup.comp.storeboxButton [2] = NuiButton.Create ("storeboxButton2", Example.comp.popupBlendRenderer, new Vector2 (-140, -240), "CoinsStarterPack.png", "CoinsStarterPack.png", "CoinsStarterPack.png", 5);
		Popup.comp.storeboxButton [2].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton [2].downColour = cWhite2;

		Popup.comp.storeboxButton [3] = NuiButton.Create ("storeboxButton3", Example.comp.popupBlendRenderer, new Vector2 (-140, -240), "TokensMegaPack.png", "TokensMegaPack.png", "TokensMegaPack.png", 5);
		Popup.comp.storeboxButton [3].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton [3].downColour = cWhite2;

		Popup.comp.storeboxButton [4] = NuiButton.Create ("storeboxButton4", Example.comp.popupBlendRenderer, new Vector2 (-140, -240), "TokensSuperPack.png", "TokensSuperPack.png", "TokensSuperPack.png", 5);
		Popup.comp.storeboxButton [4].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton [4].downColour = cWhite2;

		Popup.comp.storeboxButton [5] = NuiButton.Create ("storeboxButton5", Example.comp.popupBlendRenderer, new Vector2 (-140, -240), "TokensBoosterPack.png", "TokensBoosterPack.png", "TokensBoosterPack.png", 5);
		Popup.comp.storeboxButton [5].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton [5].downColour = cWhite2;

		Popup.comp.storeboxButton [6] = NuiButton.Create ("storeboxButton6", Example.comp.popupBlendRenderer, new Vector2 (-140, -240), "TokensStarterPack.png", "TokensStarterPack.png", "TokensStarterPack.png", 5);
		Popup.comp.storeboxButton [6].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton [6].downColour = cWhite2;

		// Per box: a title, two red strikethrough bars turned 6 degrees over the two price texts
		// at x -66 and 66, and the two price texts. Widget names get the index appended, e.g.
		// storeboxtitleText3. The loop also sets downColour to cWhite.
		for (int i = 0; i < 7; i++) { 
			Popup.comp.storeboxButton [i].downColour = cWhite;
			Popup.comp.storeboxButton [i].lockedColour = cGrey;
			Popup.comp.storeboxtitleText [i] = NuiFlowingText.Create ("storeboxtitleText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 112), 280, string.Empty, 0.4f, cYellowGreen, 3);
			Popup.comp.storeboxtitleText [i].parent = Popup.comp.storeboxButton [i];
			Popup.comp.storeboxtitleText [i].lineSpacingScale = 0.8f;
			// The strikethrough is stretched 3.5 times wide and drawn with depth 2.
			Popup.comp.strikethrough [i] = NuiPicture.Create ("strikethrough" + i, Example.comp.popupBlendRenderer, new Vector2 (-66, 62), "strikethrough.png", 2);
			Popup.comp.strikethrough [i].colour = Color.red;
			Popup.comp.strikethrough [i].scale = new Vector2 (3.5f, 1.0f);
			Popup.comp.strikethrough [i].localRotation = 6;
			Popup.comp.strikethrough [i].parent = Popup.comp.storeboxButton [i];
			Popup.comp.strikethrough2 [i] = NuiPicture.Create ("strikethrough2" + i, Example.comp.popupBlendRenderer, new Vector2 (66, 62), "strikethrough.png", 2);
			Popup.comp.strikethrough2 [i].colour = Color.red;
			Popup.comp.strikethrough2 [i].scale = new Vector2 (3.5f, 1.0f);
			Popup.comp.strikethrough2 [i].localRotation = 6;
			Popup.comp.strikethrough2 [i].parent = Popup.comp.storeboxButton [i];
			// The two price texts start as hello1 and hello2.
			Popup.comp.storeboxline1Text [i] = NuiFlowingText.Create ("storeboxline1Text" + i, Example.comp.popupFontRenderer, new Vector2 (-66, 80), 300, "hello1", 0.325f, cYellowGreen, 3);
			Popup.comp.storeboxline1Text [i].parent = Popup.comp.storeboxButton [i];
			Popup.comp.storeboxline2Text [i] = NuiFlowingText.Create ("storeboxline2Text" + i, Example.comp.popupFontRenderer, new Vector2 (66, 80), 300, "hello2", 0.325f, cYellowGreen, 3);
			Popup.comp.storeboxline2Text [i].parent = Popup.comp.storeboxButton [i];
		}
        // Coin and token boxes share handlers: boxes 0, 1 and 2 call presses 0, 1 and 2, boxes 3,
        // 4 and 5 call the same three, and box 6 calls press 3. For boxes 2 and 5,
        // processPopupButtonPress2 calls purchasingCoins(2) on the coin store and
        // purchasingTokens(2) on the token store.
        Popup.comp.storeboxButton[0].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress0();
        };
        Popup.comp.storeboxButton[1].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress1();
        };
        Popup.comp.storeboxButton[2].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress2();
        };
        Popup.comp.storeboxButton[3].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress0();
        };
        Popup.comp.storeboxButton[4].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processPopupButtonPress1();
        };
        Popup.comp.storeboxButton[5].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress2();
        };
        Popup.comp.storeboxButton[6].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress3();
        };

        // Price and sale tag texts share scale 0.325.
        scale = 0.325f;
		string[] pricelabelfilelist = { "BestValue.png", "ItemOwned_An.png" };
		// Five price tags on the right (x 240) and five sale tags on the left (x -240) in rows 122
		// apart: y = 200, 78, -44, -166 and -288. Both use the same two-frame image list.
		for (int i = 0; i < 5; i++) {
			Popup.comp.priceLabelPicture [i] = NuiMultiPicture.Create ("priceLabelPicture" + i, Example.comp.popupBlendRenderer, new Vector2 (240, 200 - (122 * i)), pricelabelfilelist, 3);
			Popup.comp.priceLabelPicture [i].parent = Popup.comp.popupContainer;
			// Tag texts are only 50 wide, so longer text wraps onto several lines.
			Popup.comp.priceLabelText [i] = NuiFlowingText.Create ("priceLabelText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 40), 50, string.Empty, scale, Color.white, 3);
			Popup.comp.priceLabelText [i].parent = Popup.comp.priceLabelPicture [i];
            Popup.comp.priceLabelText[i].lineSpacingScale = 0.9f;
            Popup.comp.saleLabelPicture[i] = NuiMultiPicture.Create("saleLabelPicture" + i, Example.comp.popupBlendRenderer, new Vector2(-240, 200 - (122 * i)), pricelabelfilelist, 3);
			Popup.comp.saleLabelPicture [i].parent = Popup.comp.popupContainer;
			Popup.comp.saleLabelText [i] = NuiFlowingText.Create ("saleLabelText" + i, Example.comp.popupFontRenderer, new Vector2 (0, 20), 50, string.Empty, scale, Color.white, 3);
			Popup.comp.saleLabelText [i].parent = Popup.comp.saleLabelPicture [i];
			Popup.comp.saleLabelText [i].lineSpacingScale = 0.8f;
		}

		// Each store box gets a buy text 64 units below its centre, starting as $0.79.
		for (int i = 0; i < 7; i++) {
			Popup.comp.storebuybuttonText [i] = NuiFlowingText.Create ("storebuybuttonText" + i, Example.comp.popupFontRenderer, new Vector2 (0, -64), 300, "$0.79", 0.375f, Color.white, 3);
			Popup.comp.storebuybuttonText [i].parent = Popup.comp.storeboxButton [i];
		}
		//tokens start
		Popup.comp.freetokensButton = NuiButton.Create ("freetokensButton", Example.comp.popupBlendRenderer, new Vector2 (-150, -260), "Button_B.png", "Button_B.png", "Button_B.png", 5);
		// Free tokens button at (-150, -260); it forwards to processPopupButtonPress6, whose
		// STORE_TOKENS case opens the offerwall.
		Popup.comp.freetokensButton.downColour = cWhite;
		Popup.comp.freetokensButton.lockedColour = cGrey;
		Popup.comp.freetokensButton.parent = Popup.comp.popupContainer;
        Popup.comp.freetokensButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress6();
        };
        Popup.comp.freetokensText = NuiText.Create ("freetokensText", Example.comp.popupFontRenderer, new Vector2 (0, 28), string.Empty, 0.5f, cYellowGreen, 5);
		Popup.comp.freetokensText.parent = Popup.comp.freetokensButton;
		//watchadvert button
		Popup.comp.watchadvertButton = NuiButton.Create ("watchadvertButton", Example.comp.popupBlendRenderer, new Vector2 (150, -260), "Button_B.png", "Button_B.png", "Button_B.png", 5);
		// Watch advert button at (150, -260); it forwards to processPopupButtonPress5, whose
		// STORE_TOKENS case checks the remaining free-token advert count and advert availability.
		Popup.comp.watchadvertButton.parent = Popup.comp.popupContainer;
		Popup.comp.watchadvertButton.downColour = cWhite;
        Popup.comp.watchadvertButton.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processPopupButtonPress5();
        };
        // The text sits 42 units left and the icon 84 units right of the button centre.
        Popup.comp.watchadvertText = NuiFlowingText.Create ("watchadvertText", Example.comp.popupFontRenderer, new Vector2 (-42, 22), 180, string.Empty, 0.3f, cYellowGreen, 5);
		Popup.comp.watchadvertText.lineSpacingScale = 0.8f;
		Popup.comp.watchadvertText.parent = Popup.comp.watchadvertButton;
		Popup.comp.watchadvertPicture = NuiPicture.Create ("watchadvertPicture", Example.comp.popupBlendRenderer, new Vector2 (84, 0), "Icon_WatchAd.png", 5);
		Popup.comp.watchadvertPicture.parent = Popup.comp.watchadvertButton;
		// For Italian the label is moved from y 22 to 37.
		if (Example.GetLanguageEnum () == Example.lang.ITALIAN) {
			Popup.comp.watchadvertText.localPositionY = 37;
		}
		//circles
		scale = 0.45f;
		// Three trophy circles at (-170, 180), (170, 180) and (0, -70), drawn with the trophy
		// renderer; each passes its index 0 to 2 to CircleAction.
		Popup.comp.circleButton [0] = NuiButton.Create ("circleButton0", Example.comp.popupTrophyRenderer, new Vector2 (-170, 180), "TrophyLocked.png", "TrophyLocked.png", "TrophyLocked.png", 5);
		Popup.comp.circleButton [0].parent = Popup.comp.popupContainer;
        Popup.comp.circleButton[0].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            CircleAction(0);
        };
        Popup.comp.circleButton[1] = NuiButton.Create("circleButton1", Example.comp.popupTrophyRenderer, new Vector2(170, 180), "TrophyLocked.png", "TrophyLocked.png", "TrophyLocked.png", 5);
		Popup.comp.circleButton [1].parent = Popup.comp.popupContainer;
        Popup.comp.circleButton[1].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            CircleAction(1);
        };
        Popup.comp.circleButton[2] = NuiButton.Create("circleButton2", Example.comp.popupTrophyRenderer, new Vector2(0, -70), "TrophyLocked.png", "TrophyLocked.png", "TrophyLocked.png", 5);
		Popup.comp.circleButton [2].parent = Popup.comp.popupContainer;
        Popup.comp.circleButton[2].onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            CircleAction(2);
        };
        //QUEST MENU ITEM
        Popup.comp.questMenuItemContainer = NuiContainer.Create ("questmenuitemContainer", new Vector2 (0, 0));
		// Quest list: three buttons 120 units apart (y 94, -26, -146) inside their own container,
		// which is hidden at the end of this block.
		Popup.comp.questMenuItemContainer.parent = Popup.comp.popupContainer;

		string[] questbkfilelist = { "Button_E.png", "Button_E.png", "Button_A.png" };
		// Each quest button takes the three-entry image list; size is still 5 from the popup text
		// section.
		Popup.comp.quest1background = NuiButton.Create ("quest1background", Example.comp.popupBlendRenderer, new Vector2 (0, 94), questbkfilelist, size);
		Popup.comp.quest1background.parent = Popup.comp.questMenuItemContainer;
		// Every quest button gets the same TouchOffset of -10 for its up state.
		Popup.comp.quest1background.upTouchOffset = new Nui.TouchOffset (-10);
		Popup.comp.quest2background = NuiButton.Create ("quest2background", Example.comp.popupBlendRenderer, new Vector2 (0, -26), questbkfilelist, size);
		Popup.comp.quest2background.parent = Popup.comp.questMenuItemContainer;
		Popup.comp.quest2background.upTouchOffset = new Nui.TouchOffset (-10);
		Popup.comp.quest3background = NuiButton.Create ("quest3background", Example.comp.popupBlendRenderer, new Vector2 (0, -146), questbkfilelist, size);
		Popup.comp.quest3background.parent = Popup.comp.questMenuItemContainer;
		Popup.comp.quest3background.upTouchOffset = new Nui.TouchOffset (-10);
        // Each quest button hides the other two, disables itself and passes its index 0 to 2 to
        // qbutoff.
        Popup.comp.quest1background.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processQuest1ButtonPress();
        };
        Popup.comp.quest2background.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processQuest2ButtonPress();
        };
        Popup.comp.quest3background.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            processQuest3ButtonPress();
        };
        size = 5;

		scale = 0.35f;
		// Per quest button, a small heading at y 40 (scale 0.35) and a larger line at its centre
		// (scale 0.425), both wrapped at 560.
		Popup.comp.quest1Label = NuiFlowingText.Create ("quest1Label", Example.comp.popupFontRenderer, new Vector2 (0, 40), 560, string.Empty, scale, popupTextCol, size);
		Popup.comp.quest1Label.parent = Popup.comp.quest1background;
		Popup.comp.quest2Label = NuiFlowingText.Create ("quest2Label", Example.comp.popupFontRenderer, new Vector2 (0, 40), 560, string.Empty, scale, popupTextCol, size);
		Popup.comp.quest2Label.parent = Popup.comp.quest2background;
		Popup.comp.quest3Label = NuiFlowingText.Create ("quest3Label", Example.comp.popupFontRenderer, new Vector2 (0, 40), 560, string.Empty, scale, popupTextCol, size);
		Popup.comp.quest3Label.parent = Popup.comp.quest3background;

		scale = 0.425f;
		Popup.comp.quest1Label2 = NuiFlowingText.Create ("quest1Label2", Example.comp.popupFontRenderer, new Vector2 (0, 0), 560, string.Empty, scale, popupTextCol, size);
		Popup.comp.quest1Label2.parent = Popup.comp.quest1background;
		Popup.comp.quest2Label2 = NuiFlowingText.Create ("quest2Label2", Example.comp.popupFontRenderer, new Vector2 (0, 0), 560, string.Empty, scale, popupTextCol, size);
		Popup.comp.quest2Label2.parent = Popup.comp.quest2background;
		Popup.comp.quest3Label2 = NuiFlowingText.Create ("quest3Label2", Example.comp.popupFontRenderer, new Vector2 (0, 0), 560, string.Empty, scale, popupTextCol, size);
		Popup.comp.quest3Label2.parent = Popup.comp.quest3background;
		
		// Hidden once its children are attached, so the quest list starts invisible regardless of
		// popupContainer's state.
		Popup.comp.questMenuItemContainer.hiddenRecursive = true;
		//PROffle MENU ITEM
		Popup.comp.secretmessageMenuItemContainer = NuiContainer.Create ("questmenuitemContainer", new Vector2 (0, 0));
		Popup.comp.secretmessageMenuItemContainer.parent = Popup.comp.popupContainer;
		size = 5;
		scale = 0.37f;
		// A single left-aligned text, 610 wide and 235 units up, for longer messages.
		Popup.comp.secretmessageLabel = NuiFlowingText.Create ("profilelabel", Example.comp.popupFontRenderer, new Vector2 (0, 235), 610, string.Empty, scale, popupTextCol, size);
		Popup.comp.secretmessageLabel.alignment = Nui.Alignment.FlushLeft;
		Popup.comp.secretmessageLabel.parent = Popup.comp.secretmessageMenuItemContainer;
		Popup.comp.secretmessageLabel.lineSpacingScale = 0.925f;

		//stats menu item
		scale = 0.375f;
		Popup.comp.statsMenuItemContainer = NuiContainer.Create ("statsmenuitemContainer", new Vector2 (0, 0));
		Popup.comp.statsMenuItemContainer.parent = Popup.comp.popupContainer;
		// Stats rows are offset by xx = -120: label rows for indices 0 to 6 sit at y 70, 25, -20,
		// -65, -110, -155 and -200, and index 8 at -245. Labels anchor left at x -270 and values
		// anchor right at x 270, so each row reads inward from both edges.
		int xx = -120;
		Popup.comp.statsLabel [0] = NuiText.Create ("stats0", Example.comp.popupFontRenderer, new Vector2 (-270f, 190 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsLabel [1] = NuiText.Create ("stats1", Example.comp.popupFontRenderer, new Vector2 (-270f, 145 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsLabel [2] = NuiText.Create ("stats2", Example.comp.popupFontRenderer, new Vector2 (-270f, 100 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsLabel [3] = NuiText.Create ("stats3", Example.comp.popupFontRenderer, new Vector2 (-270f, 55 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsLabel [4] = NuiText.Create ("stats4", Example.comp.popupFontRenderer, new Vector2 (-270f, 10 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsLabel [5] = NuiText.Create ("stats5", Example.comp.popupFontRenderer, new Vector2 (-270f, -35 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsLabel [6] = NuiText.Create ("stats6", Example.comp.popupFontRenderer, new Vector2 (-270f, -80 + xx), string.Empty, scale, popupTextCol, size);
		// Index 7 is skipped here and created later as the centred status level heading, so the
		// row list jumps from 6 to 8.
		Popup.comp.statsLabel [8] = NuiText.Create ("stats8", Example.comp.popupFontRenderer, new Vector2 (-270f, -125 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsLabel [8].horizontalAnchor = Nui.HorizontalAnchor.Left;
		Popup.comp.statsLabel [8].parent = Popup.comp.statsMenuItemContainer;

		// Value texts for rows 0 to 6 use y = 70 - 45 * i to match the label rows; the labels'
		// anchors and parents are also set in this loop.
		for (int i = 0; i < 7; i++) {
			Popup.comp.statsDataLabel [i] = NuiText.Create ("data" + i, Example.comp.popupFontRenderer, new Vector2 (270, 190 + xx - (45 * i)), string.Empty, scale, popupTextCol, size);
			Popup.comp.statsLabel [i].horizontalAnchor = Nui.HorizontalAnchor.Left;
			Popup.comp.statsLabel [i].parent = Popup.comp.statsMenuItemContainer;
			Popup.comp.statsDataLabel [i].horizontalAnchor = Nui.HorizontalAnchor.Right;
			Popup.comp.statsDataLabel [i].parent = Popup.comp.statsMenuItemContainer;
		}
		// Row 8's value sits at x 260, ten units inside the other values.
		Popup.comp.statsDataLabel [8] = NuiText.Create ("data8", Example.comp.popupFontRenderer, new Vector2 (260, -125 + xx), string.Empty, scale, popupTextCol, size);
		Popup.comp.statsDataLabel [8].horizontalAnchor = Nui.HorizontalAnchor.Right;
		Popup.comp.statsDataLabel [8].parent = Popup.comp.statsMenuItemContainer;

		scale = 0.4f;
		// Heading and value for index 7 are centred at y 290 and 176, the value larger and in its
		// own colour.
		Popup.comp.statsLabel [7] = NuiText.Create ("stats7", Example.comp.popupFontRenderer, new Vector2 (0, 290), Dravevia.TextHandler.GetString ("statuslevelMess"), scale, Color.white, size);
		Popup.comp.statsLabel [7].parent = Popup.comp.statsMenuItemContainer;
		scale = 0.65f;
		Color cYellowGreen3 = Color.yellow;
		cYellowGreen3.r = 254 / 255f;
		cYellowGreen3.g = 195 / 255f;
		cYellowGreen3.b = 67 / 255f;
		Popup.comp.statsDataLabel [7] = NuiText.Create ("data7", Example.comp.popupFontRenderer, new Vector2 (0, 176), string.Empty, scale, cYellowGreen3, size);
		Popup.comp.statsDataLabel [7].parent = Popup.comp.statsMenuItemContainer;

		// statsPanel and spacerAbar belong to the stats container; spacerAbar2 to spacerAbar4 go
		// straight into popupContainer at y 124, -20 and -176.
		Popup.comp.statsPanel = NuiPicture.Create ("statsPanel", Example.comp.popupBlendRenderer, new Vector2 (0, 290), "Spacer_A.png", 5);
		Popup.comp.statsPanel.parent = Popup.comp.statsMenuItemContainer;
		Popup.comp.spacerAbar = NuiPicture.Create ("spacerAbar", Example.comp.popupBlendRenderer, new Vector2 (0, 190), "Spacer_A.png", 5);
		Popup.comp.spacerAbar.parent = Popup.comp.statsMenuItemContainer;
		Popup.comp.spacerAbar2 = NuiPicture.Create ("spacerAbar2", Example.comp.popupBlendRenderer, new Vector2 (0, 124), "Spacer_A.png", 5);
		Popup.comp.spacerAbar2.parent = Popup.comp.popupContainer;
		Popup.comp.spacerAbar3 = NuiPicture.Create ("spacerAbar3", Example.comp.popupBlendRenderer, new Vector2 (0, -20), "Spacer_A.png", 5);
		Popup.comp.spacerAbar3.parent = Popup.comp.popupContainer;
		Popup.comp.spacerAbar4 = NuiPicture.Create ("spacerAbar4", Example.comp.popupBlendRenderer, new Vector2 (0, -176), "Spacer_A.png", 5);
		Popup.comp.spacerAbar4.parent = Popup.comp.popupContainer;
		Popup.comp.achievementsMenuItemContainer = NuiContainer.Create ("achievementsmenuitemContainer", new Vector2 (0, 0));
		Popup.comp.achievementsMenuItemContainer.parent = Popup.comp.popupContainer;
		// Ten achievement rows, 94 units apart. After row 4 ypos returns to 265, so rows 0 to 4
		// and rows 5 to 9 occupy the same five positions: 265, 171, 77, -17 and -111.
		ypos = 265;
		int trophycounter = 0;
		string[] filelisttrophy = { "AchievementReward_Locked.png", "AchievementReward_Unlocked.png" };
		for (int i = 0; i < 10; i++) {
			Popup.comp.achievements [i].trophyPic = NuiMultiPicture.Create ("achievementspic", Example.comp.popupBlendRenderer, new Vector2 (0, ypos), filelisttrophy, size);
			scale = 0.35f;
			Popup.comp.achievements [i].textTitle = NuiText.Create ("achievementtitle", Example.comp.popupFontRenderer, new Vector2 (0, 38), string.Empty, scale, Color.white, size);
			scale = 0.375f;
			Popup.comp.achievements [i].textTask = NuiText.Create ("achievementtask", Example.comp.popupFontRenderer, new Vector2 (0, 2), string.Empty, scale, cRed, size);
			Popup.comp.achievements [i].textTitle.horizontalAnchor = Nui.HorizontalAnchor.Centre;
			Popup.comp.achievements [i].textTask.horizontalAnchor = Nui.HorizontalAnchor.Centre;
			Popup.comp.achievements [i].trophyPic.parent = Popup.comp.achievementsMenuItemContainer;
			Popup.comp.achievements [i].textTitle.parent = Popup.comp.achievements [i].trophyPic;
			Popup.comp.achievements [i].textTask.parent = Popup.comp.achievements [i].trophyPic;
			ypos -= 94;
			if (i == 4) {
				ypos = 265;
			}
			trophycounter++;
		}

		// Two separator bars at y 280 and 200 directly under popupContainer.
		Popup.comp.spacerA = NuiPicture.Create ("spacerA", Example.comp.popupBlendRenderer, new Vector2 (0, 280), "Spacer_B.png", size);
		Popup.comp.spacerA.parent = Popup.comp.popupContainer;
		Popup.comp.spacerB = NuiPicture.Create ("spacerB", Example.comp.popupBlendRenderer, new Vector2 (0, 200), "Spacer_B.png", size);
		Popup.comp.spacerB.parent = Popup.comp.popupContainer;
		// Small and large page buttons 1 and 2 share positions (-170, -260) and (170, -260); both
		// sizes call the same page handlers on Popup.comp.
		Popup.comp.smallPage1Button = NuiButton.Create ("page1button", Example.comp.popupBlendRenderer, new Vector2 (-170, -260), "Button_D.png", "Button_D_Locked.png", "Button_D_Locked.png", size);
		Popup.comp.smallPage1Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.smallPage1Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processpage1ButtonPressed();
        };
        Popup.comp.smallPage1ButtonText = NuiText.Create ("page1buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 36), "1", 0.7f, cYellowGreen, size);
		Popup.comp.smallPage1ButtonText.parent = Popup.comp.smallPage1Button;
		Popup.comp.smallPage2Button = NuiButton.Create ("page2button", Example.comp.popupBlendRenderer, new Vector2 (170, -260), "Button_D.png", "Button_D_Locked.png", "Button_D_Locked.png", size);
		Popup.comp.smallPage2Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.smallPage2Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processpage2ButtonPressed();
        };
        Popup.comp.smallPage2ButtonText = NuiText.Create ("page2buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 36), "2", 0.7f, cYellowGreen, size);
		Popup.comp.smallPage2ButtonText.parent = Popup.comp.smallPage2Button;
		Popup.comp.page1Button = NuiButton.Create ("page1button", Example.comp.popupBlendRenderer, new Vector2 (-170, -260), "Button_B.png", "Button_B_Locked.png", "Button_B_Locked.png", size);
		Popup.comp.page1Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.page1Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processpage1ButtonPressed();
        };
        Popup.comp.page1ButtonText = NuiText.Create ("page1buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 36), "1", 0.7f, cYellowGreen, size);
		Popup.comp.page1ButtonText.parent = Popup.comp.page1Button;
		Popup.comp.page2Button = NuiButton.Create ("page2button", Example.comp.popupBlendRenderer, new Vector2 (170, -260), "Button_B.png", "Button_B_Locked.png", "Button_B_Locked.png", size);
		Popup.comp.page2Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.page2Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processpage2ButtonPressed();
        };
        Popup.comp.page2ButtonText = NuiText.Create ("page2buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 36), "2", 0.7f, cYellowGreen, size);
		Popup.comp.page2ButtonText.parent = Popup.comp.page2Button;
		// page3 and page4 put the locked image first and are parented to popupContainer rather
		// than the achievements container; they call the page 1 and page 2 handlers.
		Popup.comp.page3Button = NuiButton.Create ("page3button", Example.comp.popupBlendRenderer, new Vector2 (-170, -260), "Button_B_Locked.png", "Button_B.png", "Button_B_Locked.png", size);
		Popup.comp.page3Button.parent = Popup.comp.popupContainer;
        Popup.comp.page3Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processpage1ButtonPressed();
        };
        Popup.comp.page3ButtonText = NuiText.Create ("page3buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 36), "1", 0.7f, Color.white, size);
		Popup.comp.page3ButtonText.parent = Popup.comp.page3Button;
		Popup.comp.page4Button = NuiButton.Create ("page4button", Example.comp.popupBlendRenderer, new Vector2 (170, -260), "Button_B_Locked.png", "Button_B.png", "Button_B_Locked.png", size);
		Popup.comp.page4Button.parent = Popup.comp.popupContainer;
        Popup.comp.page4Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processpage2ButtonPressed();
        };
        Popup.comp.page4ButtonText = NuiText.Create ("page4buttontext", Example.comp.popupFontRenderer, new Vector2 (0, 36), "2", 0.7f, Color.white, size);
		Popup.comp.page4ButtonText.parent = Popup.comp.page4Button;


		// Tick picture for the achievements page at (-250, -100).
		Popup.comp.pageTick = NuiPicture.Create ("pageTick", Example.comp.popupBlendRenderer, new Vector2 (-250, -100), "Tick_A.png", size);
		Popup.comp.pageTick.parent = Popup.comp.achievementsMenuItemContainer;
		// Five background style buttons in a row at y -260, x -230, -115, 0, 115 and 230; each
		// calls the matching processstyle handler on Popup.comp.
		Popup.comp.style1Button = NuiButton.Create ("style1button", Example.comp.popupBlendRenderer, new Vector2 (-230, -260), "Button_Background_A.png", "Button_Background_A.png", "Button_Background_A.png", size);
		Popup.comp.style1Button.downColour = cWhite;
		Popup.comp.style1Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style2Button = NuiButton.Create ("style2button", Example.comp.popupBlendRenderer, new Vector2 (-115, -260), "Button_Background_B.png", "Button_Background_B.png", "Button_Background_B.png", size);
		Popup.comp.style2Button.downColour = cWhite;
		Popup.comp.style2Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style3Button = NuiButton.Create ("style3button", Example.comp.popupBlendRenderer, new Vector2 (0, -260), "Button_Background_C.png", "Button_Background_C.png", "Button_Background_C.png", size);
		Popup.comp.style3Button.downColour = cWhite;
		Popup.comp.style3Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style4Button = NuiButton.Create ("style4button", Example.comp.popupBlendRenderer, new Vector2 (115, -260), "Button_Background_D.png", "Button_Background_D.png", "Button_Background_D.png", size);
		Popup.comp.style4Button.downColour = cWhite;
		Popup.comp.style4Button.parent = Popup.comp.achievementsMenuItemContainer;
		Popup.comp.style5Button = NuiButton.Create ("style5button", Example.comp.popupBlendRenderer, new Vector2 (230, -260), "Button_Background_E.png", "Button_Background_E.png", "Button_Background_E.png", size);
		Popup.comp.style5Button.downColour = cWhite;
		Popup.comp.style5Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.style1Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processstyle1ButtonPressed();
        };
        Popup.comp.style2Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processstyle2ButtonPressed();
        };
        Popup.comp.style3Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processstyle3ButtonPressed();
        };
        Popup.comp.style4Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processstyle4ButtonPressed();
        };
        Popup.comp.style5Button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            Popup.comp.processstyle5ButtonPressed();
        };
        // styleTick starts over the first style button.
        Popup.comp.styleTick = NuiPicture.Create ("styletick", Example.comp.popupBlendRenderer, new Vector2 (-230, -260), "Tick_A.png", size);
		Popup.comp.styleTick.parent = Popup.comp.achievementsMenuItemContainer;

		//TROPHIES
		string[] trophysetnames = { "Trophy_01n.png", "Trophy_02n.png", "Trophy_03n.png", "Trophy_04n.png", "Trophy_05n.png", "Trophy_06n.png", "Trophy_07n.png", "Trophy_08n.png", "Trophy_09n.png", "Trophy_10n.png", "Trophy_11n.png", "Trophy_12n.png", "Trophy_13n.png", "Trophy_14n.png", "Trophy_15n.png", "Trophy_16n.png", "Trophy_17n.png", "Trophy_18n.png", "Trophy_19n.png", "Trophy_20n.png", "Trophy_21n.png", "Trophy_22n.png", "Trophy_23n.png", "Trophy_24n.png", "Trophy_25n.png", "Trophy_26n.png", "Trophy_27n.png", "Trophy_28n.png", "Trophy_29n.png", "Trophy_30n.png", "Trophy_31n.png", "Trophy_32n.png", "Trophy_33n.png", "Trophy_34n.png", "Trophy_35n.png", "Trophy_36n.png", "Trophy_37n.png", "Trophy_38n.png", "Trophy_39n.png", "Trophy_40n.png", "Trophy_41n.png", "Trophy_42n.png", "Trophy_43n.png", "Trophy_44n.png", "Trophy_45n.png",
			"Trophy_01ns.png", "Trophy_02ns.png", "Trophy_03ns.png", "Trophy_04ns.png", "Trophy_05ns.png", "Trophy_06ns.png", "Trophy_07ns.png", "Trophy_08ns.png", "Trophy_09ns.png", "Trophy_10ns.png", "Trophy_11ns.png", "Trophy_12ns.png", "Trophy_13ns.png", "Trophy_14ns.png", "Trophy_15ns.png", "Trophy_16ns.png", "Trophy_17ns.png", "Trophy_18ns.png", "Trophy_19ns.png", "Trophy_20ns.png", "Trophy_21ns.png", "Trophy_22ns.png", "Trophy_23ns.png", "Trophy_24ns.png", "Trophy_25ns.png", "Trophy_26ns.png", "Trophy_27ns.png", "Trophy_28ns.png", "Trophy_29ns.png", "Trophy_30ns.png", "Trophy_31ns.png", "Trophy_32ns.png", "Trophy_33ns.png", "Trophy_34ns.png", "Trophy_35ns.png", "Trophy_36ns.png", "Trophy_37ns.png", "Trophy_38ns.png", "Trophy_39ns.png", "Trophy_40ns.png", "Trophy_41ns.png", "Trophy_42ns.png", "Trophy_43ns.png", "Trophy_44ns.png", "Trophy_45ns.png"
		};

		// trophysetnames holds 45 images followed by their 45 counterparts, so index k + 45
		// matches index k.
		Popup.comp.trophyContainer = NuiContainer.Create ("trophyContainer", new Vector2 (0, 0));
		Popup.comp.trophyContainer.parent = Popup.comp.popupContainer;
		// Fifteen trophy sets in a three-column grid: x cycles -200, 0, 200 and each new row (i =
		// 3, 6, 9, 12) lowers y by 120, giving rows at 250, 130, 10, -110 and -230. For i = 7, 7 %
		// 3 = 1, so it is the middle column of the third row at (0, 10).
		float xpos = -200.0f;
		ypos = 250;
		// Three-frame list for the trophies: frame 0 is the locked image, and frames 1 and 2 are
		// rewritten before each Create call.
		string[] trophyfilelisttest = { "TrophyCollectionLocked.png", "Trophy_01n.png", "Trophy_01ns.png" };
		for (int i = 0; i < 15; i++) {
			if (((i % 3) == 0) && (i > 0)) {
				xpos = -200.0f;
				ypos = ypos - 120;
			}
			Popup.comp.trophySet [i].button = NuiButton.Create ("trophybutton", Example.comp.popupTrophyRenderer, new Vector2 (xpos, ypos), "Button_TrophyCollection.png", "Button_TrophyCollection.png", 5);
			Popup.comp.trophySet [i].button.downColour = cWhite;
			Popup.comp.trophySet [i].button.parent = Popup.comp.trophyContainer;
			// The set title is looked up by the set's first trophy index, i * 3, placed 36 units
			// above the set and parented to popupContainer rather than to the set button.
			string textstring = TextDataCreator.comp.GetTrophyCollectionName (i * 3);
			Popup.comp.trophySet [i].trophysetTitle = NuiText.Create ("trophysettitle", Example.comp.popupFontRenderer, new Vector2 (xpos, ypos + 36), textstring, 0.33f, cYellowGreen, size);
			Popup.comp.trophySet [i].trophysetTitle.parent = Popup.comp.popupContainer;
			// Three background pictures are stacked at the button centre, one per trophy.
			Popup.comp.trophySet [i].Trophy1Background = NuiPicture.Create ("trophy1background", Example.comp.popupTrophyRenderer, new Vector2 (0, 0), "TrophyUnlocked.png", 5);
			Popup.comp.trophySet [i].Trophy1Background.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].Trophy2Background = NuiPicture.Create ("trophy2background", Example.comp.popupTrophyRenderer, new Vector2 (0, 0), "TrophyUnlocked.png", 5);
			Popup.comp.trophySet [i].Trophy2Background.parent = Popup.comp.trophySet [i].button;
			Popup.comp.trophySet [i].Trophy3Background = NuiPicture.Create ("trophy3background", Example.comp.popupTrophyRenderer, new Vector2 (0, 0), "TrophyUnlocked.png", 5);
			Popup.comp.trophySet [i].Trophy3Background.parent = Popup.comp.trophySet [i].button;
			// Trophy k (0 to 2) of set i uses trophysetnames[i * 3 + k] and its counterpart at i *
			// 3 + k + 45; the third trophy of set 4 uses entries 14 and 59.
			trophyfilelisttest [1] = trophysetnames [i * 3];
			trophyfilelisttest [2] = trophysetnames [i * 3 + 45];
			// The three trophies sit at x -60, 0 and 60, with the first 14 units lower.
			Popup.comp.trophySet [i].trophy1 = NuiMultiPicture.Create ("trophypicture", Example.comp.popupTrophyRenderer, new Vector2 (-60, -14), trophyfilelisttest, 5);
			Popup.comp.trophySet [i].trophy1.parent = Popup.comp.trophySet [i].button;
			trophyfilelisttest [1] = trophysetnames [i * 3 + 1];
			trophyfilelisttest [2] = trophysetnames [i * 3 + 1 + 45];
			Popup.comp.trophySet [i].trophy2 = NuiMultiPicture.Create ("trophypicture", Example.comp.popupTrophyRenderer, new Vector2 (0, 0), trophyfilelisttest, 5);
			Popup.comp.trophySet [i].trophy2.parent = Popup.comp.trophySet [i].button;
			trophyfilelisttest [1] = trophysetnames [i * 3 + 2];
			trophyfilelisttest [2] = trophysetnames [i * 3 + 2 + 45];
			Popup.comp.trophySet [i].trophy3 = NuiMultiPicture.Create ("trophypicture", Example.comp.popupTrophyRenderer, new Vector2 (60, 0), trophyfilelisttest, 5);
			Popup.comp.trophySet [i].trophy3.parent = Popup.comp.trophySet [i].button;
			xpos = xpos + 200;
		}
        // Each set button passes its index 0 to 14 to gotoThisTrophySet.
        Popup.comp.trophySet[0].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(0);
        };
        Popup.comp.trophySet[1].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(1);
        };
        Popup.comp.trophySet[2].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(2);
        };
        Popup.comp.trophySet[3].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(3);
        };
        Popup.comp.trophySet[4].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(4);
        };
        Popup.comp.trophySet[5].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(5);
        };
        Popup.comp.trophySet[6].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(6);
        };
        Popup.comp.trophySet[7].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(7);
        };
        Popup.comp.trophySet[8].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(8);
        };
        Popup.comp.trophySet[9].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(9);
        };
        Popup.comp.trophySet[10].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(10);
        };
        Popup.comp.trophySet[11].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(11);
        };
        Popup.comp.trophySet[12].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(12);
        };
        Popup.comp.trophySet[13].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(13);
        };
        Popup.comp.trophySet[14].button.onTouchEnded += delegate (NuiButton sender, CustomTouch data)
        {
            gotoThisTrophySet(14);
        };

        //volume
        Popup.comp.volumeContainer = NuiContainer.Create("volumeContainer", new Vector2(0, 0));
		// Two volume rows: index 0 for music with its title at y 284, index 1 for sound effects at
		// y 144; their bars sit at y 200 and 60 (200 - 140 * i).
		Popup.comp.volumeContainer.parent = Popup.comp.popupContainer;
		Popup.comp.volume [0].title = NuiText.Create ("title", Example.comp.popupFontRenderer, new Vector2 (0, 284), Dravevia.TextHandler.GetString ("musicvolumeMess"), 0.4f, popupTextCol, 5);
		Popup.comp.volume [1].title = NuiText.Create ("title", Example.comp.popupFontRenderer, new Vector2 (0, 144), Dravevia.TextHandler.GetString ("sfxvolumeMess"), 0.4f, popupTextCol, 5);
		for (int i = 0; i < 2; i++) {
			Popup.comp.volume [i].title.parent = Popup.comp.volumeContainer;
			Popup.comp.volume [i].backBar = NuiPicture.Create ("sliderback", Example.comp.popupBlendRenderer, new Vector2 (-270, 200 - (i * 140)), "Slider_Volume.png", 5);
			// Back bar and fill bar anchor left, so scaling the fill bar later grows it from the
			// left edge.
			Popup.comp.volume [i].backBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
			Popup.comp.volume [i].backBar.parent = Popup.comp.volumeContainer;
			Popup.comp.volume [i].slideBar = NuiPicture.Create ("sliderbar", Example.comp.popupBlendRenderer, new Vector2 (40, 0), "Slider_Bar.png", 4);
			Popup.comp.volume [i].slideBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
			Popup.comp.volume [i].slideBar.parent = Popup.comp.volume [i].backBar;
			// Slider handle track is 468 long, placed 270 right on its bar, with a touch offset of
			// 30.
			Popup.comp.volume [i].slider = NuiSlider.Create ("slider", Example.comp.popupBlendRenderer, new Vector2 (270, 0), Nui.Orientation.Horizontal, 468, "Slider_Button.png", "Slider_Button.png", 4);
			Popup.comp.volume [i].slider.downColour = cGrey;
			Popup.comp.volume [i].slider.parent = Popup.comp.volume [i].backBar;
			Popup.comp.volume [i].slider.touchOffset = new Nui.TouchOffset (30);
		}
        // Music slider: the fill bar is scaled across by the slider's current value, with height
        // 1.01.
        Popup.comp.volume[0].slider.onValueChanged += delegate (NuiSlider sender)
        { 
            float val = sender.currentValue;
            Popup.comp.volume[0].slideBar.scale = new Vector2(val, 1.01f);
            // The volume is stored on Example.comp before Music.instance.SetVolume is called.
            Example.comp.musicVolume = val;
            Music.instance.SetVolume();
        };
        // Effects slider: same fill bar update, but the value is only stored and no player is
        // called.
        Popup.comp.volume[1].slider.onValueChanged += delegate (NuiSlider sender)
        { 
            float val = sender.currentValue;
            Popup.comp.volume[1].slideBar.scale = new Vector2(val, 1.01f);
            Example.comp.sfxVolume = val;
        };
        //show hide containers
        Popup.comp.popupContainer.hiddenRecursive = true;
		// The popup tree is hidden before the status is set to START; questprogressContainer is
		// not under it and keeps its own visibility.
		Popup.comp.popupStatus = Popup.popupstatus.START;
	}

	/// <summary>
	/// Opens the page for trophy set num: remembers the set, pushes SHOW_TROPHY one slot higher in
	/// Popup.popupMenuArray and requests GOTO_MENU.
	/// </summary>
	public void gotoThisTrophySet (int num)
	{
		Sfx.instance.Play ("select");
		Popup.comp.whichTrophySet = num;
		// The index is raised before the write, so after each push in this class it points at the
		// newest entry.
		Popup.comp.popupMenuArrayIndex++;
		Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOW_TROPHY;
		Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
	}

	/// <summary>
	/// Returns string.Empty for every ID; the parameter is not read.
	/// </summary>
	public string getNextToCompletemess (Popup.popupid ID)
	{
		return string.Empty;
	}



	/// <summary>
	/// Adds the current quest progress text to Popup.questprogressQueue, a ten-slot queue in which
	/// a slot equal to string.Empty counts as free.
	/// </summary>
	public void QueueAQuestProgress ()
	{
        //this puts a new progress entry in the first free slot of the queue
        //otherwise it drops the second entry, shifts the rest up and puts the new one last.
       
        bool done = false;
		int i = 0;
		// Scans slots 0 to 9 and fills the first free one. If all ten are taken, entries 2 to 9
		// move up one place, slot 1's entry is lost, slot 0 stays as it is and the new text goes
		// into slot 9. With slots holding A to J, the result is A, C, D, E, F, G, H, I, J, new.
		while (!done) {
			if (Popup.questprogressQueue [i] == string.Empty) {
                Popup.questprogressQueue [i] = Quests.comp.GetQuestProgressInfoString ();
                
                done = true;
			}
			i++;
			// Checked after i is raised, so this branch runs only once slot 9 has also been tested
			// and found taken.
			if (i == 10 && !done) {
                for (int j = 1; j < 9; j++) {
					Popup.questprogressQueue [j] = Popup.questprogressQueue [j + 1];
				}
                Popup.questprogressQueue[9] = Quests.comp.GetQuestProgressInfoString();
                
                done = true;
			}
		}
	}

	/// <summary>
	/// Trophy circle press: plays the select sound, and only while the popup shows a found trophy,
	/// profile trophies or a trophy set does it pick the trophy and push BUY_TROPHY. trophytobuy =
	/// set * 3 + circle, so circle 2 on set 4 gives 14; other popups only play the sound.
	/// </summary>
	public void CircleAction (int num)
	{
		Sfx.instance.Play ("select");

		switch (Popup.comp.popupID) {
		case Popup.popupid.TROPHY_WORD_FOUND:
		case Popup.popupid.PROFILE_TROPHIES:
		case Popup.popupid.SHOW_TROPHY:
			Popup.trophytobuy = (Popup.comp.whichTrophySet * 3) + num;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.BUY_TROPHY;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		}

	}

	/// <summary>
	/// Picking quest 1 hides the other two quest buttons, keeps this one visible but disabled, and
	/// records index 0 through qbutoff.
	/// </summary>
	public void processQuest1ButtonPress ()
	{
		Popup.comp.quest2background.hiddenRecursive = true;
		Popup.comp.quest3background.hiddenRecursive = true;
		Popup.comp.quest1background.disabled = true;
		qbutoff (0);
	}
	/// <summary>
	/// Same as quest 1, recording index 1.
	/// </summary>
	public void processQuest2ButtonPress ()
	{
		Popup.comp.quest1background.hiddenRecursive = true;
		Popup.comp.quest3background.hiddenRecursive = true;
		Popup.comp.quest2background.disabled = true;
		qbutoff (1);
	}

	/// <summary>
	/// Same as quest 1, recording index 2.
	/// </summary>
	public void processQuest3ButtonPress ()
	{
		Popup.comp.quest1background.hiddenRecursive = true;
		Popup.comp.quest2background.hiddenRecursive = true;
		Popup.comp.quest3background.disabled = true;
		qbutoff (2);
	}
	/// <summary>
	/// Stores the chosen quest index in Popup.questtoskip, shows both small page buttons and
	/// popuptext2, and hides popup button 0 and the two share buttons.
	/// </summary>
	void qbutoff (int num)
	{
		Popup.questtoskip = num;
		Popup.comp.smallPage1Button.hiddenRecursive = false;
		Popup.comp.smallPage2Button.hiddenRecursive = false;
		Popup.comp.popuptext2.hiddenRecursive = false;
		Popup.comp.popupButton [0].hiddenRecursive = true;
		Popup.comp.faceBookButton.hiddenRecursive = true;
		Popup.comp.twitterButton.hiddenRecursive = true;
	}
	/// <summary>
	/// Each processPopupButtonPressN plays the select sound and writes N to buttonPress before
	/// switching on popupID, so buttonPress records the press even when no case matches. Button 9
	/// acts only on the pause menu, opening MAIN_MENU_RETURN.
	/// </summary>
	public void processPopupButtonPress9 ()
	{
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 9;
        switch (Popup.comp.popupID)
        {
            case Popup.popupid.MAIN_GAME_PAUSE:
                Popup.comp.popupMenuArrayIndex++;
                Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.MAIN_MENU_RETURN;
                Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                break;
        }
	}
	/// <summary>
	/// Button 8 on the pause menu reveals the back button and opens the audio settings.
	/// </summary>
	public void processPopupButtonPress8 ()
	{
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 8;
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.backButton.hidden = false;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_AUDIO;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		}
	}
    /// <summary>
    /// Rewarded advert request from button 7, with no popupID check. If a video advert is available
    /// it picks provider 0 and opens SHOWING_ADVERT; otherwise no menu opens.
    /// </summary>
    public void processPopupButtonPress7()
    {
        Sfx.instance.Play("select");
        Popup.comp.buttonPress = 7;
        int adready = 0;

        if (VideoAdCascade.instance.IsAVideoAdAvailable())
        {
            adready = 1;
        }

        if (adready == 1)
        {
            Popup.comp.adprovider = 0;
            Popup.comp.popupMenuArrayIndex++;
            Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
            Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;


        }
        // AdClickedStatus becomes 1 or 0 and the click goes to analytics in both cases.
        Popup.AdClickedStatus = adready;
        Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);

    }
	/// <summary>
	/// Button 6: on the pause menu it opens MORE_GAMES and, on Amazon builds, sets
	/// AndroidQuit.morePressed.
	/// </summary>
	public void processPopupButtonPress6()
	{
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 6;
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.MORE_GAMES;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			if (AndroidUtils.isAmazonBuild) {
				AndroidQuit.morePressed = true;
			}
			break;
		case Popup.popupid.STORE_TOKENS:
			// On the token store the offerwall opens only if its placement is available; then
			// banners are suppressed, the free tokens button is hidden and switchedontapjoybutton
			// is cleared with a timer of 5. If the placement is unavailable nothing happens.
			if (TJManager.system.IsPlacementAvailable ("offerwall")) {
				PlayerProgress.setsuppressbanners (1);
				TJManager.system.ShowPlacement ("offerwall", null);
				Popup.comp.freetokensButton.hiddenRecursive = true;
				Popup.switchedontapjoybutton = false;
				Popup.switchedontapjoybuttontimer = 5;
			}
			break;
		}
	}
    /// <summary>
    /// Button 5: the pause menu opens SETTINGS_MENU; the token store runs the rewarded advert
    /// checks.
    /// </summary>
    public void processPopupButtonPress5()
	{
        Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 5;
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_MENU;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_TOKENS:
			// A count of 0 free tokens from adverts opens USED_UP_FLURRY_ADS and sets
			// AdClickedStatus to 3, so analytics can tell this case from 0 and 1.
			if (PlayerProgress.GetNumFreeTokensFromWatchingAd () == 0) {
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.USED_UP_FLURRY_ADS;
				Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
				Popup.AdClickedStatus = 3;
				Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
			} else {
                // Otherwise advert availability decides: 0 opens FLURRY_ADS_NOT_AVAILABLE, 1 picks
                // provider 0 and opens SHOWING_ADVERT, and the same 0 or 1 is stored before the
                // click is reported.
                int adready = 0;

                if (VideoAdCascade.instance.IsAVideoAdAvailable())
                {
                    adready = 1;
                }
                
                if (adready == 0)
                {
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.FLURRY_ADS_NOT_AVAILABLE;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                }
                if (adready == 1)
                {
                    Popup.comp.adprovider = 0;
                    Popup.comp.popupMenuArrayIndex += 1;
					Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
					Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
				}
				Popup.AdClickedStatus = adready;
				Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Button 4 acts only on the coin store, calling purchasingCoins(4).
	/// </summary>
	public void processPopupButtonPress4 ()
	{
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 4;
		switch (Popup.comp.popupID) {
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins (4);
			break;
		}
	}
	/// <summary>
	/// Button 3 opens audio settings on the pause menu and the stats page on the profile menu, and
	/// calls slot 3 of the coin or token store.
	/// </summary>
	public void processPopupButtonPress3 ()
	{
		Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 3;
		switch (Popup.comp.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.backButton.hidden = false;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_AUDIO;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins (3);
			break;
		case Popup.popupid.PROFILE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.PROFILE_STATS;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_TOKENS:
			Popup.comp.purchasingTokens (3);
			break;
		}
	}
    /// <summary>
    /// Button 2's case, chosen by popupID, dismisses the popup, opens a sub-menu, buys slot 2,
    /// restores purchases or handles a locked section.
    /// </summary>
    public void processPopupButtonPress2()
    {
        Sfx.instance.Play ("select");
		Popup.comp.buttonPress = 2;
		switch (Popup.comp.popupID) {
		// Answering the main menu return prompt dismisses the popup and asks for the timer to
		// restart.
		case Popup.popupid.MAIN_MENU_RETURN:
			Popup.comp.restartTimerFlag = true;
			Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			break;
		case Popup.popupid.MAIN_GAME_PAUSE:
			Popup.comp.backButton.hidden = false;
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.DAILY_REWARDS;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.STORE_SPECIALS;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.PROFILE_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.PROFILE_ACHIEVEMENTS;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.SETTINGS_MENU:
			Popup.comp.popupMenuArrayIndex++;
			Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_NOTICES;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.STORE_COINS:
			Popup.comp.purchasingCoins (2);
			break;
		case Popup.popupid.STORE_TOKENS:
			Popup.comp.purchasingTokens (2);
			break;
		case Popup.popupid.STORE_SPECIALS:
			// Restore reports whether the request started, and completion goes to
			// Example.comp.OnRestoreCompleted; a failed start shows PURCHASE_RESTORE_FAIL, a
			// started one shows PURCHASE_RESTORE_PROCESSING and resets the flag to false.
			Example.comp.requestRestoreOK = IAPManager.system.Restore (Example.comp.OnRestoreCompleted);
			if (!Example.comp.requestRestoreOK) {
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.PURCHASE_RESTORE_FAIL;
				Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			} else {
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.PURCHASE_RESTORE_PROCESSING;
				Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
				Example.comp.requestRestoreOK = false;
			}
			break;
		case Popup.popupid.SECTION_LOCKED:
			// The token cost comes from the first entry of Grid.comp.validGrids.
			int gridnum = Grid.comp.validGrids [0];
			int tcost = TextDataCreator.comp.getTokenCost (gridnum);
			// && binds tighter than ||, so the advert opens when tokens are below both the cost
			// and the regeneration cap, or when tokens and cap are both 0. With 2 tokens, cost 3
			// and cap 5, both 2 < 3 and 2 < 5 hold, so the advert opens; with 4 tokens, 4 < 3
			// fails and the popup is dismissed. With 2 tokens, cost 3 and cap 2, 2 < 2 fails and
			// it is dismissed too.
			if (((PlayerProgress.GetTokens() < tcost) && (PlayerProgress.GetTokens() < PlayerProgress.getMaxRegenTokens())) || (PlayerProgress.GetTokens() == 0) && (PlayerProgress.getMaxRegenTokens() == 0) ) {
				Popup.comp.popupMenuArrayIndex++;
				Popup.popupMenuArray [Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
				Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
			} else { // use token
				// When viewModeAim is exactly 1 the timer stays stopped after dismissal; any other
				// value restarts it.
				if (Grid.comp.viewModeAim == 1f) {
					Popup.comp.restartTimerFlag = false;
				} else {
					Popup.comp.restartTimerFlag = true;
				}
				Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;

			}
			break;
		}
	}
	/// <summary>
	/// Passes url unchanged to Application.OpenURL.
	/// </summary>
	public void OpenURL (string url)
	{
		Application.OpenURL(url);
	}

    /// <summary>
    /// Run by the treasure chest advert button: suppresses banners, asks VideoAdCascade to play an
    /// advert and sets Main.rewardscreenrewardedad before processPopupButtonPress0 runs, then sets
    /// suppressChartboostThisTime on Grid.comp last.
    /// </summary>
    private void WatchARewardScreenRewardedAd()
    {
        PlayerProgress.setsuppressbanners(1);
        VideoAdCascade.instance.ShowAVideoAd();
        Main.rewardscreenrewardedad = true;
		Popup.comp.processPopupButtonPress0 ();
        Grid.comp.suppressChartboostThisTime = true;
    }
}
