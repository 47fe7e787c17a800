/*
 * Handles what the two dialog buttons do, plus helpers for costs, rewards and fitting
 * foreign-language text. Each press handler switches on popupID and usually ends one of two ways.
 * It can push the next dialog by incrementing popupMenuArrayIndex, writing that slot and setting
 * GOTO_MENU. Or it can set DISMISS_POPUP, with restartTimerFlag telling whether the game timer
 * should resume. A few cases close the popup on the spot and set START. The stack, queue, flags
 * and comp instances are shared with the rest of Popup and with the other managers.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Advertisements;
using System.Xml.Serialization;
using Dravevia;

public partial class Popup : MonoBehaviour {

	/// <summary>
	/// Identifies each dialog. Menu entries are stacked in popupMenuArray and pending notices in
	/// popupQueue, with NONE marking an empty queue slot.
	/// </summary>
	public enum popupid
	{
		/// <summary>
		/// NONE is the enum's value 0, so a newly made popupid array reads as all NONE.
		/// </summary>
		NONE, 

		MAIN_GAME_PAUSE, 
		TROPHY_WORD_FOUND, QUEST_BEATEN, THEMED_SECTION_BEATEN, 
		
		FIND_ALL_PENCILMARKS, ALL_PENCILMARKS_UPTODATE, 
		USE_SHOW_A_LETTER, 
		
		NOT_ENOUGH_COINS, 
		NOT_ENOUGH_TOKENS, 
		
		STORE_MENU, 
		STORE_COINS, STORE_TOKENS, STORE_SPECIALS,
		SPECIALS_ADVERT,
		
		QUESTS_MENU,
		
		PROFILE_MENU, PROFILE_TROPHIES, PROFILE_ACHIEVEMENTS, PROFILE_STATS,
		
		SETTINGS_MENU, SETTINGS_AUDIO, SETTINGS_HELP, SETTINGS_CREDITS, SETTINGS_NOTICES, 
		
		SECTION_LOCKED, 
		
		ACHIEVEMENT_STARTWITHA, ACHIEVEMENT_ENDWITHE, ACHIEVEMENT_3LETTERS, ACHIEVEMENT_11LETTERS, ACHIEVEMENT_X_WORDS_FOUND, ACHIEVEMENT_X_SECTIONS_FOUND, 
		
		SHOW_TROPHY, SHOW_SECTION_REWARD, SHOW_QUEST_REWARD, 
		
		PUZZLE_REPLAY_SECTION, PUZZLE_REPLAY_SECTION_WON, 

		BUY_TROPHY, 
		
		GIVE_DAILY_REWARDS, 
		DAILY_REWARDS, 
		
		PURCHASE_FAIL, 
		PURCHASE_CANCELLED, 
		PURCHASE_TOKENS_SUCCESS, 
		PURCHASE_COINS_SUCCESS, 
		PURCHASE_SPECIALS_SUCCESS, 
		
		PURCHASE_RESTORE_SUCCESS, 
		
		PURCHASE_TOKENS_PROCESSING, 
		PURCHASE_COINS_PROCESSING, 
		PURCHASE_SPECIALS_PROCESSING, 
		
		PURCHASE_RESTORE_FAIL, 
		PURCHASE_RESTORE_PROCESSING, 
		
		PRE_STORE_COINS, 
		PRE_STORE_TOKENS, 
		PRE_STORE_SPECIALS,
		
		SHOWING_ADVERT, 
		FREE_TOKEN,
		SHOWING_CHARTBOOST,
		MORE_GAMES, 
		
		PROMOTE_THE_SALE, 
		PROMOTE_SPECIALOFFER1, PROMOTE_SPECIALOFFER2, PROMOTE_SPECIALOFFER3, PROMOTE_SPECIALOFFER4, 
		EVERYTHING_FOUND, 
		
		USED_UP_FLURRY_ADS, 
		FLURRY_ADS_NOT_AVAILABLE, 
		FLURRY_ADS_ERROR, 
		MAIN_MENU_RETURN, 
		
		SETTINGS_HELP_AT_START
	};

	/// <summary>
	/// Lifecycle of the current dialog. Button handlers end by setting DISMISS_POPUP (close it) or
	/// GOTO_MENU (show whatever is now on top of popupMenuArray).
	/// </summary>
	public enum popupstatus
	{
		PRESTART,
		START,
		WAITING_FOR_INPUT,
		DISMISS_POPUP,
		GOTO_MENU,
		CANCEL
	};
	
	/// <summary>
	/// UI parts for one row of three trophies. Trophies are grouped in threes, so trophy n belongs
	/// to set n / 3.
	/// </summary>
	public struct TrophySet
	{
		/// <summary>
		/// The button and title head the row, and each trophy picture has its own background
		/// picture.
		/// </summary>
		public NuiButton 		button;
		public NuiText 			trophysetTitle;
		public NuiMultiPicture 	trophy1;
		public NuiMultiPicture 	trophy2;
		public NuiMultiPicture 	trophy3;
		public NuiPicture 		Trophy1Background;
		public NuiPicture 		Trophy2Background;
		public NuiPicture 		Trophy3Background;
	};
	
	public struct achievement
	{
		/// <summary>
		/// One achievement row: its trophy picture, title and task text.
		/// </summary>
		public NuiMultiPicture 	trophyPic;
		public NuiText 			textTitle;
		public NuiText 			textTask;
	};

	public struct volumeControls
	{
		/// <summary>
		/// One volume setting: a slider with back, front and slide bar pictures, and a title.
		/// </summary>
		public NuiSlider 		slider;
		public NuiPicture 		backBar;
		public NuiPicture 		frontBar;
		public NuiPicture 		slideBar;
		public NuiText 			title;
	};
	
	//-----
	public void processPopupButtonPress0()
	{
		// Only 1 or 2 is ever assigned, so every press plays exactly one sound. 1 plays select,
		// and 2 plays xbutton, which most closing choices use.
		int playSfx = 1;
		// Records the pressed button: 0 here and 1 in the second handler.
		buttonPress = 0;
		
		// A popupID with no case here changes nothing except buttonPress, and it still plays the
		// select sound.
		switch(popupID)
		{
			case popupid.TROPHY_WORD_FOUND:
				// Integer division picks the set of three. For example, last trophy 7 gives set 2,
				// which holds trophies 6, 7 and 8.
				whichTrophySet = PlayerProgress.GetLastTrophyFound() / 3;
				// Two entries are pushed: the trophy view goes on top of the trophy list, so
				// backing out of SHOW_TROPHY lands on PROFILE_TROPHIES.
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_TROPHIES;
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_TROPHY;
				seeIfSetSpecialBackgroundFlag();
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.THEMED_SECTION_BEATEN:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_SECTION_REWARD;
				// Beating a themed section leads straight to its reward screen.
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.QUEST_BEATEN:
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				// The timer resumes only when the popup simply closes. If a reward popup follows,
				// the timer stays stopped.
				if(gBeatenGroup == true)
				{
					restartTimerFlag = false;
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.SHOW_QUEST_REWARD;
					popupStatus = popupstatus.GOTO_MENU;
				}
				break;
			
			case popupid.ACHIEVEMENT_STARTWITHA:
			case popupid.ACHIEVEMENT_ENDWITHE:
			case popupid.ACHIEVEMENT_3LETTERS:
			case popupid.ACHIEVEMENT_11LETTERS:
			case popupid.ACHIEVEMENT_X_WORDS_FOUND:
			case popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
					disableBackButton = true;
					popupMenuArrayIndex++;
					// Any achievement notice opens the achievements list, with the back button
					// disabled.
					popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_ACHIEVEMENTS;
					popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.FIND_ALL_PENCILMARKS:
			case popupid.ALL_PENCILMARKS_UPTODATE:
			case popupid.USE_SHOW_A_LETTER:
				// Button 0 on these three dialogs simply closes them and lets the timer resume.
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				playSfx = 2;
				break;
			
			// This case and the four special-offer cases all open the store menu; they differ only
			// in the analytics event they log.
			case popupid.PROMOTE_THE_SALE:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
				Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_SALE_POPUP_CLICKED );
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.PROMOTE_SPECIALOFFER1:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
				Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_SPECIALOFFER1_POPUP_CLICKED );
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.PROMOTE_SPECIALOFFER2:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
				Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_SPECIALOFFER2_POPUP_CLICKED );
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.PROMOTE_SPECIALOFFER3:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
				Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_SPECIALOFFER3_POPUP_CLICKED );
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.PROMOTE_SPECIALOFFER4:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
				Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_SPECIALOFFER4_POPUP_CLICKED );
				popupStatus = popupstatus.GOTO_MENU;
				break;

			case popupid.PUZZLE_REPLAY_SECTION:
				// The check and the deduction use the same cost. Tokens are taken only after the
				// replay grid has been set up.
				if(PlayerProgress.GetTokens() >= PlayerProgress.getcostpertimedchallenge())
				{
					Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_REPLAY_PUZZLE_START );
					restartTimerFlag = false;
					popupStatus = popupstatus.DISMISS_POPUP;
					Example.comp.TTStatus = 1;
					Grid.comp.setWordsForTT();
					Grid.comp.updateValidGrids();
					Grid.comp.getGridLetters();
					Titles.comp.updateGridTitles();
					// With 12 tokens and a cost of 5, the check passes and 7 tokens remain once
					// the grid is set up.
					PlayerProgress.SetTokens(PlayerProgress.GetTokens() - PlayerProgress.getcostpertimedchallenge());
				}
				else
				{
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_TOKENS;
					popupStatus = popupstatus.GOTO_MENU;
				}
				break;
			
			case popupid.PUZZLE_REPLAY_SECTION_WON:
				// This closes the popup here instead of through DISMISS_POPUP. Status is reset to
				// START, and updateTimeFlag gets false because restartTimerFlag was cleared just
				// before.
				restartTimerFlag = false;
				popupStatus = popupstatus.DISMISS_POPUP;
				restoreDisabledButtons();
				popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				doingPopup = false;
				popupStatus = popupstatus.START;
				Example.comp.updateTimeFlag = restartTimerFlag;
				restartTimerFlag = false;
				Grid.comp.SetMapMode();
				break;
			
			case popupid.EVERYTHING_FOUND:
				restartTimerFlag = false;
				// Closing this dialog leaves the timer stopped.
				popupStatus = popupstatus.DISMISS_POPUP;
				break;

			// From the pause dialog, button 0 opens the store and button 1 opens the profile menu.
			case popupid.MAIN_GAME_PAUSE:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_MENU;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			// On the store menu, button 0 opens coins and button 1 opens tokens.
			case popupid.STORE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_COINS;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.STORE_COINS:
				// The argument is the button number, passed on to the purchase helper.
				purchasingCoins(0);
				break;
			
			case popupid.STORE_TOKENS:
				purchasingTokens(0);
				break;
			
			case popupid.STORE_SPECIALS:
				purchasingSpecials(0);
				break;
			
			// On the profile menu, button 0 opens quests and button 1 opens trophies.
			case popupid.PROFILE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.QUESTS_MENU;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			// On the settings menu, button 0 opens help and button 1 opens credits.
			case popupid.SETTINGS_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.SETTINGS_HELP;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.NOT_ENOUGH_COINS:
				// The gift coins are given once, guarded by a flag that is set first. After that,
				// this button leads to the coin store.
				if(PlayerProgress.Getgivenfreecoinsflag() == 0)
				{
					PlayerProgress.Setgivenfreecoinsflag();
					// For example, 3 coins plus a gift of 50 leaves the player with 53.
					PlayerProgress.SetCoins(PlayerProgress.GetCoins() + PlayerProgress.getGiftCoins());
					restartTimerFlag = true;
					popupStatus = popupstatus.DISMISS_POPUP;
					playSfx = 2;
				}
				else
				{
					Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_GET_MORE_COINS_OK_CLICKED );
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.STORE_COINS;
					popupStatus = popupstatus.GOTO_MENU;
				}
				break;
			
			case popupid.NOT_ENOUGH_TOKENS:
				Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED );
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_TOKENS;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.SHOW_SECTION_REWARD:
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				playSfx = 2;
				// Closing the section reward also asks for a return to map mode through
				// backToMapModeFlag.
				backToMapModeFlag = true;
				break;
			
			case popupid.SHOW_QUEST_REWARD:
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				playSfx = 2;
				break;
			
			case popupid.SPECIALS_ADVERT:
				Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_BUY_COIN_DOUBLER_AD_CLICKED );
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_SPECIALS;
				popupStatus = popupstatus.GOTO_MENU;
				break;
		}
		
		if(playSfx == 1)
		{
			Sfx.instance.Play( "select" );
		}
		if(playSfx == 2)
		{
			Sfx.instance.Play( "xbutton" );
		}
	}
	
	//-----
	public void processPopupButtonPress1()
	{
		int playSfx = 1;
		buttonPress = 1;
		
		switch(popupID)
		{
			case popupid.FIND_ALL_PENCILMARKS:
				// The cost is compared here, but no tokens are subtracted in this method.
				if(PlayerProgress.GetTokens() >= PlayerProgress.getcostperbin())
				{
					// The flag is recorded before the pencil marks are filled in and the popup
					// closes.
					PlayerProgress.setShowGoldenGridPopup();
					Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_USED_FIND_PENCILMARKS );
					Titles.comp.FindAllPencilMarks();
					restartTimerFlag = true;
					popupStatus = popupstatus.DISMISS_POPUP;
				}
				else
				{
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_TOKENS;
					popupStatus = popupstatus.GOTO_MENU;
				}
				break;
				
			case popupid.USE_SHOW_A_LETTER:
				// This check compares coins, not tokens, and a player with exactly the reveal cost
				// passes it.
				if(PlayerProgress.GetCoins() >= PlayerProgress.getcostperreveal())
				{
					PlayerProgress.setShowHintPopup();
					Titles.comp.RevealANumber();
					restartTimerFlag = true;
					popupStatus = popupstatus.DISMISS_POPUP;
					Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_USED_SHOW_A_NUMBER );
				}
				else
				{
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
					popupStatus = popupstatus.GOTO_MENU;
				}
				break;
			
			// This closes the popup through the static comp instance, and resetting the fade
			// starts a fade-in. Status goes straight to START.
			case popupid.MAIN_MENU_RETURN:
				// Banner suppression is set to 0 and newGameStatus is reset before the popup is
				// torn down.
				PlayerProgress.setsuppressbanners(0);
				FrontEnd.comp.fadeDir = 1.0f;
				FrontEnd.comp.fadeVal = 0.0f;
				Example.newGameStatus = 0;
				comp.restoreDisabledButtons();
				comp.popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				comp.doingPopup = false;
				comp.popupStatus = popupstatus.START;
				// restartTimerFlag is handed to the game timer and then cleared, so its value from
				// before this press decides whether time resumes.
				Example.comp.updateTimeFlag = comp.restartTimerFlag;
				comp.restartTimerFlag = false;
				break;
			
			case popupid.PUZZLE_REPLAY_SECTION:
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				// Unlike button 0, no tokens are spent here. The grid goes back to puzzle mode and
				// its navigation buttons show again.
				Grid.comp.SetPuzzleMode();
				Grid.comp.navButtonsContainer.hiddenRecursive = false;
				playSfx = 2;
				break;

			case popupid.MAIN_GAME_PAUSE:
				backButton.hidden = false;
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_MENU;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.STORE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_TOKENS;
				popupStatus = popupstatus.GOTO_MENU;
				break;
				
			case popupid.STORE_TOKENS:
				purchasingTokens(1);
				break;
				
			case popupid.STORE_SPECIALS:
				purchasingSpecials(1);
				break;
			
			case popupid.PROFILE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_TROPHIES;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.SETTINGS_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.SETTINGS_CREDITS;
				popupStatus = popupstatus.GOTO_MENU;
				break;
			
			case popupid.SECTION_LOCKED:
				// The locked section is taken from the first entry of validGrids.
				int destinationGridID = Grid.comp.validGrids[0];
				int cost = TextDataCreator.comp.getTokenCost(destinationGridID);
				// An equal amount counts as enough: a cost of 5 with 5 tokens opens the section
				// and leaves 0.
				if(cost <= PlayerProgress.GetTokens())
				{
					// Tokens are taken before the section is opened and the grid letters and
					// titles are refreshed; puzzle mode is entered last.
					PlayerProgress.SetTokens(PlayerProgress.GetTokens() - cost);
					PlayerProgress.OpenMiniPuzzle(destinationGridID);
					Tutorials.lessonStatus[7] = 1;
					Grid.comp.getGridLetters();
					Titles.comp.updateGridTitles();
					restartTimerFlag = true;
					popupStatus = popupstatus.DISMISS_POPUP;
					Grid.comp.SetPuzzleMode();
				}
				else
				{
					popupMenuArrayIndex++;
					
					// A player already at the regenerating-token cap is shown NOT_ENOUGH_TOKENS.
					// Anyone below the cap goes directly to the token store.
					if(PlayerProgress.GetTokens() >= PlayerProgress.getMaxRegenTokens())
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_TOKENS;
					}
					else
					{
						Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED );
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_TOKENS;
					}
					
					popupStatus = popupstatus.GOTO_MENU;
				}
				break;
			
			case popupid.STORE_COINS:
				purchasingCoins(1);
				break;
			
			case popupid.NOT_ENOUGH_COINS:
				// Button 1 on either shortage dialog just closes it, and the timer resumes.
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				playSfx = 2;
				break;
				
			case popupid.NOT_ENOUGH_TOKENS:
				restartTimerFlag = true;
				popupStatus = popupstatus.DISMISS_POPUP;
				playSfx = 2;
				break;
			
			case popupid.BUY_TROPHY:
				// Only a strictly lower balance fails, so a player with exactly the trophy price
				// can buy it.
				if(PlayerProgress.GetCoins() < PlayerProgress.getcostpertrophy())
				{
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
					popupStatus = popupstatus.GOTO_MENU;
				}
				else
				{
					// Ownership is recorded before coins are spent, and before the set-complete
					// check below reads it.
					PlayerProgress.SetPlayerOwnsTrophy(trophytobuy);
					// Buying pops this dialog off the stack and reopens the menu underneath. Index
					// 0 is the root, so the back button is hidden there.
					popupMenuArrayIndex--;
					// With BUY_TROPHY at index 2, the index drops to 1 and the back button stays.
					// From index 1 it drops to 0, and the back button is hidden.
					if(popupMenuArrayIndex < 1)
					{
						backButton.hiddenRecursive = true;
					}
					popupID = popupMenuArray[popupMenuArrayIndex];
					popupStatus = popupstatus.GOTO_MENU;
					// Coins are spent after the stack has moved. The purchase is then logged and
					// counted toward trophy quests.
					PlayerProgress.SpendCoins(PlayerProgress.getcostpertrophy());
					Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_BOUGHT_TROPHY );
					Quests.comp.EventHappened(Quests.questType.FINDATROPHY);
					seeIfSetSpecialBackgroundFlag();
				}
				break;
		}
		
		if(playSfx == 1)
		{
			Sfx.instance.Play( "select" );
		}
		if(playSfx == 2)
		{
			Sfx.instance.Play( "xbutton" );
		}
	}
	
	//-----
	private void DisableLotsOfButtons()
	{
		// Disables the top buttons, pause buttons, counters, pen and pencil tools and answer
		// tiles, then the navigation buttons and the grid. It records the codes 0, 1, 2 and 3 in
		// disabledButtonsArray as it goes, so the index ends at 4.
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
		disabledButtonsArray[disabledButtonsArrayIndex] = 0;
		disabledButtonsArrayIndex++;
		Grid.comp.navButtonsContainer.disabledRecursive = true;
		disabledButtonsArray[disabledButtonsArrayIndex] = 1;
		disabledButtonsArrayIndex++;
		Grid.comp.gridContainer.disabledRecursive = true;
		Grid.comp.gridtouch.disabledRecursive = true;
		disabledButtonsArray[disabledButtonsArrayIndex] = 2;
		disabledButtonsArrayIndex++;
		disabledButtonsArray[disabledButtonsArrayIndex] = 3;
		disabledButtonsArrayIndex++;
	}

	//-----
	//this is called by a few functions, and it takes the type of popup and adds them to a fifo, for later processing
	public void QueueAPopup(popupid type, bool includehelp = false)
	{
		// includehelpbutton is a single field, so the last call decides it for every queued entry.
		includehelpbutton = includehelp;
		
		bool found = false;
		int i = 0;
		// Scans from slot 0 for the first NONE, so queued dialogs keep the order they arrived in.
		// The current achievement is stored under the same slot number in whichAchievement.
		while(found == false)
		{
			if(popupQueue[i] == popupid.NONE)
			{
				popupQueue[i] = type;
				whichAchievement[i] = Achievements.comp.whichAchievement;
				found = true;
			}
			
			i++;
		}
	}
	
	//-----
	public void seeIfSetSpecialBackgroundFlag()
	{
		// Uses the same grouping as the trophy sets: last trophy 7 checks trophies 6, 7 and 8. The
		// flag is set only when all three are owned, and it is never cleared here.
		int whichSet = PlayerProgress.GetLastTrophyFound() / 3;
		int numOwned = 0;
		
		for(int a = 0; a < 3; a++)
		{
			// Only a reported value of 1 counts as owned.
			if(PlayerProgress.GetDoesPlayerOwnTrophy(whichSet * 3 + a) == 1)
			{
				numOwned++;
			}
		}
		
		if(numOwned == 3)
		{
			setSpecialBackgroundFlag = true;
		}
	}
	
	//-----
	private string GetSkipQuestString()
	{
		// The result is the skipMess text, then the quest cost and a space, then the coinsMess
		// text. With a cost of 10, the middle part reads "10 ".
		string outputted = Dravevia.TextHandler.GetString("skipMess");
		outputted += PlayerProgress.getCostPerQuest() + " " + Dravevia.TextHandler.GetString("coinsMess");
		
		return outputted;
	}

	//-----
	private void GivePlayerReward()
	{
		int count = PlayerProgress.GetAdvertsWatchedCount();
		count++;
		// Each ad adds one to the count. When the count reaches the number needed, one token is
		// given and the count restarts. With 3 needed, the third ad gives a token and saves 0.
		if(count == PlayerProgress.GetAdvertsNeededToGetAToken())
		{
			PlayerProgress.GiveTokens(1);
			int num = PlayerProgress.GetNumFreeTokensFromWatchingAd();
			// The remaining free-token allowance drops by one each time a token is given.
			PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(num - 1);
			count = 0;
		}

		Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED );
		PlayerProgress.SetAdvertsWatchedCount(count);
	}

	//-----
	private void GivePlayerFlurryReward()
	{
		// The tokens given equal FAARewards.numRewards, and the same analytics event is logged as
		// for other rewarded ads.
		PlayerProgress.GiveTokens(FAARewards .numRewards);
		Example.comp.setUpFlurryAnalyticsEvent( Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED );
	}
	
	//-----
	public int GetAdClickedStatus()
	{
		return AdClickedStatus;
	}
	

	//-----
	//--true when the current language isn't english
	public bool AdjustForNonEnglishLanguage()
	{
		if(Example.GetLanguageEnum() == Example.lang.ENGLISH)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	
	//-----
	//--adjustment for language--------------------------------------------
	public void AdjustForeignLanguages(NuiFlowingText text, float fontSize, float maxWidth, float xPos, float yPos, float spacing, float scale, float startX, float startY)
	{
		// English text keeps its layout untouched; text in other languages is measured at
		// fontSize.
		if(Example.GetLanguageEnum() == Example.lang.ENGLISH)
		{
			return;
		}
		
		float realScale;
		
		float textWide = NuiText.TextWidth(text.text , Example.comp.popupFontRenderer.fontSheet, fontSize, 0 );
		
		// When the text is too wide, the other spacing and position are used. scale is used only
		// when it is above 0, so a scale of 0 falls back to fontSize.
		if(textWide >= maxWidth)
		{
			text.lineSpacingScale = spacing;
			if(scale > 0)
			{
				text.scale = new Vector2(scale, scale);
				realScale = scale;
			}
			else
			{
				text.scale = new Vector2(fontSize, fontSize);
				realScale = fontSize;
			}
			
			text.localPosition = new Vector2(xPos, yPos);
			
		}
		else
		{
			// Text that fits goes to the start position at fontSize.
			text.localPosition = new Vector2(startX, startY);
			text.scale = new Vector2(fontSize, fontSize);			
		}
	}
	
	//-----
	public void fitForeignTextInBox(NuiText text, float boxSize, float startScale, float y)
	{
		if(Example.GetLanguageEnum() == Example.lang.ENGLISH)
		{
			return;
		}
		
		bool loops = true;
		// This starts at -1 because the pass that finds a fit also increments it, so i ends up
		// equal to the number of shrink steps.
		int i = -1;
		while(loops == true)
		{
			// Each pass measures the text again at the current scale and shrinks the scale by
			// 0.025 until the width fits in boxSize. For example, starting at 1.0 and fitting at
			// 0.95 takes two shrinks, so the text is lowered by 2 from y.
			float textWidth = NuiText.TextWidth(text.text , Example.comp.popupFontRenderer.fontSheet, startScale, 0 );
			if(textWidth > boxSize)
			{
				startScale -= 0.025f;
			}
			else
			{
				loops = false;
			}
			
			i++;
		}
		
		int localVal = i;
		
		text.scale = new Vector2(startScale, startScale);
		// The text drops one unit of y for each shrink step.
		text.localPositionY = y - localVal;
	}
	
	//-----
	public void fitForeignTextInBox(NuiFlowingText text, float boxSize, float startScale, float y)
	{
		// Applies the same fit as the NuiText version, for flowing text.
		if(Example.GetLanguageEnum() == Example.lang.ENGLISH)
		{
			return;
		}
		
		bool loops = true;
		int i = -1;
		while(loops == true)
		{
			float textWidth = NuiText.TextWidth(text.text , Example.comp.popupFontRenderer.fontSheet, startScale, 0 );
			if(textWidth > boxSize)
			{
				startScale -= 0.025f;
			}
			else
			{
				loops = false;
			}
			
			i++;
		}
		
		int localVal = i;
		
		text.scale = new Vector2(startScale, startScale);
		text.localPositionY = y - localVal;
	}
};
