using UnityEngine;
using Dravevia;

/// <summary>
/// The board: the 19x19 map of puzzles, the 9x9 puzzle view with its square selection, the HUD
/// boxes, the nav buttons and the start-screen logos and promo buttons.
/// </summary>
public class Grid : MonoBehaviour
{
	public struct Tile
	{
		public SuSprite textsprite;
		// 5 = wrong number just entered (set by Titles), 6 = its fade is running
		public int colstate;
	}

	public static Color hudtextcol;
	public static Color hudboxcolup;
	public static Color cluetextcol;
	public static Color entercol;
	public static Color entercoldown;
	public static Color entercoltext;
	public static Color popupbuttoncolup;
	public static Color popuptextcol;
	public static Color popuptextcol2;
	public static Color questpopupcol;

	public static bool flashProgress;
	public static bool flashVC;
	public static bool flashTokens;
	public static bool rateThisAppFlag;

	// Cell of the open puzzle's top-left square on the 171x171 sheet, so multiples of 9.
	public float gridX;
	public float gridY;
	// validGrids[0] is the open puzzle, row*19 + column on the map.
	public int[] validGrids = new int[1];
	// 0 = puzzle view, 1 = map view.
	public float viewMode;
	public float viewModeAim;
	public bool viewModeChangedFlag;
	public float mapzoomModeAim;
	public float mapzoomModeTimer;
	// The selected square, row*9 + column, or -1.
	public int starthighlightedLetter = -1;
	public int endhighlightedLetter = -1;
	public char answergiven;
	public int starsthisattempt = 3;
	public float TimeDoingNothing;
	public float HUDBoxOffset;
	public Vector2 currenttouchpos;
	public bool suppressChartboostThisTime = true;

	public NuiMultiPicture background;
	public NuiPicture logo;
	public NuiPicture logoValterix;
	public NuiPicture logoDravevia;
	public NuiButton logoFacebook;
	public NuiButton logoTwitter;
	public NuiText likethistrythese;
	public NuiButton PromoWBPC;
	public NuiButton PromoWBWS;
	public NuiButton PromoWBCW;
	public NuiButton PromoWBJS;
	public NuiButton PromoWBMJ;
	public NuiButton PromoOCCW;
	public NuiButton PromoWBST;
	public NuiButton googleSignIn;
	public NuiButton googleAchievements;

	public NuiContainer gridContainer;
	public NuiButton gridtouch;
	public NuiContainer navButtonsContainer;
	public NuiButton toggleButton;
	public NuiButton resetButton;
	public NuiPicture HudBar;
	public NuiButton Coinsbackground;
	public NuiButton Tokensbackground;
	public NuiButton progressbackground;
	public NuiFlowingText[] pencils = new NuiFlowingText[81];
	public Tile[] tile = new Tile[81];

	NuiPicture[] squares = new NuiPicture[81];
	NuiText[] digits = new NuiText[81];
	float[] fadetime = new float[81];
	int loadedpuzzle = -1;
	bool touched;
	Vector2 touchpos;

	const float GRIDY = 30f;
	static readonly int[] darkrgb = { 0x506f4f, 0x2e7cad, 0x4f596f, 0x8c3c3c, 0x5a4682 };
	static readonly int[] lightrgb = { 0xe0e0e0, 0xd2e6f4, 0xe4e2dc, 0xf4dcd2, 0xe6dcf0 };
	static readonly Color playercol = new Color(0.18f, 0.49f, 0.68f, 1f);
	static readonly Color selectcol = new Color(1f, 0.92f, 0.55f, 1f);
	static readonly Color greydown = new Color(0.8784314f, 0.8784314f, 0.8784314f, 1f);

	static Grid m_component = null;
	public static Grid comp { get { return m_component; } }

	void Awake()
	{
		m_component = this;
	}

	void Update()
	{
		if(CustomInput.touchCount > 0)
			TimeDoingNothing = 0f;

		// The HUD boxes a tutorial points at flash as Info flashes the pause button.
		int i = ((int)(Time.time * 32)) & 31;
		if(i > 15)
			i = 31 - i;
		float lightness = i / 24f + 0.33f;
		Color flashColour = new Color(lightness, lightness, lightness, 1f);
		Coinsbackground.upColour = flashVC ? flashColour : hudboxcolup;
		Tokensbackground.upColour = flashTokens ? flashColour : hudboxcolup;
		progressbackground.upColour = flashProgress ? flashColour : hudboxcolup;

		// Ask for a rating on the map once enough sections are done and the config's time has passed.
		if(!rateThisAppFlag && viewModeAim == 1f && Example.gameStatus != Example.START_MENU && !Popup.comp.doingPopup
			&& !Tutorials.comp.doingTutorial && Titles.comp.titleboxContainer.hidden && !PlayerProgress.GetNoMoreRateThisApp()
			&& Time.time >= PlayerProgress.ratethisapptimer
			&& PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.howmanysectionsbeforeratethisapp)
		{
			rateThisAppFlag = true;
			RateThisApp.Show();
		}
	}

	/// <summary>
	/// Fills the colours of the current visual style (0..4). Only statics: it runs before any Grid
	/// control exists.
	/// </summary>
	public static void SetupColourSwatches()
	{
		int style = PlayerProgress.Getvisualstyle();
		hudtextcol = cluetextcol = entercoltext = popuptextcol = Rgb(darkrgb[style]);
		hudboxcolup = entercoldown = questpopupcol = Rgb(lightrgb[style]);
		entercol = popupbuttoncolup = Color.white;
		popuptextcol2 = Rgb(0x2da834);
	}

	static Color Rgb(int rgb)
	{
		return new Color((rgb >> 16) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f, 1f);
	}

	public void Createbackground(NuiRoot root)
	{
		SetupColourSwatches();

		string[] backgrounds = { "Background_A.png", "Background_B.png", "Background_C.png", "Background_D.png", "Background_E.png" };
		background = NuiMultiPicture.Create("background", Example.comp.backgroundSolidRenderer, new Vector2(0f, 0f), backgrounds, 100);
		background.parent = root;

		logo = NuiPicture.Create("logo", Example.comp.mainBlendRenderer, new Vector2(0f, 160f), "Logo.png", 20);
		logo.parent = root;
		logoValterix = NuiPicture.Create("publisherlogo", Example.comp.mainBlendRenderer, new Vector2(0f, -380f), "Logo_Publisher.png", 20);
		logoValterix.parent = root;
		logoDravevia = NuiPicture.Create("developerlogo", Example.comp.mainBlendRenderer, new Vector2(0f, -380f), "Logo_Developer.png", 20);
		logoDravevia.parent = root;
		logoDravevia.hidden = true;

		logoFacebook = NuiButton.Create("facebookbutton", Example.comp.popupBlendRenderer, new Vector2(-150f, -350f), "Button_Facebook_An.png", "Button_Facebook_Ap.png", 8);
		logoFacebook.parent = root;
		logoFacebook.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FACEBOOK_LIKE);
			PlayerProgress.Setlikedonfacebook(1);
			Popup2.comp.OpenURL(TextHandler.GetString("SDfacebooklinkURLMess"));
			logoFacebook.hiddenRecursive = true;
		};
		logoTwitter = NuiButton.Create("twitterbutton", Example.comp.popupBlendRenderer, new Vector2(150f, -350f), "Button_Twitter_An.png", "Button_Twitter_Ap.png", 8);
		logoTwitter.parent = root;
		logoTwitter.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWITTER_FOLLOW);
			PlayerProgress.Setfollowedontwitter(1);
			Popup2.comp.OpenURL(TextHandler.GetString("SDtwitterURLMess"));
			logoTwitter.hiddenRecursive = true;
		};

		likethistrythese = NuiText.Create("likethistrythese", Example.comp.fontRenderer, new Vector2(0f, -300f), TextHandler.GetString("moregamesMess"), 0.5f, hudtextcol, 8);
		likethistrythese.parent = root;

		PromoWBPC = CreatePromo(root, "WBPC", Example.flurryEvent.FE_PICTURECROSS_CLICKED);
		PromoWBWS = CreatePromo(root, "WBWS", Example.flurryEvent.FE_WORDSEARCH_CLICKED);
		PromoWBCW = CreatePromo(root, "WBCW", Example.flurryEvent.FE_CROSSWORD_CLICKED);
		PromoWBJS = CreatePromo(root, "WBJS", Example.flurryEvent.FE_JIGSAW_CLICKED);
		PromoWBMJ = CreatePromo(root, "WBMJ", Example.flurryEvent.FE_MAHJONG_CLICKED);
		PromoOCCW = CreatePromo(root, "OCCW", Example.flurryEvent.FE_OCCW_CLICKED);
		PromoWBST = CreatePromo(root, "WBST", Example.flurryEvent.FE_SOLITAIRE_CLICKED);

		// FrontEnd keeps these two hidden.
		googleSignIn = NuiButton.Create("googlesignin", Example.comp.popupBlendRenderer, new Vector2(-150f, -250f), "Button_GameCircle_An.png", "Button_GameCircle_An.png", 8);
		googleSignIn.parent = root;
		googleSignIn.hiddenRecursive = true;
		googleAchievements = NuiButton.Create("googleachievements", Example.comp.popupBlendRenderer, new Vector2(150f, -250f), "Button_GameCircle_An.png", "Button_GameCircle_An.png", 8);
		googleAchievements.parent = root;
		googleAchievements.hiddenRecursive = true;
	}

	NuiButton CreatePromo(NuiRoot root, string code, Example.flurryEvent clicked)
	{
		NuiButton promo = NuiButton.Create("Promo" + code, Example.comp.mainBlendRenderer, new Vector2(0f, -2000f), "Promo_" + code + ".png", "Promo_" + code + ".png", 8);
		promo.parent = root;
		promo.downColour = greydown;
		promo.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			Example.comp.setUpFlurryAnalyticsEvent(clicked);
			Popup2.comp.OpenURL(TextHandler.GetString("SDpromo" + code + "URLMess"));
		};
		return promo;
	}

	public void CreateGrid(Camera referenceCamera, NuiRoot root, NuiControlRenderer fontRenderer)
	{
		// On screens taller than 2:3 the HUD moves up to the real top edge.
		HUDBoxOffset = referenceCamera.orthographicSize - Example.comp.realorthographicSize;

		gridContainer = NuiContainer.Create("gridContainer", new Vector2(0f, 0f));
		gridContainer.parent = root;
		NuiPicture board = NuiPicture.Create("gridbackground", Example.comp.gridBlendRenderer, new Vector2(0f, GRIDY), "GridBackground.png", 16);
		board.parent = gridContainer;

		SuSprite template = SpriteExample.instance.MainAtlasSpriteToClone;
		for(int s = 0; s < 81; s++)
		{
			float x = SquareX(s);
			float y = SquareY(s);
			squares[s] = NuiPicture.Create("square" + s, Example.comp.gridBlendRenderer, new Vector2(x, y), "GridSquare.png", 15);
			squares[s].parent = gridContainer;
			// The number is drawn by the sprite Titles writes its glyph into, and also kept as text so the screen lists it.
			digits[s] = NuiText.Create("digit" + s, Example.comp.gridFontRenderer, new Vector2(x, y + 26f), string.Empty, 0.55f, cluetextcol, 14);
			digits[s].parent = gridContainer;
			pencils[s] = NuiFlowingText.Create("pencil" + s, Example.comp.gridFontRenderer, new Vector2(x, y + 30f), 60, string.Empty, 0.2f, hudtextcol, 14);
			pencils[s].parent = gridContainer;
			pencils[s].lineSpacingScale = 0.9f;
			tile[s].textsprite = Instantiate(template);
			tile[s].textsprite.name = "digitsprite" + s;
			tile[s].textsprite.transform.parent = template.transform.parent;
			tile[s].textsprite.transform.localPosition = new Vector3(x, y, 0f);
			SetNumber(s, ' ');
		}
		SetgridContainerHiddenRecursive(true);

		// Catches the taps on the map and on the grid; popups and tutorials disable it.
		gridtouch = NuiButton.Create("gridtouch", Example.comp.gridBlendRenderer, new Vector2(0f, 3f), "GridTouch.png", "GridTouch.png", 30);
		gridtouch.parent = root;
		gridtouch.upColour = gridtouch.downColour = new Color(1f, 1f, 1f, 0f);
		gridtouch.hiddenRecursive = true;
		gridtouch.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			touched = true;
			touchpos = new Vector2(touch.position.x * TouchBox.orthoSize.x / 2, touch.position.y * TouchBox.orthoSize.y / 2);
		};

		navButtonsContainer = NuiContainer.Create("navButtonsContainer", new Vector2(0f, -440f));
		navButtonsContainer.parent = root;
		toggleButton = CreateButton("togglebutton", new Vector2(-60f, 0f), "Button_D.png", 10);
		toggleButton.parent = navButtonsContainer;
		NuiPicture icon = NuiPicture.Create("togglebuttonicon", Example.comp.mainBlendRenderer, new Vector2(0f, 0f), "Icon_Map.png", 9);
		icon.parent = toggleButton;
		toggleButton.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("whoosh");
			if(viewModeAim == 0f)
				SetMapMode();
			else
				SetPuzzleMode();
		};
		resetButton = CreateButton("resetbutton", new Vector2(60f, 0f), "Button_D.png", 10);
		resetButton.parent = navButtonsContainer;
		icon = NuiPicture.Create("resetbuttonicon", Example.comp.mainBlendRenderer, new Vector2(0f, 0f), "Icon_Reset.png", 9);
		icon.parent = resetButton;
		resetButton.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			ResetPuzzle();
		};
		navButtonsContainer.hiddenRecursive = true;

		// Info.MoveHeadingsBar places the bar; the boxes sit behind Info's texts.
		HudBar = NuiPicture.Create("hudbar", Example.comp.mainBlendRenderer, new Vector2(0f, 0f), "Hud_Bar.png", 12);
		HudBar.parent = root;
		Coinsbackground = CreateButton("coinsbutton", new Vector2(-252f, -25f), "Hud_Box.png", 11);
		Coinsbackground.parent = HudBar;
		Coinsbackground.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COIN_HUD_ICON_CLICKED);
			Popup.comp.QueueAPopup(Popup.popupid.STORE_COINS, false);
		};
		Tokensbackground = CreateButton("tokensbutton", new Vector2(-84f, -25f), "Hud_Box.png", 11);
		Tokensbackground.parent = HudBar;
		Tokensbackground.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKEN_HUD_ICON_CLICKED);
			Popup.comp.QueueAPopup(Popup.popupid.STORE_TOKENS, false);
		};
		progressbackground = CreateButton("progressbutton", new Vector2(84f, -25f), "Hud_Box.png", 11);
		progressbackground.parent = HudBar;
		progressbackground.onTouchEnded += delegate(NuiButton button, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			PlayerProgress.Settouchedprogressbutton();
			Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PROGRESS_BUTTON, -120.0f);
			Popup.comp.QueueAPopup(Popup.popupid.PROFILE_MENU, false);
		};

		RateThisApp.Create(root);
		AdjustVisualStyle();
	}

	NuiButton CreateButton(string name, Vector2 position, string texture, float depth)
	{
		NuiButton button = NuiButton.Create(name, Example.comp.mainBlendRenderer, position, texture, texture, depth);
		button.upColour = hudboxcolup;
		button.downColour = greydown;
		return button;
	}

	public void AdjustVisualStyle()
	{
		background.textureIndex = PlayerProgress.Getvisualstyle();
		likethistrythese.colour = hudtextcol;
		resetButton.upColour = hudboxcolup;
		Titles.comp.puzzleTitle.label.colour = cluetextcol;
		for(int h = 0; h < 9; h++)
		{
			Titles.comp.answertile[h].answerbutton.upColour = entercol;
			Titles.comp.answertile[h].answerbutton.downColour = entercoldown;
			Titles.comp.answertile[h].label.colour = entercoltext;
		}
	}

	/// <summary>
	/// Shows which of pen and pencil is in use.
	/// </summary>
	public void setPenPencilColours()
	{
		bool pen = PlayerProgress.GetPenOrPencil();
		Info.comp.PenButton.upColour = pen ? Color.white : Color.grey;
		Info.comp.PencilButton.upColour = pen ? Color.grey : Color.white;
	}

	float SquareX(int s)
	{
		int column = s % 9;
		return (column - 4) * 64f + (column / 3 - 1) * 4f;
	}

	float SquareY(int s)
	{
		int row = s / 9;
		return GRIDY - (row - 4) * 64f - (row / 3 - 1) * 4f;
	}

	// The square under a root-space point, or -1.
	int SquareAt(Vector2 point)
	{
		for(int s = 0; s < 81; s++)
		{
			float dx = point.x - SquareX(s);
			float dy = point.y - SquareY(s);
			if(dx > -34f && dx < 34f && dy > -34f && dy < 34f)
				return s;
		}
		return -1;
	}

	// The sheet cell of square s of the open puzzle.
	int CellOf(int s)
	{
		return ((int)gridY + s / 9) * 171 + (int)gridX + s % 9;
	}

	// Writes a number (' ' for none) into the square's glyph sprite and its text.
	void SetNumber(int s, char number)
	{
		SuSprite sprite = tile[s].textsprite;
		sprite.size = Vector2.zero;
		digits[s].text = string.Empty;
		if(number != ' ')
		{
			FontSheet.Char glyph = SpriteExample.instance.fontSheetAsset.theFontSheet.GetChar(number);
			sprite.minUV = glyph.uvMin;
			sprite.maxUV = glyph.uvMax;
			sprite.size = new Vector2(glyph.width, glyph.height);
			digits[s].text = number.ToString();
		}
		sprite.UpdateMeshUVs();
		sprite.UpdateMeshVertices();
	}

	public void updateValidGrids()
	{
		validGrids[0] = ((int)gridY / 9) * 19 + (int)gridX / 9;
	}

	/// <summary>
	/// Loads the open puzzle: its answers, on first opening its saved pencil marks, and shows its
	/// solved numbers and the pencil marks of the open squares.
	/// </summary>
	public void getGridLetters()
	{
		TextDataCreator.comp.MakeASinglePuzzle((int)gridX / 9, (int)gridY / 9);
		if(loadedpuzzle != validGrids[0])
		{
			loadedpuzzle = validGrids[0];
			PlayerProgress.whichgridtosave = loadedpuzzle;
			PlayerProgress.DecodeBitWisePencilMarks();
		}
		// The saved stars are the running attempt; a replay starts its own at 3 in setWordsForTT.
		if(Example.comp.TTStatus == 0)
			starsthisattempt = PlayerProgress.GetStars(validGrids[0]);

		for(int s = 0; s < 81; s++)
		{
			int cell = CellOf(s);
			if(PlayerProgress.GetSolvedGridStatus(cell) != 0)
			{
				SetNumber(s, TextDataCreator.comp.getNumberAnswer(cell));
				digits[s].colour = TextDataCreator.comp.getAnswer(cell) <= '9' ? cluetextcol : playercol;
				pencils[s].text = string.Empty;
			}
			else if(tile[s].colstate < 5)
			{
				SetNumber(s, ' ');
				pencils[s].text = PlayerProgress.GetPencilMarksString(s % 9, s / 9);
			}
		}
	}

	/// <summary>
	/// Starts a replay of the open puzzle: only the givens count as solved. Safe to call twice.
	/// </summary>
	public void setWordsForTT()
	{
		for(int s = 0; s < 81; s++)
			Example.tempSolvedStatus[s] = 0;
		starsthisattempt = 3;
		starthighlightedLetter = endhighlightedLetter = -1;
	}

	// Clears the player's numbers, pencil marks and stars of an unfinished puzzle.
	void ResetPuzzle()
	{
		if(Example.comp.TTStatus != 0 || PlayerProgress.GetStatusOfThisPuzzle(validGrids[0]) == (int)PlayerProgress.statusType.SOLVEDIT)
			return;
		for(int s = 0; s < 81; s++)
		{
			if(TextDataCreator.comp.getAnswer(CellOf(s)) > '9')
				PlayerProgress.SetSolvedGridStatus(CellOf(s), (char)0, true);
		}
		System.Array.Clear(PlayerProgress.PencilMarks, 0, PlayerProgress.PencilMarks.Length);
		PlayerProgress.SetStars(validGrids[0], 3);
		PlayerProgress.SaveAnIndividualPuzzle((int)gridX, (int)gridY);
		SetGridFullView();
		getGridLetters();
	}

	public void SetPuzzleMode()
	{
		viewModeAim = 0f;
		starthighlightedLetter = endhighlightedLetter = -1;
		updateValidGrids();
		getGridLetters();
		// Square selection runs only in PLAYING_GAME, which nothing else enters from the map.
		Example.gameStatus = Example.PLAYING_GAME;
		Example.comp.updateTimeFlag = true;
	}

	public void SetMapMode()
	{
		viewModeAim = 1f;
		starthighlightedLetter = endhighlightedLetter = -1;
		Example.comp.updateTimeFlag = false;
		// After a genuine reward the interstitial may show.
		if(!suppressChartboostThisTime && PlayerProgress.GetNoAdverts() == 0 && InterstitialCascade.instance.IsAnInterstitialAdAvailable())
			Popup.comp.QueueAPopup(Popup.popupid.SHOWING_CHARTBOOST, false);
		suppressChartboostThisTime = true;
	}

	public void setViewMode(float viewMode, float viewModeAim)
	{
		this.viewMode = viewMode;
		this.viewModeAim = viewModeAim;
		viewModeChangedFlag = true;
	}

	/// <summary>
	/// Switches at once to the aimed view and lays it out.
	/// </summary>
	public void DealWithToggleViewMode()
	{
		if(viewMode == viewModeAim && !viewModeChangedFlag)
			return;
		viewMode = viewModeAim;
		viewModeChangedFlag = false;

		bool map = viewMode == 1f;
		FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(!map);
		FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = map;
		SetgridContainerHiddenRecursive(map);
		if(map)
		{
			navButtonsContainer.hiddenRecursive = true;
			SetMapModeIconTextures();
		}
		// Also hides the answer tiles, and in puzzle view brings on the nav buttons.
		Titles.comp.updateGridTitles();
	}

	public void SetGridFullView()
	{
		starthighlightedLetter = endhighlightedLetter = -1;
		Titles.comp.SwitchOffAnswerTiles();
	}

	public void SetgridContainerHiddenRecursive(bool hidden)
	{
		gridContainer.hiddenRecursive = hidden;
		for(int s = 0; s < 81; s++)
			tile[s].textsprite.gameObject.SetActive(!hidden);
	}

	/// <summary>
	/// Gives each map icon the state of its puzzle: completed, or its difficulty locked, open or played.
	/// </summary>
	public void SetMapModeIconTextures()
	{
		FrontEnd frontEnd = FrontEnd.comp;
		for(int p = 0; p < PlayerProgress.MAXMINIPUZZLES; p++)
		{
			int status = PlayerProgress.GetStatusOfThisPuzzle(p);
			int k = 0;
			if(status != (int)PlayerProgress.statusType.SOLVEDIT)
			{
				k = 1 + 3 * TextDataCreator.comp.getDifficulty(p);
				if(!PlayerProgress.IsThisPuzzleLocked(p))
					k += status == (int)PlayerProgress.statusType.STARTED ? 2 : 1;
			}
			SuSprite icon = frontEnd.puzzleMapIconSprites[p];
			icon.size = frontEnd.puzzleMapIconSpritesSize[k];
			icon.minUV = frontEnd.puzzleMapIconSpritesminUV[k];
			icon.maxUV = frontEnd.puzzleMapIconSpritesmaxUV[k];
			icon.UpdateMeshUVs();
			icon.UpdateMeshVertices();
		}
	}

	/// <summary>
	/// Takes a tap on the map: a locked puzzle offers itself for tokens, an open one shows its title box.
	/// </summary>
	public void ScrollAroundGrid(NuiControlRenderer fontRenderer)
	{
		if(!touched || viewMode != 1f)
			return;
		touched = false;
		if(!Titles.comp.titleboxContainer.hidden || Popup.comp.doingPopup)
			return;

		// Icons are 34.7 apart from (-314, 317.3), as FrontEnd lays them out.
		float fx = (touchpos.x + 314f) / 34.7f + 0.5f;
		float fy = (317.3f - touchpos.y) / 34.7f + 0.5f;
		if(fx < 0f || fx >= 19f || fy < 0f || fy >= 19f)
			return;
		Sfx.instance.Play("select");
		gridX = (int)fx * 9;
		gridY = (int)fy * 9;
		updateValidGrids();
		if(PlayerProgress.IsThisPuzzleLocked(validGrids[0]))
		{
			Popup.comp.QueueAPopup(Popup.popupid.SECTION_LOCKED, false);
			return;
		}
		getGridLetters();
		int status = PlayerProgress.GetStatusOfThisPuzzle(validGrids[0]);
		int cost = 0;
		if(status == (int)PlayerProgress.statusType.SOLVEDIT)
			cost = PlayerProgress.getcostpertimedchallenge();
		float aimy = touchpos.y;
		if(aimy > 170f)
			aimy = 170f;
		if(aimy < -170f)
			aimy = -170f;
		Tutorials.lessonStatus[1] = 1;
		Titles.comp.SwitchOnTitleBox(status, 81, cost, false, 0f, aimy);
	}

	/// <summary>
	/// Takes a tap in puzzle view: an open square is selected and the number tiles come on; anything
	/// else clears the selection.
	/// </summary>
	public void HighlightTouchedSquareInGrid()
	{
		if(touched && viewMode == 0f)
		{
			int s = SquareAt(touchpos);
			if(s != -1 && PlayerProgress.GetSolvedGridStatus(CellOf(s)) == 0)
			{
				starthighlightedLetter = endhighlightedLetter = s;
				currenttouchpos = new Vector2(SquareX(s), SquareY(s));
				Titles.comp.bringOnAnswerTiles(true);
				setPenPencilColours();
			}
			else
			{
				SetGridFullView();
			}
		}
		touched = false;
	}

	/// <summary>
	/// Colours the squares (selected, its row, column and box) and runs the fade of a wrong number.
	/// </summary>
	public void UpdateMeshForGridText()
	{
		int sel = starthighlightedLetter;
		for(int s = 0; s < 81; s++)
		{
			Color col = Color.white;
			if(tile[s].colstate == 5)
			{
				tile[s].colstate = 6;
				fadetime[s] = 1f;
				digits[s].text = answergiven.ToString();
				digits[s].colour = Color.red;
			}
			if(tile[s].colstate == 6)
			{
				fadetime[s] -= Time.deltaTime;
				float f = fadetime[s] > 0f ? 0.6f * fadetime[s] : 0f;
				col = new Color(1f, 1f - f, 1f - f, 1f);
				if(fadetime[s] <= 0f)
				{
					tile[s].colstate = 0;
					SetNumber(s, ' ');
					pencils[s].text = PlayerProgress.GetPencilMarksString(s % 9, s / 9);
					pencils[s].hiddenRecursive = viewMode != 0f;
				}
			}
			else if(s == sel)
			{
				col = selectcol;
			}
			else if(sel != -1 && (s / 9 == sel / 9 || s % 9 == sel % 9 || (s / 27 == sel / 27 && s % 9 / 3 == sel % 9 / 3)))
			{
				col = hudboxcolup;
			}
			squares[s].colour = col;
		}
	}

	public void startNavButtons(bool on)
	{
		navButtonsContainer.hiddenRecursive = !on;
		if(ConfigHandler.GetInt("ResetAvailable") != 1)
			resetButton.hiddenRecursive = resetButton.disabled = true;
	}
}
