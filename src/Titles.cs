/*
 * Builds and drives the in-puzzle number entry UI and the map's puzzle-select box. CreateTitles
 * must run first: it makes the two title labels, nine number tiles and the hidden title box, and
 * wires their touch handlers. During play, bringOnAnswerTiles shows the tiles, and
 * AnswerTilePressed routes each tap either to pencil-mark toggling or to pen entry, which checks
 * the digit against the answer and records progress in PlayerProgress. FindAllPencilMarks and
 * ArePencilMarksUptoDate compute candidates for every unsolved cell from its row, column and 3x3
 * box. Update eases the title box toward the aim set by SwitchOnTitleBox and counts down the
 * repeat-mistake timer.
 */
using UnityEngine;
using System;

/**
 * Titles.cs
 * 
 * Controls everything to do with the title at the top of the grid during puzzle play and the title boxes used on the
 * map.
 * 
 * This class also handles the number tiles, pencil marks and the advert shown after repeated mistakes.
 * 
 */

public class Titles : MonoBehaviour {
	/// <summary>
	/// Seconds left in the repeat-mistake window: a wrong pen entry sets it to 30, Update counts it
	/// down to 0, and a second wrong entry while it is above 0 may trigger an interstitial.
	/// </summary>
	float timesincemistake;
	/// <summary>
	/// Time.time at the moment the title box was last hidden by any of its buttons or by
	/// dismissPuzzleSelectBox.
	/// </summary>
	public float titleboxdismissedtime;
	/// <summary>
	/// Target X that Update eases titleboxContainer toward; set by SwitchOnTitleBox.
	/// </summary>
	public float titleboxaimXco;
	/// <summary>
	/// Target Y for the title box; SwitchOnTitleBox also places the box at this Y directly, so only
	/// the X slide is normally visible.
	/// </summary>
	public float titleboxaimYco;
	
	/// <summary>
	/// Pair of labels above the grid: label is usually cleared, and label2 carries the prompt text.
	/// </summary>
	public struct Title
	{
		public NuiText label;
		public NuiText label2;
		
	}
	
	/// <summary>
	/// The one title pair shared by every method here; its labels are null until CreateTitles runs.
	/// </summary>
	public Title puzzleTitle = default(Title);
	
	/// <summary>
	/// One number tile: a button plus a child label whose text holds the digit that tile enters.
	/// </summary>
	public struct AnswerTiles
	{
		public NuiButton answerbutton;
		public NuiText label;
	}
	/// <summary>
	/// Fixed at nine tiles; after bringOnAnswerTiles, tile h is labelled with digit h+1, which is
	/// what RevealANumber relies on when it maps an answer character to a tile index.
	/// </summary>
	public AnswerTiles[] answertile = new AnswerTiles[9];
	
	/// <summary>
	/// Root of the puzzle-select box; hiding it recursively hides every picture, text and button
	/// parented under it.
	/// </summary>
	public NuiContainer titleboxContainer;
	NuiPicture titleboxbackground;
	/// <summary>
	/// Picks one of four difficulty textures through textureIndex, in the order easy, medium, hard,
	/// super hard.
	/// </summary>
	NuiMultiPicture titleboxdifficultybackground;
	
	/// <summary>
	/// Filled stars are laid over the empty stars at the same positions, so hiding a filled star
	/// shows the empty one beneath.
	/// </summary>
	NuiPicture completeStar1;
	NuiPicture completeStar2;
	NuiPicture completeStar3;
	NuiPicture emptyStar1;
	NuiPicture emptyStar2;
	NuiPicture emptyStar3;
	
	
	NuiText titleboxTitle;
	NuiText titleboxnametext;
	
	
	NuiButton titleboxxButton;
	NuiButton titleboxtickButton;
	NuiButton titleboxnewgameButton;
	NuiText newgametext;
	
	NuiText titleboxCost;
	NuiText titleboxReward;
	
	Color textCol;
	Color headingCol;
	
	//The amount of letters in the title answer length.
	public int answerlength;
	
	/// <summary>
	/// Vertical shift that CreateTitles derives from the aspect ratios and that updateGridTitles
	/// adds to the label positions.
	/// </summary>
	public float TitlesBoxOffset;
	
	// Accessor for our singleton
	static private Titles m_component = null;
	/// <summary>
	/// Singleton accessor; it stays null until Awake has run.
	/// </summary>
	static public Titles comp { get { return m_component; } }
	
	void Awake()
	{
		// If more than one Titles exists, the last one to wake is the one comp returns.
		m_component = this;
	}
	
	void Start () 
	{
		timesincemistake = 0f;
	}
	
	void Update () 
	{
		if(titleboxContainer.hidden !=true)
		{
	
			// Moves a quarter of the remaining distance each frame and snaps once that quarter is
			// under 1 unit. For example, a 100-unit gap closes 25, then 18.75, and so on, until
			// the gap falls below 4 units and the box snaps onto the aim.
			float i = titleboxContainer.localPositionX - titleboxaimXco;
			i = i *0.25f;
			
			if((i<1f)&&(i>-1f))
			{
				titleboxContainer.localPositionX = titleboxaimXco;
			}
			else
			{
				if((i<1f)&&(i>0f))
				{
					i=1f;
				}
				if((i>-1f)&&(i<0f))
				{
					i=-1f;
				}
				titleboxContainer.localPositionX -=i;
				
			}
		}
		
			// This vertical easing sits outside the hidden check, so it runs every frame even
			// while the box is hidden.
			float av = titleboxContainer.localPositionY - titleboxaimYco;
			av = av *0.25f;
			if((av<1f)&&(av>-1f))
			{
				titleboxContainer.localPositionY = titleboxaimYco;
			}
			else
			{
				if((av<1f)&&(av>0f))
				{
					av=1f;
				}
				if((av>-1f)&&(av<0f))
				{
					av=-1f;
				}
				titleboxContainer.localPositionY -=av;
			}
	
		// The mistake timer never goes below zero, so AnswerTilePressed can use any value above 0
		// to mean "within the last 30 seconds".
		timesincemistake -=Time.deltaTime;
		if(timesincemistake<0f)
		{
			timesincemistake =0f;
		}
	}
	
	
	public void CreateTitles(NuiRoot root, NuiControlRenderer fontRenderer)
	{
		
		int ai = 11;
		
		// Grid's colour swatches are set up first because the labels and tiles below read
		// Grid.cluetextcol and the enter colours.
		Grid.SetupColourSwatches(); 
		
		// Ratio of the real aspect to the reference camera aspect. A ratio of 0.9 gives 300 * 0.1
		// = 30 units; a ratio of 1 gives 0.
		TitlesBoxOffset =  300f * (1f - (Example.comp.realAspectRatio/Example.comp.referenceCamera.aspect));
	
		Vector2 av;
		
		
		float scale = 0.4f;
		// Title Text
		av.x = 0f;
		av.y = 25f;
		// This overwrites the line before it, so the top label sits at 430 + TitlesBoxOffset, and
		// label2 sits 30 units lower.
		av.y = 405f + TitlesBoxOffset+25f;
		ai = 11;
		puzzleTitle.label = NuiText.Create("label", fontRenderer, av,TextDataCreator.comp.getName(0), scale,Grid.cluetextcol,ai);
		puzzleTitle.label.parent = root;
		puzzleTitle.label.hiddenRecursive = true;
		
		scale = 0.5f;
		av.y -=30;
		puzzleTitle.label2 = NuiText.Create("label2", fontRenderer, av, TextDataCreator.comp.getName(0), scale,Color.white,ai);
		puzzleTitle.label2.parent = root;
		puzzleTitle.label2.hiddenRecursive = true;
		
		//Create the answertiles
		
		for(int h=0;h<9;h++)
{
	// 960/16 is integer division giving 60, so the tiles start at x = -300 and step 60.
	// bringOnAnswerTiles later re-spaces them.
	float num = h*(960/16);
	num-=300f;
	float num2 = -474f;
	ai = 9;
	answertile[h].answerbutton  = NuiButton.Create("answertile"+h, Example.comp.mainBlendRenderer, new Vector2(num, num2), "CrosswordSquare_A.png",  "CrosswordSquare_A.png", ai);
	// 1.1519445 is the resting scale; AnswerTileTouched enlarges the tile to exactly 1.25 times
	// this, and AnswerTileEnded and AnswerTilePressed restore it.
	answertile[h].answerbutton.scale = new Vector2(1.1519445f,1.1519445f);
	answertile[h].answerbutton.parent = root;
	answertile[h].answerbutton.upColour = Grid.entercol;
	answertile[h].answerbutton.downColour = Grid.entercoldown;
	answertile[h].answerbutton.downTouchOffset = new Nui.TouchOffset(40f);
	
	// Placeholder text "A" until bringOnAnswerTiles writes the digits 1 to 9.
	answertile[h].label = NuiText.Create("label" +h, fontRenderer, new Vector2(0f,32f), "A", .675f, Grid.entercoltext, ai);
	answertile[h].label.parent = answertile[h].answerbutton;
	
	// Tiles are created hidden and stay so until bringOnAnswerTiles or
	// SwitchOnNextAvailableAnswerTile shows them.
	answertile[h].answerbutton.hiddenRecursive = true;
	
	}
				
		// Each handler uses a literal index because, in C#, a lambda capturing the for loop's h
		// shares one variable and would see its final value 9 when the touch fires.
		answertile[0].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(0);};
		answertile[1].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(1);};
		answertile[2].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(2);};
		answertile[3].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(3);};
		answertile[4].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(4);};
		answertile[5].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(5);};
		answertile[6].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(6);};
		answertile[7].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(7);};
		answertile[8].answerbutton.onTouchActive += delegate(NuiButton btn, CustomTouch touch){AnswerTileTouched(8);};
		
		// An aborted touch only undoes the enlarged look; no digit is entered.
		answertile[0].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(0);};
		answertile[1].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(1);};
		answertile[2].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(2);};
		answertile[3].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(3);};
		answertile[4].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(4);};
		answertile[5].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(5);};
		answertile[6].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(6);};
		answertile[7].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(7);};
		answertile[8].answerbutton.onTouchAborted += delegate(NuiButton btn, CustomTouch touch){AnswerTileEnded(8);};
		
		// Passing -1 as the second argument marks a real tap, as opposed to RevealANumber, which
		// calls AnswerTilePressed with 0.
		answertile[0].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(0,-1);};
		answertile[1].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(1,-1);};
		answertile[2].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(2,-1);};
		answertile[3].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(3,-1);};
		answertile[4].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(4,-1);};
		answertile[5].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(5,-1);};
		answertile[6].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(6,-1);};
		answertile[7].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(7,-1);};
		answertile[8].answerbutton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch){AnswerTilePressed(8,-1);};
	
	
		
		//Create titlebox
		titleboxContainer = NuiContainer.Create("titleboxContainer", new Vector2(60f,-320f));
		// The box is created at (60, -320) but is positioned again by SwitchOnTitleBox each time
		// it is shown.
		titleboxContainer.parent = root;
		
		ai = 6;
		
		// The array order sets which difficulty number each texture index shows in
		// SwitchOnTitleBox.
		string[] difficultyTextureIndex = new string[]{"PuzzleSectionDifficultyEasy.png","PuzzleSectionDifficultyMedium.png","PuzzleSectionDifficultyHard.png","PuzzleSectionDifficultySuperHard.png"};
		
		titleboxbackground = NuiPicture.Create("titleboxbackground",Example.comp.popupBlendRenderer,new Vector2(0f,-6f),"PuzzleSectionBox.png",ai);
		titleboxbackground.parent = titleboxContainer;
		
		titleboxdifficultybackground = NuiMultiPicture.Create("titleboxdifficultybackground", Example.comp.popupBlendRenderer, new Vector2(0f,66f), difficultyTextureIndex , ai);
		titleboxdifficultybackground.parent = titleboxbackground;
		
		
		//Create the star complete.
		completeStar1 = NuiPicture.Create("completeStar1",Example.comp.popupBlendRenderer,new Vector2(-100f,3f),"Star.png",ai);
		completeStar1.parent = titleboxbackground;
		
		completeStar2 = NuiPicture.Create("completeStar2",Example.comp.popupBlendRenderer,new Vector2(0f,3f),"Star.png",ai);
		completeStar2.parent = titleboxbackground;
		
		completeStar3 = NuiPicture.Create("completeStar3",Example.comp.popupBlendRenderer,new Vector2(100f,3f),"Star.png",ai);
		completeStar3.parent = titleboxbackground;
		
		
		emptyStar1 = NuiPicture.Create("emptyStar1",Example.comp.popupBlendRenderer,new Vector2(-100f,3f),"Star_Empty.png",ai);
		emptyStar1.parent = titleboxbackground;
		
		emptyStar2 = NuiPicture.Create("emptyStar2",Example.comp.popupBlendRenderer,new Vector2(0f,3f),"Star_Empty.png",ai);
		emptyStar2.parent = titleboxbackground;
		
		emptyStar3 = NuiPicture.Create("emptyStar3",Example.comp.popupBlendRenderer,new Vector2(100f,3f),"Star_Empty.png",ai);
		emptyStar3.parent = titleboxbackground;
		
		Color gunmetal = Color.white;
		// These are 0-255 channel values scaled into Unity's 0-1 colour range.
		gunmetal.r=(80f/255f);
		gunmetal.g=(111f/255f);
		gunmetal.b=(79f/255f);
		gunmetal.a = 1f;
		
		ai = 6;
		// The heading starts with the new-puzzle text; SwitchOnTitleBox replaces it to suit the
		// heading type.
		titleboxTitle = NuiText.Create("titleboxTitle", Example.comp.popupFontRenderer, new Vector2(0f,140f), Dravevia.TextHandler.GetString("newpuzzleMess"), 0.55f,gunmetal,ai);
		titleboxTitle.parent = titleboxContainer;
		
		// Portuguese and Russian headings get smaller scales than the default 0.55.
		if (Example.GetLanguageEnum () == Example.lang.PORTUGUESE) 
			titleboxTitle.scale = new Vector2 (0.375f, 0.375f);
		if (Example.GetLanguageEnum () == Example.lang.RUSSIAN) 
			titleboxTitle.scale = new Vector2 (0.485f, 0.485f);
		
		scale = 0.5f;
		titleboxnametext = NuiText.Create("titleboxnametext", Example.comp.popupFontRenderer, new Vector2(0f,83f), "puzzle name", scale, Color.white,ai);
		titleboxnametext.parent = titleboxContainer;
		
		//Create an X
		
		Color colDown = Color.white;
		// 0.8784314 is the same on all three channels, giving a grey tint for pressed buttons.
		colDown.r = 0.8784314f;
		colDown.g = 0.8784314f;
		colDown.b = 0.8784314f;
		
		titleboxxButton = NuiButton.Create("titleboxxButton",Example.comp.popupBlendRenderer,new Vector2(225f,125f),"Button_X.png","Button_X.png", (ai-1));
		titleboxxButton.downColour = colDown;
		titleboxxButton.parent = titleboxContainer;
		// Closing the box turns the map icon for validGrids[0] back on and refreshes the map icon
		// textures.
		titleboxxButton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch)
		{
			Sfx.instance.Play("xbutton");
			titleboxContainer.hiddenRecursive = true;
			
			titleboxdismissedtime = Time.time;
			Grid.comp.SetMapModeIconTextures();
			FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
		};
		
		
		
		//Tick
		titleboxtickButton = NuiButton.Create("titleboxtickButton",Example.comp.popupBlendRenderer, new Vector2(225f,-134f),"Button_Tick.png","Button_Tick.png", (ai-1));
		titleboxtickButton.downColour = colDown;
		titleboxtickButton.parent = titleboxContainer;
		titleboxtickButton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch)
		{
			//Are we already in timed challenge?
			if(PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]) == 2)
			{
			
			
				if(PlayerProgress.GetTokens() >= PlayerProgress.getcostpertimedchallenge())
				{
					//Have they got enough tokens for this?
					//Flurry Event
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_REPLAY_PUZZLE_START);
					
					//Begin the puzzle!
					Example.comp.TTStatus = 1;
					// The grid is set up for the timed challenge before the tokens are deducted;
					// the title labels are reset last so they match the new grid.
					Grid.comp.setWordsForTT();
					Grid.comp.updateValidGrids();
					Grid.comp.getGridLetters();
					updateGridTitles();
					
					// The deduction re-reads the token count, so it subtracts the cost from the
					// current balance.
					PlayerProgress.SetTokens(PlayerProgress.GetTokens()-PlayerProgress.getcostpertimedchallenge());
				
					titleboxContainer.hiddenRecursive = true;
					
					titleboxdismissedtime = Time.time;
				}
				else
                {
					//Switch on the Insufficient Token Box
					Popup.comp.doingPopup = true;
					// Too few tokens starts the not-enough-tokens popup, closes the box and
					// restores the map icon.
					Popup.comp.popupStatus = Popup.popupstatus.START;
					Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_TOKENS;
					
					Grid.comp.SetMapModeIconTextures();
					FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
					titleboxContainer.hiddenRecursive = true;
					titleboxdismissedtime = Time.time;	
				}
			}
			else
			{
				Sfx.instance.Play("fanfare2");
				Grid.comp.SetPuzzleMode();
				titleboxContainer.hiddenRecursive = true;
				
				titleboxdismissedtime = Time.time;
			}
		};
		
		//Small button
		titleboxnewgameButton= NuiButton.Create("titleboxnewgameButton",Example.comp.popupBlendRenderer, new Vector2(0f,-132f),"Button_PuzzleSection.png","Button_PuzzleSection.png", (ai-1));
		titleboxnewgameButton.parent = titleboxContainer;
		titleboxnewgameButton.downColour = colDown;
		// This button restores the map icon and then enters puzzle mode through SetPuzzleMode.
		titleboxnewgameButton.onTouchEnded += delegate(NuiButton btn, CustomTouch touch)
		{
			Sfx.instance.Play("select");
			titleboxContainer.hiddenRecursive = true;
			
			titleboxdismissedtime = Time.time;
			Grid.comp.SetMapModeIconTextures();
			FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
			
			Grid.comp.SetPuzzleMode();
		};
		
		Color newgamecol = Color.white;
		// These are 0-255 channel values for the button text colour.
		newgamecol.r = (45f/255f);
		newgamecol.g = (169f/255f);
		newgamecol.b = (52f/255f);
		newgamecol.a = 1f;
		
		scale = 0.4f;
		if (Example.GetLanguageEnum () == Example.lang.RUSSIAN)
			scale = 0.375f;
		// This text is a child of the button, so it is shown or hidden together with the button.
		newgametext = NuiText.Create("newgametext", Example.comp.popupFontRenderer, new Vector2(0f,18f), Dravevia.TextHandler.GetString("lookatanswersMess"), scale, newgamecol, ai-1);
		newgametext.parent = titleboxnewgameButton;
		
		scale = 0.5f;
		titleboxCost = NuiText.Create("titleboxCost", Example.comp.popupFontRenderer, new Vector2(0f,10f), Dravevia.TextHandler.GetString("costMess"), scale, Color.white,ai);
		titleboxCost.parent = titleboxContainer;
		
		titleboxReward = NuiText.Create("titleboxReward", Example.comp.popupFontRenderer, new Vector2(0f,-40f),Dravevia.TextHandler.GetString("rewardMess") , scale, Color.white, ai);
		titleboxReward.parent = titleboxContainer;
		
		// Everything in the title box starts hidden; SwitchOnTitleBox is the only method here that
		// reveals it.
		titleboxContainer.hiddenRecursive = true;
	}
	
	
	//We can't use a for loop to assign these to the anim delegate they are referring to the tile number
	//Not the anim delegates' number
	void AnswerTileEnded(int tilenum)
	{
		
		float num = -466f;
		// Resting tile height is -472, the same value bringOnAnswerTiles uses, so an aborted touch
		// returns the tile to its laid-out row.
		answertile[tilenum].answerbutton.localPositionY = num -6f;
		answertile[tilenum].answerbutton.scale = new Vector2(1.1519445f,1.1519445f);
		answertile[tilenum].label.scale = new Vector2(.675f,.675f);
		answertile[tilenum].label.localPositionY =32f;
	}
	
	void AnswerTileTouched(int tilenum)
	{
		
		float num = -466f;
		// Raises the tile by 40 units and scales the tile and label by 1.25, giving feedback while
		// the finger is down.
		answertile[tilenum].answerbutton.localPositionY = num -6f+40f;
		answertile[tilenum].answerbutton.scale = new Vector2(1.4399307f,1.4399307f);
		answertile[tilenum].label.scale = new Vector2(.9f,.9f);
		answertile[tilenum].label.localPositionY =42f;
	}
	
	/// <summary>
	/// Handles a number tile tap. It first restores the tile's resting look and plays the tap
	/// sound. In pencil mode it toggles one candidate; in pen mode it writes the digit into the
	/// highlighted cell, checks it, and updates stars, pencil marks and saved progress.
	/// </summary>
	void AnswerTilePressed(int tilenum,int preferred)
	{
		
		float num = -466f;
		answertile[tilenum].answerbutton.localPositionY = num -6f;
		answertile[tilenum].answerbutton.scale = new Vector2(1.1519445f,1.1519445f);
		answertile[tilenum].label.scale = new Vector2(.675f,.675f);
		answertile[tilenum].label.localPositionY =32f;
		
		Sfx.instance.Play("selectletter");
		// starthighlightedLetter is row*9 + column within the current 9x9 grid, which is why
		// dividing by 9 gives the row and the remainder gives the column.
		int minigridAnswerValid = Grid.comp.starthighlightedLetter;
		
		if(!PlayerProgress.GetPenOrPencil())
		{
			//pencil
						
			//toggle the pencil mark.
			PlayerProgress.TogglePencilMarks((minigridAnswerValid*9)+tilenum);
			//Get a string out of them and then put them on the grid
	
			string PencilMarksString = string.Empty;
			
			// Despite its name, MinigridNum is the row, and RowColnum is the column, matching the
			// (column, row) order GetPencilMarksString uses in FindAllPencilMarks.
			int MinigridNum = minigridAnswerValid/9;	
			int RowColnum = minigridAnswerValid - (MinigridNum*9);		
			
			setPuzzleTitleString(PencilMarksString);
			PencilMarksString = PlayerProgress.GetPencilMarksString(RowColnum,MinigridNum);
			// The cell's pencil text is rebuilt from the stored marks, so a toggle that clears the
			// last mark leaves the text empty but still shown.
			Grid.comp.pencils[minigridAnswerValid].text = PencilMarksString;
			Grid.comp.pencils[minigridAnswerValid].hiddenRecursive = false;
			
		}
		else
		{
			//PEN
			int minigridnumLookingAt = Grid.comp.starthighlightedLetter / 9;
			int tilenumLookingAt = Grid.comp.starthighlightedLetter  - (minigridnumLookingAt * 9);
			// Global cell index: each row of the stored board is 9*19 = 171 wide, so gridY and the
			// row each step by 171, and gridX and the column add directly. With gridX 18, gridY 2,
			// row 1, column 4 this gives 342 + 18 + 171 + 4 = 535.
			int intToUseAsBase = ((int)(Grid.comp.gridY*9*19)+(int)(Grid.comp.gridX)+ (minigridnumLookingAt*9*19))+tilenumLookingAt;
			
			//Is this already solved?
			if(PlayerProgress.GetSolvedGridStatus(intToUseAsBase) ==1)
			{
				//don't bother doing anything
				return;
			}
			//Add the letter
			answertile[tilenum].answerbutton.hiddenRecursive = true;
			
			// Only the first character of the tile label is entered; the labels hold one digit
			// each.
			char letter = answertile[tilenum].label.text.Substring(0,1).ToCharArray()[0];
			Grid.comp.answergiven = letter;
			
			// The cell shows the digit as a sprite, so its UVs and size are copied from the font
			// sheet glyph, and the mesh is then rebuilt for both.
			FontSheet fS = SpriteExample.instance.fontSheetAsset.theFontSheet;
			FontSheet.Char myC = fS.GetChar(letter);
			Grid.comp.tile[minigridAnswerValid].textsprite.minUV = myC.uvMin;
			Grid.comp.tile[minigridAnswerValid].textsprite.maxUV = myC.uvMax;
			Grid.comp.tile[minigridAnswerValid].textsprite.size.x = myC.width;
			Grid.comp.tile[minigridAnswerValid].textsprite.size.y = myC.height;
			
			Grid.comp.tile[minigridAnswerValid].textsprite.UpdateMeshUVs();
			Grid.comp.tile[minigridAnswerValid].textsprite.UpdateMeshVertices();
			
			// Entering a digit in pen mode always clears that cell's pencil text, whether the
			// digit is right or wrong.
			Grid.comp.pencils[minigridAnswerValid].text = string.Empty;
			Grid.comp.pencils[minigridAnswerValid].hiddenRecursive = true;
			
			
			bool entrycorrect = true;
			//Our check function
			if(Grid.comp.answergiven != TextDataCreator.comp.getNumberAnswer(intToUseAsBase))
			{
				entrycorrect = false;
			}
			
			if(entrycorrect)
			{
			
				PlayerProgress.LastNumberFound = Grid.comp.answergiven;
				// Sets tutorial lesson flag 2 the first time a correct number is entered; it is
				// never reset here.
				if(Tutorials.lessonUserData[2] == 0)
					Tutorials.lessonUserData[2] = 1;
				//Mark successful entry
			PlayerProgress.SetSolvedGridStatus(intToUseAsBase,(char)1,false);
			//Remove Pencil Marks
			PlayerProgress.RemoveRowColBoxPencilMarks(Grid.comp.starthighlightedLetter,Grid.comp.answergiven);
			PlayerProgress.SaveAnIndividualPuzzle((int)Grid.comp.gridX,(int)Grid.comp.gridY);
			//Check if the puzzle is complete;
			PlayerProgress.IncreaseNumberOfNumbersFound();
			Grid.comp.SetGridFullView();
			Grid.comp.getGridLetters();
			
			}
			else
			{
				
				// Each wrong entry costs one star, floored at zero so the count never goes
				// negative.
				Grid.comp.starsthisattempt--;
				
				if(Grid.comp.starsthisattempt <0)
				{
					Grid.comp.starsthisattempt = 0;
				}
				
				//Mark as Wrong Entry - turn the tile red and fade the stuff out
				
				
				puzzleTitle.label.text = string.Empty;
				
				
				//Show star count
				Info.comp.SwitchOnStars(true);		
				
				//save starcount for next time
				if(PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]) != 2)
				{
					//save starcount unless we're in timed challenge
					PlayerProgress.SetStars(Grid.comp.validGrids[0],Grid.comp.starsthisattempt);
				}
				
			// colstate 5 marks the cell as a wrong entry for Grid to draw.
			Grid.comp.tile[Grid.comp.starthighlightedLetter].colstate = 5;
			
			//Another mistake within the last 30 seconds
			if(timesincemistake>0f )				
			{	
				// An interstitial is requested only when all three hold: a second mistake inside
				// the 30-second window, zero stars left, and an ad counter of zero or less with an
				// ad available.
				if(Grid.comp.starsthisattempt == 0)
				{
					//bring on an advert
					if(PlayerProgress.GetNoAdverts()<=0 && InterstitialCascade.instance.IsAnInterstitialAdAvailable())
					{
						ChartBoostAssistant.instance.NewShowInterstitial();
					}
				}
			}
			
			
			// Every wrong entry restarts the window at 30 seconds, even when an ad was just shown.
			timesincemistake = 30f;
			
			}
			
		}
	}
	
	/// <summary>
	/// Resets the title area for grid viewing. It hides the tiles and tool buttons through
	/// SwitchOffAnswerTiles, then places and shows both labels relative to TitlesBoxOffset.
	/// </summary>
	public void updateGridTitles()
	{
		
		float aim = TitlesBoxOffset;
		//Move the title boxes up to fit in around the title bar
		
		SwitchOffAnswerTiles();
		Vector2 vec;
		vec.x = 0f;
		vec.y = -338f+aim;
		puzzleTitle.label.position =vec ;
		// label2 normally sits at -350 + offset; when viewModeAim is exactly 1 it moves up to -340
		// + offset so pencil marks don't cover it.
		vec.y = -370f+aim+20f;
		//Hack to get around pencil marks occupying the area that the title usually sits in.
		if(Grid.comp.viewModeAim == 1f)	
			vec.y = -340f+aim;
			
		puzzleTitle.label2.position =vec ;
		
		vec.x= 0.4f;
		vec.y=0.4f;
		puzzleTitle.label.scale =vec ;
		
		vec.x = 0.5f;
		vec.y = 0.5f;
		puzzleTitle.label2.scale =vec ;
		puzzleTitle.label.text = string.Empty;
		puzzleTitle.label2.text = Dravevia.TextHandler.GetString("touchthegridMess");
		
		
		puzzleTitle.label.hiddenRecursive = false;
		puzzleTitle.label2.hiddenRecursive = false;
		
		
	}
	
	/// <summary>
	/// Passing true disables all nine tiles and passing false enables them; it does not change
	/// whether they are shown.
	/// </summary>
	public void DisableEnableAnswerTiles(bool flag)
	{
		for(int h=0;h<9;h++)
		{
		
			answertile[h].answerbutton.disabledRecursive =flag;
		}
	}
	
	
	public void SetupTitleOfPuzzle()
	{
		puzzleTitle.label2.text = Dravevia.TextHandler.GetString("touchthegridMess");
		puzzleTitle.label.text = string.Empty;
		
	}
	
	public void SwitchOffAnswerTiles()
	{
	  	// Hides every tile and resets the labels to the touch-the-grid prompt.
	  	for(int h=0;h<9;h++)
		{
		
			answertile[h].answerbutton.hiddenRecursive = true;
		}
		
		puzzleTitle.label2.text = Dravevia.TextHandler.GetString("touchthegridMess");
		puzzleTitle.label.text = string.Empty;
		
		//Hide all the powertools buttons and stars too.
		Info.comp.AutoPencilButton.hiddenRecursive = true;
		Info.comp.PenButton.hiddenRecursive = true;
		Info.comp.PencilButton.hiddenRecursive = true;
		Info.comp.RevealALetterButton.hiddenRecursive = true;
		Info.comp.SwitchOnStars(false);
		
		//Status - full view with map?
		if(Grid.comp.viewMode ==0)
		{
			if(PlayerProgress.HasPlayerBeatenFirstPuzzle())
			{	
				Grid.comp.startNavButtons(true);	
			}
		}
	}
	
	/// <summary>
	/// Passing true hides both labels; the state applies to both together.
	/// </summary>
	public void setPuzzleTitleViewable(int titNum, bool state)
	{
		puzzleTitle.label.hiddenRecursive = state;
		puzzleTitle.label2.hiddenRecursive = state ;
	}
	
	/// <summary>
	/// Only label2 is changed; label is left as it is.
	/// </summary>
	public void setPuzzleTitleString(string st)
	{
		puzzleTitle.label2.text = st;
	}
	
	public void setAnswerTileLetter(int slot,string letter)
	{
		answertile[slot].label.text = letter;
	}
	
	public void bringOnAnswerTiles(bool withclues)
	{
		
		// Usage counts are refreshed first because the loop below hides each digit that has
		// already been used nine times.
		PlayerProgress.CalculateNumberofNumbersUsed();
		Grid.comp.navButtonsContainer.hiddenRecursive = true;
		answerlength = 1;
		
			int a = 9;
			
			//Default tiles	
			for(int h=0;h<9;h++)
			{
		
				// Tile h shows digit h+1, which links tile indices to answer characters through
				// the subtraction of 49 used elsewhere.
				answertile[h].label.text = string.Empty+(h+1);
			}	
			
		// Tiles are spaced 75.8 units apart from -303.2, so tile 4 sits at x = 0 and tile 8 at
		// 303.2, centring the row.
		float num = 75.8f;
		float dista = 0f - (4f*num);
		float num2 = -466f;
		for(int h=0;h<a;h++)
{
		
		// A tile whose digit count is 9 is not shown here; any other tile is.
		if(PlayerProgress.GetNumberOfNumbersUsed(h)!=9)
		{	
			answertile[h].answerbutton.hiddenRecursive = false;
		}
		answertile[h].answerbutton.localPositionX = dista;
		// -466 - 6 gives -472, the same resting height that AnswerTileEnded and AnswerTilePressed
		// restore.
		answertile[h].answerbutton.localPositionY = num2-6f;
		dista += num;
	
}	
		for(int h=a;h<9;h++)
		{
		
		
			answertile[h].answerbutton.hiddenRecursive = true;
		}	
		
		// The reveal button is hidden unless withclues is true; the pen, pencil and auto-pencil
		// buttons are always shown.
		bool inCompleteBool = true;
		if(withclues)
		{
			//inComplete mode with clues on inCompleteboolean should be false
			inCompleteBool = false;
		}
		Info.comp.PenButton.hiddenRecursive = false;
		Info.comp.PencilButton.hiddenRecursive = false;
		Info.comp.AutoPencilButton.hiddenRecursive = false;
		Info.comp.RevealALetterButton.hiddenRecursive = inCompleteBool;
		
		//Show star count
		Info.comp.SwitchOnStars(true);
		
			
			
	}
	
	/// <summary>
	/// Shows the first hidden tile whose label starts with ch and returns its index, or -1 if none
	/// matches; tiles already shown are skipped.
	/// </summary>
	public int SwitchOnNextAvailableAnswerTile(char ch)
	{
		for(int h=0;h<9;h++)
		{
			if(answertile[h].answerbutton.hidden)
			{
				char letter = answertile[h].label.text.ToCharArray()[0];
				if(letter == ch)
				{
					answertile[h].answerbutton.hiddenRecursive = false;
					return h;
				}
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Returns true only if every unsolved cell's nine stored pencil marks equal the candidates
	/// worked out from solved cells in its row, column and 3x3 box. It stops at the first mismatch.
	/// A grid with no unsolved cells returns true.
	/// </summary>
	public bool ArePencilMarksUptoDate()
	{
		int[] NumbersAvailable = new int[9];
		// Uses the same stored-board indexing as AnswerTilePressed: a row stride of 171 and gridX
		// added directly.
		int baseIntForCalcs = (int)(Grid.comp.gridY*9*19)+(int)(Grid.comp.gridX);
			
		//Go through columns
		for(int h=0;h<9;h++)
		{
			
			//Go through rows	
			for(int i=0;i<9;i++)
			{
				int rowcolintToUseAsBase = (baseIntForCalcs)+(i*9*19)+h;
			
				//Only do calculations for squares not already solved
				if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==0)
				{	
					//blank it all out
					for(int j=0;j<9;j++)
					{
						// Every digit starts as possible (1); solved cells below clear their digit
						// to 0.
						NumbersAvailable[j] = 1;
					}
			
			
					//Go through rows
					for(int k=0;k<9;k++)
					{
						rowcolintToUseAsBase = (baseIntForCalcs)+(i*9*19)+k;
						
						if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==1)
						{			
							// Subtracting 49, the character code of '1', maps '1' to '9' onto
							// indices 0 to 8.
							int num = TextDataCreator.comp.getNumberAnswer(rowcolintToUseAsBase) -49;
							NumbersAvailable[num]=0;
						}
			
						//Go Through columns
						rowcolintToUseAsBase = (baseIntForCalcs)+(k*9*19)+h;
						
						if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==1)
						{			
							int num = TextDataCreator.comp.getNumberAnswer(rowcolintToUseAsBase) -49;
							NumbersAvailable[num]=0;
						}	
					}
			
			
			
					// Rounds down to the box's top-left corner. For example, column 5 and row 7
					// give box_x 3 and box_y 6.
					int box_x= h/3;
					box_x *=3;
					int box_y = i/3;
					box_y *=3;
			
					//Go through box
					for(int box_row=0;box_row<3;box_row++)
					{
						for(int box_col=0;box_col<3;box_col++)
						{
							rowcolintToUseAsBase = (baseIntForCalcs)+((box_y+box_row)*9*19)+(box_x+box_col);
				
							if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==1)
							{			
								int num = TextDataCreator.comp.getNumberAnswer(rowcolintToUseAsBase) -49;
								NumbersAvailable[num]=0;
							}
						}		
					}
			
					//Compare NumbersAvailable with the stored pencil marks
					int pencilPosInUse = ((h+i*9)*9);
					for(int j = 0;j<9;j++)
					{
						if(PlayerProgress.GetPencilMarks(pencilPosInUse+j)!=NumbersAvailable[j])
						{
							return false;
						}
					}
				}//end of if look at us squares
				
			}//end of i
			
		}//end of h
		return true;
	}
	
	/// <summary>
	/// Writes a complete candidate set into the stored pencil marks for every unsolved cell, using
	/// the same row, column and box elimination as ArePencilMarksUptoDate. It then shows each
	/// result on the grid and reports the quest event.
	/// </summary>
	public void FindAllPencilMarks()
	{
		//Minus the cost of using this
		PlayerProgress.SetTokens(PlayerProgress.GetTokens()-PlayerProgress.getcostperbin());
		
		//puts the values in a PlayerProgress thing called pencilmarksarray

		int baseIntForCalcs = (int)(Grid.comp.gridY*9*19)+(int)(Grid.comp.gridX);
			
		//Go through columns
		for(int h=0;h<9;h++)
		{
			
			//Go through rows	
			for(int i=0;i<9;i++)
			{
				int rowcolintToUseAsBase = (baseIntForCalcs)+(i*9*19)+h;
			
				//Only do calculations for squares not already solved
				if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==0)
				{	
					//blank it all out
					for(int j=0;j<9;j++)
					{
						// All nine marks are set to 1 before any elimination, so marks the player
						// had removed by hand return if they are still candidates.
						PlayerProgress.SetPencilMarks(((h+i*9)*9)+j,(char)1);
					}
			
			
					//Go through rows
					for(int k=0;k<9;k++)
					{
						rowcolintToUseAsBase = (baseIntForCalcs)+(i*9*19)+k;
						
						if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==1)
						{			
							int num = TextDataCreator.comp.getNumberAnswer(rowcolintToUseAsBase) -49;
							PlayerProgress.SetPencilMarks(((h+i*9)*9)+num,(char)0);
						}
			
						//Go Through columns
						rowcolintToUseAsBase = (baseIntForCalcs)+(k*9*19)+h;
						
						if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==1)
						{			
							int num = TextDataCreator.comp.getNumberAnswer(rowcolintToUseAsBase) -49;
							PlayerProgress.SetPencilMarks(((h+i*9)*9)+num,(char)0);
						}	
					}
			
			
			
					int box_x= h/3;
					box_x = box_x*3;
					int box_y = i/3;
					box_y = box_y*3;
			
					//Go through box
					for(int box_row=0;box_row<3;box_row++)
					{
						for(int box_col=0;box_col<3;box_col++)
						{
							rowcolintToUseAsBase = (baseIntForCalcs)+((box_y+box_row)*9*19)+(box_x+box_col);
				
							if(PlayerProgress.GetSolvedGridStatus(rowcolintToUseAsBase)==1)
							{			
								int num = TextDataCreator.comp.getNumberAnswer(rowcolintToUseAsBase) -49;
								PlayerProgress.SetPencilMarks(((h+i*9)*9)+num,(char)0);
							}
						}		
					}
			
					//Show the pencil marks on the grid
					string PencilMarksString = PlayerProgress.GetPencilMarksString(h,i);
					Grid.comp.pencils[h+i*9].text = PencilMarksString;
					Grid.comp.pencils[h+i*9].hiddenRecursive = false;
						
				}//end of if look at us squares
				
			}//end of i
			
		}//end of h
		
		Quests.comp.EventHappened(Quests.questType.USEPENCILMARKS);
	}
	
	/// <summary>
	/// Enters the correct digit for the highlighted cell through the normal pen path, then charges
	/// coins and marks the cell solved. Nothing happens, and nothing is charged, if the cell is
	/// already solved.
	/// </summary>
	public void RevealANumber()
	{
		int a = Grid.comp.starthighlightedLetter;
		int b = 0;
		int c = -1;
		int baseintcalc =  (int)(Grid.comp.gridY*9*19)+(int)(Grid.comp.gridX);
		int minigridnum = a/9;
		int tileint = a-(minigridnum*9);
		baseintcalc = baseintcalc +(minigridnum*9*19)+tileint;	
		char ch = TextDataCreator.comp.getNumberAnswer(baseintcalc);
		if(PlayerProgress.GetSolvedGridStatus(baseintcalc) !=1)
		{
			b = baseintcalc;
			// Maps the answer character to its tile index. For example, an answer of '4' (code 52)
			// gives tile 3, which bringOnAnswerTiles labels "4".
			c = ch -49;
			
		
			bool state = PlayerProgress.GetPenOrPencil();
			//Change to pen
			PlayerProgress.SetPenOrPencil(true);
			AnswerTilePressed(c, 0);
			//Change back if it was a pen
			PlayerProgress.SetPenOrPencil(state);
			
			PlayerProgress.SpendCoins(PlayerProgress.getcostperreveal());
			
			
			Quests.comp.EventHappened(Quests.questType.USEREVEALALETTER);
		
			// The cell is marked solved and saved again after the pen path has already done so
			// when the digit matches.
			PlayerProgress.SetSolvedGridStatus(b,(char)1,false);
			PlayerProgress.SaveAnIndividualPuzzle((int)Grid.comp.gridX,(int)Grid.comp.gridY);
		}
	
	}
	
	
	/// <summary>
	/// Shows the puzzle-select box for validGrids[0]. It sets the heading, difficulty, cost, stars
	/// and reward texts, and starts the box 700 units off to the side of its aim so that Update
	/// slides it in horizontally.
	/// </summary>
	public void SwitchOnTitleBox(int headingtype, int puzzlelength, int cost, bool coinsortokens,float aimxco,float aimyco)
	{
		//Aim has to be mapkey.position by default for most things.
		
		titleboxContainer.hiddenRecursive = false;
		
		int r = Grid.comp.validGrids[0]/20;
		int c  = Grid.comp.validGrids[0] - (r*20);
		r++;
		
		int row = Grid.comp.validGrids[0]/20;
		row = 19-row;
		
		
		titleboxaimXco = aimxco;
		titleboxaimYco = aimyco;
		// An aim with a positive x starts the box at +700, and any other aim starts it at -700.
		if(aimxco>0)
		{
			titleboxContainer.localPositionX = 700f;
		}
		else
		{
			titleboxContainer.localPositionX = -700f;
		}
		titleboxContainer.localPositionY = aimyco;
		
		//Type of puzzle?
		if(headingtype==0)
		{
			 titleboxTitle.text = Dravevia.TextHandler.GetString("newpuzzleMess");
		}
		if(headingtype==1)
		{
			 titleboxTitle.text = Dravevia.TextHandler.GetString("continuewithpuzzleMess");
		}
		// Heading 0 is new, 1 and 3 are continue, and 2 is replay. Only replay shows the new-game
		// button; every other type hides it.
		if(headingtype==2)
		{
			 titleboxTitle.text = Dravevia.TextHandler.GetString("replaypuzzleMess");
			 //Add the new game button - complete puzzle sorry!
			 titleboxnewgameButton.hiddenRecursive = false;
		}
		else
		{
			//By deafult there is no new game button
			titleboxnewgameButton.hiddenRecursive = true;
		}
		if(headingtype==3)
		{
			 titleboxTitle.text = Dravevia.TextHandler.GetString("continuewithpuzzleMess");
		}
		
		
		//Difficulty?
		
		int diffnum = TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]);
		if(diffnum==0)
		{
			titleboxnametext.text = Dravevia.TextHandler.GetString("easyMess");
		}
		if(diffnum==1)
		{
			titleboxnametext.text = Dravevia.TextHandler.GetString("mediumMess");
		}
		
		
		if(diffnum==2)
		{
			titleboxnametext.text = Dravevia.TextHandler.GetString("hardMess");
		}
		// Any difficulty of 3 or above uses the super-hard text, and the same number is used as
		// the background texture index.
		if(diffnum >=3)
		{
			titleboxnametext.text = Dravevia.TextHandler.GetString("superhardMess");
			
		}
		
		titleboxdifficultybackground.textureIndex = diffnum;
		
		//Cost
		
		if(coinsortokens==true)
		{
			// The flag chooses the unit word: true means coins, false means tokens.
			titleboxCost.text = Dravevia.TextHandler.GetString("costMess")+" "+cost+ " "+Dravevia.TextHandler.GetString("coinsMess");
		}
		else
		{
			titleboxCost.text = Dravevia.TextHandler.GetString("costMess")+" "+cost+ " "+Dravevia.TextHandler.GetString("tokensMess");
		}
		
		float rewardHeight = -40f;
		
		titleboxCost.localPositionY = 10f;
		
		// For the replay heading, the cost moves down to -30 and the reward to -65 so both fit
		// under the new-game button.
		if(headingtype==2)
		{
			titleboxCost.localPositionY = -30f;
			rewardHeight = - 65f;
		}
		//Reward?
		
		int stars = PlayerProgress.GetStars(Grid.comp.validGrids[0]);
		
		// Hides filled stars above the saved count. For example, 1 star hides star 2 and star 3
		// and leaves the first filled star on top of its empty one.
		if(stars <3)
		{
			completeStar3.hidden = true;
		}
		if(stars <2)
		{
			completeStar2.hidden = true;
		}
		if(stars <1)
		{
			completeStar1.hidden = true;
		}
		// A new puzzle hides every star picture, both filled and empty.
		if(headingtype==0)
		{
			completeStar1.hidden = true;
			completeStar2.hidden = true;
			completeStar3.hidden = true;
			
			emptyStar1.hidden = true;
			emptyStar2.hidden = true;
			emptyStar3.hidden = true;
		}
		
		// A cost of zero clears the cost text and puts the reward back at -40, overriding the
		// replay layout.
		if(cost ==0)
		{
			rewardHeight = -40f;
			titleboxCost.text = string.Empty;
		}
	
		titleboxReward.localPositionY = rewardHeight;
		titleboxReward.text = GetRewardStringForPuzzle(Grid.comp.validGrids[0]);
		
		
	}
	
	/// <summary>
	/// Hides the box and records the time, but unlike the X button it does not restore the map
	/// icon.
	/// </summary>
	public void dismissPuzzleSelectBox()
	{
		titleboxContainer.hiddenRecursive = true;
		
		titleboxdismissedtime = Time.time;
	}
	
	
	private string GetRewardStringForPuzzle(int puzzlenum)
	{
		string rewardString = string.Empty;
		
		int rewardInt = 0;
		
		
		//Locked puzzles have an unknown reward
		if(PlayerProgress.IsThisPuzzleLocked(puzzlenum))
		{
			rewardString =Dravevia.TextHandler.GetString("rewardMess")+" "+"?";
			return rewardString;
		}
		
		int state = PlayerProgress.GetStatusOfThisPuzzle(puzzlenum);
		
		if((state ==0)||(state==1))
		{
			rewardString =Dravevia.TextHandler.GetString("rewardMess")+" "+"?";
			return rewardString;
		}
		
		rewardInt = getReplayReward();
		
		// A reward of 0 gives the no-reward text; a reward of 1 uses the singular token word, and
		// anything above 1 uses the plural.
		if(rewardInt ==0)
		{
			rewardString =Dravevia.TextHandler.GetString("norewardMess");
			return rewardString;
		}
		
		rewardString =Dravevia.TextHandler.GetString("rewardMess")+" ";
		
		if(rewardInt >1)
		{
			rewardString +=rewardInt+" "+Dravevia.TextHandler.GetString("tokensMess");
		}
		else
		{
			rewardString +=rewardInt+" "+Dravevia.TextHandler.GetString("tokenMess");
		}
		
		return rewardString;
		
	}
	
	public int getReplayReward()
	{
		int returnInt =0;
		
		return returnInt;
	}    
}
