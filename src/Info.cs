/*
 * Builds and drives the in-game HUD. CreateInfo makes the buttons, result stars and currency and
 * progress labels once under the given root, and Update then recolours them and keeps them visible
 * every frame using a shared time-based pulse. The touch handlers hand their work to other
 * singletons (Popup, Titles, Grid, PlayerProgress); the reveal handler also starts a timer in the
 * static hintState, which DealWithHint advances until it triggers a coin-doubler advert check. The
 * Up*Text and AnimateVCText methods rewrite label text from PlayerProgress, MoveHeadingsBar
 * repositions the top bar, and SwitchOnStars picks which stars show. Awake must run before
 * anything reads comp, and CreateInfo assigns the controls that Update uses.
 */
using Common;
using UnityEngine;
using Dravevia;

public class Info : MonoBehaviour
{
    public NuiText vcText;
    public NuiText vcText2;
    public NuiText tokensText;
    public NuiText progressText;
    public NuiContainer topTouchButtonsContainer;

    public NuiButton pauseButton;
    public NuiButton salepauseButton;
    public NuiFlowingText salepauseButtonText;

    public NuiPicture infocompleteStar1;
    public NuiPicture infocompleteStar2;
    public NuiPicture infocompleteStar3;
    public NuiPicture infoemptyStar1;
    public NuiPicture infoemptyStar2;
    public NuiPicture infoemptyStar3;

    public NuiButton PenButton;
    public NuiPicture PenIcon;
    public NuiButton PencilButton;
    public NuiPicture PencilIcon;
    public NuiButton AutoPencilButton;
    public NuiPicture BinIcon;
    public NuiPicture BinCoin;
    public NuiText BinCoinText;
    public NuiButton RevealALetterButton;
    public NuiPicture RevealIcon;
    public NuiPicture RevealCoin;
    public NuiText RevealCoinText;

    /// <summary>
    /// Singleton slot written by Awake; the last Info to wake replaces any earlier one, and comp
    /// returns null until then.
    /// </summary>
    static Info m_component = null;
    /// <summary>
    /// When true, Update pulses the pause button's up colour; when false it forces that colour back
    /// to white each frame.
    /// </summary>
    public static bool flashPause = false;
    /// <summary>
    /// When true, Update pulses Grid's toggle button; when false it restores Grid.hudboxcolup each
    /// frame.
    /// </summary>
    public static bool flashMapViewButton = false;
    /// <summary>
    /// Reveal timer where 0 means idle. The reveal handler sets it just above 0, and DealWithHint
    /// adds 4 per second while no popup is open until it reaches 2, then resets it to 0.
    /// </summary>
    public static float hintState = 0;

    public static Info comp
    {
        get { return m_component; }
    }

    void Awake()
    {
        m_component = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // make the pen flash if needed
        Color flashColour = Color.white;
        // Counts 32 ticks per second; the same tick drives both the fast brightness pulse and the
        // slower flashFlag window.
        int i = (int)((Time.time * 32));
        // Keeps bits 5 and 6 of the shifted tick, so flashFlag is 0 whenever (i + 16) mod 128 is
        // below 32. That covers the first half second and then one second in every four, e.g. from
        // 3.5 s to 4.5 s. Tokens and coins only flash inside that window.
        int flashFlag = ((i + 16) & 96); //add something so it starts at max and then every 3 seconds
        // Folds the tick into a 0..31 sawtooth and then into a 0..15..0 triangle, giving one
        // bright pulse per second.
        i &= 31;
        if (i > 15)
        {
            i = 31 - i;
        }
        // Brightness runs from 0.33 at i = 0 to about 0.955 at i = 15 (15 / 24 + 0.33), so the
        // flash never goes fully dark.
        float lightness = i / 24.0f;
        lightness += 0.33f;
        flashColour.r = lightness;
        flashColour.g = lightness;
        flashColour.b = lightness;

        // flash pause button on first time showing, which is if there are no titles ie it hasnt been touched
        if (flashPause)
        {
            // Uses the same flashColour as the other flashing controls, so they all pulse in step.
            pauseButton.upColour = flashColour;
        }
        else
        {
            pauseButton.upColour = Color.white;
        }

        // flash map view button starting every 3 seconds
        if (flashMapViewButton)
        {
            Grid.comp.toggleButton.upColour = flashColour;
        }
        else
        {
            // The off state restores the grid's own HUD button colour rather than white, unlike
            // the pause button.
            Grid.comp.toggleButton.upColour = Grid.hudboxcolup;
        }

        // Swings the sale button between -15 and +15, one full swing about every 1.26 seconds (2π
        // / 5).
        float tilt = Mathf.Sin(Time.time * 5.0f); //-1 to 1
        tilt *= 15.0f;
        salepauseButton.localRotation = tilt;

        // get coins/tokens colours right - for individual currency prompts
        // flash the tokens if 0
        if (PlayerProgress.GetTokens() < 1 && flashFlag == 0)
        {
            // Pulses only while the player holds no tokens and the flashFlag window is open;
            // otherwise the normal HUD text colour is restored.
            tokensText.colour = flashColour;
        }
        else
        {
            tokensText.colour = Grid.hudtextcol;
        }

        // flash the coins if below 100
        if (PlayerProgress.GetCoins() < 100 && flashFlag == 0)
        {
            // The coin threshold is 100: at 99 coins the label pulses inside the flash window, and
            // at 100 it keeps the HUD colour.
            vcText.colour = flashColour;
        }
        else
        {
            vcText.colour = Grid.hudtextcol;
        }

        // The reward label never flashes.
        vcText2.colour = Grid.hudtextcol;

        // all hudbox currencies are long grey backgrounds for better readability
        Grid.comp.Tokensbackground.hiddenRecursive = false;
        // These are set on every frame, so any other code that hides these backgrounds or labels
        // is undone by the next Update.
        Grid.comp.Coinsbackground.hiddenRecursive = false;
        Grid.comp.HudBar.hiddenRecursive = false;
        vcText.hiddenRecursive = false;
        vcText2.hiddenRecursive = false;
        tokensText.hiddenRecursive = false;
    }

    public void CreateInfo(NuiControlRenderer fontRenderer, NuiRoot root)
    {
        float x = 0;
        float y = 400;
        float sze = 1.0f;
        float relativeDepth = 10;
        Color backingcolour = Color.grey;
        // Light grey of 224/255 on each channel, used as the pause button's pressed colour.
        backingcolour.r = 224.0f / 255.0f;
        backingcolour.g = 224.0f / 255.0f;
        backingcolour.b = 224.0f / 255.0f;
        // Runs before any control is built, since the controls below read Grid.hudtextcol.
        Grid.SetupColourSwatches();

        // container for opaque buttons
        topTouchButtonsContainer = NuiContainer.Create("topTouchButtonsContainer", new Vector2(0, 0));
        topTouchButtonsContainer.parent = root;

        // the pause button
        relativeDepth = 10;
        // The pause button starts at (252, 365); MoveHeadingsBar later replaces its y.
        x = 240 + 12;
        y = 353 + 12;
        pauseButton = NuiButton.Create("pauseButton",
                Example.comp.mainBlendRenderer,
                new Vector2(x, y),
                "Hud_Options.png",
                "Hud_Options.png",
                "Button_HUD_B.png",
                relativeDepth);
        pauseButton.downColour = backingcolour;
        pauseButton.lockedColour = Color.gray;
        pauseButton.parent = root;
        pauseButton.upTouchOffset = new Nui.TouchOffset(10);

        // On release this plays a sound, closes any puzzle select box, records that the pause
        // button was used and sets the PAUSE_BUTTON lesson timer to -120. It then opens the pause
        // popup directly rather than queueing it, asks for a help button, clears Example's
        // updateTimeFlag and sets banner suppression to 0.
        pauseButton.onTouchEnded += delegate (NuiButton button, CustomTouch touch)
        {
            Sfx.instance.Play("select");

            Titles.comp.dismissPuzzleSelectBox();

            PlayerProgress.Settouchedpausebutton();
            Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PAUSE_BUTTON, -120.0f);

            Popup.comp.doingPopup = true;
            Popup.comp.popupStatus = Popup.popupstatus.START;
            Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
            Popup.comp.includehelpbutton = true;
            Example.comp.updateTimeFlag = false;
            PlayerProgress.setsuppressbanners(0);
        };

        // The container and the pause button both start with lockedRecursive set, and the pause
        // button's locked colour is grey.
        topTouchButtonsContainer.lockedRecursive = true;
        pauseButton.lockedRecursive = true;

        // the sale/pause button for when sales are on
        x = x - 10;
        y = y + 80;
        salepauseButton = NuiButton.Create("salepauseButton",
                Example.comp.mainBlendRenderer,
                new Vector2(x, y),
                "BestValue.png",
                "BestValue.png",
                "BestValue.png",
                relativeDepth);
        salepauseButton.parent = root;
        salepauseButton.scale = new Vector2(0.75f,0.75f);
        salepauseButton.upTouchOffset = new Nui.TouchOffset(-10);

        // Performs the same steps as the pause handler, so either button opens the same pause
        // popup.
        salepauseButton.onTouchEnded += delegate (NuiButton button, CustomTouch touch)
        {
            Sfx.instance.Play("select");

            Titles.comp.dismissPuzzleSelectBox();

            PlayerProgress.Settouchedpausebutton();
            Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PAUSE_BUTTON, -120.0f);

            Popup.comp.doingPopup = true;
            Popup.comp.popupStatus = Popup.popupstatus.START;
            Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
            Popup.comp.includehelpbutton = true;
            Example.comp.updateTimeFlag = false;
            PlayerProgress.setsuppressbanners(0);
        };

        salepauseButton.lockedRecursive = true;

        // This label is a child of the sale button, placed 20 above its centre, and its text is
        // looked up under the saleMess key.
        salepauseButtonText = NuiFlowingText.Create("saleLabelText0",
                Example.comp.popupFontRenderer,
                new Vector2(0, 20),
                40,
                string.Empty,
                0.31f,
                new Color(0.43137255f, 0.2627451f, 0.09411765f, 1.0f),
                relativeDepth);
        salepauseButtonText.parent = salepauseButton;
        salepauseButtonText.lineSpacingScale = 0.9f;
        salepauseButtonText.text = TextHandler.GetString("saleMess");

        // the stars on the popup annoucing complete
        relativeDepth = 10;
        x = 0;
        // The three stars form an arc: the centre star is at (0, -376) and the outer ones are at x
        // ±70 and 20 lower. Each complete star has an empty star at the same spot, and
        // SwitchOnStars decides which of the two shows.
        y = -376;
        infocompleteStar1 = NuiPicture.Create("infocompleteStar1",
                Example.comp.popupBlendRenderer,
                new Vector2(x - 70, y - 20),
                "Star.png",
                relativeDepth);
        infocompleteStar1.parent = root;

        infocompleteStar2 = NuiPicture.Create("infocompleteStar2",
                Example.comp.popupBlendRenderer,
                new Vector2(x, y),
                "Star.png",
                relativeDepth);
        infocompleteStar2.parent = root;

        infocompleteStar3 = NuiPicture.Create("infocompleteStar3",
                Example.comp.popupBlendRenderer,
                new Vector2(x + 70, y - 20),
                "Star.png",
                relativeDepth);
        infocompleteStar3.parent = root;

        infoemptyStar1 = NuiPicture.Create("infoemptyStar1",
                Example.comp.popupBlendRenderer,
                new Vector2(x - 70, y - 20),
                "Star_Empty.png",
                relativeDepth);
        infoemptyStar1.parent = root;

        infoemptyStar2 = NuiPicture.Create("infoemptyStar2",
                Example.comp.popupBlendRenderer,
                new Vector2(x, y),
                "Star_Empty.png",
                relativeDepth);
        infoemptyStar2.parent = root;

        infoemptyStar3 = NuiPicture.Create("infoemptyStar3",
                Example.comp.popupBlendRenderer,
                new Vector2(x + 70, y - 20),
                "Star_Empty.png",
                relativeDepth);
        infoemptyStar3.parent = root;

        // the grid buttons at the bottom

        // PEN
        relativeDepth = 10;
        x = -280;
        // The bottom row sits at y = -389 (435 - 824). Pen and pencil are at x = -280 and -170,
        // and the two paid hint buttons are at 170 and 280.
        y = 435 - 824;
        PenButton = NuiButton.Create("PenButton",
                Example.comp.mainBlendRenderer,
                new Vector2(x, y),
                "Button_D.png",
                "Button_D.png",
                "Button_D_Locked.png",  // never locked
                relativeDepth);
        PenIcon = NuiPicture.Create("PenIcon",
                Example.comp.mainBlendRenderer,
                new Vector2(0, 0),
                "Icon_Pen.png",
                relativeDepth);
        PenIcon.parent = PenButton; 
        PenButton.parent = root; 
        PenButton.upTouchOffset = new Nui.TouchOffset(-2);

        // Pen and pencil share this pattern: store the mode in PlayerProgress (true for pen, false
        // for pencil), then recolour the grid so its numbers match the new mode.
        PenButton.onTouchEnded += delegate (NuiButton button, CustomTouch touch)
        {
            Sfx.instance.Play("Notification");
            PlayerProgress.SetPenOrPencil(true);

            // update the numbers that have pencil on
            Grid.comp.setPenPencilColours();
        };

        // PENCIL
        x = -170;
        PencilButton = NuiButton.Create("PencilButton",
                Example.comp.mainBlendRenderer,
                new Vector2(x, y),
                "Button_D.png",
                "Button_D.png",
                "Button_D_Locked.png",   // never locked
                relativeDepth);
        PencilIcon = NuiPicture.Create("PencilIcon",
                Example.comp.mainBlendRenderer,
                new Vector2(0, 0),
                "Icon_Pencil.png",
                relativeDepth);
        PencilIcon.parent = PencilButton; 
        PencilButton.parent = root; 
        PencilButton.upTouchOffset = new Nui.TouchOffset(-2);

        PencilButton.onTouchEnded += delegate (NuiButton button, CustomTouch touch)
        {
            Sfx.instance.Play("Notification");
            PlayerProgress.SetPenOrPencil(false);

            // update the numbers that have pencil on
            Grid.comp.setPenPencilColours();
        };

        // check the pencil marks
        relativeDepth = 10;
        x = 170;
        AutoPencilButton = NuiButton.Create("BinLettersButton",
                Example.comp.mainBlendRenderer,
                new Vector2(x, y),
                "Button_D.png",
                "Button_D.png",
                "Button_D_Locked.png",  // never locked
                relativeDepth);
        AutoPencilButton.parent = root; 
        AutoPencilButton.upTouchOffset = new Nui.TouchOffset(-2);

        // Records that a hint was touched and then only queues a popup; which popup depends on
        // whether Titles reports every pencil mark as already up to date.
        AutoPencilButton.onTouchEnded += delegate (NuiButton button, CustomTouch touch)
        {
            Sfx.instance.Play("Notification");
            PlayerProgress.Settouchedhintorgoldengrid();

            bool uptodate = Titles.comp.ArePencilMarksUptoDate();

            if (uptodate)
            {
                // uptodate popup
                Popup.comp.QueueAPopup(Popup.popupid.ALL_PENCILMARKS_UPTODATE);
            }
            else
            {
                // some pencil marks not up to date
                Popup.comp.QueueAPopup(Popup.popupid.FIND_ALL_PENCILMARKS);
            }
        };

        // The icon, token picture and cost text are children of the hint button, so their
        // positions are offsets from its centre.
        BinIcon = NuiPicture.Create("BinIcon",
                Example.comp.mainBlendRenderer,
                new Vector2(0, 42 - 26),
                "Icon_FindPencilMarks.png", 1.0f);
        BinIcon.parent = AutoPencilButton; 
        BinCoin = NuiPicture.Create("BinCoin",
                Example.comp.mainBlendRenderer,
                new Vector2(-20, -30),
                "PowerupToken.png", 1.0f);
        BinCoin.parent = AutoPencilButton;
        // The cost label is built once from getcostperbin, and nothing in this class updates it
        // later.
        string tempstring = string.Empty + PlayerProgress.getcostperbin();
        BinCoinText = NuiText.Create("BinCoinText",
                fontRenderer,
                new Vector2(0, -11),
                tempstring,
                0.4f,
                Grid.hudtextcol,
                relativeDepth);
        BinCoinText.horizontalAnchor = Nui.HorizontalAnchor.Left;
        BinCoinText.parent = AutoPencilButton; 

        // reveal letter
        x = 280;
        RevealALetterButton = NuiButton.Create("RevealALetterButton",
                Example.comp.mainBlendRenderer,
                new Vector2(x, y),
                "Button_D.png",
                "Button_D.png",
                "Button_D_Locked.png",  // never locked
                relativeDepth);
        RevealALetterButton.parent = root; 
        RevealALetterButton.upTouchOffset = new Nui.TouchOffset(-2);

        // Revealing needs a nonzero getShowHintPopup; at 0 the explanatory popup is queued
        // instead. The coin test is inclusive, so with a cost of 50, exactly 50 coins are enough.
        RevealALetterButton.onTouchEnded += delegate (NuiButton button, CustomTouch touch)
        {
            Sfx.instance.Play("Notification");
            PlayerProgress.Settouchedhintorgoldengrid();
            if (PlayerProgress.getShowHintPopup() == 0)
            {
                Popup.comp.QueueAPopup(Popup.popupid.USE_SHOW_A_LETTER);
            }
            else
            {
                if (PlayerProgress.GetCoins() >= PlayerProgress.getcostperreveal())
                {
                    // process it but we have to do it over 2 frames
                    Info.hintState = 0.001f;
                    // hintState was just set above 0 so that DealWithHint starts counting; after
                    // about half a second without popups it runs the coin-doubler advert check.
                    Titles.comp.RevealANumber();
                }
                else
                {
                    // not enough coins
                    Popup.comp.QueueAPopup(Popup.popupid.NOT_ENOUGH_COINS);
                }
            }
        };

        RevealIcon = NuiPicture.Create("RevealIcon",
                Example.comp.mainBlendRenderer,
                new Vector2(0, 42 - 26),
                "Icon_FindNumber.png", 1.0f);
        RevealIcon.parent = RevealALetterButton; 
        RevealCoin = NuiPicture.Create("RevealCoin",
                Example.comp.mainBlendRenderer,
                new Vector2(-26, -30),
                "PowerupCoin.png", 1.0f);
        RevealCoin.parent = RevealALetterButton;
        // Like the bin label, the reveal cost label is fixed at creation.
        tempstring = string.Empty + PlayerProgress.getcostperreveal();
        RevealCoinText = NuiText.Create("RevealCoinText",
                fontRenderer,
                new Vector2(-6, -11),
                tempstring,
                0.4f,
                Grid.hudtextcol,
                relativeDepth);
        RevealCoinText.horizontalAnchor = Nui.HorizontalAnchor.Left;
        RevealCoinText.parent = RevealALetterButton;

        // vc and token and progress texts in the info box along top of play grid
        // size relates to size of text controller texture region in atlas and the actual text string      

        // coins
        sze = 0.39f;
        // The HUD labels start with coins at (-252, 449), the left-anchored reward label at (-224,
        // 466), tokens at (-84, 415) and progress at (84, 514); MoveHeadingsBar later replaces
        // each y.
        x = -222 - 30;
        y = 551 - 102;
        vcText = NuiText.Create("vcText",
            fontRenderer,
            new Vector2(x, y),
            "4321",
            sze,
            Color.white,
            relativeDepth);
        vcText.parent = root;

        // coins2
        sze = 0.3f;
        x = -224;
        y = 534 - 68;
        vcText2 = NuiText.Create("vcText2",
            fontRenderer,
            new Vector2(x, y),
            "+123",
            sze,
            Color.white,
            relativeDepth);
        vcText2.horizontalAnchor = Nui.HorizontalAnchor.Left;
        vcText2.parent = root;

        // tokens
        sze = 0.39f;
        x = -84;
        y = 415;
        tokensText = NuiText.Create("tokensText",
            fontRenderer,
            new Vector2(x, y),
            "0",
            sze,
            Color.white,
            relativeDepth);
        tokensText.parent = root;

        // progress
        sze = 0.39f;
        x = 84;
        y = 415 + 59 + 40;
        progressText = NuiText.Create("progressText",
            fontRenderer,
            new Vector2(x, y),
            "1234/5000",
            sze,
            Grid.hudtextcol,
            relativeDepth);
        progressText.parent = root;
    }

    // text and point functions

    public void SeeIfShowCoinDoublerAdvert()
    {
        // Runs only when the doubler value is not 1; UpDateVCText treats 1 as the doubled state.
        if (PlayerProgress.GetCoinDoubler() != 1)
        {
            int num = PlayerProgress.GetNumTimesShownDoublerAdvert();
            int minAmountForFirst = ConfigHandler.GetInt("CoinsToUseBeforeFirstDoublerAdvert");
            int minAmountForAfter = ConfigHandler.GetInt("CoinsToUseBeforeNextDoublerAdvert");
            // Each earlier showing raises the spend threshold by twice the follow-up amount. With
            // first = 200, next = 100 and two earlier showings, the threshold is 200 + 100 * 2 * 2
            // = 600.
            if (num > 0){ minAmountForFirst += minAmountForAfter * num * 2;  }

            int spent = PlayerProgress.GetTotalCoinsSpent();
            // The test is strictly greater, so spending exactly 600 in that example does not
            // trigger the advert.
            if (spent > minAmountForFirst)
            {
                // Opens the popup directly instead of queueing it, and counts the showing so that
                // the next threshold rises.
                Popup.comp.doingPopup = true;
                Popup.comp.popupStatus = Popup.popupstatus.START;
                Popup.comp.popupID = Popup.popupid.SPECIALS_ADVERT;
                Example.comp.updateTimeFlag = false;
                PlayerProgress.SetNumTimesShownDoublerAdvert(num + 1);
            }
        }
    }

    /// <summary>
    /// Meant to be called each frame. It does nothing while a popup is open or no hint is in
    /// progress, and at 4 units per second the hint reaches 2 after about half a second of no popup.
    /// </summary>
    public void DealWithHint()
    {
        // process it but we have to do it over a few frames

        if (!Popup.comp.doingPopup && hintState > 0)
        {
            hintState += Time.deltaTime * 4;
            if (hintState >= 2.0f)
            {
                // Reset to 0 before the check so the timer stays idle until the next reveal sets
                // it again.
                hintState = 0;

                SeeIfShowCoinDoublerAdvert();
            }
        }
    }

    public void UpDateVCText()
    {
        // Shows the animated coin value rather than the real balance, so this label agrees with
        // AnimateVCText.
        int newvalue = PlayerProgress.getCoinsShowing();
        vcText.text = string.Empty + newvalue;
        if (PlayerProgress.GetCoinDoubler() == 1)
        {
            // In the doubled state the reward is shown halved with an x2 suffix, using integer
            // division, so a reward of 41 reads +20x2.
            vcText2.text = "+" + (PlayerProgress.getlastCoinsReward() / 2) + "x2";
        }
        else
        {
            vcText2.text = "+" + PlayerProgress.getlastCoinsReward() ;
        }
        // Also refreshes the token count, but without the countdown that UpDateTokenText adds.
        tokensText.text = string.Empty + PlayerProgress.GetTokens();
    }

    public void UpDateTokenText()
    {
        int maxtokens = PlayerProgress.getMaxRegenTokens();
        // At or above the regeneration cap only the count is shown; below it, a countdown in
        // brackets follows the count.
        if (PlayerProgress.GetTokens() >= maxtokens)
        {
            tokensText.text = string.Empty + PlayerProgress.GetTokens();
        }
        else
        {
            tokensText.text = string.Empty + PlayerProgress.GetTokens() + " (";
            // Builds the seconds since local midnight and subtracts them from getTokenTime. For
            // example, 10:05:30 gives 36330, and a token time of 36600 leaves 270 for
            // makeasmalltimestring.
            System.DateTime rightnow = System.DateTime.Now;
            int seconds = rightnow.Second;
            seconds += rightnow.Minute * 60;
            seconds += rightnow.Hour * 60 * 60;

            seconds = PlayerProgress.getTokenTime() - seconds;
            tokensText.text += PlayerProgress.makeasmalltimestring(seconds);
            tokensText.text += ")";
        }
    }

    public void AnimateVCText()
    {
        // work out what should be shown
        float timeleft = PlayerProgress.getlastCoinsRewardshowtime();
        // Counting and the reward-label countdown both pause while a popup, a quest popup or a
        // tutorial is active.
        if (Popup.comp.doingPopup == false && Popup.comp.doingQuestPopup == false && Tutorials.comp.doingTutorial == false)
        {
            int cs = PlayerProgress.getCoinsShowing();
            int coins = PlayerProgress.GetCoins();
            if (cs < coins)
            {
                // animate visually
                cs += 1;
            }
            // The value steps up by 1 per call, but snaps to the real balance when the remaining
            // gap is 100 or more or the balance has fallen below what is shown. Showing 40 of 150
            // steps to 41, leaving a gap of 109, so it snaps to 150; showing 30 of 120 steps to 31
            // and keeps counting.
            if (coins - cs >= 100 || coins < cs)
            {
                // too much the difference - force now
                cs = coins;
            }
            // Stored back so that UpDateVCText and the next call start from the animated value.
            PlayerProgress.SetCoinsShowing(cs);
            vcText.text = string.Empty + cs;

            // reward for coin completion countdown
            timeleft -= Time.deltaTime;
        }

        // Once the countdown passes zero it is clamped to 0 and the reward label is cleared.
        if (timeleft < 0.0f)
        {
            timeleft = 0.0f;

            vcText2.text = string.Empty;
        }
        // Written back on every call so the countdown carries over between frames.
        PlayerProgress.setlastCoinsRewardshowtime(timeleft);
    }

    public void UpDateProgressText()
    {
        // The denominator is the fixed total 361.
        progressText.text = PlayerProgress.GetNumberOfSectionsCompleted() + "/" + "361";
    }

    public void MoveHeadingsBar(float aimy)
    {
        // Every position derives from aimy - 100 plus Grid's HUDBoxOffset. With aimy = 0 and no
        // offset, the pause button lands at y = 386, the sale button at 396, the HUD bar at 380
        // and the tokens, coins and progress labels at 368. The method moves comp's controls, not
        // this instance's.
        float xc = aimy;

        xc -= 100;

        comp.topTouchButtonsContainer.localPositionY = xc + Grid.comp.HUDBoxOffset;

        comp.pauseButton.localPositionY = xc + 353 + 52 + 81 + Grid.comp.HUDBoxOffset;
        comp.salepauseButton.localPositionY = xc + 353 + 52 + 81 + 10 + Grid.comp.HUDBoxOffset;
        Grid.comp.HudBar.localPositionY = xc + 353 + 27 + 100 + Grid.comp.HUDBoxOffset;

        // left side hud
        comp.tokensText.localPositionY = xc + 353 + 15 + 100 + Grid.comp.HUDBoxOffset;

        // centre hud
        comp.vcText.localPositionY = xc + 353 + 15 + 100 + Grid.comp.HUDBoxOffset;
        // The reward label shares the pause button's height.
        comp.vcText2.localPositionY = xc + 353 + 52 + 81 + Grid.comp.HUDBoxOffset;

        comp.progressText.localPositionY = xc + 353 + 15 + 100 + Grid.comp.HUDBoxOffset;
    }

    public void SwitchOnStars(bool onoff)
    {
        int achieved;

        // Switching off hides all six pictures and skips reading the star count.
        if (onoff == false)
        {
            comp.infoemptyStar3.hiddenRecursive = true;
            comp.infoemptyStar2.hiddenRecursive = true;
            comp.infoemptyStar1.hiddenRecursive = true;

            comp.infocompleteStar3.hiddenRecursive = true;
            comp.infocompleteStar2.hiddenRecursive = true;
            comp.infocompleteStar1.hiddenRecursive = true;
            return;
        }

        achieved = Grid.comp.starsthisattempt;

        // Shows everything, then hides each complete star whose index exceeds starsthisattempt,
        // which leaves its empty star visible. With 2 stars only complete star 3 is hidden; 0 or
        // less shows three empty stars, and 3 or more leaves all three complete stars shown.
        comp.infoemptyStar3.hiddenRecursive = false;
        comp.infoemptyStar2.hiddenRecursive = false;
        comp.infoemptyStar1.hiddenRecursive = false;

        comp.infocompleteStar3.hiddenRecursive = false;
        comp.infocompleteStar2.hiddenRecursive = false;
        comp.infocompleteStar1.hiddenRecursive = false;

        if (achieved < 1) { comp.infocompleteStar1.hiddenRecursive = true; }
        if (achieved < 2) { comp.infocompleteStar2.hiddenRecursive = true; }
        if (achieved < 3) { comp.infocompleteStar3.hiddenRecursive = true; }
    }
} //End of class
