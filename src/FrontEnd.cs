/*
 * Runs the game's front-end screens: the start menu with its play button, a 19×19 grid of
 * puzzle-map icon sprites, and a full-screen overlay that drives changes between start menu, map
 * selection and play. CreatePuzzleMap and CreateMainMenu must run before Update, processFade or
 * any setup method, because those use the sprites, button and overlay they create. The play
 * button's handler raises fadeDir to 1 and picks Example.newGameStatus. The next processFade call
 * runs the matching setup method, copies the status to Example.gameStatus and pushes it onto the
 * menu history. Other components reach the live instance through the static comp property, which
 * Awake sets.
 */
using UnityEngine;
using System;
using System.Text;
using Dravevia;

public class FrontEnd : MonoBehaviour {

    /// <summary>
    /// Created by CreatePuzzleMap and hidden there; setupGame is the only method here that shows
    /// it.
    /// </summary>
    public NuiContainer puzzleBackgroundContainer;
    /// <summary>
    /// Holds 361 cloned sprites, one per map cell, stored at index x + y * 19 with x as the column
    /// and y as the row counted from the top.
    /// </summary>
    public SuSprite[] puzzleMapIconSprites;
    /// <summary>
    /// These three arrays run in parallel, 13 entries each, indexed by an icon's position in the
    /// icons list in CreatePuzzleMap.
    /// </summary>
    public Vector2[] puzzleMapIconSpritesminUV;
    public Vector2[] puzzleMapIconSpritesmaxUV;
    public Vector2[] puzzleMapIconSpritesSize;

    NuiPicture mainmenubackground;

    public NuiButton mainMenuButton;
    public NuiText mainMenuLabel;

    private NuiContainer mainmenuContainer;

    public NuiButton backButton;
    private NuiText backLabel;
    /// <summary>
    /// When true at the end of a transition, the new status is not pushed onto the menu history,
    /// and the flag is cleared.
    /// </summary>
    private bool backButtonPressed;

    /// <summary>
    /// Full-screen overlay drawn at depth 1. processFade rewrites its colour as black, with alpha
    /// taken from fadeVal or a fixed dim level.
    /// </summary>
    public NuiPicture fadebackground;
    /// <summary>
    /// Target level for processFade. The play button sets it to 1, the value 2 takes a separate
    /// path, and 0 is the resting value.
    /// </summary>
    public float fadeDir;
    /// <summary>
    /// Current overlay alpha. processFade compares it with fadeDir to decide whether a transition
    /// is pending.
    /// </summary>
    public float fadeVal;

    /// <summary>
    /// Per-frame speeds that Update accumulates. Start and setupStartMenu reset all three to zero.
    /// </summary>
    private float logospeed;
    private float logospeed2;
    private float logospeed3;
    /// <summary>
    /// Grey level of the grid background on the start menu, rising from 0 to 1 over about one
    /// second.
    /// </summary>
    private float backcolour;

    /// <summary>
    /// Limits the boot-time interstitial to one showing for the life of this instance.
    /// </summary>
    private bool shownbootupCB;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    private static FrontEnd m_component = null;

    public static FrontEnd comp
    {
        get
        {
            return m_component;
        }
    }

    void Awake()
    {
        m_component = this;
    }

	void Start () {
	
        logospeed = 0f;
        logospeed2 = 0f;
        logospeed3 = 0f;
        backcolour = 0f;

        shownbootupCB = false;

	}
	
	/// <summary>
	/// Does work only while the status is START_MENU, and then re-applies the whole start-menu
	/// layout every frame.
	/// </summary>
	void Update () {

        if(Example.newGameStatus==Example.START_MENU)
        {
            Info.comp.topTouchButtonsContainer.lockedRecursive = true;
            Grid.comp.gridContainer.hiddenRecursive = true;

            // The speeds grow with frame time. The bounce checks below only scale them, and each
            // position is then assigned a fixed value.
            logospeed -= Time.deltaTime * 20f;
            logospeed2 += Time.deltaTime * 12f;
            logospeed3 += Time.deltaTime * 8f;
            // With a 60 fps frame time this reaches 1 after about 60 frames and then holds.
            backcolour += Time.deltaTime;
            if (backcolour>1f)
            {
                backcolour = 1f;
            }
            // For example, after 0.5 s the background is (0.5, 0.5, 0.5) with full alpha.
            Color col =new Color(backcolour, backcolour, backcolour);
            col.a = 1f;
            Grid.comp.background.colour = col;
            float yval =  Grid.comp.logo.localPositionY;
            yval += logospeed;
            if (yval < 190)
            {
                yval = 190;
                logospeed = logospeed * -0.3f ;
            }
            yval = 160;
            Grid.comp.logo.localPositionY = yval;

            // The button sits 20 units below the negated logo height: -20 - 160 = -180.
            mainMenuButton.localPositionY = -20f - yval;

            Grid.comp.logoValterix.localPositionX = 0;
            yval = Grid.comp.logoValterix.localPositionY;
            yval += logospeed2;
            if (yval > -330)
            {
                yval = -330;
                logospeed2 = logospeed2 * -0.2f;
            }
            yval = -380;
            Grid.comp.logoValterix.localPositionY = yval;

            Grid.comp.logoFacebook.localPositionX = -150;
            Grid.comp.logoTwitter.localPositionX = 150;
            yval = Grid.comp.logoFacebook.localPositionY;
            yval += logospeed3;
            if (yval > -290)
            {
                yval = -290;
                logospeed3 = logospeed3 * -0.2f;
            }
            yval = -350;

            // A value of 1 puts the promo row at y -390 and moves the social logos to -1900. Any
            // other value leaves the promo row at -1900 and the logos at -350. It is forced to 0
            // until at least one section is completed.
            int promoOrSocial = PlayerProgress.GetPromoOrSocial();

                        if (PlayerProgress.GetNumberOfSectionsCompleted() < 1)
            {
                promoOrSocial = 0; 
            }
            float val2 = -1900;

            if (promoOrSocial==1)
            {
                yval = -1900;
                val2 = -390;
            }


            // When the row is shown, the heading sits at -300 and the icons at -400.
            Grid.comp.likethistrythese.localPositionY = val2+90;

            Grid.comp.PromoWBPC.localPositionY = val2 - 10;
            Grid.comp.PromoWBWS.localPositionY = val2 - 10;
            Grid.comp.PromoWBCW.localPositionY = val2 - 10;
            Grid.comp.PromoWBJS.localPositionY = val2 - 10;
            Grid.comp.PromoWBMJ.localPositionY = val2 - 10;
            Grid.comp.PromoOCCW.localPositionY = val2 - 10;
            Grid.comp.PromoWBST.localPositionY = val2 - 10;

            Grid.comp.PromoWBPC.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBCW.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBWS.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBJS.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBMJ.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoOCCW.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBST.scale = new Vector2(0.75f, 0.75f);

            // Counts the enabled promo icons, from 0 to 7, to choose the row's start X and
            // spacing.
            int c = 0;




            int xval = -300;
            int xval2 = 120;

            if (PlayerProgress.promoWBPC == 1)
                c++;
            if (PlayerProgress.promoWBCW == 1)
                c++;
            if (PlayerProgress.promoWBWS == 1)
                c++;
            if (PlayerProgress.promoWBJS == 1)
                c++;
            if (PlayerProgress.promoWBMJ == 1)
                c++;
            if (PlayerProgress.promoOCCW == 1)
                c++;
            if (PlayerProgress.promoWBST == 1)
                c++;

            // Starting X is chosen so the visible row is roughly centred on zero. With 6 or 7
            // icons the defaults of -300 and 120 are kept.
            if (c == 5)
            {
                xval = -260; xval2 = 130;
            }
            if (c == 4)
            {
                xval = -195; xval2 = 130;
            }
            if (c == 3)
           {
                xval = -130; xval2 = 130;
            }
            if (c == 2)
            {
                xval = -65;
                xval2 = 130;
            }
            // With a single icon the spacing stays at 120, but it is never used because no second
            // icon follows.
            if (c == 1)
            {
                xval = 0;
            }


            // Both values are scaled by 0.9375 and truncated toward zero. With three icons, -130
            // becomes -121 and 130 becomes 121, which gives X positions of -121, 0 and 121.
            xval = (int)(xval * 0.75f / 0.8f);
            xval2 = (int)(xval2 * 0.75f / 0.8f);





            // Enabled promos take the next slot in this fixed order. Disabled ones keep their X
            // and are moved to y -2000, below the visible area.
            if (PlayerProgress.promoWBPC == 1)
            {
                Grid.comp.PromoWBPC.localPositionX = xval;
                xval += xval2;
            }
            else
            {
                Grid.comp.PromoWBPC.localPositionY = -2000;
            }
            if (PlayerProgress.promoWBCW == 1)
            {
                Grid.comp.PromoWBCW.localPositionX = xval;
                xval += xval2;
            }
            else
            {
                Grid.comp.PromoWBCW.localPositionY = -2000;
            }
            if (PlayerProgress.promoWBWS == 1)
            {
                Grid.comp.PromoWBWS.localPositionX = xval;
                xval += xval2;
            }
            else
            {
                Grid.comp.PromoWBWS.localPositionY = -2000;
            }
            if (PlayerProgress.promoWBJS == 1)
            {
                Grid.comp.PromoWBJS.localPositionX = xval;
                xval += xval2;
            }
            else
            {
                Grid.comp.PromoWBJS.localPositionY = -2000;
            }
            if (PlayerProgress.promoWBMJ == 1)
            {
                Grid.comp.PromoWBMJ.localPositionX = xval;
                xval += xval2;
            }
            else
            {
                Grid.comp.PromoWBMJ.localPositionY = -2000;
            }
            if (PlayerProgress.promoOCCW == 1)
            {
                Grid.comp.PromoOCCW.localPositionX = xval;
                xval += xval2;
            }
            else
            {
                Grid.comp.PromoOCCW.localPositionY = -2000;
            }
            if (PlayerProgress.promoWBST == 1)
            {
                Grid.comp.PromoWBST.localPositionX = xval;
                xval += xval2;
            }
            else
            {
                Grid.comp.PromoWBST.localPositionY = -2000;
            }
            





            Grid.comp.logoFacebook.localPositionY = yval;
            Grid.comp.logoTwitter.localPositionY = yval;

            Grid.comp.logoDravevia.hidden = true;
            Grid.comp.googleSignIn.hidden = true;
            Grid.comp.googleAchievements.hidden = true;


            Grid.comp.logoDravevia.hidden = true;
            Grid.comp.logoValterix.hidden = true;

            // Puzzle-editing controls and stars are hidden while the start menu shows.
            Info.comp.PenButton.hiddenRecursive = true;
            Info.comp.PencilButton.hiddenRecursive = true;
            Info.comp.AutoPencilButton.hiddenRecursive = true;
            Info.comp.RevealALetterButton.hiddenRecursive = true;
            Info.comp.SwitchOnStars(false);

            // Followed or liked logos are hidden here each frame, which overrides setupStartMenu
            // showing them.
            if (PlayerProgress.Getlikedonfacebook())
            {
                Grid.comp.logoFacebook.hiddenRecursive = true;
            }

            if (PlayerProgress.Getfollowedontwitter())
            {
                Grid.comp.logoTwitter.hiddenRecursive = true;
            }

            // Until the first puzzle is beaten, every social and promo element is hidden, whatever
            // the layout above chose.
            if (PlayerProgress.HasPlayerBeatenFirstPuzzle()==false)
            {
                Grid.comp.logoFacebook.hiddenRecursive = true;
                Grid.comp.logoTwitter.hiddenRecursive = true;
                Grid.comp.likethistrythese.hiddenRecursive = true;
                Grid.comp.PromoWBPC.hiddenRecursive = true;
                Grid.comp.PromoWBWS.hiddenRecursive = true;
                Grid.comp.PromoWBCW.hiddenRecursive = true;
                Grid.comp.PromoWBJS.hiddenRecursive = true;
                Grid.comp.PromoWBMJ.hiddenRecursive = true;
                Grid.comp.PromoOCCW.hiddenRecursive = true;
                Grid.comp.PromoWBST.hiddenRecursive = true;
            }
        }
	
	}

    /// <summary>
    /// Loads the 13 map-icon sub-textures from the grid atlas and clones the template sprite 361
    /// times into a 19×19 grid, each clone starting with icon 0, then hides them all.
    /// SpriteExample.instance and Example.comp must already exist.
    /// </summary>
    public void CreatePuzzleMap(NuiRoot root)
    {
        comp.puzzleBackgroundContainer = NuiContainer.Create("puzzleBackgroundContainer", new Vector2(0, 0));
        comp.puzzleBackgroundContainer.parent = root;

        puzzleMapIconSprites = new SuSprite[361];
        puzzleMapIconSpritesminUV = new Vector2[13];
        puzzleMapIconSpritesmaxUV = new Vector2[13];
        puzzleMapIconSpritesSize = new Vector2[13];


        Vector2 colRow;

        // The position in this list is the index into the UV and size arrays. Index 0 is the
        // completed icon, and then each difficulty has locked, open and played icons in turn: easy
        // 1–3, medium 4–6, hard 7–9, super hard 10–12.
        string[] icons = { "Icon_Map_Compleat.png",
                            "Icon_MapEasy_Locked.png",
                            "Icon_MapEasy_Open.png",
                            "Icon_MapEasy_Played.png",
                            "Icon_MapMedium_Locked.png",
                            "Icon_MapMedium_Open.png",
                            "Icon_MapMedium_Played.png",
                            "Icon_MapHard_Locked.png",
                            "Icon_MapHard_Open.png",
                            "Icon_MapHard_Played.png",
                            "Icon_MapSuperHard_Locked.png",
                            "Icon_MapSuperHard_Open.png",
                            "Icon_MapSuperHard_Played.png",
                         };

        // Clones are parented beside the template, so their local positions share its coordinate
        // space.
        Transform parentTransform = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;

        TextureAtlas gridAtlas = Example.comp.gridBlendRenderer.textureAtlas;
        Vector2 tMinUV = new Vector2(0, 0);
        Vector2 tMaxUV = new Vector2(1, 1);

        for (int f = 0; f < 13; f++)
        {

            TextureAtlas.SubTexture subAtlas = gridAtlas.GetSubTexture(icons[f]);
            tMinUV = subAtlas.uvMin;
            tMaxUV = subAtlas.uvMax;
            Vector2 size = new Vector2(subAtlas.frame.width, subAtlas.frame.height);

            puzzleMapIconSpritesminUV[f] = tMinUV;
            puzzleMapIconSpritesmaxUV[f] = tMaxUV;
            puzzleMapIconSpritesSize[f] = size;

        }








        // The first cell sits at (-314, 317.3) with a 34.7 step in both directions, so the last
        // column lands at x 310.6 and the last row at y -307.3.
        colRow.x = 0f; colRow.y = 0f;
        colRow.y = 317.3f;




 



        for (int y = 0; y < 19; y++)
        {

            colRow.x = -314f;

            for (int x = 0; x < 19; x++)
            {
                // Each clone is named by its cell, for example "3,0" for column 3 of the top row.
                string puzzleGridName = string.Format("{0},{1}", x, y);
                SuSprite spritemenumap = (SuSprite)UnityEngine.Object.Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
                spritemenumap.name = puzzleGridName;
                spritemenumap.transform.parent = parentTransform;
                spritemenumap.transform.localPosition = new Vector3(colRow.x, colRow.y, 0);
                spritemenumap.size = puzzleMapIconSpritesSize[0];
                spritemenumap.minUV = puzzleMapIconSpritesminUV[0];
                spritemenumap.maxUV = puzzleMapIconSpritesmaxUV[0];
                // For example, cell (3, 2) is stored at 3 + 2 * 19 = 41.
                puzzleMapIconSprites[x + y * 19] = spritemenumap;
                colRow.x += 34.7f;

            }

            colRow.y -= 34.7f;
        }

        SetpuzzleMapContainerHiddenRecursive(true);
        puzzleBackgroundContainer.hiddenRecursive = true;

    }

	/// <summary>
	/// Builds the start-menu container, the play button with its label and press handler, and the
	/// hidden fade overlay. The handler is the only place in this class that starts a transition by
	/// raising fadeDir.
	/// </summary>
	public void CreateMainMenu(NuiControlRenderer fontRenderer,NuiRoot root)
	{
        Color colGreyButtonDown = Color.grey;
        colGreyButtonDown.r = 0.8784314f;
        colGreyButtonDown.g = 0.8784314f;
        colGreyButtonDown.b = 0.8784314f;

        mainmenuContainer = NuiContainer.Create("mainmenuContainer", new Vector2(0, 0));
        mainmenuContainer.parent = root;

        Grid.SetupColourSwatches();

        Color color = Grid.hudtextcol;

        int depth;
        float px; float py;
        float fontsize;
        
        depth = 9;
        px = 0; py = -100;
        mainMenuButton = NuiButton.Create("mainmenubutton", Example.comp.mainBlendRenderer, new Vector2(px, py), "Button_A.png", "Button_A.png", depth);
        mainMenuButton.upColour = Color.white;
        mainMenuButton.downColour = colGreyButtonDown;
        mainMenuButton.parent = mainmenuContainer;
        // Runs when a touch on the button ends. It places the grid at the player's first puzzle,
        // may show an interstitial, and chooses the next status for processFade.
        mainMenuButton.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
        {

            
            
            Grid.comp.AdjustVisualStyle();

                if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
                {
                    Popup.comp.QueueAPopup(Popup.popupid.SETTINGS_HELP_AT_START, false);
                }


            Grid.comp.gridX = PlayerProgress.firstpuzzleX * 9;
            Grid.comp.gridY = PlayerProgress.firstpuzzleY * 9;


            // Worked example: firstpuzzleX 5 and firstpuzzleY 2 give gridX 45 and gridY 18, then
            // integer division by 13 gives mx 3 and my 1, so validGrids[0] = 1 * 19 + 3 = 22.
            int mx = (int)Grid.comp.gridX / 13;
            int my = (int)Grid.comp.gridY / 13;

            Grid.comp.validGrids[0] = my * 19 + mx;
            Grid.comp.mapzoomModeAim = 0f;
            Grid.comp.mapzoomModeTimer = 5f;
            Grid.comp.updateValidGrids();
            Grid.comp.getGridLetters();
            Info.comp.UpDateProgressText();

            Titles.comp.updateGridTitles();

            // Every condition must hold: the boot flag is 1, nothing has been shown yet, adverts
            // are not removed, no rate-app prompt is pending, more than one section has been
            // started, and an ad is available.
            if (PlayerProgress.GetChartBoostOnBootup() == 1 && shownbootupCB == false && PlayerProgress.GetNoAdverts() == 0
                && Grid.rateThisAppFlag == false
                && PlayerProgress.GetNumberOfSectionsStarted() > 1
                )
            {
                if(InterstitialCascade.instance.IsAnInterstitialAdAvailable())
                {
                    ChartBoostAssistant.instance.NewShowInterstitial();
                    shownbootupCB = true;
                }
            }

            // With fadeVal below fadeDir, the next processFade call performs the transition to the
            // status chosen below.
            fadeDir = 1f;
            fadeVal = 0f;

            if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
            {
                // A first-time player goes to PLAYING_GAME, which processFade turns into map
                // selection followed by puzzle mode.
                Example.newGameStatus = Example.PLAYING_GAME;
            }
            else
            {
                Example.newGameStatus = Example.MAP_SELECTION;
                
                Grid.comp.viewMode = 1.0f;
                Grid.comp.viewModeAim = 1.0f;
                Grid.comp.viewModeChangedFlag = true;
                
                FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
                Grid.comp.SetMapModeIconTextures();
                
                Grid.comp.SetgridContainerHiddenRecursive(true);
                Grid.comp.navButtonsContainer.hiddenRecursive = true;
                FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = true;
                Grid.comp.SetMapMode();
                
                FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
                Grid.comp.SetMapModeIconTextures();


                // Any coin or token sale or special offer selects the sale variant of the pause
                // button instead of the normal one.
                bool flag = false;
                if(Exchange.comp.AreCoinsOnSale()==true || Exchange.comp.AreTokensOnSale()==true)
                {
                    flag = true;
                }

                if (Exchange.comp.AreCoinsOnSpecialOffer() == true || Exchange.comp.AreTokensOnSpecialOffer() == true)
                {
                    flag = true;
                }

                if(flag==true)
                {
                    Info.comp.pauseButton.hiddenRecursive = true;
                    Info.comp.salepauseButton.hiddenRecursive = false;
                }
                else
                {
                    Info.comp.pauseButton.hiddenRecursive = false;
                    Info.comp.salepauseButton.hiddenRecursive = true;
                }
                
                
            
            }
            Sfx.instance.Play("selectletter");

            return;

        };

        // Load in the text label for the button
        depth = 8;
        fontsize = 0.75f;
        mainMenuLabel = NuiText.Create("mainmenulabel", fontRenderer, new Vector2(0, 40), Dravevia.TextHandler.GetString("playMess"), fontsize, color, depth);
        mainMenuLabel.parent = mainMenuButton;

        setStartMenuItemsHidden(false);


        // The blue colour is only the starting value; processFade replaces it with black.
        Color col = Color.blue;
        col.a = 0f;

        fadebackground = NuiPicture.Create("mainmenubackground", Example.comp.fadeBlendRenderer,new Vector2(0,0), null, 1);
        fadebackground.parent = root;
        fadebackground.size = new Vector2(1200, 1200);
        fadebackground.colour = col;
        fadebackground.hidden = true;
	}

    /// <summary>
    /// Only the play button is toggled; its label follows because it is a child and the flag is
    /// applied recursively.
    /// </summary>
    public void setStartMenuItemsHidden(bool state)
    {
        mainMenuButton.hiddenRecursive = state;
    }

    /// <summary>
    /// Resets the start-menu animation state, places the logos at their start positions and shows
    /// the social and promo elements, leaving Update to hide them according to progress. It also
    /// hides the map and the grid and locks the top buttons. processFade calls it when the new
    /// status is START_MENU.
    /// </summary>
    public void setupStartMenu()
    {
        
        setStartMenuItemsHidden(false);
        
        Grid.SetupColourSwatches();

        // Update overwrites these Y values on its next frame.
        Grid.comp.logo.localPositionY = 750;
        Grid.comp.logo.hiddenRecursive = false;
        Grid.comp.logoValterix.localPositionY = -1520;
        Grid.comp.logoValterix.hiddenRecursive = false;

        logospeed = 0f;
        logospeed2 = 0f;
        logospeed3 = 0f;
        backcolour = 0f;

        Grid.comp.logoFacebook.localPositionY = -1920;
        Grid.comp.logoTwitter.localPositionY = -1920;
        Grid.comp.logoFacebook.hiddenRecursive = false;
        Grid.comp.logoTwitter.hiddenRecursive = false;


        if(PlayerProgress.Getlikedonfacebook())
        {
            Grid.comp.logoFacebook.hiddenRecursive = true;
        }

        if (PlayerProgress.Getfollowedontwitter())
        {
            Grid.comp.logoTwitter.hiddenRecursive = true;
        }

        Grid.comp.likethistrythese.hiddenRecursive = false;
        Grid.comp.PromoWBPC.hiddenRecursive = false;
        Grid.comp.PromoWBWS.hiddenRecursive = false;
        Grid.comp.PromoWBCW.hiddenRecursive = false;
        Grid.comp.PromoWBJS.hiddenRecursive = false;
        Grid.comp.PromoWBMJ.hiddenRecursive = false;
        Grid.comp.PromoOCCW.hiddenRecursive = false;
        Grid.comp.PromoWBST.hiddenRecursive = false;



        Info.comp.MoveHeadingsBar(240);
        FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(true);
        puzzleBackgroundContainer.hiddenRecursive = true;
        Titles.comp.setPuzzleTitleViewable(0, true);
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = true;
        Info.comp.salepauseButton.lockedRecursive = true;


        Grid.comp.navButtonsContainer.hiddenRecursive = true;
        Grid.comp.SetgridContainerHiddenRecursive(true);
        Grid.comp.gridtouch.hiddenRecursive = true;
        Titles.comp.SwitchOffAnswerTiles();
        Grid.comp.navButtonsContainer.hiddenRecursive = true;
    }

    /// <summary>
    /// Shows the map sprites and background and unlocks the top and pause buttons. Nav buttons show
    /// only when the first new puzzles are open.
    /// </summary>
    public void setupGame()
    {
        FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
        Grid.comp.SetMapModeIconTextures();
        puzzleBackgroundContainer.hiddenRecursive = false;
        Info.comp.topTouchButtonsContainer.lockedRecursive = false;
        Info.comp.pauseButton.lockedRecursive = false;
        Info.comp.salepauseButton.lockedRecursive = false;

        if (PlayerProgress.AreFirstNewPuzzlesOpen() == true)
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = false;
        }
        else
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = true;
        }

        // Unless the config value ResetAvailable is exactly 1, the chained assignment disables the
        // reset button and also hides it.
        if (( ConfigHandler.GetInt("ResetAvailable") != 1 ) )
        {
            Grid.comp.resetButton.hiddenRecursive = Grid.comp.resetButton.disabled= true;
        }

        Grid.comp.SetgridContainerHiddenRecursive(false);
        Grid.comp.gridtouch.hiddenRecursive = false;

        Titles.comp.updateGridTitles();

        // When the player returns from the popup menu, processFade clears this flag again straight
        // after this call.
        Example.comp.updateTimeFlag = true;

    }

    /// <summary>
    /// Hides the map sprites, background, grid and touch layer, locks the top and pause buttons,
    /// and makes puzzle title 0 viewable.
    /// </summary>
    public void setupGameHidden()
    {
        SetpuzzleMapContainerHiddenRecursive(true);
        puzzleBackgroundContainer.hiddenRecursive = true;
        
        Titles.comp.setPuzzleTitleViewable(0, true);
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = true;
        Info.comp.salepauseButton.lockedRecursive = true;
        Grid.comp.navButtonsContainer.hiddenRecursive = true;
        Grid.comp.SetgridContainerHiddenRecursive(true);
        Grid.comp.gridtouch.hiddenRecursive = true;
    }

    /// <summary>
    /// Shows the map icons without their background, sets the view mode to 1, enables grid touch
    /// and hides the play button. The top buttons stay locked while the pause buttons are unlocked.
    /// </summary>
    public void setupMapSelection()
    {
        FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
        Grid.comp.SetMapModeIconTextures();
        puzzleBackgroundContainer.hiddenRecursive = true;

        Grid.comp.setViewMode(1.0f, 1.0f);
        Grid.comp.gridtouch.hiddenRecursive = false;
        setStartMenuItemsHidden(true);
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = false;
        Info.comp.salepauseButton.lockedRecursive = false;

        // Uses the same ×9 placement as the play handler but leaves validGrids unchanged.
        Grid.comp.gridX = PlayerProgress.firstpuzzleX * 9;
        Grid.comp.gridY = PlayerProgress.firstpuzzleY * 9;
        Grid.comp.updateValidGrids();
        Titles.comp.updateGridTitles();

    }

    /// <summary>
    /// Handles both the popup dimming and the state transitions. A pending transition exists while
    /// fadeVal is below fadeDir. In that case fadeVal is set to fadeDir in the same call, so the
    /// setup for the new status runs at once rather than after a gradual fade.
    /// </summary>
    public void processFade()
    {
        Color col = new Color(0f, 0f, 0f, 1f);
	
        // An open popup that is not cancelling holds the overlay at 0.6 alpha and skips everything
        // below, so a pending transition waits until the popup closes.
        if (Popup.comp.doingPopup == true && Popup.comp.popupStatus!=Popup.popupstatus.CANCEL)
        {
            col.a = 0.6f;
            fadebackground.colour = col;
            fadebackground.hidden = false;
            return;
        }
        else
	    {
	        if (fadeVal < fadeDir)
	        {

                if (fadeDir == 2)
                {
                    fadeVal = 2;
                }
                else
                {
                    fadebackground.hidden = false;
                    fadeVal += Time.deltaTime * 2.5f;
                }
                // Whichever branch ran above, fadeVal now equals the target, so the transition
                // block below runs in this same call and the overlay is hidden.
                fadeVal = fadeDir;

                fadebackground.hidden = true;

				if (fadeVal >= fadeDir)
				{

                    // The target-2 path resets both values to 0. When the menu came from a popup,
                    // it also reopens the pause popup with the overlay at 0.75 alpha.
                    if (fadeVal == 2 && fadeDir == 2)
                    {
                        fadeVal = fadeDir = 0;
                        fadebackground.hidden = true;

                        if (Popup.comp.menuFromPopup == true)
                        {
                            Popup.comp.doingPopup = true;
                            Popup.comp.popupStatus = Popup.popupstatus.START;
                            Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
                            Popup.comp.includehelpbutton = true;
                            col.a = 0.75f;
                            fadebackground.colour = col;
                            fadebackground.hidden = false;
                        }
                    }
                    else
                    {
                        // Any other target restores the colour swatches, returns the headings bar
                        // to 0 and zeroes both fade values.
                        Grid.SetupColourSwatches();

                        Info.comp.MoveHeadingsBar(-0);

                        fadeVal = 1;
                        fadeDir = 0;
                        fadeVal = fadeDir = 0;
                    }


					// Runs for both targets, so the setup for Example.newGameStatus is applied
					// whether the target was 1 or 2.
					switch (Example.newGameStatus)
					{
                        case Example.START_MENU:
                            comp.setupStartMenu();

                            break;

                        case Example.MAP_SELECTION:

                            Grid.comp.logo.hidden = true;
                            Grid.comp.logoDravevia.hiddenRecursive = true;
                            Grid.comp.logoValterix.hiddenRecursive = true;
                            Grid.comp.logoFacebook.hiddenRecursive = true;
                            Grid.comp.logoTwitter.hiddenRecursive = true;
                            Grid.comp.likethistrythese.hiddenRecursive = true;
                            Grid.comp.PromoWBPC.hiddenRecursive = true;
                            Grid.comp.PromoWBWS.hiddenRecursive = true;
                            Grid.comp.PromoWBCW.hiddenRecursive = true;
                            Grid.comp.PromoWBJS.hiddenRecursive = true;
                            Grid.comp.PromoWBMJ.hiddenRecursive = true;
                            Grid.comp.PromoOCCW.hiddenRecursive = true;
                            Grid.comp.PromoWBST.hiddenRecursive = true;


                            Grid.comp.googleSignIn.hiddenRecursive = true;
                            Grid.comp.googleAchievements.hiddenRecursive = true;

                            comp.setupMapSelection();
                            
                            break;

                        case Example.PLAYING_GAME:
                            // A first-time player is shown the map with the logos hidden and is
                            // then put straight into puzzle mode.
                            if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
                            {
                                Grid.comp.logo.hidden = true;
                                Grid.comp.logoDravevia.hidden = true;
                                Grid.comp.logoValterix.hidden = true;
                                Grid.comp.logoFacebook.hiddenRecursive = true;
                                Grid.comp.logoTwitter.hiddenRecursive = true;


                                Grid.comp.googleSignIn.hiddenRecursive = true;
                                Grid.comp.googleAchievements.hiddenRecursive = true;
                                comp.setupMapSelection();
                                Grid.comp.SetPuzzleMode();

                            }
                            else
                            {
                                comp.setupGame();
                                if (Popup.comp.menuFromPopup == true)
                                {
                                    Popup.comp.menuFromPopup = false;
                                    Example.comp.updateTimeFlag = false;
                                }
                            }


                            break;



					}



					// The status is committed only after its setup has run.
					Example.gameStatus = Example.newGameStatus;

                    // menuArray acts as a history stack: each forward transition pushes its
                    // status, while a back-button transition pushes nothing.
                    if (backButtonPressed == true)
                    {
                        backButtonPressed = false;
                    }
                    else
                    {
                        Example.comp.menuArrayIndex++;
                        Example.comp.menuArray[Example.comp.menuArrayIndex] = Example.newGameStatus;
                    }

				}
			}
			else
			{
                // Also reached at rest, when both values are 0: fadeVal dips below 0, both are
                // reset to 0 and the overlay is hidden again.
                fadeVal -= Time.deltaTime * 2.5f;
				if(fadeVal<=fadeDir)
				{
                    fadeVal = fadeDir = 0;
					fadebackground.hidden=true;
				}
			}
	    }
	
	    // After any completed transition fadeVal is 0, so the overlay ends up fully transparent.
	    col.a = fadeVal;
 
        fadebackground.colour = col;
    }

    /// <summary>
    /// The flag is inverted because SetActive takes a visibility value, and it is applied to all
    /// 361 sprites. CreatePuzzleMap must have filled the array first.
    /// </summary>
    public void SetpuzzleMapContainerHiddenRecursive(bool flag)
    {
        bool flag2 = false;

        if (flag == false)
        {
            flag2 = true;
        }
       
        for (int i = 0; i < 19 * 19; i++)
        {
                puzzleMapIconSprites[i].gameObject.SetActive(flag2);
        }
    }
}
