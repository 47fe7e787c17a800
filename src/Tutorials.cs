/*
 * Runs a queue of one-at-a-time tutorial popups and a small pool of coin and token sprites that
 * fly up to the HUD counters. LookToSeeIfATutorialShouldBeStarted advances per-lesson timers held
 * in static arrays and pushes tutorial ids into a fixed FIFO through QueueATutorial.
 * processTutorial takes the head of that queue and steps it through PRESTART, START,
 * WAITING_FOR_INPUT and DISMISS_POPUP; the X button handler processXButtonPress is what moves it
 * to DISMISS_POPUP. While a tutorial shows, control groups are disabled and recorded in
 * disabledButtonsArray so restoreDisabledButtons can re-enable them. CreateTutorial builds the
 * widgets and coin sprites and must run before processTutorial or GenerateACoin; Update animates
 * the coins through ControlCoins.
 */
using UnityEngine;

using P31.ThinMonoBehaviour;

public class Tutorials : MonoBehaviour
{
	/// <summary>
	/// Codes written into disabledButtonsArray, one per group of controls; restoreDisabledButtons
	/// switches on them to re-enable that group.
	/// </summary>
	public const int TOP_BUTTONS_DISABLED = 0;
	public const int NAV_BUTTONS_DISABLED = 1;
	public const int GRID_DISABLED = 2;
    
	/// <summary>
	/// Added to the container's starting Y in CreateTutorial, giving -60 + -50 = -110.
	/// </summary>
	private const int TUTORIAL_BUTTON_Y = -50;

	private const int MAX_DISABLED_BUTTONS = 50;
	private const int MAX_LESSONS = 20;
	/// <summary>
	/// Capacity of tutorialQueue; a slot holding tutorialid.NONE counts as empty.
	/// </summary>
	private const int MAX_TUTORIALS_IN_QUEUE = 10;
	private const int MAX_FLYING_COINS = 10;


	public NuiPicture tutorialbackground;
	public NuiContainer tutorialContainer;
	NuiFlowingText tutorialtext1;
	NuiText tutorialTitle;


	NuiButton xButton;


	/// <summary>
	/// Set when an id is taken off the queue and cleared on dismissal or when the title box is
	/// showing; while false, processTutorial only scans and dequeues.
	/// </summary>
	public bool doingTutorial;

	public tutorialstatus tutorialStatus;
	/// <summary>
	/// Reset to -1 at PRESTART and START, and set to 255 by processXButtonPress.
	/// </summary>
	public int buttonPress;
	
	public bool menuFromTutorial;

	public enum tutorialstatus
	{
		PRESTART,
		START,
		WAITING_FOR_INPUT,
		DISMISS_POPUP					//back to game or frontend
	}
	
	/// <summary>
	/// NONE marks an empty queue slot. The other values have ordinals 1 to 8, and these match the
	/// lesson array indices used below: for example, 5 is BUY_COINS and 7 is ONLY_LOCKED_SECTIONS1.
	/// </summary>
	public enum tutorialid
	{
		NONE,
		MAP_VIEW_NAVIGATION,
		WIN_COINS1,
		PAUSE_BUTTON,
		PROGRESS_BUTTON,
		BUY_COINS,
		OPENED_NEW_SECTIONS,
		ONLY_LOCKED_SECTIONS1,
		ONLY_LOCKED_SECTIONS2
	}

	public tutorialid tutorialID;
	
    public int[] disabledButtonsArray = new int[MAX_DISABLED_BUTTONS];	//store which buttons have been disabled, to reenable them
	/// <summary>
	/// Count of valid entries in disabledButtonsArray. DisableLotsOfButtons resets it to 0 and then
	/// writes three entries, so it is 3 after each call.
	/// </summary>
	public int disabledButtonsArrayIndex;

	/// <summary>
	/// Per-lesson state, indexed by tutorialid ordinal, static and zeroed by CreateTutorial. A
	/// lesson is only considered while its lessonStatus entry is 0.
	/// </summary>
	public static int[] lessonStatus = new int[MAX_LESSONS];
	/// <summary>
	/// Meaning varies by lesson: a stage number for 2 and 7, a repeat counter for 5, a bit flag for
	/// 6, or an extra delay in seconds for 3 and 4.
	/// </summary>
	public static int[] lessonUserData = new int[MAX_LESSONS];
	/// <summary>
	/// Seconds per lesson, counting up for most lessons and down for lesson 7.
	/// </summary>
	public static float[] lessonTimer = new float[MAX_LESSONS];

	/// <summary>
	/// Slot 0 is shown next; QueueATutorial fills the first empty slot and processTutorial shifts
	/// the rest down.
	/// </summary>
	public static tutorialid[] tutorialQueue = new tutorialid[MAX_TUTORIALS_IN_QUEUE];

	/// <summary>
	/// Chosen by processXButtonPress from the view mode, copied into Example.comp.updateTimeFlag
	/// when the tutorial closes, then cleared; game time updates stay off from dequeue until then.
	/// </summary>
	public bool restartTimerFlag;

	//these are for the little coins & tokens which fly up to the counter

	public static coinSprite[] coins = new coinSprite[MAX_FLYING_COINS];

	
	/// <summary>
	/// state 0 marks a free slot and 1 a flying sprite; type 0 flies to the coins counter and 1 to
	/// the tokens counter, and type is also the sprite's texture index; delay is seconds hidden
	/// before flying.
	/// </summary>
	public struct coinSprite
	{
		public float timer;
		public float timelength;
		public float delay;
		public int state;
		public int type;		
		public float initialx;
		public float initialy;
		public NuiMultiPicture sprite;
	}

	
	/// <summary>
	/// Set by Awake, so the most recently awakened instance is the one every caller reaches.
	/// </summary>
	private static Tutorials m_component = null;
	public static Tutorials comp {
		get {
			return m_component;
		}
	}
	
	/// <summary>
	/// The queue is static, so clearing it here empties it for the whole program.
	/// </summary>
	void Awake()
	{
		m_component = this;
		
		for(int i = 0; i < MAX_TUTORIALS_IN_QUEUE; i++)
		{
			tutorialQueue[i] = tutorialid.NONE;
		}
		
	}
    
	float tutorialTimer;
	float scanForTutorialTimer;

	// Use this for initialization
	void Start()
	{
		scanForTutorialTimer = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Only the coins are driven here; processTutorial has to be called from elsewhere.
		ControlCoins ();



	}
    

	/// <summary>
	/// Both take Grid.popuptextcol in CreateTutorial; textCol is reapplied to the text at each
	/// START.
	/// </summary>
	Color textCol, headingCol;


	/// <summary>
	/// Does one step of the tutorial state machine per call. When no tutorial is running, it scans
	/// and dequeues; a popup hides the tutorial without changing its state, and a visible title box
	/// cancels it.
	/// </summary>
	public void processTutorial()
	{
		Color blah = Color.white;

		blah.r = 0.5f;
		blah.b = 0.5f;

		// After a dequeue the method returns, so PRESTART runs on the following call.
		if (!comp.doingTutorial)
		{
			LookToSeeIfATutorialShouldBeStarted ();

			if (tutorialQueue[0] != tutorialid.NONE)
			{
				comp.doingTutorial = true;
				comp.tutorialStatus = tutorialstatus.PRESTART;
				comp.tutorialID = tutorialQueue[0];
				// Starts off to the right at x 600; WAITING_FOR_INPUT slides it in to x 60.
				tutorialContainer.localPositionX = 600f;
				Example.comp.updateTimeFlag = false;
				
				//shuffle down everything on the queue
				for(int i = 1; i < MAX_TUTORIALS_IN_QUEUE; i++)
				{
					tutorialQueue[i - 1] = tutorialQueue[i];
				}
				// Example: [A, B, NONE, …] becomes [B, NONE, NONE, …].
				tutorialQueue[MAX_TUTORIALS_IN_QUEUE - 1] = tutorialid.NONE;

			}
			return;
		}
        
		if (Popup.comp.doingPopup)	//no tutorial if there's a popup on the foreground
		{
			// State is kept, so the tutorial reappears where it was once the popup closes.
			tutorialContainer.hiddenRecursive = true;
			return;
		}

		if (!Titles.comp.titleboxContainer.hidden)	//no tutorial if we're trying to leave a game
		{
			// Same teardown as DISMISS_POPUP; the tutorial is dropped rather than requeued.
			restoreDisabledButtons();
			tutorialContainer.hiddenRecursive = true;
			FrontEnd.comp.fadebackground.hidden = true;
			doingTutorial = false;
			tutorialStatus = tutorialstatus.START;
			Example.comp.updateTimeFlag = restartTimerFlag;
			restartTimerFlag = false;
			return;
		}


		tutorialContainer.hiddenRecursive = false;

		switch (tutorialStatus)
		{
			case tutorialstatus.PRESTART:
				// PRESTART disables controls and plays a sound, then hands over to START on the
				// next call.
				buttonPress = -1;
				disabledButtonsArrayIndex = 0;
				DisableLotsOfButtons();
				
				comp.tutorialStatus = tutorialstatus.START;

				Sfx.instance.Play("whoosh");
				break;

			case tutorialstatus.START:
				tutorialTimer = 0f;
				tutorialContainer.hiddenRecursive = false;
				
				// Every id that can be dequeued has a case below calling DisableLotsOfButtons,
				// which refills the three entries; without that call restoreDisabledButtons would
				// re-enable nothing.
				disabledButtonsArrayIndex = 0;
				buttonPress = -1;
				tutorialStatus = tutorialstatus.WAITING_FOR_INPUT;

				tutorialTitle.hidden = false;
                // Every tutorial uses the same title; only the body text differs by id.
                tutorialTitle.text = Dravevia.TextHandler.GetString("tutorialtext8Mess"); 
				tutorialtext1.hiddenRecursive = true;
			
				// Overrides the 0.475 scale given at creation.
				Vector2 scalevec = new Vector2(0.5f, 0.5f);
				tutorialtext1.scale = scalevec;
				tutorialtext1.colour = textCol;
				tutorialtext1.localPositionY = 68f;

				switch (tutorialID)
				{
			    case tutorialid.MAP_VIEW_NAVIGATION:
				    DisableLotsOfButtons();
				    // TurnOffEverything hides the body text, so each case unhides it before
				    // setting its own string.
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("SDtutorialtext6Mess");
					break;
					
                case tutorialid.WIN_COINS1:
				    DisableLotsOfButtons();
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("SDtutorialtext9Mess");
					break;
					
					
			    case tutorialid.PAUSE_BUTTON:
				    DisableLotsOfButtons();
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext13Mess");
					break;	
					
					
			    case tutorialid.PROGRESS_BUTTON:
				    DisableLotsOfButtons();
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext14Mess");
					break;	
					
			    case tutorialid.BUY_COINS:
				    DisableLotsOfButtons();
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext15Mess");
					break;	
					
			    case tutorialid.OPENED_NEW_SECTIONS:
				    DisableLotsOfButtons();
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext18Mess");

					break;			
					
			    case tutorialid.ONLY_LOCKED_SECTIONS1:
				    DisableLotsOfButtons();
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext19Mess");
					break;		
					
			    case tutorialid.ONLY_LOCKED_SECTIONS2:
				    DisableLotsOfButtons();
				    TurnOffEverything();

				    tutorialtext1.hidden = false;
				    tutorialtext1.text = Dravevia.TextHandler.GetString("tutorialtext20Mess");
					break;		
				}

			
				break;

			case tutorialstatus.WAITING_FOR_INPUT:	//this is effectively a pseudo pause screen... so must update the time
			    
			    tutorialTimer += Time.deltaTime;			
			    
			    // Eases toward x 60 by a quarter of the remaining distance per call, at least 2
			    // units, clamped at 60. From 600: 600-135=465, then 465-101.25=363.75; near the
			    // end, 64 moves by 2 to 62, then 60. The step is per call, not scaled by
			    // deltaTime.
			    float interpolate = tutorialContainer.localPositionX;
			    float diff = (interpolate - 60f)/ 4f;
			    
			    
			    if(diff < 2f)
			    {
				    diff = 2f;
			    }
			    
			    interpolate -= diff;

			    if(interpolate < 60f)
			    {
				    interpolate = 60f;
			    }
			    
			    tutorialContainer.localPositionX = interpolate;
			    
			    
				// Flash flags are set again on every waiting call; processXButtonPress clears the
				// ones for its id.
				switch (tutorialID)
				{
			    case tutorialid.MAP_VIEW_NAVIGATION:
					break;
                    
			    case tutorialid.WIN_COINS1:
					break;
                    
			    case tutorialid.PAUSE_BUTTON:
				    Info.flashPause = true;
					break;
			    case tutorialid.PROGRESS_BUTTON:
				    Grid.flashProgress = true;
					break;

			    case tutorialid.BUY_COINS:
				    Grid.flashVC = true;
				    Grid.flashTokens = true;
					break;
					
			    case tutorialid.OPENED_NEW_SECTIONS:
					break;			
					
			    case tutorialid.ONLY_LOCKED_SECTIONS1:
				    Grid.flashTokens = true;
					break;			
					
				}
				break;

			case tutorialstatus.DISMISS_POPUP:
				// The next dequeue sets PRESTART anyway, so START here is only a resting value.
				restoreDisabledButtons();
				tutorialContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				doingTutorial = false;
				tutorialStatus = tutorialstatus.START;
				Example.comp.updateTimeFlag = restartTimerFlag;
				restartTimerFlag = false;
				break;
		}
	}
	
	/// <summary>
	/// Casts the id to int, so it addresses the same lesson slot that
	/// LookToSeeIfATutorialShouldBeStarted uses for that tutorial.
	/// </summary>
	public void SetALessonsTimer(Tutorials.tutorialid lesson, float num)
	{
		lessonTimer[(int)lesson] = num;

	}
	
	
	/// <summary>
	/// Only called from processTutorial when no tutorial is running, so lesson timers pause while
	/// one is showing. It returns early during a popup, when TTStatus is positive, or while a
	/// letter is highlighted in view mode 0.
	/// </summary>
	private void LookToSeeIfATutorialShouldBeStarted()
	{
		if (Popup.comp.doingPopup)
			return;

		if (Example.comp.TTStatus > 0)
			return;
        
		if (Grid.comp.viewModeAim == 0f && Grid.comp.starthighlightedLetter != -1)
			return;
        
		
		scanForTutorialTimer += Time.deltaTime;

		if(Example.gameStatus == Example.PLAYING_GAME && Grid.comp.viewModeAim == 0f && Grid.comp.starthighlightedLetter == -1)
		{
			// Lesson 2 fires only when its user data is 1; queuing moves it to 2, so it fires once
			// per arming.
			if(lessonStatus[2] == 0 && lessonUserData[2] == 1)
			{
			    lessonTimer[2] += Time.deltaTime;

				float timer = 0.5f;
	
				// Requires half a second in play and fewer than 20 total coins won.
				if(lessonTimer[2] > timer && PlayerProgress.GetTotalCoinsWon() < 20)
				{
					QueueATutorial(tutorialid.WIN_COINS1);
					
				    lessonUserData[2] = 2;
				    lessonTimer[2] = 0f;				
				}

			}
			
			// Threshold is 2.5 + 600 × count, with count capped at 3: 2.5 s, then 602.5, 1202.5,
			// and 1802.5 thereafter, each also needing more than 5 s of idleness.
			if (PlayerProgress.GetCoins() < PlayerProgress.getcostperbin())
			{
			    if(lessonStatus[5] == 0)
			    {
			    	lessonTimer[5] += Time.deltaTime;
			    
			    	float timer = 2.5f + (lessonUserData[5] * 600f);
			    
			    	if(lessonTimer[5] > timer && Grid.comp.TimeDoingNothing > 5f)
			    	{
			    		QueueATutorial(tutorialid.BUY_COINS);
			    	
			    		lessonUserData[5] ++;
			    	
			    		if(lessonUserData[5] > 3)
			    		{
			    			lessonUserData[5] = 3;
			    		}
			    	
			    		lessonTimer[5] = 0f;
			    	}
			    }
			}
			else
			{
			    // Once the player can afford a bin, the repeat count resets, so the next shortage
			    // starts again from 2.5 s.
			    lessonUserData[5] = 0;
			}
		}
		
		// Map lessons run on the map selection screen or in view mode 1 during play.
		if(Example.gameStatus == Example.MAP_SELECTION  || (Example.gameStatus == Example.PLAYING_GAME && Grid.comp.viewModeAim == 1f))
		{
		    //opened new sections
			if(lessonStatus[6] == 0 && PlayerProgress.HasPlayerBeatenFirstPuzzle() && !PlayerProgress.AreFirstNewPuzzlesOpen() && (lessonUserData[6] & 0x02) == 0)
			{
				QueueATutorial(tutorialid.OPENED_NEW_SECTIONS);

				lessonUserData[6] = lessonUserData[6] | 0x02;
			    lessonTimer[6] = 0f;	
					

				// Opens puzzles around the first one on a grid 19 wide, indexed y*19+x. For first
				// puzzle (5,3), index 62: ≥2 opens 63 and 61, ≥4 adds 43 and 81, and ≥8 adds 82,
				// 42, 80 and 44.
				int iOpenedPuzzles = Dravevia.ConfigHandler.GetInt ("InitialOpenedPuzzles");
					
				if(iOpenedPuzzles >= 2)
				{
					PlayerProgress.OpenMiniPuzzle(PlayerProgress.firstpuzzleY * 19 + PlayerProgress.firstpuzzleX + 1);
					PlayerProgress.OpenMiniPuzzle(PlayerProgress.firstpuzzleY * 19 + PlayerProgress.firstpuzzleX - 1);
				}
				if(iOpenedPuzzles >= 4)
				{
					PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY - 1) * 19 + PlayerProgress.firstpuzzleX);
					PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY + 1) * 19 + PlayerProgress.firstpuzzleX);
				}
				if(iOpenedPuzzles >= 8)
				{
					PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY + 1) * 19 + PlayerProgress.firstpuzzleX + 1);

					PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY - 1) * 19 + PlayerProgress.firstpuzzleX - 1);
					PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY + 1) * 19 + PlayerProgress.firstpuzzleX - 1);
					PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY - 1) * 19 + PlayerProgress.firstpuzzleX + 1);
				}
				
				// Notifications are rebuilt after new puzzles open.
				LocalNotifications.instance.CancelAll();
				PlayerProgress.SetupStandardLocalNotifications();
			}
			
			
			
		    //only locked sections available
			if(lessonStatus[7] == 0 && PlayerProgress.OnlyLockedSectionsAvailable())
			{
				
				// First arms a 1 s countdown; when it reaches 0 the tutorial is queued and the
				// countdown restarts at 20 s, so it repeats while only locked sections remain.
				if(lessonUserData[7] == 0)
				{
				    lessonUserData[7] = 1;
				    lessonTimer[7] = 1f;
				}
				
				if(lessonTimer[7] > 0f)
				{
					lessonTimer[7] -= Time.deltaTime;
					
					if(lessonTimer[7] < 0f)
					{
						lessonTimer[7] = 0f;
					}
				}
				else
				{
			        QueueATutorial(tutorialid.ONLY_LOCKED_SECTIONS1);
				    lessonTimer[7] = 20f;
				}
				
				
			}
			
		    //mapviewnavigation lesson
			if(lessonStatus[1] == 0)
			{
			    lessonTimer[1] += Time.deltaTime;

				// First fire after 5 s; user data becomes 1, so it then repeats every 20 s while
				// the lesson stays at status 0.
				float timer = 5f + (lessonUserData[1] * 15f);
	
				if(lessonTimer[1] > timer)
				{
					QueueATutorial(tutorialid.MAP_VIEW_NAVIGATION);
					
				    lessonUserData[1] = 1;
				    lessonTimer[1] = 0f;				
				}
			}
		}
		
		
		
		//all during game
		if (Example.gameStatus != Example.START_MENU && (!PlayerProgress.Gettouchedpausebutton()) && lessonStatus[3] == 0)
		{
			lessonTimer[3] += Time.deltaTime;

			// First fire after 218 s; user data becomes 500, so later fires need 718 s, each with
			// more than 5 s idle, until the pause button has been touched.
			float timer = 218 + lessonUserData[3];

			if(lessonTimer[3] > timer && Grid.comp.TimeDoingNothing > 5f)
			{
				QueueATutorial(tutorialid.PAUSE_BUTTON);
				
				lessonUserData[3] = 500;
				lessonTimer[3] = 0f;
			}
		}

		
		//all during game
		if (Example.gameStatus != Example.START_MENU && (!PlayerProgress.Gettouchedprogressbutton()) && lessonStatus[4] == 0)
		{
			lessonTimer[4] += Time.deltaTime;


			// As for the pause lesson: 348 s at first, then 948 s.
			float timer = 348 + lessonUserData[4];

			if(lessonTimer[4] > timer && Grid.comp.TimeDoingNothing > 5f)
			{
				QueueATutorial(tutorialid.PROGRESS_BUTTON);
				
				lessonUserData[4] = 600;
				lessonTimer[4] = 0f;				
			}
		}

		
	}
	
	
	/// <summary>
	/// Shows the close button and hides the body text; callers unhide the text after setting its
	/// string.
	/// </summary>
	private void TurnOffEverything()
	{
		xButton.hiddenRecursive = false;
		tutorialtext1.hiddenRecursive = true;
	}

	/// <summary>
	/// Re-enables each group recorded by DisableLotsOfButtons, in order. The reset button is kept
	/// hidden and disabled unless config ResetAvailable is 1.
	/// </summary>
	public void restoreDisabledButtons()
	{
		for(int c = 0; c < disabledButtonsArrayIndex; c++)
		{
			int buttonType = disabledButtonsArray[c];
			switch (buttonType)
			{
			case TOP_BUTTONS_DISABLED:	//across the top - back, pause, coins, tokens, progress
				Info.comp.topTouchButtonsContainer.disabledRecursive = false;
				Info.comp.pauseButton.disabledRecursive = false;
				Info.comp.salepauseButton.disabledRecursive = false;
				Grid.comp.Coinsbackground.disabledRecursive = false;
				Grid.comp.Tokensbackground.disabledRecursive = false;
				Grid.comp.progressbackground.disabledRecursive = false;
				
				Info.comp.PenButton.disabledRecursive = false;
				Info.comp.PencilButton.disabledRecursive = false;
				Info.comp.AutoPencilButton.disabledRecursive = false;
				Info.comp.RevealALetterButton.disabledRecursive = false;
				Titles.comp.DisableEnableAnswerTiles(false);
				break;
			case NAV_BUTTONS_DISABLED:	//across the middle - reset, map and zoom
				Grid.comp.navButtonsContainer.disabledRecursive = false;
				
				if(Dravevia.ConfigHandler.GetInt ("ResetAvailable") != 1)
				{
					Grid.comp.resetButton.hiddenRecursive = Grid.comp.resetButton.disabled = true;
				}
				break;
			case GRID_DISABLED:			//the grid itself
				Grid.comp.gridContainer.disabledRecursive = false;
				Grid.comp.gridtouch.disabledRecursive = false;
				break;
			}
		}
	}
    
	/// <summary>
	/// Builds the tutorial widgets under root, zeroes all lesson state, and creates the flying-coin
	/// sprites; processTutorial and the coin methods use these objects.
	/// </summary>
	public void CreateTutorial(NuiRoot root)
	{
		scanForTutorialTimer = 0f;

		for(int i = 0; i < MAX_LESSONS; i++)
		{
			lessonStatus[i] = 0;
			lessonUserData[i] = 0;
			lessonTimer[i] = 0f;
		}

		Grid.SetupColourSwatches();

		textCol = Grid.popuptextcol;
		headingCol = Grid.popuptextcol;


		// Resting position is (60, -110); processTutorial moves X to 600 when a tutorial starts.
		tutorialContainer = NuiContainer.Create("tutorialContainer", new Vector2(60, -60 + TUTORIAL_BUTTON_Y));
		tutorialContainer.parent = root;

		int fontsize;
		float scale;
		fontsize = 5;
		scale = 0.475f;
		// Created empty; START sets its scale, colour, position and text.
		tutorialtext1 = NuiFlowingText.Create("tutorialtext1", Example.comp.popupFontRenderer, new Vector2(0f, 28), 460f, string.Empty, scale, textCol, fontsize);
		tutorialtext1.parent = tutorialContainer;
		tutorialtext1.lineSpacingScale = 0.8f;

		tutorialbackground = NuiPicture.Create("tutorialfadebackground", Example.comp.popupBlendRenderer, new Vector2(0, 0), "TutorialBox.png", 5f);
		Color hgt = Color.white;
		tutorialbackground.colour = hgt;
		tutorialbackground.parent = tutorialContainer;

		//title
		Color titleCol;
		// Title colour, with channels given in 0–255 then divided down.
		titleCol.r = 80 / 255f;
		titleCol.g = 111 / 255f;
		titleCol.b = 79 / 255f;
		titleCol.a = 1f;
		tutorialTitle = NuiText.Create("tutorialTitle", Example.comp.popupFontRenderer, new Vector2(0, 148), Dravevia.TextHandler.GetString("tutorialtext8Mess"), 0.6f, titleCol, 4f);
		tutorialTitle.parent = tutorialContainer;

		Color xcol = Color.white;
		xcol.r = 224f / 255f;
		xcol.g = 224f / 255f;
		xcol.b = 224f / 255f;
		xButton = NuiButton.Create("tutorialxbutton", Example.comp.popupBlendRenderer, new Vector2(215, 135), "Button_X.png", "Button_X.png", 4f);
		xButton.parent = tutorialContainer;
		xButton.downColour = xcol;
		// This handler is the only way to reach DISMISS_POPUP.
		xButton.onTouchEnded += (delegate(NuiButton button, CustomTouch info) {
			processXButtonPress ();
			Sfx.instance.Play("xbutton");
		});

	
		tutorialContainer.hiddenRecursive = true;
		// Starting state; the first dequeue replaces it with PRESTART.
		tutorialStatus = tutorialstatus.START;

		//coins
		string[] spritearray = new string[2];

		// Texture index 0 is coins and 1 is tokens, matching coinSprite.type.
		spritearray[0] = "Hud_Coins.png";
		spritearray[1] = "Hud_Tokens.png";

		for(int j = 0; j < MAX_FLYING_COINS; j++)
		{
			coins[j].state = 0;
			coins[j].type = 0;
			coins[j].sprite = NuiMultiPicture.Create("coinsprite" + j, Example.comp.popupBlendRenderer, new Vector2(0, 0), spritearray, 4f);
			coins[j].sprite.parent = root;
			coins[j].sprite.hidden = true;

		}

	}
    
	/// <summary>
	/// Marks the press, decides whether game time restarts (not in view mode 1), clears the id's
	/// flash flags and highlighted letters, and schedules dismissal.
	/// </summary>
	public void processXButtonPress()
	{
		buttonPress = 255;

		if(Grid.comp.viewModeAim == 1f)
		{
			restartTimerFlag = false;
		}
		else
		{
			restartTimerFlag = true;
		}
		
		switch (tutorialID)
		{
			case tutorialid.MAP_VIEW_NAVIGATION:
			Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
				break;
					
			case tutorialid.WIN_COINS1:
				Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
				break;	
				
			
			case tutorialid.PAUSE_BUTTON:		
				Info.flashPause = false;
				Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
				break;	

			case tutorialid.PROGRESS_BUTTON:
				Grid.flashProgress = false;
				Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
				break;	
				
			case tutorialid.BUY_COINS:							
				Grid.flashVC = false;
				Grid.flashTokens = false;
				Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
				break;	
				
			case tutorialid.OPENED_NEW_SECTIONS:
				Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
				break;			
				

			// Chains the second locked-sections tutorial; if the queue was empty it lands in slot
			// 0 and follows immediately. Unlike the other cases, highlighted letters are left as
			// they are.
			case tutorialid.ONLY_LOCKED_SECTIONS1:
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
			    QueueATutorial(tutorialid.ONLY_LOCKED_SECTIONS2);
				
			    lessonUserData[8] = 1;	//mung flag to feed in as data2	
			    lessonTimer[8] = 0f;
				
				Grid.flashTokens = false;
				break;			
				
			case tutorialid.ONLY_LOCKED_SECTIONS2:
				Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
			    tutorialStatus = tutorialstatus.DISMISS_POPUP;
				break;		
				
		}
	}
    
	/// <summary>
	/// Disables every top, nav and grid control and records exactly three codes from index 0, so
	/// repeat calls overwrite rather than grow the record.
	/// </summary>
	private void DisableLotsOfButtons()
	{
		disabledButtonsArrayIndex = 0;
		Info.comp.topTouchButtonsContainer.disabledRecursive = true;
		Info.comp.pauseButton.disabledRecursive = true;
		Info.comp.salepauseButton.disabledRecursive = true;
		Grid.comp.Coinsbackground.disabledRecursive = true;
		Grid.comp.Tokensbackground.disabledRecursive = true;
		Grid.comp.progressbackground.disabledRecursive = true;
		
		Info.comp.PenButton.disabledRecursive = true;
		Info.comp.PencilButton.disabledRecursive = true;
		Info.comp.AutoPencilButton.disabledRecursive = true;
		Info.comp.RevealALetterButton.disabledRecursive = true;
		Titles.comp.DisableEnableAnswerTiles(true);
		
		disabledButtonsArray[disabledButtonsArrayIndex] = TOP_BUTTONS_DISABLED;
		disabledButtonsArrayIndex ++;	
				
		Grid.comp.navButtonsContainer.disabledRecursive = true;
		disabledButtonsArray[disabledButtonsArrayIndex] = NAV_BUTTONS_DISABLED;
		disabledButtonsArrayIndex ++;
		

		Grid.comp.gridContainer.disabledRecursive = true;
		Grid.comp.gridtouch.disabledRecursive = true;
		disabledButtonsArray[disabledButtonsArrayIndex] = GRID_DISABLED;
		disabledButtonsArrayIndex ++;
	}
	
	/// <summary>
	/// Does nothing when hints are off. Otherwise it fills the first NONE slot from the front; the
	/// same id may sit in the queue more than once.
	/// </summary>
	public void QueueATutorial(tutorialid type)
	{
		if(!PlayerProgress.Gethintson())
		{
			return;
		}

		bool foundspace = false;

		int c = 0;

		while(foundspace == false)
		{
			if(tutorialQueue[c] == tutorialid.NONE)
			{
				tutorialQueue[c] = type;
				foundspace = true;
			}
			c++;
		}
		
	}

	/// <summary>
	/// Takes the first free slot; delay is index/15, so slot 3 waits 0.2 s and a burst spreads out.
	/// If all 10 slots are busy, the request is dropped.
	/// </summary>
	public void GenerateACoin(float x, float y, int type)
	{
		for(int a = 0; a < MAX_FLYING_COINS; a++)
		{
			if(coins[a].state == 0)
			{
				float tempdelay = a;
				tempdelay /= 15f;

				coins[a].state = 1;
				coins[a].type = type;
				coins[a].timer = 0f;
				coins[a].timelength = 0.6f;
				coins[a].delay = tempdelay;
				coins[a].initialx = x;
				coins[a].initialy = y;
				coins[a].sprite.textureIndex = type;
				return;
			}
		}
	}
	
	/// <summary>
	/// Each active sprite moves linearly from its start to its counter over 0.6 s, plus a sine arc
	/// up to 150 units high. At 0.3 s, interpolator 0.5 gives sin(1.57)≈1, so the sprite is 150
	/// above the straight-line midpoint.
	/// </summary>
	void ControlCoins()
	{
		for(int a = 0; a < MAX_FLYING_COINS; a++)
		{
			if(coins[a].state != 0)
			{
				if(coins[a].delay > 0f)
				{
					coins[a].delay -= Time.deltaTime;
				}
				else
				{
					coins[a].sprite.hidden = false;
		
					float interpolator = coins[a].timer / coins[a].timelength;
		
					float x_interp = coins[a].initialx;
					float y_interp = coins[a].initialy;
		
					float x_diff = Grid.comp.Coinsbackground.localPositionX - coins[a].initialx;
		
					if(coins[a].type == 1)
					{
						x_diff = Grid.comp.Tokensbackground.localPositionX - coins[a].initialx;
					}
		
		
					float y_diff = Grid.comp.HudBar.localPositionY + Grid.comp.Coinsbackground.localPositionY - coins[a].initialy;
		
					// With an ortho scale factor above 1, the target Y becomes 360 × factor
					// instead of the HUD position.
					if(Example.comp.orthosizescalefactor > 1f)
					{
						y_diff = (360 * Example.comp.orthosizescalefactor) - coins[a].initialy;
					}

					x_diff *= interpolator;
					y_diff *= interpolator;
		
		
					float interp = interpolator;
					interp = Mathf.Sin(interp * (3.14f));
					interp *= 150f;
		
					coins[a].sprite.localPositionX = x_interp + x_diff;
					coins[a].sprite.localPositionY = y_interp + y_diff + interp;
		
					coins[a].timer += Time.deltaTime;
		
					// The last drawn frame has interpolator at most 1; once timer passes 0.6 the
					// slot is freed and the sprite hidden.
					if(coins[a].timer > (coins[a].timelength))
					{
						coins[a].state = 0;	//kill the coin as it has reached the bar
						coins[a].sprite.hidden = true;		
					}
				}
			}
		}
	}
	
}
