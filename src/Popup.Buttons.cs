/*
 * Partial Popup code that runs the popup screens. It lays out and colours the trophy grid, resets
 * the popup widgets to a default state, and re-enables game controls listed in
 * disabledButtonsArray. It also handles the page, style, back and X buttons, and starts in-app
 * purchases. Navigation runs through a stack: popupMenuArray indexed by popupMenuArrayIndex, where
 * pushes increment the index and then write. Handlers only set popupID, popupStatus (GOTO_MENU or
 * DISMISS_POPUP) and restartTimerFlag; they do not switch screens themselves. The page buttons act
 * differently depending on which popupID is current.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Dravevia;

public partial class Popup : MonoBehaviour
{
	/// <summary>
	/// Builds a bitmask of the ad settings: 1 when Tapjoy is on, 2 when the Flurry priority is
	/// nonzero, 4 when the Vungle priority is nonzero. For example, Tapjoy on, Flurry 0 and Vungle
	/// 3 gives 1 | 4 = 5. In every case, ad button slots 5, 6 and 7 end up hidden.
	/// </summary>
	void awPositionAdButtonsDependingOnSettings()
	{

		bool tapjoyOn = PlayerProgress.GetTapjoyOn();
		int  VungleRewardedAdsPriority = PlayerProgress.GetVungleRewardedAdsPriority();
		int  FlurryRewardedAdsPriority = PlayerProgress.GetFlurryRewardedAdsPriority();
		
	

		int val = 0;
		if(tapjoyOn)
			val |= 1;
	
		if(FlurryRewardedAdsPriority != 0)
			val |= 2;
		
		if(VungleRewardedAdsPriority != 0)
			val |= 4;
	
		
		
		popupButton[5].hiddenRecursive = true;
		popupButton[6].hiddenRecursive = true;
		popupButton[7].hiddenRecursive = true;


	}

	//initialise trophies when trophy menu opens
	void setTrophyColours()
	{
		// Shared by both loops; the outer one walks the 15 trophy sets and the inner one the three
		// trophies in each set.
		int whichTrophyspage,whichTrophyonpage;

		for (whichTrophyspage = 0; whichTrophyspage < 15; whichTrophyspage++) 
		{
			// Before ownership is checked, the set's first trophy drops back to texture 0 and all
			// three highlight backgrounds are hidden, so only the owned trophies of the selected
			// set show a background afterwards.
			trophySet[whichTrophyspage].trophy1.textureIndex = 0;
			trophySet[whichTrophyspage].Trophy1Background.hidden = true;
			trophySet[whichTrophyspage].Trophy2Background.hidden = true;
			trophySet[whichTrophyspage].Trophy3Background.hidden = true;
			
			for (whichTrophyonpage = 0; whichTrophyonpage < 3; whichTrophyonpage++) 
			{
				// Trophies are numbered set * 3 + slot, so set 4, slot 2 asks about trophy 14; the
				// full range is 0 to 44.
				if(PlayerProgress.GetDoesPlayerOwnTrophy(whichTrophyspage * 3 + whichTrophyonpage) == 1)
				{
					if(whichTrophyonpage == 0)
					{
						trophySet[whichTrophyspage].trophy1.textureIndex = 1;
						// The highlight background appears only for the set currently chosen in
						// whichTrophySet, and it is moved onto the trophy it sits behind.
						if(whichTrophySet == whichTrophyspage)
						{
							trophySet[whichTrophyspage].Trophy1Background.hidden = false;
							trophySet[whichTrophyspage].Trophy1Background.localPosition = trophySet[whichTrophyspage].trophy1.localPosition;
						}
					}
					if(whichTrophyonpage == 1)
					{
						trophySet[whichTrophyspage].trophy2.textureIndex = 1;
						if(whichTrophySet == whichTrophyspage)
						{
							trophySet[whichTrophyspage].Trophy2Background.hidden = false;
							trophySet[whichTrophyspage].Trophy2Background.localPosition = trophySet[whichTrophyspage].trophy2.localPosition;
						}
					}
					if(whichTrophyonpage == 2)
					{
						trophySet[whichTrophyspage].trophy3.textureIndex = 1;
						if(whichTrophySet == whichTrophyspage)
						{
							trophySet[whichTrophyspage].Trophy3Background.hidden = false;
							trophySet[whichTrophyspage].Trophy3Background.localPosition = trophySet[whichTrophyspage].trophy3.localPosition;
						}
					}
				}
			}
		}
		
	}
	
	//initialise small trophies when trophy menu opens
	void setTrophySmall()
	{
		// Same ownership walk as setTrophyColours, but owned trophies get texture 2 and no
		// highlight backgrounds are touched.
		int whichTrophyspage,whichTrophyonpage;

		for (whichTrophyspage = 0; whichTrophyspage < 15; whichTrophyspage++) 
		{
			trophySet[whichTrophyspage].trophy1.textureIndex = 0;
			
			for (whichTrophyonpage = 0; whichTrophyonpage < 3; whichTrophyonpage++) 
			{
				// Same numbering as in setTrophyColours: trophy set * 3 + slot, 0 to 44.
				if(PlayerProgress.GetDoesPlayerOwnTrophy(whichTrophyspage * 3 + whichTrophyonpage) == 1)
				{
					if(whichTrophyonpage == 0)
					{
						trophySet[whichTrophyspage].trophy1.textureIndex = 2;
					}
					if(whichTrophyonpage == 1)
					{
						trophySet[whichTrophyspage].trophy2.textureIndex = 2;
					}
					if(whichTrophyonpage == 2)
					{
						trophySet[whichTrophyspage].trophy3.textureIndex = 2;
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Places the 15 trophy set buttons in a grid of three columns by five rows, centred on x = 0.
	/// The trophies inside each button are placed at fixed offsets.
	/// </summary>
	void setTrophyStartPosAndScale()
	{
		int whichBox;
		float xpos = -200, ypos = 240;

		for (whichBox = 0; whichBox < 15; whichBox++) 
		{
			
			// Every third box starts a new row: x returns to -200 and y drops by 120. Box 3 lands
			// at (-200, 120), and box 14 lands at (200, -240).
			if((whichBox%3 == 0) && (whichBox>0))
			{
				xpos = -200f;
				ypos-=120f;
			}
		
			trophySet[whichBox].button.localPosition = new Vector2(xpos,ypos);
			// The three trophies sit 60 apart around the button's centre, 12 below it, and are the
			// same for every set.
			trophySet[whichBox].trophy1.localPosition = new Vector2(-60.0f,-12.0f);
			trophySet[whichBox].trophy2.localPosition = new Vector2(0.0f,-12.0f);
			trophySet[whichBox].trophy3.localPosition = new Vector2(60.0f,-12.0f);
	
			xpos+=200f;

		}
		
	}

	/// <summary>
	/// Puts the shared popup widgets back to one default state. Buttons, texts, containers, labels
	/// and price tags are hidden, and positions, widths, scales, anchors and alpha values are
	/// reset. Whatever shows next only needs to unhide and adjust its own widgets.
	/// </summary>
	public void TurnOffEverything()
	{
		int loopvar;

		PauseIconStore.hiddenRecursive = true;
		
		PauseIconProgress.hiddenRecursive = true;

		PauseIconDailyRewards.hiddenRecursive = true;
		
		PauseIconStoreCoins.hiddenRecursive = true;
		
		PauseIconStoreTokens.hiddenRecursive = true;
		
		PauseIconStoreSpecials.hiddenRecursive = true;

		page3Button.hiddenRecursive = true;

		page4Button.hiddenRecursive = true;
		
		spacerA.hiddenRecursive = true;
		spacerB.hiddenRecursive = true;

		CoinDoublerButton.hiddenRecursive = true;
		RemoveAdsButton.hiddenRecursive = true;
		
		// Store boxes 0 to 6 are hidden here.
		for(int k=0;k<7;k++)
		{
			storeboxButton[k].hiddenRecursive = true;
		}
		
		freetokensButton.hiddenRecursive = true;
		watchadvertButton.hiddenRecursive = true;
		
		spacerAbar.localPositionY = 190f;
		spacerAbar2.hiddenRecursive = true;
		spacerAbar3.hiddenRecursive = true;
		spacerAbar4.hiddenRecursive = true;
	
		statsLabel[7].text = TextHandler.GetString("statuslevelMess");
		statsLabel[7].localPositionY = 308f;
		statsDataLabel[7].localPositionY = 270f;
		
		faceBookButton.localPositionY = 40f;
		twitterButton.localPositionY = 40f;
		
		
		// Button 0 keeps a unit scale and a fixed slot, even though the loop below hides it along
		// with the other nine.
		popupButton[0].scale = new Vector2(1f,1f);
		xButton.hiddenRecursive = false;
		
		TreasureChestPicture.hiddenRecursive = true;
		PelraTec.hiddenRecursive = true;
	
		
		popupTitle.scale = new Vector2(0.85f,0.85f);
		popupTitle.localPositionY = 406;
		
		popupButton[0].localPositionY = 150f;
		popupButton[1].localPositionY = 10f;
		popupButton[2].localPositionY = -130f;
		popupButton[3].localPositionY = -270f;
		
		
		// Buttons 5 and 6 share the bottom row, mirrored at x = ±175. They are positioned before
		// the loop hides all ten buttons, so a later unhide finds them already in place.
		popupButton[5].localPositionY = -270f;
		popupButton[6].localPositionY = -270f;
		
		
		popupButton[5].localPositionX = 175f;
		popupButton[6].localPositionX = -175f;
		
		// Every popup button 0 to 9 is hidden and unlocked, so no lock state carries over from the
		// previous screen.
		for(loopvar=0;loopvar <10;loopvar++) 
		{
			popupButton[loopvar].hiddenRecursive = true;
			popupButton[loopvar].locked = false;
		}
		
		iosAchievement.hiddenRecursive = true;
		
		// Text 1 is given the same 615 width that texts 2 to 6 receive below.
		popuptext1.width = 615;
		popuptext1.hiddenRecursive = true;
		popuptext2.hiddenRecursive = true;
		popuptext3.hiddenRecursive = true;
		popuptext4.hiddenRecursive = true;
		popuptext5.hiddenRecursive = true;
		popuptext6.hiddenRecursive = true;
		popuptext7.hiddenRecursive = true;
		popuptext8.hiddenRecursive = true;
		
		popuptext1.localPositionX = 0f;
		popuptext1.localPositionY = 260f;
			
		popuptext2.localPositionX = 0f;
		popuptext3.localPositionX = 0f;
		
		// Texts 2 to 6 are centred, 615 wide and at x = 0.
		popuptext2.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext2.alignment = Nui.Alignment.Centered;
		popuptext2.width = 615;
		popuptext2.localPositionX = 0f;
	
		popuptext3.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext3.alignment = Nui.Alignment.Centered;
		popuptext3.width = 615;
		popuptext3.localPositionX = 0f;
		
		popuptext4.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext4.alignment = Nui.Alignment.Centered;
		popuptext4.width = 615;
		popuptext4.localPositionX = 0f;
		
		popuptext5.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext5.alignment = Nui.Alignment.Centered;
		popuptext5.width = 615;
		popuptext5.localPositionX = 0f;
        
		popuptext6.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext6.alignment = Nui.Alignment.Centered;
		popuptext6.width = 615;
		popuptext6.localPositionX = 0f;
		
		// Price tag i sits at y = 200 - 122 * i, which gives 200, 78, -44, -166 and -288 for tags
		// 0 to 4. The tags start hidden and on texture 0, and the sale tags are pulled to x =
		// -240.
		for(loopvar=0;loopvar<5;loopvar++)
		{
			priceLabelPicture[loopvar].hiddenRecursive = true;
			priceLabelPicture[loopvar].textureIndex = 0;
			priceLabelText[loopvar].localPositionY = 40f;
			priceLabelPicture[loopvar].localPositionY = (200 - 122 * loopvar);
			
			saleLabelPicture[loopvar].hiddenRecursive = true;
			saleLabelPicture[loopvar].localPositionX = -240f;
		}
	
		circleButton[0].hiddenRecursive = true;
		circleButton[1].hiddenRecursive = true;
		circleButton[2].hiddenRecursive = true;
		
		questMenuItemContainer.hiddenRecursive = true;
		secretmessageMenuItemContainer.hiddenRecursive = true;
		statsMenuItemContainer.hiddenRecursive = true;
		achievementsMenuItemContainer.hiddenRecursive = true;
		
		trophyContainer.hiddenRecursive = true;		
		// Only the set titles are hidden per set; the trophy container above already hides the
		// whole group recursively.
		for(loopvar = 0;loopvar < 15;loopvar++)
		{
			trophySet[loopvar].trophysetTitle.hidden = true;
		}
			
		volumeContainer.hiddenRecursive = true;
	
		Vector2 newscale;
		newscale.x = 0.75f;
		newscale.y = 0.75f;
		
		// Labels 0 to 6 lose their secondary text and are scaled to 0.75. Label 6 is then shrunk
		// again to 0.45, so the order of these steps matters.
		for(loopvar = 0;loopvar < 7;loopvar++)
		{
			popupLabel2[loopvar].text = string.Empty;
			popupLabel[loopvar].scale = newscale;
		}
		newscale.x = 0.45f;
		newscale.y = 0.45f;
		popupLabel[6].scale = newscale;
	
		// Only labels 0 to 4 get the standard vertical offsets and the 500 width.
		for(loopvar=0;loopvar < 5;loopvar++)
		{
			popupLabel[loopvar].localPositionY = 40f;
			popupLabel2[loopvar].localPositionY = 0;
			popupLabel2[loopvar].width = 500;
		}

		// Locked quest backgrounds show as white at one-third alpha. The quest labels below keep
		// their colour but return to full alpha.
		Color tempCol = Color.white;
		tempCol.a = 0.333f;
		quest1background.lockedColour = tempCol;
		quest2background.lockedColour = tempCol;
		quest3background.lockedColour = tempCol;
		
		tempCol = quest1Label.colour;
		tempCol.a = 1f;
		quest1Label.colour = tempCol;
		
		tempCol = quest2Label.colour;
		tempCol.a = 1f;
		quest2Label.colour = tempCol;
		
		tempCol = quest3Label.colour;
		tempCol.a = 1f;
		quest3Label.colour = tempCol;
		
		tempCol = quest1Label2.colour;
		tempCol.a = 1f;
		quest1Label2.colour = tempCol;
		
		tempCol = quest2Label2.colour;
		tempCol.a = 1f;
		quest2Label2.colour = tempCol;
		
		tempCol = quest3Label2.colour;
		tempCol.a = 1f;
		quest3Label2.colour = tempCol;
		
		quest1background.disabled = false;
		quest2background.disabled = false;
		quest3background.disabled = false;
		
		// Button 0 keeps its up colour, but its alpha comes from Grid.popupbuttoncolup.
		tempCol = popupButton[0].upColour;
		tempCol.a = Grid.popupbuttoncolup.a;
		popupButton[0].upColour = tempCol;
	
		tempCol = popupLabel[0].colour;
		tempCol.a = 1f;
		popupLabel[0].colour = tempCol;

		faceBookButton.hiddenRecursive = true;
		twitterButton.hiddenRecursive = true;

		// Only achievements 0 to 4 have their trophy picture tint reset. The task text colour
		// below is applied to all ten achievements.
		for(loopvar=0;loopvar<5;loopvar++) 
		{
			achievements[loopvar].trophyPic.colour = Color.white;
		}

		specialbackground.hidden = true;

		popupButton[6].scale = new Vector2(1f,1f);
		
		page1Button.localPosition 	  = new Vector2(-220f,-300f);
		page2Button.localPosition 	  = new Vector2(220f,-300f);
		smallPage1Button.localPosition = new Vector2(-220f,-260f);
		smallPage2Button.localPosition  = new Vector2(220f,-260f);
		
		Color red;
		red.r = 0.3137255f;
		red.g = 0.43529412f;
		red.b = 0.30980393f;
		red.a = 1f;
		
		for(loopvar = 0; loopvar < 10; loopvar++)
		{
			achievements[loopvar].textTask.colour = red;
		}
	}
	
	/// <summary>
	/// Re-enables each group of controls recorded in the first disabledButtonsArrayIndex entries of
	/// disabledButtonsArray. Code 0 is the top bar, pause buttons, counters, pen and pencil tools
	/// and answer tiles. Code 1 is the navigation buttons. Code 2 is the grid and its touch area.
	/// Any other code is skipped, and an index of 0 leaves everything as it is.
	/// </summary>
	public void restoreDisabledButtons()
	{
		int arraypos;
		
		for(arraypos = 0;arraypos < disabledButtonsArrayIndex;arraypos++)
		{
			int button = disabledButtonsArray[arraypos];
			switch(button)
			{
				case 0:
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
				case 1:
					Grid.comp.navButtonsContainer.disabledRecursive = false;
					// The reset button stays hidden and disabled unless the config value
					// ResetAvailable is exactly 1.
					if(Dravevia.ConfigHandler.GetInt("ResetAvailable")!=1)
					{
						// The chained assignment sets disabled to true first, then hiddenRecursive
						// to that same value.
						Grid.comp.resetButton.hiddenRecursive = Grid.comp.resetButton.disabled = true;
					}
					break;
				case 2:
					Grid.comp.gridContainer.disabledRecursive = false;
					Grid.comp.gridtouch.disabledRecursive = false;
					break;
			}
		}
	}//end of restoreDisabledButtons
	

	/// <summary>
	/// What page 1 means depends on popupID. In audio settings it turns hints on. In achievements
	/// it shows the first five entries. In the quest menus it tries to buy the skip of a quest with
	/// coins.
	/// </summary>
	public void processpage1ButtonPressed()
	{
	int b,c;

		if(popupID == popupid.SETTINGS_AUDIO)
		{
			PlayerProgress.Sethintson(1); 
			page1Button.hiddenRecursive = true;
			page2Button.hiddenRecursive = false;
			page3Button.hiddenRecursive = false;
			page4Button.hiddenRecursive = true;
			// The tick sits under the left option at x = -230; processpage2ButtonPressed moves it
			// to +230.
			pageTick.localPositionX = -230;
		}

		if(popupID == popupid.PROFILE_ACHIEVEMENTS)
		{
		
			popuptext2.text = TextHandler.GetString("pageMess") + " 1/2";
			popuptext2.localPosition = new Vector2(-100f,-220f);
			page1Button.hiddenRecursive = true;
			page2Button.hiddenRecursive = false;
			smallPage1Button.hiddenRecursive = true;
			smallPage2Button.hiddenRecursive = true;
			style1Button.hiddenRecursive = style2Button.hiddenRecursive = style3Button.hiddenRecursive = style4Button.hiddenRecursive = style5Button.hiddenRecursive = true;
			styleTick.hiddenRecursive = true;
			pageTick.hiddenRecursive = true;
			
			// Page 1 shows achievements 0 to 4 and hides 5 to 9; page 2 does the opposite.
			for(b=0;b<5;b++)
			{
				achievements[b].trophyPic.hiddenRecursive = false;
			}
			for(c=5;c<10;c++)
			{
				achievements[c].trophyPic.hiddenRecursive = true;
			}
					
		}
		
		
		if(popupID == popupid.QUESTS_MENU || popupID == popupid.QUEST_BEATEN)
		{
		
			quest1background.hiddenRecursive = false;
			quest2background.hiddenRecursive = false;
			quest3background.hiddenRecursive = false;
		
			quest1background.disabled = false;
			quest2background.disabled = false;
			quest3background.disabled = false;
		
			smallPage1Button.hiddenRecursive = true;
			smallPage2Button.hiddenRecursive = true;
		
			popuptext2.hiddenRecursive = true;
		
			// Too few coins for a quest pushes NOT_ENOUGH_COINS onto the menu stack and changes
			// nothing else.
			if(PlayerProgress.GetCoins() < PlayerProgress.getCostPerQuest())
			{
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
					popupStatus = popupstatus.GOTO_MENU;
			}		
			else
			{
					// A returned group of 19 leaves the purchase undone, and no coins are spent.
					int groupTobuy = Quests.comp.findFirstNonCompleteQuestGroup();
					if(groupTobuy != 19)
					{
						//have all quests been beaten in that group either via purchase or complete
						int hasplayerbeaten;
						// The quest index is group * 3 + questtoskip, so group 2 with questtoskip
						// 1 checks quest 7. The purchase goes ahead unless the stored value equals
						// 0xffff.
						hasplayerbeaten = PlayerProgress.GetHasPlayerBeatenQuests(groupTobuy * 3 + Popup.questtoskip);
						if(hasplayerbeaten != 0xffff)
						{
							// Coins are spent only after the quest is marked beaten. The coin and
							// progress texts are then refreshed, an analytics event is sent, and
							// the popup is dismissed with the timer set to restart.
							Quests.comp.SetQuestBeaten(groupTobuy * 3 + Popup.questtoskip);
							restartTimerFlag = true;
							popupStatus = popupstatus.DISMISS_POPUP;
							PlayerProgress.SpendCoins(PlayerProgress.getCostPerQuest());
							Info.comp.UpDateProgressText();
							Info.comp.UpDateVCText();
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_QUEST_BOUGHT);
						}
					}

			}
		}
	}
	
	/// <summary>
	/// Mirror of processpage1ButtonPressed. In audio settings it turns hints off and swaps which
	/// page buttons show. In achievements it shows entries 5 to 9. In the quest menus it shows the
	/// quest rows, and on QUEST_BEATEN it also brings back button 0; it buys nothing.
	/// </summary>
	public void processpage2ButtonPressed()
	{
		if(popupID == popupid.SETTINGS_AUDIO)
		{
			PlayerProgress.Sethintson(0);
			page1Button.hiddenRecursive = false;
			page2Button.hiddenRecursive = true;
			page3Button.hiddenRecursive = true;
			page4Button.hiddenRecursive = false;
			pageTick.localPositionX = 230;
		}
		
		if(popupID == popupid.PROFILE_ACHIEVEMENTS)
		{
			popuptext2.text = TextHandler.GetString("pageMess") + " 2/2";
			
			popuptext2.localPosition = new Vector2(100f,-220f);
			page1Button.hiddenRecursive = false;
			page2Button.hiddenRecursive = true;
			
			for(int b=0;b<5;b++)
			{
					achievements[b].trophyPic.hiddenRecursive = true;
			}
			
			for(int c=5;c<10;c++)
			{
					achievements[c].trophyPic.hiddenRecursive = false;
			}
		}
		
		if(popupID == popupid.QUESTS_MENU || popupID == popupid.QUEST_BEATEN)
		{
		
			quest1background.hiddenRecursive = false;
			quest2background.hiddenRecursive = false;
			quest3background.hiddenRecursive = false;
		
			quest1background.disabled = false;
			quest2background.disabled = false;
			quest3background.disabled = false;
		
			smallPage1Button.hiddenRecursive = true;
			smallPage2Button.hiddenRecursive = true;
		
			popuptext2.hiddenRecursive = true;
		
	
			
			if(popupID == popupid.QUEST_BEATEN)
			{
				popupButton[0].hiddenRecursive = false;
			}
			
		}
	}
	
	/// <summary>
	/// The five style buttons store visual styles 0 to 4 in order.
	/// </summary>
	public void processstyle1ButtonPressed()
	{
		PlayerProgress.Setvisualstyle(0);
	}
	
	public void processstyle2ButtonPressed()
	{
		PlayerProgress.Setvisualstyle(1);
	}
	
	public void processstyle3ButtonPressed()
	{
		PlayerProgress.Setvisualstyle(2);
	}
	
	public void processstyle4ButtonPressed()
	{
		PlayerProgress.Setvisualstyle(3);
	}
	
	public void processstyle5ButtonPressed()
	{
		PlayerProgress.Setvisualstyle(4);
	}
	
	//returns to the previous popup menu on popup menu stack
	public void processBackButtonPress()
	{
		// Entry 0 of the stack is the root, so with fewer than two entries the press is ignored
		// and plays no sound.
		if(popupMenuArrayIndex < 1)
			return;
		
		Sfx.instance.Play("backbutton");
		
		if(popupID == popupid.SETTINGS_AUDIO)
		{
			// Leaving audio settings this way saves the volumes, as the X button does.
			PlayerProgress.SetMusicAndSfxVolume();
		}
		
		popupMenuArrayIndex--;

		// Once the root is reached, the back button is hidden, since another press would be
		// ignored anyway.
		if(popupMenuArrayIndex < 1)
			backButton.hiddenRecursive = true;

		// The new top of the stack becomes the current popup, and GOTO_MENU asks for it to be
		// shown.
		popupID = popupMenuArray[popupMenuArrayIndex];
		popupStatus = popupstatus.GOTO_MENU;
	}

	/// <summary>
	/// Turns a token pack number into a store item ID, then into an index in
	/// Example.comp.allProducts. That product is stored as the current one and a purchase is
	/// requested, with OnPurchaseCompleted as the callback. The coin and special versions below
	/// follow the same path with their own lookup and processing screen.
	/// </summary>
	public void purchasingTokens(int pack)
	{
		whichTokenPack = pack;
		string whichTokenItem = Exchange.comp.GetItemIDForTokensPackNumber(whichTokenPack);
		
		//find product in list that matches itemID
		int whichProduct = Exchange.comp.getProductNumInList(whichTokenItem);
				
		IAP.Product tempProduct = Example.comp.allProducts[whichProduct];
		
		Example.comp.iapproduct = tempProduct;
		
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase(tempProduct,Example.comp.OnPurchaseCompleted);
		
		// A refused request pushes PURCHASE_FAIL onto the stack; an accepted one pushes the
		// processing screen instead.
		if(Example.comp.requestPurchaseOK == false)
		{
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
			popupStatus = popupstatus.GOTO_MENU;
		}
		else
		{
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_TOKENS_PROCESSING;
			popupStatus = popupstatus.GOTO_MENU;
			// The accepted flag is cleared straight away, once the processing screen has been
			// chosen.
			Example.comp.requestPurchaseOK = false;
		}
	}
	
	/// <summary>
	/// Same flow as purchasingTokens, but it uses whichCoinPack, the coin item lookup and
	/// PURCHASE_COINS_PROCESSING.
	/// </summary>
	public void purchasingCoins(int pack)
	{
		whichCoinPack = pack;
		string whichCoinItem = Exchange.comp.GetItemIDForCoinsPackNumber(whichCoinPack);
		
		//find product in list that matches itemID
		int whichProduct = Exchange.comp.getProductNumInList(whichCoinItem);
				
		IAP.Product tempProduct = Example.comp.allProducts[whichProduct];
		
		Example.comp.iapproduct = tempProduct;
		
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase(tempProduct,Example.comp.OnPurchaseCompleted);
		
		if(Example.comp.requestPurchaseOK == false)
		{
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
			popupStatus = popupstatus.GOTO_MENU;
		}
		else
		{
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_COINS_PROCESSING;
			popupStatus = popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
	}
	
	/// <summary>
	/// Same flow as purchasingTokens, but it uses whichSpecialPack, the special item lookup and
	/// PURCHASE_SPECIALS_PROCESSING.
	/// </summary>
	public void purchasingSpecials(int pack)
	{
		whichSpecialPack = pack;
		string whichSpecialsItem = Exchange.comp.GetItemIDForSpecialNumber(whichSpecialPack);
		
		//find product in list that matches itemID
		int whichProduct = Exchange.comp.getProductNumInList(whichSpecialsItem);
				
		IAP.Product tempProduct = Example.comp.allProducts[whichProduct];
		
		Example.comp.iapproduct = tempProduct;
		
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase(tempProduct,Example.comp.OnPurchaseCompleted);
		
		if(Example.comp.requestPurchaseOK == false)
		{
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
			popupStatus = popupstatus.GOTO_MENU;
		}
		else
		{
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_SPECIALS_PROCESSING;
			popupStatus = popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
	}
	
	
	
	/// <summary>
	/// Closes or backs out of the current popup, depending on popupID. Any popupID not named in the
	/// switch only plays the sound and sets buttonPress to 255.
	/// </summary>
	public void processXButtonPress()
	{
			Sfx.instance.Play("xbutton");

			buttonPress = 255;

			switch(popupID)
			{
			case popupid.MAIN_GAME_PAUSE:		
			case popupid.STORE_MENU:
			case popupid.STORE_COINS:			
			case popupid.STORE_TOKENS:			
			case popupid.STORE_SPECIALS:		
			case popupid.SPECIALS_ADVERT:		
			case popupid.QUESTS_MENU:			
			case popupid.PROFILE_MENU:			
			case popupid.PROFILE_TROPHIES:		
			case popupid.PROFILE_ACHIEVEMENTS:	
			case popupid.PROFILE_STATS:			
			case popupid.SETTINGS_MENU:			
			case popupid.SETTINGS_AUDIO:		
			case popupid.SETTINGS_HELP:			
			case popupid.SETTINGS_CREDITS:		
			case popupid.SETTINGS_NOTICES:
			case popupid.SETTINGS_HELP_AT_START:	
			case popupid.SECTION_LOCKED:		
			case popupid.ACHIEVEMENT_STARTWITHA:
			case popupid.ACHIEVEMENT_ENDWITHE:	
			case popupid.ACHIEVEMENT_3LETTERS:	
			case popupid.ACHIEVEMENT_11LETTERS:	
			case popupid.ACHIEVEMENT_X_WORDS_FOUND:
			case popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
			case popupid.SHOW_TROPHY:			
			case popupid.PUZZLE_REPLAY_SECTION:
			case popupid.BUY_TROPHY:			
			case popupid.GIVE_DAILY_REWARDS:	
			case popupid.DAILY_REWARDS:			
			case popupid.PURCHASE_FAIL:
			case popupid.PURCHASE_CANCELLED:
			case popupid.PURCHASE_TOKENS_SUCCESS:
			case popupid.PURCHASE_COINS_SUCCESS:
			case popupid.PURCHASE_SPECIALS_SUCCESS:
			case popupid.PURCHASE_RESTORE_SUCCESS:
			case popupid.PURCHASE_RESTORE_FAIL:		
			case popupid.PRE_STORE_COINS:
			case popupid.PRE_STORE_TOKENS:
			case popupid.PRE_STORE_SPECIALS:
			case popupid.MAIN_MENU_RETURN:
			case popupid.FREE_TOKEN:
			case popupid.SHOWING_CHARTBOOST:
			case popupid.PROMOTE_THE_SALE:
			case popupid.PROMOTE_SPECIALOFFER1:
			case popupid.PROMOTE_SPECIALOFFER2:
			case popupid.PROMOTE_SPECIALOFFER3:
			case popupid.PROMOTE_SPECIALOFFER4:
			case popupid.EVERYTHING_FOUND:
			case popupid.USED_UP_FLURRY_ADS:
			case popupid.FLURRY_ADS_NOT_AVAILABLE:
			case popupid.FLURRY_ADS_ERROR:
				// For this long list of popups, the timer restarts on dismissal unless
				// Grid.comp.viewModeAim is exactly 1.
				if(Grid.comp.viewModeAim == 1f)
				{
					restartTimerFlag = false;
				}
				else
				{
					restartTimerFlag = true;
				}
				if(popupID == popupid.SETTINGS_AUDIO)
				{
					PlayerProgress.SetMusicAndSfxVolume();
				}
				popupStatus = popupstatus.DISMISS_POPUP;
				break;
			// Closing an advert drops one stack entry and unhides the popup container. It returns
			// to a menu instead of dismissing.
			case popupid.SHOWING_ADVERT:
				popupMenuArrayIndex--;
				popupContainer.hiddenRecursive = false;
				popupStatus = popupstatus.GOTO_MENU;
				break;

		// These in-game notices always dismiss with the timer restarting, whatever the view mode.
		case popupid.TROPHY_WORD_FOUND:
		case popupid.QUEST_BEATEN:
		case popupid.FIND_ALL_PENCILMARKS:
		case popupid.ALL_PENCILMARKS_UPTODATE:
		case popupid.USE_SHOW_A_LETTER:
		case popupid.NOT_ENOUGH_COINS:
		case popupid.NOT_ENOUGH_TOKENS:	
			restartTimerFlag = true;
			popupStatus = popupstatus.DISMISS_POPUP;
			break;

		}//end of switch
	}
}
