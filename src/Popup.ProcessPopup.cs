/*
 * Drives every popup and the quest-progress banner one frame at a time. Queued popup ids and
 * banner strings are taken from fixed ten-slot arrays, and the popup at the head moves through
 * PRESTART, START, WAITING_FOR_INPUT, GOTO_MENU and DISMISS_POPUP. START resets all the shared
 * text, button and label widgets, then builds the first page for the popup id. GOTO_MENU rebuilds
 * whichever page sits on top of the popupMenuArray stack, which is how back navigation,
 * please-wait pages and purchase result pages replace one another. WAITING_FOR_INPUT runs the
 * timed animations and polls ad, purchase and restore flags. DISMISS_POPUP restores the underlying
 * buttons, and once both queues are empty a pending back-to-map request switches the grid to map
 * mode.
 */
using System;
using UnityEngine;

public partial class Popup : MonoBehaviour {
	
	/// <summary>
	/// Per-frame driver for the popup system. Each call advances the quest-progress banner and the
	/// popup state machine by one step; callers are expected to run it once per frame, since every
	/// timer here is scaled by Time.deltaTime.
	/// </summary>
	public void processPopup() {
		// i and j are loop counters shared by several cases. i also picks the restored-item row on
		// the restore-success page and the trophy set on the trophies page, so no case may rely on
		// the value another case left in it.
		int i,j;
		// tempStr and tempStr2 are scratch strings reused for localisation keys, product ids and
		// assembled sentences. Each case assigns them before reading them, so nothing carries over
		// between cases or between frames.
		string tempStr;
		string tempStr2;
		Color tempColour=Color.white;
		// Starting from white and lowering red and blue to 0.5 gives a light green of (0.5, 1,
		// 0.5, 1).
		tempColour.r=0.5f;
		tempColour.b=0.5f;
		
		Color moregamesColour;
		// moregamesColour is declared without new, so C# requires all four channels to be assigned
		// before the struct can be read as a whole. The result is a mid green at full alpha.
		moregamesColour.r=0.0f;
		moregamesColour.g=0.5f;
		moregamesColour.b=0.0f;
		moregamesColour.a=1.0f;
		
		// The starting value of doingQuestPopupTime and the two points where the slide-in ends and
		// the slide-out begins all read this local. Changing it lengthens or shortens the hold
		// phase and keeps the two 0.25 ramps at each end.
		float questprogressPopupDuration=2.5f;
		
		// Return to map mode only once both queues are empty and neither the banner nor a popup is
		// active. The early return means no other popup work happens on that frame.
		if(!doingQuestPopup && questprogressQueue[0]==string.Empty && !doingPopup && popupQueue[0]==Popup.popupid.NONE && backToMapModeFlag) {
			// updateTimeFlag and restartTimerFlag are cleared together, so the switch to map mode
			// never picks up a timer restart that a dismissed popup asked for.
			Example.comp.updateTimeFlag=false;
			restartTimerFlag=false;
			backToMapModeFlag=false;
			// SetMapMode runs only after all three flags are cleared. The next frame therefore
			// cannot switch modes a second time unless backToMapModeFlag is set again.
			Grid.comp.SetMapMode();
			return;
		}
		
		// The quest-progress banner runs alongside the main popup and does not block it. Slot 0 of
		// the ten-slot string queue is the head, and string.Empty marks an empty slot.
		if(!doingQuestPopup) {
			// The container is forced hidden on every idle frame, not just once, so the banner
			// disappears on the first frame after its timer runs out even when nothing else is
			// queued.
			questprogressContainer.hiddenRecursive=true;
			if(questprogressQueue[0]!=string.Empty) {
				// The timer starts at the full duration, which puts the banner at Y 560 on its
				// first frame, so it slides in rather than appearing in place.
				doingQuestPopup=true;
				doingQuestPopupTime=questprogressPopupDuration;
				questprogressContainer.hiddenRecursive=false;
				// The text is copied from slot 0 before the shift below overwrites that slot.
				questprogresstext1.text=questprogressQueue[0];
				// Shift the queue left by one and clear the last slot. An empty string in slot 0
				// is what later stops the banner from being shown again.
				for(i=1;i<10;i++) {
					questprogressQueue[i-1]=questprogressQueue[i];
				}
				// Clearing slot 9 keeps the queue terminated. Without it the last entry would stay
				// in both slots 8 and 9 and be shown twice.
				questprogressQueue[9]=string.Empty;
			}
		} else {
			// Banner slide curve. The duration is 2.5 and the timer counts down, so for the first
			// 0.25 the value tempf rises from 0 to 0.25. It then holds at 0.25 until the last
			// 0.25, where it falls back to 0. After multiplying by 800, Y runs from 560 down to
			// 360, stays there, then returns to 560.
			float tempf=doingQuestPopupTime;
			// Worked example: at a timer of 2.4 the first test gives 2.5 - 2.4 = 0.1, so Y is 560
			// - 0.1 × 800 = 480. At 1.0 the value is held at 0.25 and Y is 360. At 0.1 it stays
			// 0.1 and Y is 480 again, on the way out.
			if(tempf>questprogressPopupDuration-0.25f)tempf=questprogressPopupDuration-tempf;
			else if(tempf>0.25f)tempf=0.25f;
			tempf*=800.0f;
			tempf=560.0f-tempf;
			// Only Y is written, so X and every other property of the banner container stay as
			// they were laid out.
			questprogressContainer.localPositionY=tempf;
			// The timer falls 1.5 times faster than real time, so a 2.5 duration lasts about 1.67
			// seconds on screen.
			doingQuestPopupTime-= Time.deltaTime*1.5f;
			// Once the timer is at or below zero the flag clears. On the next frame the idle
			// branch hides the container and can start the next queued string straight away.
			if(doingQuestPopupTime<=0.0f) {
				doingQuestPopup=false;
			}
		}

		// A new popup is taken from the queue only when none is active. It starts in PRESTART with
		// a 0.5 second delay before its content is built.
		if(!doingPopup) {//waiting for a popup to ready itself
			// popupQueue uses Popup.popupid.NONE as its empty marker, like string.Empty in the
			// banner queue. Items are always shifted toward the front, so NONE in slot 0 means the
			// whole queue is empty.
			if(popupQueue[0]!=Popup.popupid.NONE) {
				doingPopup=true;
				// PRESTART is entered on the dequeue frame, but its code first runs on the next
				// call. This branch and the state switch below are the two arms of the same if, so
				// only one runs per frame.
				popupStatus=Popup.popupstatus.PRESTART;
				popupDelayTimer=0.5f;
				// popupID holds the dequeued id for START. Later states may overwrite it with
				// whichever page is on top of popupMenuArray, so it does not always name the popup
				// that was queued.
				popupID=popupQueue[0];

				// These popups are opened directly by the player and skip the half-second delay. A
				// delay of 0.005 still lets one PRESTART frame run, which disables the buttons
				// underneath.
				if(popupID == Popup.popupid.PROFILE_MENU ||
				   popupID == Popup.popupid.PROFILE_STATS ||
				   popupID == Popup.popupid.STORE_COINS ||
				   popupID == Popup.popupid.STORE_TOKENS ||
				   popupID == Popup.popupid.FIND_ALL_PENCILMARKS ||
				   popupID == Popup.popupid.ALL_PENCILMARKS_UPTODATE ||
				   popupID == Popup.popupid.USE_SHOW_A_LETTER ||
				   popupID == Popup.popupid.NOT_ENOUGH_COINS ||
				   popupID == Popup.popupid.NOT_ENOUGH_TOKENS ||
				   popupID == Popup.popupid.PROMOTE_THE_SALE ||
				   popupID == Popup.popupid.PROMOTE_SPECIALOFFER1 ||
				   popupID == Popup.popupid.PROMOTE_SPECIALOFFER2 ||
				   popupID == Popup.popupid.PROMOTE_SPECIALOFFER3 ||
				   popupID == Popup.popupid.PROMOTE_SPECIALOFFER4 ||
				   popupID == Popup.popupid.SHOW_SECTION_REWARD ||
				   popupID == Popup.popupid.SHOW_QUEST_REWARD ||
				   popupID == Popup.popupid.SHOWING_CHARTBOOST ||
				   popupID == Popup.popupid.PUZZLE_REPLAY_SECTION ||
				   popupID == Popup.popupid.PUZZLE_REPLAY_SECTION_WON ||
				   popupID == Popup.popupid.SETTINGS_HELP_AT_START)popupDelayTimer=0.005f;
				
				// updateTimeFlag stays false for the whole life of the popup. DISMISS_POPUP later
				// sets it from restartTimerFlag, so the clock resumes only if something asked for
				// a restart while the popup was showing.
				Example.comp.updateTimeFlag=false;
				// The achievement index travels in step with the popup queue, so it must be read
				// before the shift below discards slot 0.
				currentAchievement=whichAchievement[0];
				
				//sort queue
				for(i=1;i<10;i++) {
					// Both parallel queues have to be shifted together, or the achievement indices
					// would pair up with the wrong popups.
					popupQueue[i-1]=popupQueue[i];
					whichAchievement[i-1]=whichAchievement[i];
				}
				// The vacated tail slots are reset to NONE and 0, so a later dequeue never repeats
				// the last popup or pairs it with a stale achievement index.
				popupQueue[9]=Popup.popupid.NONE;
				whichAchievement[9]=0;
			}
		} else {
			// Exactly one state runs per call, so a status written inside a case takes effect on
			// the next frame. Several steps below depend on that one-frame gap, for example START
			// choosing GOTO_MENU and the page being built on the following frame.
			switch (popupStatus) {
				case Popup.popupstatus.PRESTART:
					// Disable the buttons of the screen underneath on every PRESTART frame until
					// the delay runs out.
					buttonPress= -1;
					// The index is zeroed before every call, so each PRESTART frame starts the
					// disabled-buttons list from the beginning instead of adding to the previous
					// frame's entries.
					disabledButtonsArrayIndex=0;
					DisableLotsOfButtons();
					popupDelayTimer-= Time.deltaTime;
					// With the usual 0.5 delay this takes about thirty frames at 60 frames per
					// second. With the 0.005 delay set for player-opened popups it takes a single
					// frame.
					if(popupDelayTimer<=0.0f) {
						popupDelayTimer=0.0f;
						// The timer is pinned to zero before moving on, so no negative remainder
						// is carried. START itself runs on the next frame.
						comp.popupStatus = Popup.popupstatus.START;
					}
				break;

				// START is a single frame. It resets every shared widget to a known default and
				// then builds the page for popupID. Because all popups share these widgets,
				// skipping any reset here leaves layout from the previous popup on screen.
				case Popup.popupstatus.START:
					// popupTimer starts at zero for every popup. WAITING_FOR_INPUT adds to it, and
					// the timed sequences there measure from this moment unless GOTO_MENU resets
					// it again.
					popupTimer=0.0f;
					// The container is shown first. A case that must show nothing, such as
					// SHOWING_CHARTBOOST, hides it again further down.
					popupContainer.hiddenRecursive=false;				
					// includehelpbutton decides whether this popup has a help button at all. When
					// it is off, the button is hidden recursively, and the exclamation mark goes
					// with it.
					if(!includehelpbutton) {
						popuphelpbutton.hiddenRecursive=true;
					} else {
						// The help exclamation mark is only hidden here and is never shown. The
						// once-per-second poll in WAITING_FOR_INPUT switches it back on.
						if(Common.HS.Instance.GetLocalUnreadNotificationCount () == 0) {
							popuphelpexclamation.hidden=true;
						}
					}
					// The return value of AdjustForNonEnglishLanguage is used as a test. When it
					// is true, the help button is hidden even if includehelpbutton asked for it.
					if(AdjustForNonEnglishLanguage()) {
						comp.popuphelpbutton.hiddenRecursive = true;
					}
			
					// Both values are reset again here, after PRESTART, so nothing pressed during
					// the delay carries over into the page that is about to be built.
					disabledButtonsArrayIndex=0;
					buttonPress=-1;
					// This is the default next state. Cases below that need to build a menu page
					// first overwrite it with GOTO_MENU.
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					// Y 150 is the default for the first button. Most cases that show this button
					// move it to their own position.
					popupButton[0].localPositionY=150;

					// Every text line and the title start hidden, and each case switches on only
					// the ones it fills. A line left visible from the previous popup would
					// otherwise show stale text.
					popuptext1.hiddenRecursive=true;			
					popuptext2.hiddenRecursive=true;
					popuptext3.hiddenRecursive=true;
					popuptext4.hiddenRecursive=true;			
					popuptext5.hiddenRecursive=true;
					popuptext6.hiddenRecursive=true;
					popuptext7.hiddenRecursive=true;
					popuptext8.hiddenRecursive=true;
					popupTitle.hidden=true;

					// The menu containers are hidden here. Only the GOTO_MENU builder switches
					// them back on, for the pages that use them.
					questMenuItemContainer.hiddenRecursive=true;
					secretmessageMenuItemContainer.hiddenRecursive=true;				
					statsMenuItemContainer.hiddenRecursive=true;
					achievementsMenuItemContainer.hiddenRecursive=true;
					trophyContainer.hiddenRecursive=true;
					volumeContainer.hiddenRecursive=true;
				
					// popupMenuArray is the back-navigation stack and popupMenuArrayIndex is its
					// top. It starts at -1, so a case that pushes a page ends up at index 0.
					popupMenuArray[0]=Popup.popupid.NONE;
					// Together with the array reset above, a case that pushes with
					// popupMenuArrayIndex++ writes slot 0. The store and profile cases set the
					// index to 0 directly instead.
					popupMenuArrayIndex= -1;
					// The back button starts hidden. Pages that have a parent to return to show it
					// again in GOTO_MENU.
					backButton.hidden=true;
					specialbackground.hidden=true;
		
					// Half scale is the default for all eight text lines. Cases that need a
					// different size assign their own Vector2 afterwards.
					Vector2 popupfontmedium=new Vector2(0.5f,0.5f);
					popuptext1.scale=popupfontmedium;
					popuptext2.scale=popupfontmedium;
					popuptext3.scale=popupfontmedium;
					popuptext4.scale=popupfontmedium;
					popuptext5.scale=popupfontmedium;
					popuptext6.scale=popupfontmedium;
					popuptext7.scale=popupfontmedium;
					popuptext8.scale=popupfontmedium;
					
					// Colours go back to textCol, so a line tinted or faded by the previous popup,
					// such as the alpha fades on the quest page, starts opaque again.
					popuptext1.colour=textCol;popuptext2.colour=textCol;popuptext3.colour=textCol;popuptext4.colour=textCol;
					popuptext5.colour=textCol;popuptext6.colour=textCol;popuptext7.colour=textCol;popuptext8.colour=textCol;
					// Default Y slots: 260 and 220 for the top pair, 80 and 40 for the middle
					// pair, then 0, -60, -100 and -140. Cases that use -= or += offset from these
					// values, so EVERYTHING_FOUND places popuptext2 at 220 - 10 = 210.
					popuptext1.localPositionY=260;popuptext2.localPositionY=220;popuptext3.localPositionY=80;popuptext4.localPositionY=40;
					popuptext5.localPositionY=0;popuptext6.localPositionY=-60;popuptext7.localPositionY=-100;popuptext8.localPositionY=-140;
				
					// This assignment also sets statsDataLabel[4] on every pass, so that label
					// ends at the last value, which is -200.
					for(i=0;i<3;i++) {
						statsLabel[4+i].localPositionY=statsDataLabel[4].localPositionY=-110-45*i;
					}
					// Only indices 3 to 6 of statsLabel and statsDataLabel are recoloured here.
					// Index 7, which the quest-beaten timeline fades, is not touched by this loop.
					for(j=0;j<4;j++) {
						statsLabel[3+j].colour=textCol;
						statsDataLabel[3+j].colour=textCol;
					}
				
					// Buttons 5 and 6 are mirrored at X 175 and -175. The pause page puts them in
					// its bottom row.
					popupButton[5].localPositionX=175.0f;
					popupButton[6].localPositionX=-175.0f;
				
					// Clear the retry flag each time a popup starts, so the store cases below may
					// request products again.
					tryProductsAgain=false;
					// Cases that end without changing popupStatus keep the WAITING_FOR_INPUT
					// default set above. The store and profile cases switch to GOTO_MENU, so their
					// page is built by the stack-based builder on the next frame.
					switch (popupID) {
						// The interstitial is shown with the popup container hidden.
						// WAITING_FOR_INPUT dismisses the popup once the completion callback sets
						// the flag, and banners stay suppressed until then.
						case Popup.popupid.SHOWING_CHARTBOOST:
							// Nearly every case begins by disabling the underlying buttons again
							// and calling TurnOffEverything, so its page is built from a blank set
							// of widgets before its own elements are switched on.
							DisableLotsOfButtons();							
							TurnOffEverything();
							popupContainer.hiddenRecursive=true;
			
							// The interstitial id is pushed so that WAITING_FOR_INPUT can match
							// it. Reading popupID back from the stack leaves its value unchanged.
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.SHOWING_CHARTBOOST;
							popupID = popupMenuArray[popupMenuArrayIndex];
							// The completion flag is cleared before the interstitial starts.
							// Otherwise a value left from an earlier showing would dismiss this
							// popup on its first waiting frame.
							Example.comp.showingCBMainInterstitialCompletedFlag = false;
							// Banners are suppressed with 1 here. They are re-enabled with 0 only
							// when WAITING_FOR_INPUT sees the completion flag.
							PlayerProgress.setsuppressbanners(1);
			
							// The coroutine runs on this MonoBehaviour. The completion handler
							// passed to it is what WAITING_FOR_INPUT relies on to end the popup.
							StartCoroutine(ChartBoostAssistant.instance.ShowCBInterstitialAfterSmallDelay(Example.comp.onShowingCBMainInterstitialCompleted));
						break;

						// A single-message page with one continue button. It pushes nothing on the
						// back stack, so popupMenuArrayIndex stays at -1.
						case Popup.popupid.EVERYTHING_FOUND:
							DisableLotsOfButtons();							
							TurnOffEverything();
		
							popupTitle.hiddenRecursive=false;
							popupTitle.text= Dravevia.TextHandler.GetString("congratulationsMess");
			
							popuptext2.hiddenRecursive=false;
							// Offset from the default Y of 220, which gives 210.
							popuptext2.localPositionY-=10.0f;
							popuptext2.text=Dravevia.TextHandler.GetString("everythingfoundfoundMess");
							popuptext2.scale=new Vector2(0.6f,0.6f);
			
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-290;
							popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
			
						break;						
						case Popup.popupid.PUZZLE_REPLAY_SECTION_WON:
							// The fanfare plays before the page is built, so it starts on the same
							// frame the content appears.
							Sfx.instance.Play("fanfare1");
							DisableLotsOfButtons();							
							TurnOffEverything();
							
							popupTitle.hiddenRecursive=false;
							popupTitle.text=Dravevia.TextHandler.GetString("sectionsuperstarMess");
							// A smaller title scale is used only when AdjustForNonEnglishLanguage
							// reports true. English keeps the default scale.
							if(AdjustForNonEnglishLanguage()) {
								popupTitle.scale=new Vector2(0.6f,0.6f);
							}
							
							popuptext2.hiddenRecursive=false;
							tempStr=Dravevia.TextHandler.GetString("sectionsuperstar2Mess");
							// This Y is absolute, unlike the relative shifts in other cases, so
							// the default slot has no effect here.
							popuptext2.localPositionY=100.0f;
							popuptext2.text=tempStr;
							popuptext2.scale=new Vector2(0.6f,0.6f);
							
							// The analytics event is recorded when the page is built, not when the
							// player presses continue.
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_REPLAY_PUZZLE_WON);
	
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-290;
							popupLabel[0].text=Dravevia.TextHandler.GetString("continueMess");
							
						break;
						
						// Offers a timed replay for a token cost, or a look at the answers.
						// Nothing is pushed on the back stack.
						case Popup.popupid.PUZZLE_REPLAY_SECTION:
							DisableLotsOfButtons();							
							TurnOffEverything();
			
							popupTitle.hiddenRecursive=false;
							popupTitle.text=Dravevia.TextHandler.GetString("timechallengecapsMess");
			
							popuptext2.hiddenRecursive=false;
							tempStr=Dravevia.TextHandler.GetString("ttcompletedMess");
							// popuptext2 moves from 220 to 190, and popuptext3 below moves from 80
							// to 100, which brings the two paragraphs closer together.
							popuptext2.localPositionY-=30;
							popuptext2.text=tempStr;
			
							popuptext3.hiddenRecursive=false;
							popuptext3.localPositionY+=20;
							// The cost is read once and used in the sentence. A cost of 3 gives
							// the ttextra2a text, then 3 with the plural token word, then the
							// ttextra2b text. A cost of 1 uses the singular word.
							int tokenCostForTimedPuzzle=PlayerProgress.getcostpertimedchallenge();
							tempStr=string.Empty+Dravevia.TextHandler.GetString("ttextra2aMess")+" ";
							if(tokenCostForTimedPuzzle==1) {
								tempStr+=tokenCostForTimedPuzzle+" "+Dravevia.TextHandler.GetString("lowertokenMess");
							} else {
								tempStr+=tokenCostForTimedPuzzle+" "+Dravevia.TextHandler.GetString("lowertokensMess");
							}
							tempStr+=" "+Dravevia.TextHandler.GetString("ttextra2bMess");
							popuptext3.text=tempStr;
							
							// Line spacing is tightened on both paragraphs so they fit between the
							// title and the two buttons.
							popuptext2.lineSpacingScale=0.9f;
							popuptext3.lineSpacingScale=0.9f;
							
							// Two stacked buttons 130 apart: the timed challenge at -130 and the
							// answers at -260.
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-130;
							popupLabel[0].text=Dravevia.TextHandler.GetString("timechallengeMess");
							
							popupButton[1].hiddenRecursive=false;
							popupButton[1].localPositionY=-260;
							popupLabel[1].text=Dravevia.TextHandler.GetString("lookatanswersMess");
							
						break;
						
						// Builds the pause menu at START. The GOTO_MENU case with the same id
						// rebuilds it when the player comes back from a child page.
						case Popup.popupid.MAIN_GAME_PAUSE:
							DisableLotsOfButtons();							
							TurnOffEverything();
			
							// The title is shown with hidden rather than hiddenRecursive, so only
							// the title widget itself changes.
							popupTitle.hidden=false;
							popupTitle.text= Dravevia.TextHandler.GetString("pauseMess");
						
							// Pause buttons are spaced 122 apart starting at Y 240: 240, 118, -4,
							// -126, -248.
							for(i=0;i<5;i++)popupButton[i].localPositionY=200-122*i+40;
							// Buttons 5, 6 and 7 share the bottom row at Y -248. START already
							// placed buttons 5 and 6 at X 175 and -175.
							popupButton[5].localPositionY=popupButton[6].localPositionY=popupButton[7].localPositionY=-248;
							
							// Buttons 0 to 3 are switched on. Button 4 is positioned by the loop
							// above but left hidden.
							popupButton[0].hiddenRecursive=false;popupButton[1].hiddenRecursive=false;popupButton[2].hiddenRecursive=false;popupButton[3].hiddenRecursive=false;
							popupLabel[0].text= Dravevia.TextHandler.GetString("storeMess");
							popupLabel[1].text= Dravevia.TextHandler.GetString("progressMess");
							popupLabel[2].text= Dravevia.TextHandler.GetString("dailyrewardsMess");
							// The fit is applied after the text is assigned, so it works on the
							// translated string.
							fitForeignTextInBox(popupLabel[2],380.0f,0.75f,35.0f);
							popupLabel[3].text= Dravevia.TextHandler.GetString("settingsMess");
							popupLabel[5].text= Dravevia.TextHandler.GetString("moreMess");
							popupLabel[6].text= Dravevia.TextHandler.GetString("moregamesMess");
							// Button 5 is always shown. Button 6 depends on the cache check that
							// follows.
							popupButton[5].hiddenRecursive=false;
							// Show the more-games button only when its content is already cached.
							// After a failed cache, the state is reset to not-ready and a new
							// fetch is started so that a later pause can show it.
							if(Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_READY)popupButton[6].hiddenRecursive=false;
							if(Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_FAIL) {
								Example.comp.CBMoreAppsStatus = Example.CBStatus.CB_CACHE_NOTREADY;
								CBManager.system.CacheMoreApps(Example.comp.OnCBCacheMoreAppsCompleted);
							}
							
							// iosAchievement is shown only when isAmazonBuild is true and
							// SocialGamingManager reports that it is available.
							if(AndroidUtils.isAmazonBuild && SocialGamingManager.system.IsAvailable())iosAchievement.hiddenRecursive=false;
							
							// The sale tag is placed at the Store button's Y so it sits on that
							// row. With the loop above, that row is at Y 240.
							if(Exchange.comp.AreCoinsOnSale()|| Exchange.comp.AreTokensOnSale()) {
								saleLabelPicture[0].hiddenRecursive=false;
								saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
								saleLabelText[0].text=Dravevia.TextHandler.GetString("saleMess");
							}
							// This check runs after the sale check, so when both a sale and a
							// special offer are active, the special-offer label wins.
							if(Exchange.comp.AreCoinsOnSpecialOffer()|| Exchange.comp.AreTokensOnSpecialOffer()) {
								saleLabelPicture[0].hiddenRecursive=false;
								saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
								saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
								saleLabelText[0].localPositionY=30.0f;
							}
							
							// Buttons 8 and 9 carry the settings and main-menu entries of the
							// bottom row.
							popupButton[8].hiddenRecursive=false;
							popupButton[9].hiddenRecursive=false;
							
							// Button 3 was made visible above but is hidden again here; settings
							// is reached through button 8 instead.
							popupButton[3].hiddenRecursive=true;
							
							popupLabel[8].text= Dravevia.TextHandler.GetString("settingsMess");
							popupLabel[9].text= Dravevia.TextHandler.GetString("mainmenuMess");
							
							// The Vector2 is declared without new, so both fields are assigned
							// before use. The four bottom-row labels share this 0.45 scale.
							Vector2 pausebuttontextvector2;
							pausebuttontextvector2.x=0.45f;pausebuttontextvector2.y=0.450f;
							popupLabel[5].scale=pausebuttontextvector2;
							popupLabel[6].scale=pausebuttontextvector2;
							popupLabel[8].scale=pausebuttontextvector2;
							popupLabel[9].scale=pausebuttontextvector2;
							
							// The four bottom-row labels are raised to Y 24 inside their buttons.
							popupLabel[5].localPositionY=24;
							popupLabel[6].localPositionY=24;
							popupLabel[8].localPositionY=24;
							popupLabel[9].localPositionY=24;

							// Only the main-menu label is adjusted for foreign text, after its
							// scale and Y have been set.
							AdjustForeignLanguages(popupLabel[9],0.45f,190,0,36,0.75f,0,0,24);
							
							// The three icons follow their buttons' Y values, which the loop above
							// set to 240, 118 and -4.
							PauseIconStore.hiddenRecursive= false;							
							PauseIconStore.localPositionY=popupButton[0].localPositionY;
							PauseIconProgress.hiddenRecursive= false;							
							PauseIconProgress.localPositionY=popupButton[1].localPositionY;
							PauseIconDailyRewards.hiddenRecursive= false;
							PauseIconDailyRewards.localPositionY=popupButton[2].localPositionY;
							
							// Record the pause page as the base of the back-navigation stack.
							popupMenuArrayIndex++;
							// START reset the index to -1, so this push puts the pause page in
							// slot 0. That is the base the back button eventually returns to.
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.MAIN_GAME_PAUSE;
						break;
						
						// Advertises the coin doubler with a single store button. GOTO_MENU
						// rebuilds the same page when it is returned to.
						case Popup.popupid.SPECIALS_ADVERT:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_BUY_COIN_DOUBLER_AD_SHOWN);
							TurnOffEverything();
							DisableLotsOfButtons();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-100;
							popupLabel[0].text= Dravevia.TextHandler.GetString("takemetothestoreMess");
			
							popupTitle.text=Dravevia.TextHandler.GetString("COINDOUBLERMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
			
							popuptext1.text=Dravevia.TextHandler.GetString("specialsadMess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.6f,0.6f);
							popuptext1.localPositionY=220.0f;
						
							// Pushed so that GOTO_MENU can rebuild this page when a child page
							// pops back to it.
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.SPECIALS_ADVERT;
						break;						
						
						// Shows the word of the last trophy found, and that trophy on its own,
						// centred at full size.
						case Popup.popupid.TROPHY_WORD_FOUND:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TROPHY_FOUND);
							Sfx.instance.Play("fanfare2");
							DisableLotsOfButtons();
							TurnOffEverything();
			
							popupButton[0].localPositionY=-250;
							popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
							popupButton[0].hiddenRecursive = false;
			
							popupTitle.hidden=false;
							popupTitle.text = Dravevia.TextHandler.GetString("trophywordfoundMess");
							popupTitle.scale=new Vector2(0.6f,0.6f);
							popupTitle.localPositionY=398.0f;
			
							popuptext2.hiddenRecursive=false;
							// Trophies are grouped in sets of three. For example, trophy 7 belongs
							// to set 2 and is its second trophy (7 % 3 = 1).
							popuptext2.text=TextDataCreator.comp.getTrophyWord(PlayerProgress.GetLastTrophyFound());
							// The word is drawn at 0.8, larger than the default half scale, below
							// the trophy picture.
							popuptext2.scale=new Vector2(0.8f,0.8f);
							popuptext2.localPositionY=-50;
							
							whichTrophySet = (PlayerProgress.GetLastTrophyFound()/3);
							// The set's button is moved to the popup's centre, so the trophy
							// offsets below are measured from the middle of the popup.
							trophySet[whichTrophySet].button.localPosition=new Vector2(0.0f,0.0f);
							int whichone = (PlayerProgress.GetLastTrophyFound()%3);
							// Exactly one of the three trophies is revealed, placed 60 above the
							// centre at full size.
							if(whichone == 0) {
								trophySet[whichTrophySet].trophy1.hidden=false;
								trophySet[whichTrophySet].trophy1.scale=new Vector2(1.0f,1.0f);
								trophySet[whichTrophySet].trophy1.localPosition=new Vector2(0.0f,60.0f);
							}
							if(whichone == 1) {
								trophySet[whichTrophySet].trophy2.hidden=false;
								trophySet[whichTrophySet].trophy2.scale=new Vector2(1.0f,1.0f);
								trophySet[whichTrophySet].trophy2.localPosition=new Vector2(0.0f,60.0f);
							}
							if(whichone == 2) {
								trophySet[whichTrophySet].trophy3.hidden=false;
								trophySet[whichTrophySet].trophy3.scale=new Vector2(1.0f,1.0f);
								trophySet[whichTrophySet].trophy3.localPosition=new Vector2(0.0f,60.0f);
							}
							// Colours are applied before the backgrounds are switched, so
							// setTrophyColours has no say in which background ends up visible.
							setTrophyColours();
							// All three backgrounds are hidden first. Then only the one for the
							// trophy that was found is shown again.
							trophySet[whichTrophySet].Trophy1Background.hidden=true;
							trophySet[whichTrophySet].Trophy2Background.hidden=true;
							trophySet[whichTrophySet].Trophy3Background.hidden=true;
							if(whichone == 0)trophySet[whichTrophySet].Trophy1Background.hidden=false;
							if(whichone == 1)trophySet[whichTrophySet].Trophy2Background.hidden=false;
							if(whichone == 2)trophySet[whichTrophySet].Trophy3Background.hidden=false;
						break;

						// Shows the section-complete page, with post and tweet buttons and a count
						// of sections beaten.
						case Popup.popupid.THEMED_SECTION_BEATEN:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SECTION_COMPLETE);

							// Tapjoy actions are reported only for the first and second completed
							// sections, and never on Amazon builds.
							if(PlayerProgress.GetTapjoyOn())
							{
								int numsections=PlayerProgress.GetNumberOfSectionsCompleted();
								// gtjaction starts empty and is filled only for the first and
								// second sections. isAmazonBuild blocks both the config lookup and
								// the report.
								string gtjaction=string.Empty;
								if(numsections==1) {
									if(!AndroidUtils.isAmazonBuild)gtjaction=Dravevia.ConfigHandler.GetString("GOOGLE_TJ_COMPLETE_A_THEMED_SECTION");
									if(!AndroidUtils.isAmazonBuild)TJManager.system.ActionComplete(gtjaction);
								} if(numsections==2) {
									if(!AndroidUtils.isAmazonBuild)gtjaction=Dravevia.ConfigHandler.GetString("GOOGLE_TJ_COMPLETE_2_THEMED_SECTIONS");
									if(!AndroidUtils.isAmazonBuild)TJManager.system.ActionComplete(gtjaction);
								}
							}							
							
							// facebookposttype 0 marks a section post. The quest-beaten page later
							// sets it to 1.
							facebookposttype=0;
							Sfx.instance.Play("fanfare2");
							DisableLotsOfButtons();
							TurnOffEverything();
			
							// The post button is always shown. Once at least one post exists, the
							// bonus text and picture on it are hidden.
							faceBookButton.hiddenRecursive=false;
							// The token bonus for a post is advertised only until the first post
							// has been made.
							if(PlayerProgress.GetNumFaceBookPosts()>0) {
								faceBookButtonText.hidden=true;
								faceBookButtonPicture.hidden=true;
							} else {
								int numtokensforfbpost=Dravevia.ConfigHandler.GetInt("NumTokensForFaceBookPost");
								// The bonus is shown as a plus sign followed by the configured
								// count, for example +5.
								faceBookButtonText.text="+"+numtokensforfbpost;
							}
						
							// The tweet button follows the same rule as the post button, with its
							// own count and config key.
							twitterButton.hiddenRecursive=false;
							if(PlayerProgress.GetNumTwitterTweets()>0) {
								twitterButtonText.hidden=true;
								twitterButtonPicture.hidden=true;
							} else {
								int numtokensfortweet=Dravevia.ConfigHandler.GetInt("NumTokensForTweet");
								twitterButtonText.text="+"+numtokensfortweet;
							}
						
							// The close button is hidden, so continue is the only way off this
							// page.
							xButton.hiddenRecursive=true;
			
							popupButton[0].localPositionY=-250;
							popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
							popupButton[0].hiddenRecursive = false;
			
							popupTitle.text=Dravevia.TextHandler.GetString("themedsectionbeatenMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							// Longer languages get a smaller title. Portuguese is reduced the
							// most, to 0.5.
							if(Example.GetLanguageEnum()==Example.lang.GERMAN)popupTitle.scale=new Vector2(0.6f,0.6f);
							if(Example.GetLanguageEnum()==Example.lang.ITALIAN)popupTitle.scale=new Vector2(0.6f,0.6f);
							if(Example.GetLanguageEnum()==Example.lang.SPANISH)popupTitle.scale=new Vector2(0.6f,0.6f);
							if(Example.GetLanguageEnum()==Example.lang.PORTUGUESE)popupTitle.scale=new Vector2(0.5f,0.5f);
							popupTitle.localPositionY=398.0f;
			
							popuptext2.hiddenRecursive=false;
							// The count is read once and used for both the number beaten and the
							// number left.
							int numsecscompleted = PlayerProgress.GetNumberOfSectionsCompleted();
							// 361 is the total section count this code assumes. For example, 100
							// completed shows "100 ... 261 to go". The check for 1 comes after the
							// others and overrides them with the singular text.
							if(numsecscompleted==361) {
								tempStr = Dravevia.TextHandler.GetString("lastbeatenMess");
							} else {
								tempStr=Dravevia.TextHandler.GetString("youvebeatenMess")+" "+numsecscompleted+" "+Dravevia.TextHandler.GetString("sectionsMess")+
									" "+(361-numsecscompleted)+ " "+Dravevia.TextHandler.GetString("togoMess");
							}
							if(numsecscompleted==1) {
								tempStr=Dravevia.TextHandler.GetString("SDyouvebeatensingleMess");
							}
							popuptext2.text=tempStr;
							popuptext2.scale=new Vector2(0.6f,0.6f);
							popuptext2.localPositionY=220.0f;
						
							popuptext3.hiddenRecursive=false;
							popuptext3.text=Dravevia.TextHandler.GetString("tellyourfriendsMess");
							popuptext3.localPositionY=50.0f;
							popuptext3.scale=new Vector2(0.5f,0.5f);
						break;

						// The daily-reward popup given on launch. It lists five day rows with
						// their rewards and marks today and earlier days as won.
						case Popup.popupid.GIVE_DAILY_REWARDS:
							Sfx.instance.Play("fanfare2");
							DisableLotsOfButtons();
							TurnOffEverything();
			
							// The two spacers frame the list of day rows.
							spacerA.hiddenRecursive=false;
							spacerB.hiddenRecursive=false;
			
							popupTitle.text = Dravevia.TextHandler.GetString("dailyrewardsMess");
							popupTitle.hidden=false;
							// The title is fitted to a 500-wide box after its text is set.
							fitForeignTextInBox(popupTitle,500.0f,0.85f,406.0f);
			
							popuptext1.text=Dravevia.TextHandler.GetString("todayisMess");
							// Spawn 10 coins of each kind (types 0 and 1) as decoration.
							for(int i2=0;i2<10;++i2) {
								// Ten of each kind means twenty coins are spawned in a single
								// frame.
								Tutorials.comp.GenerateACoin(0.0f,180.0f,0);
								Tutorials.comp.GenerateACoin(0.0f,180.0f,1);
							}
							int todaydaynumm1=PlayerProgress.GetTodaysDayNum();
							// Clamp the day number to the range 1 to 5, because only five day
							// strings and reward rows exist.
							if(todaydaynumm1<1)todaydaynumm1=1;
							if(todaydaynumm1>5)todaydaynumm1=5;
							// The key is built from the clamped day, so day 3 reads the day3Mess
							// string.
							tempStr="day"+todaydaynumm1+"Mess";
							popuptext1.text+=" "+Dravevia.TextHandler.GetString(tempStr);
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.55f,0.55f);
							popuptext1.localPositionY=270;
			
							// todaydaynum is the clamped copy used below to mark the won rows.
							int todaydaynum=todaydaynumm1;
							int tokensTmp;
							int coinsTmp;
						
							tokensTmp=Dravevia.ConfigHandler.GetInt("day1tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day1coinsrewards");
							// With the doubler owned, the coin amount shown is doubled. The same
							// rule is repeated for each of the five days.
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							// Row text example: for 2 tokens and 50 coins with the doubler owned,
							// the row reads the playonday1 text, 2, the plural token word, the and
							// text, 100 and the coins word. With 0 coins the and-part is left out.
							tempStr=Dravevia.TextHandler.GetString("playonday1Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							// The row's picture is made visible and starts as not won, texture 0,
							// before today's check.
							achievements[0].trophyPic.hiddenRecursive=false;
							achievements[0].textTitle.text=Dravevia.TextHandler.GetString("day1Mess");
							achievements[0].textTask.text=tempStr;
							achievements[0].trophyPic.textureIndex=0;
							// Days up to and including today show the won icon, which is texture
							// 1.
							if(todaydaynum>=1)achievements[0].trophyPic.textureIndex=1;						
			
							// Day 2 row, built the same way from its own config keys into
							// achievements[1].
							tokensTmp=Dravevia.ConfigHandler.GetInt("day2tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day2coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday2Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[1].trophyPic.hiddenRecursive=false;
							achievements[1].textTitle.text=Dravevia.TextHandler.GetString("day2Mess");
							achievements[1].textTask.text=tempStr;
							achievements[1].trophyPic.textureIndex=0;
							if(todaydaynum>=2)achievements[1].trophyPic.textureIndex=1;
			
							// Day 3 row, into achievements[2].
							tokensTmp=Dravevia.ConfigHandler.GetInt("day3tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day3coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday3Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[2].trophyPic.hiddenRecursive=false;
							achievements[2].textTitle.text=Dravevia.TextHandler.GetString("day3Mess");
							achievements[2].textTask.text=tempStr;
							achievements[2].trophyPic.textureIndex=0;
							if(todaydaynum>=3)achievements[2].trophyPic.textureIndex=1;
			
							// Day 4 row, into achievements[3].
							tokensTmp=Dravevia.ConfigHandler.GetInt("day4tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day4coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday4Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[3].trophyPic.hiddenRecursive=false;
							achievements[3].textTitle.text=Dravevia.TextHandler.GetString("day4Mess");
							achievements[3].textTask.text=tempStr;
							achievements[3].trophyPic.textureIndex=0;
							if(todaydaynum>=4)achievements[3].trophyPic.textureIndex=1;
			
							// Day 5 row, into achievements[4].
							tokensTmp=Dravevia.ConfigHandler.GetInt("day5tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day5coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday5Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[4].trophyPic.hiddenRecursive=false;
							achievements[4].textTitle.text=Dravevia.TextHandler.GetString("day5Mess");
							achievements[4].textTask.text=tempStr;
							achievements[4].trophyPic.textureIndex=0;
							if(todaydaynum>=5)achievements[4].trophyPic.textureIndex=1;

							// Rows sit 100 apart starting at Y 140: 140, 40, -60, -160 and -260.
							// Each task text is fitted to a 550-wide box.
							for(int a=0;a<5;a++) {
								achievements[a].trophyPic.localPositionY=140-100*a;
								fitForeignTextInBox(achievements[a].textTask,550.0f,0.375f,2.0f);
							}
							
							// The daily-rewards popup waits for input straight away. Local
							// notifications are cancelled and then set up again, so the schedule
							// restarts from today's reward.
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							LocalNotifications.instance.CancelAll();
							PlayerProgress.SetupStandardLocalNotifications();
						break;
						
						// The quest-beaten page. It shows the player's level and the three quest
						// slots that the WAITING_FOR_INPUT case then animates.
						case Popup.popupid.QUEST_BEATEN:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_QUEST_BEATEN);
							Sfx.instance.Play("fanfare1");
							DisableLotsOfButtons();
							TurnOffEverything();
							// Close is hidden, so the player leaves through the continue button
							// that fades in later.
							xButton.hiddenRecursive=true;
							
							popupTitle.text = Dravevia.TextHandler.GetString("questbeatenMess");
							popupTitle.hiddenRecursive=false;
			
							bool didwebeatanentiregroup;
							didwebeatanentiregroup=false;
							// When no slot shows a beaten quest, the whole group of three is taken
							// as beaten. This code reads that as the slots having already been
							// replaced with the next group, so the level shown is one lower (no
							// +1) until the cascade animation runs.
							if( (!Quests.comp.hasPlayerBeatenQuestInSlot(0))&&(!Quests.comp.hasPlayerBeatenQuestInSlot(1))&&(!Quests.comp.hasPlayerBeatenQuestInSlot(2))) {
								didwebeatanentiregroup=true;
								// ensureCurrentQuestsAreBeatable runs once, at build time, and
								// only when the whole group was just cleared.
								Quests.comp.ensureCurrentQuestsAreBeatable();
							}
							// levelup is 1 normally and 0 after a whole group. The cascade in
							// WAITING_FOR_INPUT later fades in the new level with +1.
							int levelup=1;//correct for level
							if( didwebeatanentiregroup ) {
								levelup=0;
							}
							statsLabel[7].hidden = false;
							// Every three beaten quests raise the level by one. For example, 7
							// beaten plus the correction of 1 gives level 3.
							tempStr="SDstatuslevel"+(PlayerProgress.GetNumberOfQuestsBeaten()/3+levelup)+"Mess";
							
							// The level text is looked up from a key such as SDstatuslevel3Mess.
							tempStr2=Dravevia.TextHandler.GetString(tempStr);
							statsDataLabel[7].text=tempStr2;
							statsDataLabel[7].hidden = false;
							
							// The stats panel and the divider bar frame the level line.
							statsPanel.hidden=false;
							spacerAbar.hidden=false;
							// The yes and no buttons are labelled now for the skip-quest
							// confirmation, but they are not shown here.
							smallPage1ButtonText.text=Dravevia.TextHandler.GetString("yesMess");
							smallPage2ButtonText.text=Dravevia.TextHandler.GetString("noMess");
							// The skip prompt is built from the skip text, the quest cost, the
							// coins word, a colon and the are-you-sure text. popuptext2 stays
							// hidden, as START left it.
							popuptext2.text=Dravevia.TextHandler.GetString("skipthisquestforMess")+PlayerProgress.getCostPerQuest()+" "+Dravevia.TextHandler.GetString("coinsMess")+": "+
										Dravevia.TextHandler.GetString("areyousureMess");
							popuptext2.scale=new Vector2(0.4f,0.4f);
							popuptext2.localPositionY=-234;
							popuptext2.width=350;
							
						break;

						// Offers more coins, or a one-time coin gift if the player has not had it
						// yet.
						case Popup.popupid.NOT_ENOUGH_COINS:
							DisableLotsOfButtons();
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							// A single button at Y -10. Its label becomes OK when the gift is
							// offered.
							popupButton[0].localPositionY=-10;
							popupLabel[0].text = Dravevia.TextHandler.GetString("getmoreMess");

							popupTitle.text=Dravevia.TextHandler.GetString("notenoughcoinsMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							if(Example.GetLanguageEnum()==Example.lang.SPANISH)popupTitle.scale=new Vector2(0.55f,0.55f);
							popupTitle.localPositionY=398.0f;
							
							// A player who has not yet received free coins gets them offered here,
							// and the button changes to OK.
							if(PlayerProgress.Getgivenfreecoinsflag()==0) {
								popuptext1.hiddenRecursive=false;
								popuptext1.localPositionY=220.0f;
								popuptext1.text=Dravevia.TextHandler.GetString("coinsgiftMess");
								popuptext1.text+=PlayerProgress.getGiftCoins();
								popuptext1.text+= Dravevia.TextHandler.GetString("coinsgift2Mess");
								popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");
							}
							// The analytics event fires on every build of this page, whether or
							// not the gift is offered.
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN);
						break;						
						
						// Same layout as the coins page, but with no gift offer.
						case Popup.popupid.NOT_ENOUGH_TOKENS:
							DisableLotsOfButtons();
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-10;
							popupLabel[0].text = Dravevia.TextHandler.GetString("getmoreMess");
							
							popupTitle.text=Dravevia.TextHandler.GetString("notenoughtokensMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							if(Example.GetLanguageEnum()==Example.lang.SPANISH)popupTitle.scale=new Vector2(0.55f,0.55f);
							popupTitle.localPositionY=398.0f;
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN);
						break;

						// Announces a sale with its bonus percentage. WAITING_FOR_INPUT keeps a
						// countdown updated below it.
						case Popup.popupid.PROMOTE_THE_SALE:
							DisableLotsOfButtons();
							TurnOffEverything();
			
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text = Dravevia.TextHandler.GetString("takemetothestoreMess");
							popupLabel[0].scale=new Vector2(0.575f,0.575f);
							
							popupTitle.text=Dravevia.TextHandler.GetString("salenowonMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=200.0f;
							// percentage starts at 0, but one of the branches below always assigns
							// it.
							int percentage=0;
							// When both coins and tokens are on sale, the token percentage is the
							// one shown. A percentage of exactly 100 shows the buy-one-get-one
							// text instead.
							if (Exchange.comp.AreCoinsOnSale()) {
								popuptext1.text=Dravevia.TextHandler.GetString("coinsonlysaleMess");
								percentage = Exchange.comp.GetCoinsBonusPercentage();
								if (Exchange.comp.AreTokensOnSale()) {
									popuptext1.text=Dravevia.TextHandler.GetString("coinsandtokenssaleMess");
									percentage = Exchange.comp.GetTokensBonusPercentage();
								}
							} else {
								popuptext1.text=Dravevia.TextHandler.GetString("tokensonlysaleMess");
								percentage = Exchange.comp.GetTokensBonusPercentage();
							}

							// A 50 percent bonus gives 50 followed by the stockup text.
							popuptext2.text=string.Empty+percentage+Dravevia.TextHandler.GetString("stockupMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=70.0f;

							if(percentage==100) {
								popuptext2.text=Dravevia.TextHandler.GetString("bogofMess");
							}

							// The sale tag sits on the store button's row at Y -110.
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("saleMess");
						
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SALE_POPUP_SHOWN);
						
							// Pushed so a child page, such as the store, can return here.
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PROMOTE_THE_SALE;
						break;

						// A first-run help page made of four text blocks. The GOTO_MENU case with
						// the same id rebuilds it from the stack.
						case Popup.popupid.SETTINGS_HELP_AT_START:
							DisableLotsOfButtons();
							TurnOffEverything();
						
							popupTitle.text=Dravevia.TextHandler.GetString("helpMess");
							popupTitle.hiddenRecursive=false;
							popuptext1.text= Dravevia.TextHandler.GetString("SDhelp1Mess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.525f,0.525f);
							// The blocks sit at Y 220, 80, -60 and -280, each 580 wide. The last
							// one uses a smaller 0.4 scale.
							popuptext1.localPosition=new Vector2(0.0f,220.0f);
							popuptext1.width=580;
							popuptext2.text= Dravevia.TextHandler.GetString("SDhelp2Mess");
							popuptext2.hiddenRecursive=false;
							popuptext2.scale=new Vector2(0.525f,0.525f);
							popuptext2.localPosition=new Vector2(0.0f,80.0f);
							popuptext2.width=580;
							popuptext3.text= Dravevia.TextHandler.GetString("SDhelp3Mess");
							popuptext3.hiddenRecursive=false;
							popuptext3.scale=new Vector2(0.525f,0.525f);
							popuptext3.localPosition=new Vector2(0.0f,-60.0f);
							popuptext3.width=580;
							popuptext4.text= Dravevia.TextHandler.GetString("SDhelp4Mess");
							popuptext4.hiddenRecursive=false;
							popuptext4.scale=new Vector2(0.4f,0.4f);
							popuptext4.localPosition=new Vector2(0.0f,-280.0f);
							popuptext4.width=580;
							popupMenuArrayIndex++;
							// Pushed so GOTO_MENU can rebuild this page.
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.SETTINGS_HELP_AT_START;
						break;

						// Special offer 1: a title, a sentence with SpecialOffer1Extra between its
						// two parts, a footer line, and an offer tag on the store button.
						case Popup.popupid.PROMOTE_SPECIALOFFER1:
							DisableLotsOfButtons();
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("takemetothestoreMess");
							popupLabel[0].scale=new Vector2(0.575f,0.575f);
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							// The offer sentence is built from the offer-1 text, then
							// SpecialOffer1Extra, then the offer-1b text.
							popuptext1.text= Dravevia.TextHandler.GetString("specialoffer1Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer1Extra;
							popuptext1.text+= Dravevia.TextHandler.GetString("specialoffer1bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer1cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							// Every offer's tag uses the specialoffer2Mess string, raised to Y 30
							// inside the tag.
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[0].localPositionY=30.0f;
						
							// Each offer page sends its own analytics event.
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER1_POPUP_SHOWN);
							
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PROMOTE_SPECIALOFFER1;
						break;						

						// Special offer 2: same layout as offer 1, with the offer-2 strings and
						// SpecialOffer2Extra.
						case Popup.popupid.PROMOTE_SPECIALOFFER2:
							DisableLotsOfButtons();
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("takemetothestoreMess");
							popupLabel[0].scale=new Vector2(0.575f,0.575f);
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							popuptext1.text=Dravevia.TextHandler.GetString("specialoffer2Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer2Extra;
							popuptext1.text+=Dravevia.TextHandler.GetString("specialoffer2bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer2cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[0].localPositionY=30.0f;
						
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER2_POPUP_SHOWN);
						
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PROMOTE_SPECIALOFFER2;
						break;						

						// Special offer 3: same layout, with the offer-3 strings and
						// SpecialOffer3Extra.
						case Popup.popupid.PROMOTE_SPECIALOFFER3:
							DisableLotsOfButtons();
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("takemetothestoreMess");
							popupLabel[0].scale=new Vector2(0.575f,0.575f);
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							popuptext1.text= Dravevia.TextHandler.GetString("specialoffer3Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer3Extra;
							popuptext1.text+= Dravevia.TextHandler.GetString("specialoffer3bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer3cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[0].localPositionY=30.0f;
						
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER3_POPUP_SHOWN);
						
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PROMOTE_SPECIALOFFER3;
						break;						

						// Special offer 4: same layout, with the offer-4 strings and
						// SpecialOffer4Extra.
						case Popup.popupid.PROMOTE_SPECIALOFFER4:
							DisableLotsOfButtons();
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("takemetothestoreMess");
							popupLabel[0].scale=new Vector2(0.575f,0.575f);
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							popuptext1.text= Dravevia.TextHandler.GetString("specialoffer4Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer4Extra;
							popuptext1.text+= Dravevia.TextHandler.GetString("specialoffer4bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer4cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
							saleLabelText[0].localPositionY=30.0f;
						
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER4_POPUP_SHOWN);
						
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PROMOTE_SPECIALOFFER4;
						break;
						
						// Confirms spending coins on a hint. OK is button 1 at Y -10, above Cancel
						// on button 0 at Y -150.
						case Popup.popupid.USE_SHOW_A_LETTER:
							DisableLotsOfButtons();
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							popupButton[1].hiddenRecursive=false;
							popupButton[0].localPositionY=-150;
							popupLabel[0].text=Dravevia.TextHandler.GetString("cancelMess");
							popupButton[1].localPositionY=-10;
							popupLabel[1].text=Dravevia.TextHandler.GetString("okMess");
							
							popupTitle.hiddenRecursive=false;
							popupTitle.text=Dravevia.TextHandler.GetString("SDusehintMess");
							if(Example.GetLanguageEnum()==Example.lang.ITALIAN)popupTitle.scale=new Vector2(0.6f,0.6f);
							if(Example.GetLanguageEnum()==Example.lang.PORTUGUESE)popupTitle.scale=new Vector2(0.6f,0.6f);		

							popuptext2.hiddenRecursive=false;
							// The cost line is the cost text, the coin cost per reveal and the
							// coins word, for example cost 20 coins.
							popuptext2.text=Dravevia.TextHandler.GetString("costMess")+" "+PlayerProgress.getcostperreveal()+" "+Dravevia.TextHandler.GetString("coinsMess");
							popuptext2.localPositionY=140;
							popuptext2.scale=new Vector2(0.8f,0.8f);
							
							popuptext3.hiddenRecursive=false;
							popuptext3.text=Dravevia.TextHandler.GetString("SDpresshintMess");
							// popuptext3 is placed above popuptext2 here, at Y 260 against 140.
							popuptext3.localPositionY=260;
							popuptext3.scale=new Vector2(0.6f,0.6f);
						break;

						// Confirms spending tokens to fill in all pencil marks. The price comes
						// from getcostperbin.
						case Popup.popupid.FIND_ALL_PENCILMARKS:
							DisableLotsOfButtons();
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							popupButton[1].hiddenRecursive=false;
							popupButton[0].localPositionY=-150;
							popupLabel[0].text=Dravevia.TextHandler.GetString("cancelMess");
							popupButton[1].localPositionY=-10;
							popupLabel[1].text=Dravevia.TextHandler.GetString("okMess");
							
							popupTitle.hiddenRecursive=false;
							popupTitle.text=Dravevia.TextHandler.GetString("SDfindpencilsMess");
							popupTitle.scale=new Vector2(0.5f,0.5f);

							popuptext2.hiddenRecursive=false;
							popuptext2.text=Dravevia.TextHandler.GetString("costMess")+" "+PlayerProgress.getcostperbin()+" "+Dravevia.TextHandler.GetString("tokensMess");
							popuptext2.localPositionY=136;
							popuptext2.scale=new Vector2(0.8f,0.8f);
							
							popuptext3.hiddenRecursive=false;
							popuptext3.text=Dravevia.TextHandler.GetString("SDcalcallpencilsMess");
							popuptext3.localPositionY=230;
							popuptext3.scale=new Vector2(0.55f,0.55f);
						break;

						// A one-button notice shown when all pencil marks are already up to date.
						// It uses the same title as the find-all page.
						case Popup.popupid.ALL_PENCILMARKS_UPTODATE:
							DisableLotsOfButtons();
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-150;
							popupLabel[0].text=Dravevia.TextHandler.GetString("okMess");
							
							popupTitle.hiddenRecursive=false;
							popupTitle.text=Dravevia.TextHandler.GetString("SDfindpencilsMess");
							popupTitle.scale=new Vector2(0.5f,0.5f);
							
							popuptext3.hiddenRecursive=false;
							popuptext3.text=Dravevia.TextHandler.GetString("SDallpencilsuptodateMess");
							popuptext3.localPositionY=230;
							popuptext3.scale=new Vector2(0.55f,0.55f);
						break;
						
						// The specials store as built at START. If products are not loaded yet, it
						// pushes a please-wait page instead.
						case Popup.popupid.STORE_SPECIALS:
							DisableLotsOfButtons();
							TurnOffEverything();
						
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALS_MENU_CLICKED);
						
							// When the products are not loaded yet, request them once and show a
							// please-wait page. tryProductsAgain is set elsewhere, once the
							// request has finished, so that this page is rebuilt without asking
							// again.
							if(!Example.comp.doWeHaveOurProducts() && !tryProductsAgain) {
								// A new product request starts only after one of the two failure
								// statuses, so a request already in flight is never restarted.
								if((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL)||
								   (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
									Example.comp.doRequestProducts();
								}

								// While products are loading, the please-wait page is pushed and
								// GOTO_MENU is chosen. The break leaves the popupID switch, so the
								// store page below is not built on this frame.
								if(Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS ) {
									popupMenuArrayIndex++;
									popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PRE_STORE_SPECIALS;
									popupStatus = Popup.popupstatus.GOTO_MENU;
									
									break;
								}
							}
						
							// If products are still missing and the request is neither loading nor
							// failed, the page is built anyway and shows the closed and
							// unable-to-connect texts.
							backButton.hidden=true;
						
							popupTitle.hiddenRecursive=false;
							popupTitle.text=Dravevia.TextHandler.GetString("specialsMess");
						
							Vector2 storebuyfontsize;
							storebuyfontsize.x=0.5f;storebuyfontsize.y=0.5f;

							// isb counts the special number, and which selects the coin-doubler or
							// remove-ads widgets. Both start at 0 and advance together, so isb 0
							// fills the coin-doubler widgets.
							int id = 0;
							float xo = 150;
							int which=0;
							int isb=id;

							CoinDoublerButton.hiddenRecursive=false;
							RemoveAdsButton.hiddenRecursive=false;
						
							// Two specials: index 0 is the coin doubler and index 1 is remove-ads.
							// The variable which follows isb and selects the matching widgets.
							for(; isb<2; isb++) {

								// Without products, both buttons are locked and neither purchase
								// can start.
								if(!Example.comp.doWeHaveOurProducts()) {
									if(which==0)CoinDoublerButton.locked=true;
									else RemoveAdsButton.locked=true;
								}
													
								// The item name written into the price text here is always
								// replaced further down, by either the closed text or the buy
								// text.
								tempStr=Exchange.comp.GetItemNameForSpecialNumber(isb,0);
								tempStr2=Exchange.comp.GetItemIDForSpecialNumber(isb);
								if(which==0) {
									coindoublerpricetext.text=Dravevia.TextHandler.GetString(tempStr);
								} else {
									removeadspricetext.text=Dravevia.TextHandler.GetString(tempStr);
								}
								// This starts as true whenever products are loaded. The "unable to
								// connect" text therefore appears only when products are missing
								// and the item is not already owned.
								bool purchasedalready = Example.comp.doWeHaveOurProducts();
								// Ownership is checked by product id, so a special the player
								// already owns shows its description even without products.
								if ((tempStr2 == "wbsd.iap.special.coindoubler" && PlayerProgress.GetCoinDoubler() == 1)) {
									purchasedalready = true;
								}
								if ((tempStr2 == "wbsd.iap.special.removeads" && PlayerProgress.GetNoAdverts() == 1)) {
									purchasedalready = true;
								}
								// Owned items and purchasable items show their description. Only a
								// special that is neither loaded nor owned shows the
								// unable-to-connect text.
								if (purchasedalready) {
									tempStr=Exchange.comp.GetItemNameForSpecialNumber(isb,1);
									if(which==0) {
										coindoublertext2.text=Dravevia.TextHandler.GetString(tempStr);
									} else {
										removeadstext2.text=Dravevia.TextHandler.GetString(tempStr);
									}									
								} else {
									if(which==0) {
										coindoublertext2.text=Dravevia.TextHandler.GetString("unabletoconnectMess");
									} else {
										removeadstext2.text=Dravevia.TextHandler.GetString("unabletoconnectMess");
									}
								}
								
								tempStr2=string.Empty;
								tempStr=Exchange.comp.GetItemIDForSpecialNumber(isb);
								// The lookup scans the first HowManyItems entries of allProducts
								// and stops at the first matching id.
								if(Example.comp.doWeHaveOurProducts()) {
									// Look up the store price by product id. If no id matches, the
									// price stays empty and the button shows the buy text with no
									// amount.
									for(int i1=0;i1<Exchange.comp.HowManyItems();i1++) {
										if(tempStr==Example.comp.allProducts[i1].id) {
											tempStr2=Example.comp.allProducts[i1].formattedPrice;
											break;
										}
									}
								}
								// The price label reads closed when products are missing.
								// Otherwise it shows the buy text followed by the store's
								// formatted price.
								if(!Example.comp.doWeHaveOurProducts()) {
									if(which==0) {
										coindoublerpricetext.text=Dravevia.TextHandler.GetString("closedMess");
									} else {
										removeadspricetext.text=Dravevia.TextHandler.GetString("closedMess");
									}
								} else {
									if(which==0) {
										coindoublerpricetext.text=Dravevia.TextHandler.GetString("buyMess")+tempStr2;
									} else {
										removeadspricetext.text=Dravevia.TextHandler.GetString("buyMess")+tempStr2;
									}
								}
								// An owned coin doubler locks its button and shows the purchased
								// text. A green owned tag, texture 1, is placed 100 to the right
								// of and 60 below the button, and its price text is hidden.
								if ((tempStr == "wbsd.iap.special.coindoubler" && PlayerProgress.GetCoinDoubler() == 1)) {
									CoinDoublerButton.locked=true;
									coindoublerpricetext.text=Dravevia.TextHandler.GetString("purchasedMess");

									priceLabelPicture[which].localPositionX=CoinDoublerButton.localPositionX+100;
									priceLabelPicture[which].localPositionY=CoinDoublerButton.localPositionY-60;
									priceLabelPicture[which].textureIndex=1;
									priceLabelPicture[which].hiddenRecursive= false;
									priceLabelPicture[which].colour=Color.green;
									priceLabelText[which].hidden=true;
								}
								// An owned remove-ads item gets the same treatment beside its own
								// button.
								if ((tempStr == "wbsd.iap.special.removeads" && PlayerProgress.GetNoAdverts() == 1)) {
									RemoveAdsButton.locked=true;
									removeadspricetext.text=Dravevia.TextHandler.GetString("purchasedMess");

									priceLabelPicture[which].localPositionX=RemoveAdsButton.localPositionX+100;
									priceLabelPicture[which].localPositionY=RemoveAdsButton.localPositionY-60;
									priceLabelPicture[which].textureIndex=1;
									priceLabelPicture[which].hiddenRecursive= false;
									priceLabelPicture[which].colour=Color.green;
									priceLabelText[which].hidden=true;
								}
								
								// which advances after both ownership tests, so it always matches
								// isb on the next pass.
								which++;
							}

							// The restore button is placed at Y -50 and fitted here, then hidden
							// again below.
							popupButton[2].localPositionY=-50;
							popupButton[2].hiddenRecursive=false;
							popupLabel[2].text=Dravevia.TextHandler.GetString("restorepurchasesMess");
							fitForeignTextInBox(popupLabel[2],485.0f,0.75f,35.0f);
							
							// Both item descriptions are fitted to 240-wide boxes at scale 0.45.
							fitForeignTextInBox(removeadstext1,240.0f,0.45f,114.0f);
							fitForeignTextInBox(coindoublertext1,240.0f,0.45f,114.0f);
							
							if(!Example.comp.doWeHaveOurProducts())popupButton[2].locked=true;

							// The restore button is set up and then hidden, so restore is not
							// offered on this page.
							popupButton[2].hiddenRecursive=true;
						break;

						// Asks whether to unlock the section for tokens, or offers to buy more
						// when the player cannot pay.
						case Popup.popupid.SECTION_LOCKED:
							DisableLotsOfButtons();
							TurnOffEverything();
						
							popupTitle.text=Dravevia.TextHandler.GetString("opensectionMess");
							popupTitle.hiddenRecursive=false;
						
							popuptext2.hiddenRecursive=false;
							popuptext1.hiddenRecursive=false;
						
							popuptext1.text= Dravevia.TextHandler.GetString("doyouwanttounlockMess");
							popuptext1.localPositionY=250;
						
							popuptext2.localPositionY=170;
							// The cost is taken from the first valid grid, which is treated as the
							// section being unlocked.
							int sectionofgridwearelookingat = Grid.comp.validGrids[0];
							// The cost decides the wording. Above 1 takes the plural token word,
							// while 1 or 0 takes the singular.
							int thecost = TextDataCreator.comp.getTokenCost(sectionofgridwearelookingat);
							popuptext2.text=Dravevia.TextHandler.GetString("costMess")+" "+thecost+" ";
							if(thecost>1) {
								popuptext2.text+=Dravevia.TextHandler.GetString("tokensMess");
							} else {
								popuptext2.text+=Dravevia.TextHandler.GetString("tokenMess");
							}
							popuptext2.scale=new Vector2(0.8f,0.8f);

							// Offer buying more when the player cannot afford the cost and is
							// below the regen cap, or when both tokens and the cap are zero.
							// Otherwise the player gets OK and Cancel.
							if( (PlayerProgress.GetTokens() < thecost && PlayerProgress.GetTokens() < PlayerProgress.getMaxRegenTokens() ) ||
								(PlayerProgress.GetTokens() == 0 && PlayerProgress.getMaxRegenTokens() == 0)) {
								
								// For example, with 2 tokens, a cost of 5 and a regen cap of 10,
								// the player is short and below the cap, so buy more is shown.
								// With a cap of 2 the first test fails, and OK and Cancel are
								// shown instead.
								popupLabel[1].text=Dravevia.TextHandler.GetString("buymoreMess");
								popupButton[1].hiddenRecursive=false;
								popupButton[1].localPositionY=-270;
							
								popuptext3.text= Dravevia.TextHandler.GetString("youdonthaveenoughMess");
								popuptext3.hiddenRecursive=false;
							
								// Worked example: at 10:30:15 local time, ph is 15 + 1800 + 36000
								// = 37815, so a token time of 38000 leaves 185 seconds.
								DateTime ft = DateTime.Now;
							
								// Seconds since local midnight. The token time is compared against
								// this value, so it must use the same clock.
								int ph=ft.Second+(ft.Minute*60)+(ft.Hour*60*60);
								int timeUntilNewToken2=PlayerProgress.getTokenTime()-ph;

								// makeatimestring turns the number of seconds into display text.
								string returnstring=PlayerProgress.makeatimestring(timeUntilNewToken2);

								// The countdown text ends with a comma, which leads into the next
								// line.
								popuptext4.text= Dravevia.TextHandler.GetString("newtokeninMess")+returnstring+",";
								popuptext4.hiddenRecursive=false;

								// This local is always false, so the watch-ad branches below never
								// run as the code stands.
								bool givethemafreeadvert=false;
								
								if(PlayerProgress.GetNumFreeTokensFromWatchingAd()>0 && givethemafreeadvert) {									
									popuptext5.text= Dravevia.TextHandler.GetString("orgainfreeMess");
									popuptext6.localPositionY=-165;
									popuptext6.text= Dravevia.TextHandler.GetString("orbuymorenowMess");
									popuptext5.hiddenRecursive=false;
									popuptext6.hiddenRecursive=false;
								} else {
									// With the advert offer off, popuptext5 carries the
									// buy-more-now line on its own.
									popuptext5.text= Dravevia.TextHandler.GetString("orbuymorenowMess");
									popuptext5.hiddenRecursive=false;
								}
								
								if(PlayerProgress.GetNumFreeTokensFromWatchingAd()>0 && givethemafreeadvert) {
									popupButton[2].hiddenRecursive=false;
									popupButton[2].localPositionY=-105;
								
									popupLabel[2].scale=new Vector2(0.5f,0.5f);
									popupLabel[2].text= Dravevia.TextHandler.GetString("watchaddMess");
									popupLabel2[2].text=Dravevia.TextHandler.GetString("freetokensMess");
									popupLabel2[2].scale=new Vector2(0.37f,0.37f);	
								}
								
							} else {//button1 = Ok
								// Affordable case: OK at Y -130 and Cancel at Y -270.
								popupLabel[1].text=Dravevia.TextHandler.GetString("okMess");
								popupButton[1].hiddenRecursive=false;
								popupButton[1].localPositionY=-130;
							
								popupButton[2].hiddenRecursive=false;
								popupLabel[2].text= Dravevia.TextHandler.GetString("cancelMess");
								popupButton[2].localPositionY=-270;
							}

							// Pushed so that the store page, reached through buy more, can return
							// here.
							popupMenuArrayIndex++;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.SECTION_LOCKED;
						break;
						
						// The six achievement ids share one page. Its text comes from
						// currentAchievement, which was captured when the popup was dequeued.
						case Popup.popupid.ACHIEVEMENT_STARTWITHA:
						case Popup.popupid.ACHIEVEMENT_ENDWITHE:
						case Popup.popupid.ACHIEVEMENT_3LETTERS:
						case Popup.popupid.ACHIEVEMENT_11LETTERS:
						case Popup.popupid.ACHIEVEMENT_X_WORDS_FOUND:
						case Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_ACHIEVEMENT_COMPLETED);
							Sfx.instance.Play("fanfare2");
							DisableLotsOfButtons();
							TurnOffEverything();
							// The special background is shown. WAITING_FOR_INPUT turns it at 5
							// units per second.
							specialbackground.hidden=false;
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-250;
							popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
							popupButton[0].hiddenRecursive = false;
			
							popupTitle.text=Dravevia.TextHandler.GetString("achievementMess");
							popupTitle.hiddenRecursive=false;
						
							popuptext2.hiddenRecursive=false;
							// The title key is read from Achievements.comp.achievements, so
							// currentAchievement must be a valid index into that array.
							tempStr=Achievements.comp.achievements[currentAchievement].title;
							popuptext2.text=Dravevia.TextHandler.GetString(tempStr);
							popuptext2.scale=new Vector2(0.6f,0.6f);
							popuptext2.localPositionY=140;
						
							popuptext3.hiddenRecursive=false;
							tempStr=Achievements.comp.achievements[currentAchievement].task2;
							popuptext3.text=Dravevia.TextHandler.GetString(tempStr);
							popuptext3.scale=new Vector2(0.5f,0.5f);
							
							// Ten achievement ids, indexed by the count computed below.
							string[] Stata={"wbsd_ach_upandrunning","wbsd_ach_makingprogress","wbsd_ach_mediummachine",
											"wbsd_ach_hardlogic","wbsd_ach_superhardstar","wbsd_ach_sectionmaster",
											"wbsd_ach_squaremaster","wbsd_ach_doublegrand","wbsd_ach_squareexpert",
											"wbsd_ach_sectionexpert"};
							int blah=0;
							// This counts the indices below currentAchievement, which gives
							// min(currentAchievement, 20). Stata holds only ten ids, so
							// currentAchievement must stay below 10.
							for(int i10=0;i10<20;i10++) {
								// For example, currentAchievement 4 skips indices 4 to 19 and
								// counts 0 to 3, so blah is 4 and Stata[4] is reported.
								if(i10>=currentAchievement)continue;
								blah=blah+1;
							}
							// getAchievementPerCent fills Achievements.achievementPerCent, which
							// is read with the same index on the next line.
							Achievements.comp.getAchievementPerCent();
							SocialGamingManager.system.ReportAchievement(Stata[blah],Achievements.achievementPerCent[blah]);

						break;
				
						// Store and profile pages reset the back-navigation stack to a single
						// entry. The page itself is built in GOTO_MENU.
						case Popup.popupid.STORE_COINS://user has pressed the store button
							DisableLotsOfButtons();
							TurnOffEverything();
							backButton.hidden=true;
							// The index is set to 0 rather than incremented, so a store or profile
							// page opened directly is always the base of the stack.
							popupMenuArrayIndex=0;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.STORE_COINS;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						break;

						case Popup.popupid.STORE_TOKENS:
							DisableLotsOfButtons();
							TurnOffEverything();
							backButton.hidden=true;
							popupMenuArrayIndex=0;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.STORE_TOKENS;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						break;

						case Popup.popupid.PROFILE_MENU:
							DisableLotsOfButtons();
							TurnOffEverything();
							backButton.hidden=true;
							popupMenuArrayIndex=0;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PROFILE_MENU;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						break;

						case Popup.popupid.PROFILE_STATS:
							DisableLotsOfButtons();
							TurnOffEverything();
							backButton.hidden=true;
							popupMenuArrayIndex=0;
							popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PROFILE_STATS;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						break;
						
						// MORE_GAMES and the ad-status ids build nothing at START. They reach
						// WAITING_FOR_INPUT with only the defaults set above.
						case Popup.popupid.MORE_GAMES:
						break;

						case Popup.popupid.USED_UP_FLURRY_ADS:
						break;						
						
						case Popup.popupid.FLURRY_ADS_NOT_AVAILABLE:
						break;						

						case Popup.popupid.FLURRY_ADS_ERROR:
						break;						

						case Popup.popupid.MAIN_MENU_RETURN:
						break;
					}
				// Ends START. The status chosen above runs on the next frame.
				break;

				case Popup.popupstatus.WAITING_FOR_INPUT:
					// popupTimer keeps counting from START, or from GOTO_MENU for the reward
					// pages, which reset it there.
					popupTimer+=Time.deltaTime;
					// The special background turns by 5 units per second while any page is
					// waiting.
					specialbackground.localRotation+=Time.deltaTime*5.0f;

					// A shared wobble of plus or minus 15 degrees for the first five sale tags on
					// every waiting frame.
					float temp9=Mathf.Sin(Time.time*5.0f);
					temp9*=15.0f;
					int i6;
					// The loop writes saleLabelPicture[0] to [4], so that array must hold at least
					// five entries.
					for(i6=0;i6<5;i6++)saleLabelPicture[i6].localRotation=temp9;
				
					if(includehelpbutton) {
						helppolldelay+=Time.deltaTime;
						// Poll the unread help count about once a second. The check for a negative
						// value resets the timer if it ever goes below zero.
						if(helppolldelay>1.0f || helppolldelay<0.0f) {
							helppolldelay=0.0f;					
							if(Common.HS.Instance.GetLocalUnreadNotificationCount () == 0) {
								popuphelpexclamation.hidden=true;
							} else {
								popuphelpexclamation.hidden=false;
							}
						}
					}

					// Only ids that need per-frame work are listed here. Any other page waits
					// without further updates.
					switch (popupID) {
						case Popup.popupid.MORE_GAMES:
							// When more-games closes, go back to the pause page that sits below it
							// on the stack.
							if(Example.comp.showingCBMoreAppsCompletedFlag==true) {
								// The index steps back to the slot below and MAIN_GAME_PAUSE is
								// written there, so GOTO_MENU rebuilds the pause page. popupID is
								// updated by that builder, not here.
								popupMenuArrayIndex--;
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.MAIN_GAME_PAUSE;
								// The container that was hidden for more-games is shown again
								// before the rebuild.
								popupContainer.hiddenRecursive=false;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							}
						break;
					
						case Popup.popupid.SHOWING_CHARTBOOST:
							if(Example.comp.showingCBMainInterstitialCompletedFlag==true) {
								// Banners are re-enabled with 0, matching the 1 set when the
								// interstitial started.
								PlayerProgress.setsuppressbanners(0);
								popupStatus = Popup.popupstatus.DISMISS_POPUP;
							}
						break;
					
						case Popup.popupid.SHOWING_ADVERT:
							// When the video finishes, the advert page is popped and the page
							// below it is rebuilt by GOTO_MENU.
							if(Example.comp.showingFAAFullscreenCompletedFlag==true) {
								popupContainer.hiddenRecursive=false;
								popupMenuArrayIndex--;
								popupID = popupMenuArray[popupMenuArrayIndex];
								popupStatus = Popup.popupstatus.GOTO_MENU;
								
								// The help mark, special background and back button are hidden.
								// The rebuilt page shows whichever of them it needs.
								popuphelpexclamation.hidden=true;
								specialbackground.hidden=true;
								backButton.hidden=true;
							}
						break;

						case Popup.popupid.PRE_STORE_COINS:
						case Popup.popupid.PRE_STORE_TOKENS:
						case Popup.popupid.PRE_STORE_SPECIALS:		
							// Stay on the please-wait page until the product request sets the
							// retry flag. Then pop the wait page and rebuild the real store page
							// in its place.
							if(tryProductsAgain==false) break;
						
							// For example, with STORE_COINS in slot 1 and PRE_STORE_COINS in slot
							// 2, the index steps back to 1 and STORE_COINS is written there again.
							popupMenuArrayIndex--;
							if(popupID == Popup.popupid.PRE_STORE_COINS)popupMenuArray[popupMenuArrayIndex]=Popup.popupid.STORE_COINS;
							if(popupID == Popup.popupid.PRE_STORE_TOKENS)popupMenuArray[popupMenuArrayIndex]=Popup.popupid.STORE_TOKENS;
							if(popupID == Popup.popupid.PRE_STORE_SPECIALS)popupMenuArray[popupMenuArrayIndex]=Popup.popupid.STORE_SPECIALS;
							// With tryProductsAgain now true, the rebuilt store skips the loading
							// gate and shows either prices or closed text.
							popupStatus = Popup.popupstatus.GOTO_MENU;
						break;

						case Popup.popupid.PURCHASE_RESTORE_PROCESSING:
							// Wait until the restore call reports that it has finished. The result
							// then replaces the processing page in the same stack slot, so
							// pressing back skips it.
							if(Example.comp.requestRestoreOK==false) break;

							// A failed restore replaces the processing page with the restore-fail
							// page.
							if(Example.comp.requestRestoreResult==false) {							
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_RESTORE_FAIL;
								popupStatus = Popup.popupstatus.GOTO_MENU;
								break;
							}
							if(Example.comp.requestRestoreResult==true) {
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_RESTORE_SUCCESS;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							
								// Restored item ids are collected so the success page can list
								// them. At most two can be collected, one for each special.
								numPurchasesRestored=0;
							
								// Each restored special is granted, and its product id is recorded
								// for the success page.
								if(Example.comp.didWeRestore("wbsd.iap.special.coindoubler")==true) {
									// The doubler flag is set at once, so later pages that check
									// GetCoinDoubler show doubled coin amounts.
									PlayerProgress.SetCoinDoubler();
									restoreNameStringID[numPurchasesRestored]="wbsd.iap.special.coindoubler";
									numPurchasesRestored++;
								}
								if(Example.comp.didWeRestore("wbsd.iap.special.removeads")==true) {
									PlayerProgress.SetNoAdverts();
									restoreNameStringID[numPurchasesRestored]="wbsd.iap.special.removeads";
									numPurchasesRestored++;	
									// Remove-ads also removes the banner and refreshes the grid
									// titles, the same steps as a fresh purchase.
									Example.comp.RemoveBannerAd();
									Titles.comp.updateGridTitles();//update titles
								}								
							}
						break;
	
						case Popup.popupid.PURCHASE_SPECIALS_PROCESSING:
							// Nothing happens until requestPurchaseOK is true. After that, each of
							// the three results below sets its own result page.
							if(Example.comp.requestPurchaseOK==false) break;
							
							// The processing page is replaced by the result page in the same stack
							// slot. The reward is granted only on success, and prefs are saved
							// straight away so a crash cannot lose the purchase.
							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Cancelled) {
								// A cancel or a failure writes its page into the same slot, and no
								// reward is given.
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_CANCELLED;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							}
							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Failed) {
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_FAIL;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							}

							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Succeeded)
							{
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_SPECIALS_SUCCESS;
								popupStatus = Popup.popupstatus.GOTO_MENU;
								
								// whichSpecialPack 0 grants the coin doubler and 1 grants
								// remove-ads. Prefs are saved straight after each.
								if(whichSpecialPack==0) {
									PlayerProgress.SetCoinDoubler();
									PlayerProgress.ForcePrefsSave();
								}
								if(whichSpecialPack==1) {
									PlayerProgress.SetNoAdverts();
									PlayerProgress.ForcePrefsSave();
									Example.comp.RemoveBannerAd();
									Titles.comp.updateGridTitles();//update titles
								}
							}
						break;

						// Token pack purchase; whichTokenPack identifies the pack.
						case Popup.popupid.PURCHASE_TOKENS_PROCESSING:
							if(Example.comp.requestPurchaseOK==false) break;

							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Cancelled) {
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_CANCELLED;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							}
							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Failed) {
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_FAIL;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							}

							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Succeeded)
							{
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_TOKENS_SUCCESS;
								popupStatus = Popup.popupstatus.GOTO_MENU;
								
								// Tokens are granted from the pack's table amount. Any sale bonus
								// shown on the success page is not added here.
								int numTokens2add=Exchange.comp.GetTokensForItemNumber(whichTokenPack);
								PlayerProgress.SetTokens(PlayerProgress.GetTokens()+numTokens2add);
								
								// The lifetime value grows by the pack's integer price tier. Then
								// the purchase is logged and prefs are saved.
								PlayerProgress.AddtolifetimeIAPvalue(Exchange.comp.GetIntegerPriceTierForTokensPackNumber(whichTokenPack));
								PlayerProgress.LogTokensPurchase(numTokens2add);
								PlayerProgress.ForcePrefsSave();
							}
						break;

						// Coin pack purchase; whichCoinPack identifies the pack.
						case Popup.popupid.PURCHASE_COINS_PROCESSING:
							if(Example.comp.requestPurchaseOK==false) break;

							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Cancelled) {
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_CANCELLED;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							}
							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Failed) {
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_FAIL;
								popupStatus = Popup.popupstatus.GOTO_MENU;
							}

							if(Example.comp.requestPurchaseResult==IAP.PurchaseResult.Succeeded)
							{
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PURCHASE_COINS_SUCCESS;
								popupStatus = Popup.popupstatus.GOTO_MENU;
								int numCoins2add=Exchange.comp.GetCoinsForItemNumber(whichCoinPack);
							
								PlayerProgress.SetCoins(PlayerProgress.GetCoins()+numCoins2add);
								// Sync the displayed coin count at once so the HUD does not count
								// up to the new total.
								PlayerProgress.SetCoinsShowing(PlayerProgress.GetCoins());

								PlayerProgress.AddtolifetimeIAPvalue(Exchange.comp.GetIntegerPriceTierForCoinsPackNumber(whichCoinPack));
								PlayerProgress.LogCoinsPurchase(numCoins2add);
								PlayerProgress.ForcePrefsSave();
							
								// UpDateVCText refreshes the visible coin text once the new total
								// is set.
								Info.comp.UpDateVCText();
							}
						break;
					
						// The sale countdown is rebuilt every frame from GetSaleSecondsLeft and
						// placed at Y -230.
						case Popup.popupid.PROMOTE_THE_SALE:
							if(Exchange.comp.AreCoinsOnSale()|| Exchange.comp.AreTokensOnSale()) {
								int tempi=PlayerProgress.GetSaleSecondsLeft();
								popuptext3.text=PlayerProgress.makeatimestring(tempi);
								popuptext3.hiddenRecursive=false;
								popuptext3.localPositionY=-230.0f;
							} else {
								// If the sale ends while the page is open, the text switches to
								// sale ended, and the offer text, button and tags are hidden. The
								// player can then no longer reach the store from this page.
								popuptext3.text= Dravevia.TextHandler.GetString("saleendedMess");
								popuptext3.hiddenRecursive=false;
								popuptext2.hiddenRecursive=popuptext1.hiddenRecursive=true;
								popupButton[0].hiddenRecursive=true;
								saleLabelPicture[0].hiddenRecursive=true;
								saleLabelPicture[1].hiddenRecursive=true;
							}
						break;						
	
						case Popup.popupid.PROMOTE_SPECIALOFFER1:
						case Popup.popupid.PROMOTE_SPECIALOFFER2:
						case Popup.popupid.PROMOTE_SPECIALOFFER3:
						case Popup.popupid.PROMOTE_SPECIALOFFER4:
							if(Exchange.comp.AreCoinsOnSpecialOffer()|| Exchange.comp.AreTokensOnSpecialOffer()) {
								// Seconds left are the offer's end stamp minus the current stamp,
								// for example 3600 for an offer ending an hour from now.
								int tempi=PlayerProgress.SpecialOfferTimeStamp-PlayerProgress.GetTimeStamp();
								popuptext3.text=PlayerProgress.makeatimestring(tempi);
								popuptext3.hiddenRecursive=false;
								popuptext3.localPositionY=-230.0f;
							} else {
								// When the offer ends during viewing, the offer text, button and
								// tags are hidden, as on the sale page.
								popuptext3.text= Dravevia.TextHandler.GetString("specialofferendedMess");
								popuptext3.hiddenRecursive=false;
								popuptext2.hiddenRecursive=popuptext1.hiddenRecursive=true;
								popupButton[0].hiddenRecursive=true;
								saleLabelPicture[0].hiddenRecursive=true;
								saleLabelPicture[1].hiddenRecursive=true;
							}
						break;						
						
						// Store menu footer. Through the else-if, a special offer's countdown
						// takes priority over a sale's.
						case Popup.popupid.STORE_MENU:
							if(Exchange.comp.AreCoinsOnSpecialOffer()|| Exchange.comp.AreTokensOnSpecialOffer()) {
								popuptext2.text= Dravevia.TextHandler.GetString("specialoffertimeremainingMess");
								popuptext2.scale=new Vector2(0.4f,0.4f);
								popuptext2.hiddenRecursive=false;
								popuptext2.localPositionY=-200.0f;
								// The countdown uses the same end-stamp difference as the offer
								// pages.
								int tempi=PlayerProgress.SpecialOfferTimeStamp;
								tempi-=PlayerProgress.GetTimeStamp();
								popuptext3.text=PlayerProgress.makeatimestring(tempi);
								popuptext3.hiddenRecursive=false;
								popuptext3.localPositionY=-250.0f;
							} else if(Exchange.comp.AreCoinsOnSale()|| Exchange.comp.AreTokensOnSale()) {
								popuptext2.text= Dravevia.TextHandler.GetString("saletimeremainingMess");
								popuptext2.hiddenRecursive=false;
								popuptext2.localPositionY=-200.0f;
								int tempi=PlayerProgress.GetSaleSecondsLeft();
								popuptext3.text=PlayerProgress.makeatimestring(tempi);
								popuptext3.hiddenRecursive=false;
								popuptext3.localPositionY=-250.0f;
							} else {
								popuptext2.hiddenRecursive=popuptext3.hiddenRecursive=true;
							}
							// The tags are hidden only when neither currency has a sale or an
							// offer running.
							if(!Exchange.comp.AreCoinsOnSale() && !Exchange.comp.AreTokensOnSale() && !Exchange.comp.AreCoinsOnSpecialOffer() && !Exchange.comp.AreTokensOnSpecialOffer()) {
								saleLabelPicture[0].hiddenRecursive=saleLabelPicture[1].hiddenRecursive=true;
							}
						break;						
						
						case Popup.popupid.STORE_TOKENS:
							// The rewarded-ad priorities are added up only to check whether any ad
							// network is enabled.
							int totalFreeTokenAdvertsAvailable=PlayerProgress.GetVungleRewardedAdsPriority();
							totalFreeTokenAdvertsAvailable += PlayerProgress.GetFlurryRewardedAdsPriority();
							totalFreeTokenAdvertsAvailable += PlayerProgress.GetUnityRewardedAdsPriority();
							totalFreeTokenAdvertsAvailable += PlayerProgress.GetTapjoyRewardedAdsPriority();
							totalFreeTokenAdvertsAvailable += PlayerProgress.GetChartboostRewardedAdsPriority();

							if(totalFreeTokenAdvertsAvailable>0) {
								// For example, 5 adverts needed and 2 watched leaves 3, which
								// selects the watchadd3 text. Values outside 1 to 5 keep the
								// generic text.
								int advertsToGo=PlayerProgress.GetAdvertsNeededToGetAToken();
								advertsToGo-=PlayerProgress.GetAdvertsWatchedCount();
								popupLabel[5].text=Dravevia.TextHandler.GetString("watchaddFlurryIOSMess");
								if (advertsToGo==5) popupLabel[5].text=Dravevia.TextHandler.GetString("watchadd5FlurryIOSMess");
								if (advertsToGo==4) popupLabel[5].text=Dravevia.TextHandler.GetString("watchadd4FlurryIOSMess");
								if (advertsToGo==3) popupLabel[5].text=Dravevia.TextHandler.GetString("watchadd3FlurryIOSMess");
								if (advertsToGo==2) popupLabel[5].text=Dravevia.TextHandler.GetString("watchadd2FlurryIOSMess");
								if (advertsToGo==1) popupLabel[5].text=Dravevia.TextHandler.GetString("watchadd1FlurryIOSMess");
							}

							// While the offerwall button is still hidden, check once per whole
							// second for up to five seconds. The comparison of floor1 with floor2
							// detects when the timer crosses an integer.
							if(switchedontapjoybutton==false && switchedontapjoybuttontimer>=0.0f) {				
								// Worked example: from 5.0, a frame of 0.016 leaves 4.984, so
								// floor1 is 5, floor2 is 4 and the check runs. The cast truncates
								// toward zero, so the step from 0.01 to -0.006 gives 0 both times.
								// Checks happen on crossing 4, 3, 2, 1 and 0: five in all.
								int floor1=(int)switchedontapjoybuttontimer;
								switchedontapjoybuttontimer-=Time.deltaTime;
								int floor2=(int)switchedontapjoybuttontimer;				
								if(floor1!=floor2) {
									if(TJManager.system.IsPlacementAvailable("offerwall") == true)
									{
										freetokensButton.hiddenRecursive=false;
										switchedontapjoybutton = true;
									}
									else{
										// While the offerwall is unavailable only the button
										// itself is hidden. The check repeats at the next whole
										// second.
										freetokensButton.hidden=true;
									}
								}
							}
						break;						
								
						// Reward chest sequence, shared by section rewards and quest rewards.
						case Popup.popupid.SHOW_SECTION_REWARD:
						case Popup.popupid.SHOW_QUEST_REWARD:
							// The timer is also advanced at the top of this state, so this page
							// runs at double speed: about 1 displayed second per 0.5 real seconds.
							popupTimer+=Time.deltaTime;

							// For the first second, hold the coin display at the real total so
							// that the reward can be seen being added later.
							if( popupTimer<1.0f ) {
								PlayerProgress.SetCoinsShowing(PlayerProgress.GetCoins() );
								Info.comp.UpDateVCText();
							}

							int sectionreward;							
							float temp12345;
							Color mycolour;
							// The reward is looked up on every frame, from the last themed puzzle
							// for a section or from questGroup for a quest.
							if(popupID == Popup.popupid.SHOW_SECTION_REWARD) {
								sectionreward = TextDataCreator.comp.getSectionReward(PlayerProgress.GetLastThemedPuzzleCompleted());
							}
							else {
								sectionreward = TextDataCreator.comp.getQuestReward(questGroup);
							}
						
							// Until 3.0 on the timer, the chest shakes. The reward is not yet
							// granted, and the flags used for the opening step are re-armed.
							if(popupTimer<=3.0f) {
								// Both guards are re-armed on every frame up to 3.0, so the
								// opening step that follows runs once with a fresh count.
								donetokens=false;
								treasureSFXCount=20;
							
								// For the first half second the chest stays still at its rest
								// position.
								if(popupTimer>0.5f) {
									// Two sine waves at different frequencies are combined for
									// rotation and position, which gives an irregular rattle.
									float temp00000=Mathf.Sin(Time.time*75.0f)*8.0f;
									TreasureChestPicture.localRotation=temp00000;
								
									temp12345=Mathf.Sin(Time.time*18.0f)*4.0f;
									TreasureChestPicture.localRotation=temp00000+temp12345;//jumble up b/t 2 rotations
								
									temp12345=Mathf.Sin(Time.time*50.0f)*10.0f;
									temp00000=Mathf.Sin(Time.time*13.0f)*5.0f;
									// The two X waves add up to ±15, scaled by 1.4, so the chest
									// moves about ±21 around X 0.
									TreasureChestPicture.localPositionX=(temp12345+temp00000)*1.4f;
								
									temp12345=Mathf.Sin(Time.time*-43.0f)*10.0f;
									temp00000=Mathf.Sin(Time.time*17.0f)*5.0f;
									// The Y base is 52 × 1.4 - 70 = 2.8, and the waves move it
									// about ±21 around that value.
									TreasureChestPicture.localPositionY=(52.0f+temp12345+temp00000)*1.4f-70.0f;
								
									// rattlecount is clamped to 0.1 after the reset, so a larger
									// value left from an earlier page cannot hold back the first
									// rattle for long.
									rattlecount-= Time.deltaTime;
									// Play one of nut_pickup1 to nut_pickup3 every 0.05 seconds.
									// The upper bound of 4 is exclusive.
									if(rattlecount < 0.0f) {
										int gp=TextDataCreator.GetIntRandomRange(1,4);//1..3
										tempStr="nut_pickup"+gp;
										Sfx.instance.Play(tempStr);
										rattlecount=0.05f;
									}
									if(rattlecount > 0.1f)rattlecount=0.1f;
								} else {
									// Rest position: no rotation, X 0 and Y 52 × 1.4 - 70 = 2.8.
									TreasureChestPicture.localRotation=0.0f;
									TreasureChestPicture.localPositionX=0.0f;
									TreasureChestPicture.localPositionY=52.0f*1.4f-70.0f;
								}
							}
							// After 3.0 on the timer, the chest opens. It lifts along sin((4 − t)
							// × 2.5) × 120 until t reaches 4, for example t = 3.5 gives sin(1.25)
							// × 120 ≈ 114.
							if(popupTimer>3.0f) {
								TreasureChestPicture.localRotation=0.0f;
								TreasureChestPicture.localPositionX=0.0f;
							
								temp12345=0.0f;
								// From a timer of 4 on, the value is 0, its sine is 0, and the
								// chest is back at its rest Y of 2.8.
								if(popupTimer<4.0f) temp12345=(4.0f-popupTimer)*2.5f;
								temp12345=Mathf.Sin(temp12345)*120.0f;
								TreasureChestPicture.localPositionY=(52.0f+temp12345)*1.4f-70.0f;
							
								// Twenty countdown frames give ten fanfares, one on each odd
								// count.
								if(treasureSFXCount>0) {
									treasureSFXCount--;
									if(treasureSFXCount%2==1)Sfx.instance.Play("fanfare3");
								}
							
								// Texture 1 shows the chest open. GOTO_MENU set it to 0, closed.
								TreasureChestPicture.textureIndex=1;
							
								// A reward of 10 or more is coins and sprays coins for the next
								// second. A smaller reward is tokens and bursts once, with 10 per
								// token up to a cap of 20.
								if(sectionreward>=10) {
									// Coins spawn at 20 per frame for every frame between 3 and 4
									// on the timer, so the spray count depends on frame rate.
									if(popupTimer<4.0f) {
										for(int a4=0;a4<20;++a4) {
											Tutorials.comp.GenerateACoin(0.0f,180.0f,0);
										}
									}
								} else {								
									if(!donetokens) {
										donetokens=true;

										// For example, a reward of 1 spawns 10 token coins, and a
										// reward of 2 or more spawns the capped 20.
										int toktemp=sectionreward*10;
										if(toktemp>20)toktemp=20;
										for(int a4=0;a4<toktemp;++a4) {
											Tutorials.comp.GenerateACoin(0.0f,180.0f,1);
										}
									}
								}
							}
							// After 4.0 on the timer, the bubble fades in over half a second, and
							// the reward is granted exactly once through updatedRewards.
							if(popupTimer>4.0f) {
								// Worked example: at 4.25 the fade is (4.25 - 4) × 2 = 0.5, and
								// from 4.5 on it stays at 1.
								mycolour=Color.grey;
								float temp01230=(popupTimer-4.0f);
								temp01230*=2.0f;
								if(temp01230>1.0f)temp01230=1.0f;
								mycolour=TreasureBoxBubble.colour;
								mycolour.a=temp01230;
								TreasureBoxBubble.colour=mycolour;

								// TreasureBoxBubbleText2 takes Text1's whole colour, not just its
								// alpha. GOTO_MENU gave both the same colour, so they stay equal.
								mycolour=TreasureBoxBubbleText1.colour;
								mycolour.a=temp01230;
								TreasureBoxBubbleText1.colour=mycolour;
								TreasureBoxBubbleText2.colour=mycolour;
								TreasureBoxBubble.hiddenRecursive=false;

								// The watch-ad button bobs up to 15 to the right. Negative sine
								// values are clipped, so it rests at X 170 for half of each cycle.
								if(offerrewardedadbonus) {
									rewardwatchAdBarPicture.hiddenRecursive=false;
									temp12345=Mathf.Sin(Time.time*8.0f);
									temp12345*=15.0f;
									if(temp12345<0.0f) temp12345=0.0f;
									rewardwatchadvertButton.localPositionX=170.0f+temp12345;
								}
								
								if(!updatedRewards) {
									// Below 10 the reward means that many tokens, as the bubble
									// shows. At 10 or above it means coins.
									if(sectionreward<10) {
										PlayerProgress.GiveTokens(sectionreward);
									} else {
										PlayerProgress.IncreaseCoins(sectionreward);
										// For coins the HUD count is synced at once, so the new
										// total appears without counting up.
										PlayerProgress.SetCoinsShowing(PlayerProgress.GetCoins() );
										Info.comp.UpDateVCText();							
									}
									updatedRewards=true;
								}
							}
							// After 5.0 on the timer, the continue button fades in. Its alpha is
							// scaled by the grid's button alpha.
							if(popupTimer>5.0f) {
								popupButton[0].hiddenRecursive=false;
								mycolour=popupButton[0].upColour;
								// Example: at 5.25 the label alpha is 0.5 and the button alpha is
								// 0.5 × Grid.popupbuttoncolup.a.
								float temp01230=(popupTimer-5.0f);
								temp01230*=2.0f;
								if(temp01230>1.0f)temp01230=1.0f;
								float temp0123=temp01230;
								temp01230*=Grid.popupbuttoncolup.a;
								mycolour.a=temp01230;
								popupButton[0].upColour=mycolour;

								mycolour=popupLabel[0].colour;
								mycolour.a=temp0123;
								popupLabel[0].colour=mycolour;
							}
							break;
						
						// Section-locked page. The token countdown is redrawn each frame. If the
						// player can now pay, the extra lines are hidden and the buttons are
						// relabelled OK and Cancel.
						case Popup.popupid.SECTION_LOCKED:
							int sectionofgridwearelookingat = Grid.comp.validGrids[0];
							int thecost = TextDataCreator.comp.getTokenCost(sectionofgridwearelookingat);

							if( (PlayerProgress.GetTokens() < thecost && PlayerProgress.GetTokens() < PlayerProgress.getMaxRegenTokens() ) ||
								(PlayerProgress.GetTokens() == 0 && PlayerProgress.getMaxRegenTokens() == 0)) {
							
								DateTime ft = DateTime.Now;
								int ph=ft.Second+(ft.Minute*60)+(ft.Hour*60*60);
								int timeUntilNewToken2=PlayerProgress.getTokenTime()-ph;
							
								string returnstring=PlayerProgress.makeatimestring(timeUntilNewToken2);
							
								// Only the countdown text is refreshed. Visibility and buttons
								// stay as they were when the page was built.
								popuptext4.text= Dravevia.TextHandler.GetString("newtokeninMess")+returnstring+",";
							} else {
								// The buttons keep the positions chosen when the page was built;
								// only their labels change.
								popuptext3.hiddenRecursive=popuptext4.hiddenRecursive=popuptext5.hiddenRecursive=popuptext6.hiddenRecursive=true;
								popupLabel[1].text=Dravevia.TextHandler.GetString("okMess");
								popupLabel[2].text= Dravevia.TextHandler.GetString("cancelMess");
							}
						break;
					
						case Popup.popupid.GIVE_DAILY_REWARDS:
						case Popup.popupid.DAILY_REWARDS:
							// A triangle pulse for today's icon. floor(t × 40) & 31 is folded so
							// that values above 15 become 31 − v, giving 0 to 15 and back.
							// Dividing by 24 and adding 0.3 gives an alpha from 0.3 to about 0.93.
							float temp5=popupTimer*40.0f;
							// Worked example: at a timer of 0.5, 20 & 31 is 20, which folds to 11,
							// so the alpha is 11 / 24 + 0.3 ≈ 0.76.
							int temp6=(int)temp5;
							temp6 &= 31; // 0..31
							if(temp6>15)temp6=31-temp6;
							temp5=temp6;
							temp5/=24.0f;
							temp5+=0.3f;
							float achievementbright1=temp5;
							
							int todaydaynum=PlayerProgress.GetTodaysDayNum();
							// The daily-rewards page viewed from the menu highlights tomorrow,
							// while the popup given on launch highlights today.
							if(popupID == Popup.popupid.DAILY_REWARDS) {
								todaydaynum++;
							}
							// The clamp to 1–5 comes after the shift to tomorrow, so on day 5 the
							// menu page still highlights row 5.
							if(todaydaynum<1)todaydaynum=1;
							if(todaydaynum>5)todaydaynum=5;

							Color tempcol1234=Color.white;
							// Only the highlighted row pulses. The other four are set back to full
							// alpha on every frame.
							for(int g6=0;g6<5;++g6) {
								tempcol1234=achievements[g6].trophyPic.colour;
								if(todaydaynum==g6+1)tempcol1234.a=achievementbright1;
								else tempcol1234.a=1.0f;
								achievements[g6].trophyPic.colour=tempcol1234;
							}
						break;
					
						// The section-beaten page needs no per-frame work.
						case Popup.popupid.THEMED_SECTION_BEATEN:
							break;

						case Popup.popupid.QUEST_BEATEN:
							// Another half-step is added on top of the state's timer, so the quest
							// timeline runs 1.5 times faster than real time.
							popupTimer+=Time.deltaTime/2.0f;

							// LastQuestBeaten decides, by its remainder modulo 3, which slot
							// pulses below.
							int questsMenuArrayFacing=PlayerProgress.LastQuestBeaten;

							// gBeatenGroup is recomputed on every frame from the slot test below,
							// not kept from an earlier frame.
							gBeatenGroup=false;
							bool doingquestcascade=false;
							// An empty slot set means a whole group was just beaten. questGroup is
							// reduced by one to point at the finished group, and the cascade runs
							// for 11 seconds instead of 1.
							if( (!Quests.comp.hasPlayerBeatenQuestInSlot(0))&&(!Quests.comp.hasPlayerBeatenQuestInSlot(1))&&(!Quests.comp.hasPlayerBeatenQuestInSlot(2))) {
								doingquestcascade=true;
								gBeatenGroup=true;
								questGroup = Quests.comp.findFirstNonCompleteQuestGroup();//group at 0 gets zeroed, so correct for that later
								// For example, if findFirstNonCompleteQuestGroup returns 4,
								// questGroup becomes 3, which is the group just finished.
								questGroup--;
							}
							
							// include is 1 normally and 11 during a cascade. The slot block below
							// runs while the timer is under include + 1, that is, under 2 or under
							// 12.
							float include=1;
							if(doingquestcascade)include=11.0f;
							if(popupTimer<include+1.0f) {
								// The current-quests heading is written on every frame. The
								// cascade's later change to new quests comes after it in the same
								// frame, so that later text wins.
								popuptext3.hiddenRecursive=false;
								popuptext3.text=Dravevia.TextHandler.GetString("currentquestsMess");
								popuptext3.localPositionY=208.0f;
								popuptext3.scale=new Vector2(0.4f,0.4f);
								fitForeignTextInBox(popuptext3,180.0f,0.4f,208.0f);
								
								// The same triangle pulse as on the daily-rewards page, used for
								// the slot that was just beaten.
								temp5=popupTimer*40.0f;
								temp6=(int)temp5;
								temp6 &= 31; // 0..31
								if(temp6>15)temp6=31-temp6;
								temp5=temp6;
								temp5/=24.0f;
								temp5+=0.3f;
								achievementbright1=temp5;

								quest1background.hiddenRecursive=false;
								// The cascade flag is passed as the third argument. The new-quests
								// block below passes false for the same slots.
								tempStr=Quests.comp.findNameofValidQuestforSlotNum(0,false,doingquestcascade);
								quest1Label.text=tempStr;
								// During a cascade every slot is shown as complete and locked,
								// whatever its own beaten state.
								if(Quests.comp.hasPlayerBeatenQuestInSlot(0) || doingquestcascade) {
									quest1Label.colour=Color.white;
									quest1background.locked=true;
									quest1Label2.text= Dravevia.TextHandler.GetString("completeMess");
									quest1Label2.colour=Color.white;
								} else {
									quest1Label.colour=Color.white;
									quest1background.locked=false;
									quest1Label2.text=GetSkipQuestString();
									quest1Label2.colour=menuBoxTextCol;
								}
								tempcol1234=quest1background.upColour;
								// LastQuestBeaten % 3 picks the slot that pulses; the other slots
								// stay at a fixed low alpha.
								if(questsMenuArrayFacing%3==0) {
									// For example, LastQuestBeaten 7 gives 7 % 3 = 1, so this slot
									// stays at 0.33 and slot 2 pulses.
									tempcol1234.a=achievementbright1*0.33f;
								} else {
									tempcol1234.a=0.33f;
								}
								quest1background.lockedColour=tempcol1234;
								// Labels are adjusted for foreign text after their text is set.
								AdjustForeignLanguages(quest1Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
								AdjustForeignLanguages(quest1Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);
							
								// Slot 2 is built the same way as slot 1.
								quest2background.hiddenRecursive=false;
								tempStr=Quests.comp.findNameofValidQuestforSlotNum(1,false,doingquestcascade);
								quest2Label.text=tempStr;
								if(Quests.comp.hasPlayerBeatenQuestInSlot(1) || doingquestcascade) {
									quest2Label.colour=Color.white;
									quest2background.locked=true;
									quest2Label2.text= Dravevia.TextHandler.GetString("completeMess");
									quest2Label2.colour=Color.white;
								} else {
									quest2Label.colour=Color.white;
									quest2background.locked=false;
									quest2Label2.text=GetSkipQuestString();
									quest2Label2.colour=menuBoxTextCol;
								}
								tempcol1234=quest2background.upColour;
								if(questsMenuArrayFacing%3==1) {
									tempcol1234.a=achievementbright1*0.33f;
								} else {
									tempcol1234.a=0.33f;
								}
								quest2background.lockedColour=tempcol1234;
								AdjustForeignLanguages(quest2Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
								AdjustForeignLanguages(quest2Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);
							
								// Slot 3 is built the same way.
								quest3background.hiddenRecursive=false;
								tempStr=Quests.comp.findNameofValidQuestforSlotNum(2,false,doingquestcascade);
								quest3Label.text=tempStr;
								if(Quests.comp.hasPlayerBeatenQuestInSlot(2) || doingquestcascade) {
									quest3Label.colour=Color.white;
									quest3background.locked=true;
									quest3Label2.text= Dravevia.TextHandler.GetString("completeMess");
									quest3Label2.colour=Color.white;
								} else {
									quest3Label.colour=Color.white;
									quest3background.locked=false;
									quest3Label2.text=GetSkipQuestString();
									quest3Label2.colour=menuBoxTextCol;
								}
								tempcol1234=quest3background.upColour;
								if(questsMenuArrayFacing%3==2) {
									tempcol1234.a=achievementbright1*0.33f;
								} else {
									tempcol1234.a=0.33f;
								}
								quest3background.lockedColour=tempcol1234;
								AdjustForeignLanguages(quest3Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
								AdjustForeignLanguages(quest3Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);
								
								if(doingquestcascade) {
									// ColumnRowFlag is set before 4 on the timer so that the row
									// check for the new quests runs once. It is cleared after slot
									// 2 is handled.
									if(popupTimer<4.0f) {
										// ColumnRowFlag is set on every frame before 4, so it is
										// still true on the first frame past 5.
										ColumnRowFlag=true;
									}
							
									// Between 4 and 4.25 on the timer, the old quests fade out.
									// Between 5 and 7 the new quests fade in with a stagger, each
									// starting half a second after the previous slot.
									if(popupTimer>4.0f) {
										// Example: at 4.1 the ramp is 0.4, so the alpha is 0.6.
										// From 4.25 on, everything sits at 0.
										float tempvar1=popupTimer-4.0f;
										tempvar1*=4.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempvar1=1.0f-tempvar1;

										tempcol1234=popuptext3.colour;
										tempcol1234.a=tempvar1;
										popuptext3.colour=tempcol1234;
									
										tempcol1234=quest1background.lockedColour;
										// Backgrounds fade to a third of the label alpha, matching
										// the 0.33 level they started from.
										tempcol1234.a=tempvar1/3.0f;
										quest1background.lockedColour=tempcol1234;
										tempcol1234=quest2background.lockedColour;
										tempcol1234.a=tempvar1/3.0f;
										quest2background.lockedColour=tempcol1234;
										tempcol1234=quest3background.lockedColour;
										tempcol1234.a=tempvar1/3.0f;
										quest3background.lockedColour=tempcol1234;									

										tempcol1234=quest1Label.colour;
										tempcol1234.a=tempvar1;
										quest1Label.colour=tempcol1234;
										tempcol1234=quest2Label.colour;
										tempcol1234.a=tempvar1;
										quest2Label.colour=tempcol1234;
										tempcol1234=quest3Label.colour;
										tempcol1234.a=tempvar1;
										quest3Label.colour=tempcol1234;
									
										tempcol1234=quest1Label2.colour;
										tempcol1234.a=tempvar1;
										quest1Label2.colour=tempcol1234;
										tempcol1234=quest2Label2.colour;
										tempcol1234.a=tempvar1;
										quest2Label2.colour=tempcol1234;
										tempcol1234=quest3Label2.colour;
										tempcol1234.a=tempvar1;
										quest3Label2.colour=tempcol1234;
									}

									if(popupTimer>5.0f) {
										// The heading switches to the new-quests text and fades in
										// between 5 and 5.5.
										popuptext3.text=Dravevia.TextHandler.GetString("newquestsMess");
										tempcol1234=popuptext3.colour;
										float tempvar1=popupTimer-5.0f;
										tempvar1*=2.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempcol1234.a=tempvar1;
										popuptext3.colour=tempcol1234;
										
										quest1background.hiddenRecursive=false;
										quest1background.locked=false;
										// The new slot names are read with false as the third
										// argument.
										tempStr=Quests.comp.findNameofValidQuestforSlotNum(0,false,false);
										// checkIfTopBottomOrSideRow runs for a slot only while
										// ColumnRowFlag is set, which is the first frame past 5.
										if(ColumnRowFlag) {
											Quests.comp.checkIfTopBottomOrSideRow(0);
										}
										quest1Label.text=tempStr;
										quest1Label.colour=Color.white;
										quest1background.locked=false;
										quest1Label2.text=GetSkipQuestString();
										quest1Label2.colour=menuBoxTextCol;

										// Slot 1 fades in from 5.5 to 6.0. For example, 5.75 gives
										// an alpha of 0.5.
										tempvar1=popupTimer-5.5f;
										if(tempvar1<0.0f)tempvar1=0.0f;
										tempvar1*=2.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempcol1234=quest1background.upColour;
										tempcol1234.a=tempvar1;
										quest1background.upColour=tempcol1234;
										
										tempcol1234=quest1Label.colour;
										tempcol1234.a=tempvar1;
										quest1Label.colour=tempcol1234;
										tempcol1234=quest1Label2.colour;
										tempcol1234.a=tempvar1;
										quest1Label2.colour=tempcol1234;
										
										AdjustForeignLanguages(quest1Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
										AdjustForeignLanguages(quest1Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);

										quest2background.hiddenRecursive=false;
										quest2background.locked=false;
										tempStr=Quests.comp.findNameofValidQuestforSlotNum(1,false,false);

										if(ColumnRowFlag) {
											Quests.comp.checkIfTopBottomOrSideRow(1);
										}
										quest2Label.text=tempStr;
										quest2Label.colour=Color.white;
										quest2background.locked=false;
										quest2Label2.text=GetSkipQuestString();
										quest2Label2.colour=menuBoxTextCol;

										// Slot 2 fades in from 6.0 to 6.5.
										tempvar1=popupTimer-6.0f;
										if(tempvar1<0.0f)tempvar1=0.0f;
										tempvar1*=2.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempcol1234=quest2background.upColour;
										tempcol1234.a=tempvar1;
										quest2background.upColour=tempcol1234;
										
										tempcol1234=quest2Label.colour;
										tempcol1234.a=tempvar1;
										quest2Label.colour=tempcol1234;
										tempcol1234=quest2Label2.colour;
										tempcol1234.a=tempvar1;
										quest2Label2.colour=tempcol1234;
										
										AdjustForeignLanguages(quest2Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
										AdjustForeignLanguages(quest2Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);

										quest3background.hiddenRecursive=false;
										quest3background.locked=false;
										tempStr=Quests.comp.findNameofValidQuestforSlotNum(2,false,false);
										if(ColumnRowFlag) {
											Quests.comp.checkIfTopBottomOrSideRow(2);
											// The flag is cleared after slot 3, so the row checks
											// run exactly once for all three slots.
											ColumnRowFlag=false;
										}
										quest3Label.text=tempStr;
										quest3Label.colour=Color.white;
										quest3background.locked=false;
										quest3Label2.text=GetSkipQuestString();
										quest3Label2.colour=menuBoxTextCol;

										// Slot 3 fades in from 6.5 to 7.0.
										tempvar1=popupTimer-6.5f;
										if(tempvar1<0.0f)tempvar1=0.0f;
										tempvar1*=2.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempcol1234=quest3background.upColour;
										tempcol1234.a=tempvar1;
										quest3background.upColour=tempcol1234;
										
										tempcol1234=quest3Label.colour;
										tempcol1234.a=tempvar1;
										quest3Label.colour=tempcol1234;
										tempcol1234=quest3Label2.colour;
										tempcol1234.a=tempvar1;
										quest3Label2.colour=tempcol1234;
										
										AdjustForeignLanguages(quest3Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
										AdjustForeignLanguages(quest3Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);

									}									
								
									// Between 8 and 8.25 on the timer the old level fades out, and
									// after 9 the new level fades in. The new level uses +1
									// because the group now counts as beaten.
									if(popupTimer>8.0f) {//turn off skill level statement
										// Example: at 8.1 the level line's alpha is 1 - 0.4 = 0.6.
										float tempvar1=popupTimer-8.0f;
										tempvar1*=4.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempvar1=1.0f-tempvar1;

										tempcol1234=statsLabel[7].colour;
										tempcol1234.a=tempvar1;
										statsLabel[7].colour=tempcol1234;
										tempcol1234=statsDataLabel[7].colour;
										tempcol1234.a=tempvar1;
										statsDataLabel[7].colour=tempcol1234;
									}

									if(popupTimer>9.0f) {//turn on skill level statement
										statsLabel[7].hiddenRecursive = false;
										// The label switches to the new-level text and fades in
										// from 9 to 9.5. The value follows from 9.5 to 10.
										statsLabel[7].text = Dravevia.TextHandler.GetString("newlevelMess");
										tempcol1234=statsLabel[7].colour;
										float tempvar1=popupTimer-9.0f;
										tempvar1*=2.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempcol1234.a=tempvar1;
										statsLabel[7].colour=tempcol1234;

										statsDataLabel[7].hiddenRecursive=false;
										// The level always adds 1 here, so 7 quests beaten gives 7
										// / 3 + 1 = 3.
										tempStr="SDstatuslevel"+(PlayerProgress.GetNumberOfQuestsBeaten()/3+1)+"Mess";
										statsDataLabel[7].text=Dravevia.TextHandler.GetString(tempStr);
										
										tempvar1=popupTimer-9.5f;
										if(tempvar1<0.0f)tempvar1=0.0f;
										tempvar1*=2.0f;
										if(tempvar1>1.0f)tempvar1=1.0f;
										tempcol1234=statsDataLabel[7].colour;
										tempcol1234.a=tempvar1;
										statsDataLabel[7].colour=tempcol1234;
									}
								
									if(popupTimer>10.0f) {//Show the FB and T buttons 
										// At 10 the continue button is narrowed to 0.6 width so
										// that the post and tweet buttons fit beside it at Y -245.
										popupButton[0].scale=new Vector2(0.6f,1.0f);
									
										faceBookButton.hiddenRecursive=false;
										faceBookButton.localPositionY=-245.0f;
										faceBookButtonText.hidden=false;
										faceBookButtonPicture.hidden=false;
										int numquestfacebookposttokens=Dravevia.ConfigHandler.GetInt("NumTokensForQuestFacebookPost");
										faceBookButtonText.text="+"+numquestfacebookposttokens;								
										// facebookposttype 1 marks a quest post, as opposed to 0
										// for a section post.
										facebookposttype=1;
									
										twitterButton.hiddenRecursive=false;
										twitterButton.localPositionY=-245.0f;
										twitterButtonText.hidden=false;
										twitterButtonPicture.hidden=false;
										// numquestfacebookposttokens is reused to hold the tweet
										// bonus.
										numquestfacebookposttokens=Dravevia.ConfigHandler.GetInt("NumTokensForQuestTweet");
										twitterButtonText.text="+"+numquestfacebookposttokens;								
									}
								}
							}

							// The continue button fades in during the second after include, which
							// is 1 or 11 on the timer.
							if(popupTimer>include && popupTimer<include+1.0f) {
								popupButton[0].hiddenRecursive=false;
								// The continue button sits at Y -264, below the quest slots.
								popupButton[0].localPositionY=-264;

								popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");

								tempcol1234=popupButton[0].upColour;
								// For example, at include + 0.25 the label alpha is 0.5 and the
								// button alpha is 0.5 × Grid.popupbuttoncolup.a.
								float tempvar1=popupTimer-include;
								tempvar1*=2.0f;
								if(tempvar1>1.0f)tempvar1=1.0f;
								float temp456=tempvar1;
								tempvar1*=Grid.popupbuttoncolup.a;
								tempcol1234.a=tempvar1;
								popupButton[0].upColour=tempcol1234;

								tempcol1234=popupLabel[0].colour;
								tempcol1234.a=temp456;
								popupLabel[0].colour=tempcol1234;
							}
							
							// After the intro, the slots become pressable again unless the
							// skip-confirm buttons are showing. During the intro, only labels on
							// locked (complete) slots are shown.
							if(popupTimer>=include+1.0f) {
								// The slots are enabled only while smallPage1Button is hidden.
								// While the skip-confirm buttons show, the slots stay disabled.
								if(smallPage1Button.hidden) {
									quest1background.disabled=quest2background.disabled=quest3background.disabled=false;
								}
								// Each slot's second label is shown unless that slot's background
								// is hidden.
								quest1Label2.hidden=quest2Label2.hidden=quest3Label2.hidden=false;
								if(quest1background.hidden)quest1Label2.hidden=true;
								if(quest2background.hidden)quest2Label2.hidden=true;
								if(quest3background.hidden)quest3Label2.hidden=true;
							} else {
								// During the intro the slots cannot be pressed, and only complete,
								// locked slots show their second label.
								quest1background.disabled=quest2background.disabled=quest3background.disabled=true;
								quest1Label2.hidden=quest2Label2.hidden=quest3Label2.hidden=true;
								if(!quest1background.hidden && quest1background.locked)quest1Label2.hidden=false;
								if(!quest2background.hidden && quest2background.locked)quest2Label2.hidden=false;
								if(!quest3background.hidden && quest3background.locked)quest3Label2.hidden=false;
							}
						
							break;
					}

					break;

					// Restore the buttons underneath, hide the popup and hand control back. The
					// game timer is restarted only when a caller asked for it.
					case Popup.popupstatus.DISMISS_POPUP:
						// The buttons disabled in PRESTART and START are restored first. Then the
						// popup and the fade background are hidden.
						restoreDisabledButtons();
						popupContainer.hiddenRecursive=true;
						FrontEnd.comp.fadebackground.hidden=true;
						// Clearing doingPopup lets the next frame's dequeue take the next queued
						// popup, which sets PRESTART itself.
						doingPopup=false;
						popupStatus = Popup.popupstatus.START;
						// The clock resumes only if restartTimerFlag was set while the popup was
						// up. The request is then cleared, so the next popup starts without it.
						Example.comp.updateTimeFlag=restartTimerFlag;
						restartTimerFlag=false;
					break;
			
					// Build the page at the top of the back-navigation stack. Each case copies its
					// id into popupID and moves to WAITING_FOR_INPUT.
					case Popup.popupstatus.GOTO_MENU:
						// The top of the stack is read, so popupMenuArrayIndex must be 0 or more
						// whenever this state runs.
						switch (popupMenuArray[popupMenuArrayIndex]) {
							// The ad-status pages show a message with close and back buttons. This
							// one also makes the container visible.
							case Popup.popupid.FLURRY_ADS_ERROR:
							popupContainer.hiddenRecursive=false;
							TurnOffEverything();
							xButton.hidden=false;
							backButton.hiddenRecursive=false;
							popuptext2.hiddenRecursive=false;
							popuptext2.text= Dravevia.TextHandler.GetString("nothingtowatchMess");
							popuptext2.localPositionY=220;
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							break;

							case Popup.popupid.FLURRY_ADS_NOT_AVAILABLE:
							TurnOffEverything();
							xButton.hidden=false;
							backButton.hiddenRecursive=false;
							popuptext2.hiddenRecursive=false;
							popuptext2.text= Dravevia.TextHandler.GetString("nothingtowatchMess");
							popuptext2.localPositionY=220;
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							break;

							case Popup.popupid.USED_UP_FLURRY_ADS:
							TurnOffEverything();
							xButton.hidden=false;
							backButton.hiddenRecursive=false;
							popuptext2.hiddenRecursive=false;
							tempStr=Dravevia.TextHandler.GetString("todaysallowance1Mess")+" ";
							// The allowance sentence is todaysallowance1, the configured daily
							// maximum, then todaysallowance2. With a maximum of 5 the number shown
							// is 5.
							tempStr+=Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay")+" ";
							tempStr+=Dravevia.TextHandler.GetString("todaysallowance2Mess");
							popuptext2.text= tempStr;
							popuptext2.localPositionY=220;
							popuptext2.scale=new Vector2(0.6f,0.6f);
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							break;
					
							// Free-token page: a locked row at Y 200 with a received tag in place
							// of a price.
							case Popup.popupid.FREE_TOKEN:
							popupContainer.hiddenRecursive=false;
							TurnOffEverything();
							backButton.hidden=false;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						
							popupTitle.text= Dravevia.TextHandler.GetString("tokensMess");
						
							popupButton[0].localPositionY=200;
							popupButton[0].hiddenRecursive=false;
							popupLabel2[0].hiddenRecursive=false;
							popupButton[0].locked=true;
							popupLabel[0].scale=new Vector2(0.5f,0.5f);
							popupLabel[0].text=Dravevia.TextHandler.GetString("youreceiveMess");
							popupLabel2[0].text=Dravevia.TextHandler.GetString("freetokenMess");
							popupLabel2[0].scale=new Vector2(0.37f,0.37f);						
						
							// Texture 1 is the owned or received price tag, and it replaces the
							// price text.
							priceLabelPicture[0].textureIndex=1;
							priceLabelPicture[0].localPositionY=200;
							priceLabelPicture[0].hiddenRecursive= false;
							priceLabelText[0].hidden=true;
						break;

						case Popup.popupid.MORE_GAMES:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_MORE_GAMES_CLICKED);
							// The container is hidden while the more-games view is showing.
							// WAITING_FOR_INPUT returns to the pause page once its flag is set.
							popupContainer.hiddenRecursive=true;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							// The flag is cleared before the view opens, so WAITING_FOR_INPUT
							// cannot be satisfied by an old value.
							Example.comp.showingCBMoreAppsCompletedFlag = false;
							CBManager.system.ShowMoreApps(Example.comp.onShowingCBMoreAppsCompleted);
						break;

						case Popup.popupid.SHOWING_ADVERT:
							popupContainer.hiddenRecursive=true;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							// Banners are suppressed while the video plays. When the completion
							// flag is set, WAITING_FOR_INPUT pops back to the page below.
							Example.comp.advertTime=2.0f;
							Example.comp.showingFAAFullscreenCompletedFlag = false;
							PlayerProgress.setsuppressbanners(1);
							VideoAdCascade.instance.ShowAVideoAd();
						break;

						// Rebuild of the coin-doubler advert. The layout is the same as at START,
						// without disabling buttons or pushing again.
						case Popup.popupid.SPECIALS_ADVERT:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_BUY_COIN_DOUBLER_AD_SHOWN);
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-100;
							popupLabel[0].text= Dravevia.TextHandler.GetString("takemetothestoreMess");
							
							popupTitle.text=Dravevia.TextHandler.GetString("COINDOUBLERMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.text=Dravevia.TextHandler.GetString("specialsadMess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.6f,0.6f);
							popuptext1.localPositionY=220.0f;
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;												
						
						case Popup.popupid.PRE_STORE_COINS:
						case Popup.popupid.PRE_STORE_TOKENS:
						case Popup.popupid.PRE_STORE_SPECIALS:		
							TurnOffEverything();
							// The please-wait page offers only close; back is hidden.
							xButton.hiddenRecursive=false;
							backButton.hiddenRecursive=true;
							popupTitle.hiddenRecursive=false;
							// The title follows the store being waited for: coins, tokens or
							// specials.
							if(popupMenuArray[popupMenuArrayIndex]==Popup.popupid.PRE_STORE_COINS) {
								popupTitle.text= Dravevia.TextHandler.GetString("coinsMess");
							}
							if(popupMenuArray[popupMenuArrayIndex]==Popup.popupid.PRE_STORE_TOKENS) {
								popupTitle.text= Dravevia.TextHandler.GetString("tokensMess");
							}
							if(popupMenuArray[popupMenuArrayIndex]==Popup.popupid.PRE_STORE_SPECIALS) {
								popupTitle.text= Dravevia.TextHandler.GetString("specialsMess");
							}
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=200;
							popuptext1.text= Dravevia.TextHandler.GetString("pleasewaitMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							// WAITING_FOR_INPUT swaps this page for the store once
							// tryProductsAgain is set.
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						case Popup.popupid.PURCHASE_RESTORE_SUCCESS:
							TurnOffEverything();
							backButton.hidden=false;
						
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=200;
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						
							// When nothing was restored, only the message is shown.
							if(numPurchasesRestored==0)popuptext1.text= Dravevia.TextHandler.GetString("nopurchasestorestoreMess");
							else {
								popuptext1.text= Dravevia.TextHandler.GetString("yourestoredMess");

								// One locked row per restored item, 122 apart starting at Y 50.
								for(i=0;i<numPurchasesRestored;i++) {
									// Example: two restored items put rows at Y 50 and -72.
									popupButton[i].localPositionY=50-i*122;
									popupButton[i].hiddenRecursive=false;
									popupLabel2[i].hiddenRecursive=false;
									popupButton[i].locked=true;
									popupLabel[i].scale=new Vector2(0.5f,0.5f);
									// Each row's name and description come from the product id
									// recorded during the restore.
									tempStr=Exchange.comp.getNameStringFromProductID(restoreNameStringID[i],0);
									popupLabel[i].text=Dravevia.TextHandler.GetString(tempStr);
									tempStr=Exchange.comp.getNameStringFromProductID(restoreNameStringID[i],1);
									popupLabel2[i].text=Dravevia.TextHandler.GetString(tempStr);
									popupLabel2[i].scale=new Vector2(0.37f,0.37f);

									priceLabelPicture[i].hiddenRecursive=false;
									popupButton[i].locked=true;
									priceLabelPicture[i].textureIndex=1;
									priceLabelPicture[i].localPositionY=50-i*122;
									priceLabelText[i].hidden=true;
								}
								// This break leaves the switch, just as the one after the else
								// does.
								break;
							}
						break;

						case Popup.popupid.PURCHASE_SPECIALS_SUCCESS:
							// For specials, the lifetime value is added when this page is built.
							// Coin and token packs add theirs when the success result arrives in
							// WAITING_FOR_INPUT.
							if(whichSpecialPack==0) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COINDOUBLER_PURCHASED);
								PurchaseID="CoinDoubler";
								PlayerProgress.AddtolifetimeIAPvalue(Exchange.comp.GetIntegerPriceTierForSpecialsPackNumber(0));
							}
							if(whichSpecialPack==1) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_REMOVEADS_PURCHASED);
								PurchaseID="RemoveAds";
								PlayerProgress.AddtolifetimeIAPvalue(Exchange.comp.GetIntegerPriceTierForSpecialsPackNumber(1));
							}
							// FE_PURCHASE_MADE is sent after the item's own event.
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);
							TurnOffEverything();
							// The back button is hidden on the specials success page, while the
							// coin and token success pages show it.
							backButton.hidden=true;
							popuptext1.hiddenRecursive=false;
							popuptext1.text= Dravevia.TextHandler.GetString("youpurchasedMess");
							popuptext1.localPositionY=200;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							// The bought item appears as a locked row at Y 50 with an owned tag in
							// place of its price.
							popupButton[0].localPositionY=50;
							popupButton[0].hiddenRecursive=false;
							popupLabel2[0].hiddenRecursive=false;
							popupButton[0].locked=true;
							popupLabel[0].scale=new Vector2(0.5f,0.5f);	
							tempStr=Exchange.comp.GetItemNameForSpecialNumber(whichSpecialPack,0);
							popupLabel[0].text=Dravevia.TextHandler.GetString(tempStr);
							tempStr=Exchange.comp.GetItemNameForSpecialNumber(whichSpecialPack,1);
							popupLabel2[0].text=Dravevia.TextHandler.GetString(tempStr);
							popupLabel2[0].scale=new Vector2(0.37f,0.37f);
							
							priceLabelPicture[0].textureIndex=1;
							priceLabelPicture[0].localPositionY=50;
							priceLabelPicture[0].hiddenRecursive= false;
							priceLabelText[0].hidden=true;
						break;

						case Popup.popupid.PURCHASE_COINS_SUCCESS:
							// PurchaseID is set for coin packs 0 to 4. Any other pack number
							// leaves it as it was.
							if(whichCoinPack==0) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COINS_PURCHASED_ITEM1);
								PurchaseID="CoinsPack1";
							}
							if(whichCoinPack==1) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COINS_PURCHASED_ITEM2);
								PurchaseID="CoinsPack2";
							}
							if(whichCoinPack==2) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COINS_PURCHASED_ITEM3);
								PurchaseID="CoinsPack3";
							}
							if(whichCoinPack==3) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COINS_PURCHASED_ITEM4);
								PurchaseID="CoinsPack4";
							}
							if(whichCoinPack==4) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COINS_PURCHASED_ITEM5);
								PurchaseID="CoinsPack5";
							}
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);
							TurnOffEverything();
							// Back is shown, so the player can return to the coin store.
							backButton.hidden=false;
							popuptext1.hiddenRecursive=false;
							popuptext1.text= Dravevia.TextHandler.GetString("youpurchasedMess");
							popuptext1.localPositionY=200;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							popupButton[0].localPositionY=50;
							popupButton[0].hiddenRecursive=false;
							popupLabel2[0].hiddenRecursive=false;
							popupButton[0].locked=true;
							popupLabel[0].scale=new Vector2(0.5f,0.5f);	
							tempStr=Exchange.comp.GetItemNameForCoinNumber(whichCoinPack,0);
							popupLabel[0].text=Dravevia.TextHandler.GetString(tempStr);
							// The base and extra amounts make up the total shown, for example 100
							// + 20 = 120 coins.
							int x1=Exchange.comp.GetBaseAmountForCoinsPackNumber(whichCoinPack);
							int x2=Exchange.comp.GetExtraFreeForCoinsPackNumber(whichCoinPack);
							popupLabel2[0].hiddenRecursive=false;
							popupLabel2[0].text=""+(x1+x2)+" "+Dravevia.TextHandler.GetString("coinsMess");
							int coinsPriceTier=Exchange.comp.GetIntegerPriceTierForCoinsPackNumber(whichCoinPack);
							// Packs at price tier 1 never get the sale bonus, matching the store
							// page. For example, a 100 + 20 pack with a 50% bonus shows 180.
							if(coinsPriceTier!=1) {
								if(Exchange.comp.AreCoinsOnSale()|| Exchange.comp.AreCoinsOnSpecialOffer()) {
									int x3=(x1+x2)*Exchange.comp.GetCoinsBonusPercentage()/100;				
									popupLabel2[0].text=""+(x1+x2+x3)+" "+Dravevia.TextHandler.GetString("coinsMess");
								}
							}
							popupLabel2[0].scale=new Vector2(0.37f,0.37f);
							
							priceLabelPicture[0].textureIndex=1;
							priceLabelPicture[0].localPositionY=50;
							priceLabelPicture[0].hiddenRecursive= false;
							priceLabelText[0].hidden=true;
						break;
						
						case Popup.popupid.PURCHASE_TOKENS_SUCCESS:
							// PurchaseID names token packs 0 to 3.
							if(whichTokenPack==0) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM0);
								PurchaseID="TokensPack0";
							}
							if(whichTokenPack==1) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM1);
								PurchaseID="TokensPack1";
							}
							if(whichTokenPack==2) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM2);
								PurchaseID="TokensPack2";
							}
							if(whichTokenPack==3) {
								Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM3);
								PurchaseID="TokensPack3";
							}
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);	
							TurnOffEverything();
							backButton.hidden=false;
							popuptext1.hiddenRecursive=false;
							popuptext1.text= Dravevia.TextHandler.GetString("youpurchasedMess");
							popuptext1.localPositionY=200;
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							popupButton[0].localPositionY=50;
							popupButton[0].hiddenRecursive=false;
							popupLabel2[0].hiddenRecursive=false;
							popupButton[0].locked=true;
							popupLabel[0].scale=new Vector2(0.5f,0.5f);	
							tempStr=Exchange.comp.GetItemNameForTokenNumber(whichTokenPack,0);
							popupLabel[0].text=Dravevia.TextHandler.GetString(tempStr);
							// Example with a bonus: 10 + 2 = 12 tokens at 25 percent adds 12 × 25
							// / 100 = 3, so 15 is shown. Integer division drops any fraction.
							int x11=Exchange.comp.GetBaseAmountForTokensPackNumber(whichTokenPack);
							int x22=Exchange.comp.GetExtraFreeForTokensPackNumber(whichTokenPack);
							popupLabel2[0].hiddenRecursive=false;
							popupLabel2[0].text=""+(x11+x22)+" "+Dravevia.TextHandler.GetString("tokensMess");
							int tokensPriceTier=Exchange.comp.GetIntegerPriceTierForTokensPackNumber(whichTokenPack);
							if(tokensPriceTier!=1) {
								if(Exchange.comp.AreTokensOnSale()|| Exchange.comp.AreTokensOnSpecialOffer()) {
									int x33=(x11+x22)*Exchange.comp.GetTokensBonusPercentage()/100;				
									popupLabel2[0].text=""+(x11+x22+x33)+" "+Dravevia.TextHandler.GetString("tokensMess");
								}
							}
							popupLabel2[0].scale=new Vector2(0.37f,0.37f);
							
							priceLabelPicture[0].textureIndex=1;
							priceLabelPicture[0].localPositionY=50;
							priceLabelPicture[0].hiddenRecursive= false;
							priceLabelText[0].hidden=true;
						break;

						// Cancelled purchase: the result page, or an immediate back when
						// isAmazonBuild is true.
						case Popup.popupid.PURCHASE_CANCELLED:
							// On Amazon builds, the result page is skipped and the flow goes
							// straight back.
							if(!AndroidUtils.isAmazonBuild) {
								TurnOffEverything();
								backButton.hidden=false;
							
								popuptext1.hiddenRecursive=false;
								popuptext1.text= Dravevia.TextHandler.GetString("purchasecancelledMess");
								popuptext1.localPositionY=200;

								popupID = popupMenuArray[popupMenuArrayIndex];
								popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							} else {
								// processBackButtonPress is called straight from GOTO_MENU, so the
								// page below is rebuilt without this one ever showing.
								processBackButtonPress();
							}
						break;

						// Failed purchase, handled the same way.
						case Popup.popupid.PURCHASE_FAIL:
							if(!AndroidUtils.isAmazonBuild) {
								TurnOffEverything();
								backButton.hidden=false;
							
								popuptext1.hiddenRecursive=false;
								popuptext1.text= Dravevia.TextHandler.GetString("purchasefailedMess");
								popuptext1.localPositionY=200;

								popupID = popupMenuArray[popupMenuArrayIndex];
								popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							} else {
								processBackButtonPress();
							}
						break;

						// Failed restore, handled the same way.
						case Popup.popupid.PURCHASE_RESTORE_FAIL:
							if(!AndroidUtils.isAmazonBuild) {
								TurnOffEverything();
								backButton.hidden=false;
							
								popuptext1.hiddenRecursive=false;
								popuptext1.text= Dravevia.TextHandler.GetString("restorefailedMess");
								popuptext1.localPositionY=200;

								popupID = popupMenuArray[popupMenuArrayIndex];
								popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							} else {
								processBackButtonPress();
							}
						break;

						case Popup.popupid.PURCHASE_TOKENS_PROCESSING:
						case Popup.popupid.PURCHASE_COINS_PROCESSING: 
						case Popup.popupid.PURCHASE_SPECIALS_PROCESSING: 
						case Popup.popupid.PURCHASE_RESTORE_PROCESSING: 
							// On Amazon builds the processing page is not drawn, but the state
							// still moves on to wait for the result.
							if(!AndroidUtils.isAmazonBuild) {
								TurnOffEverything();
								backButton.hidden=true;
								xButton.hidden=true;
								popuptext1.hiddenRecursive=false;
								// Restore and purchase share this page; only the message differs.
								if(popupMenuArray[popupMenuArrayIndex]==Popup.popupid.PURCHASE_RESTORE_PROCESSING) {
									popuptext1.text= Dravevia.TextHandler.GetString("purchasingrestoreMess");
								} else {
									popuptext1.text= Dravevia.TextHandler.GetString("purchasingitemMess");
								}
								popuptext1.localPositionY=200;
							}

							// popupID is set to the processing id, so WAITING_FOR_INPUT polls the
							// matching result.
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						case Popup.popupid.SHOW_SECTION_REWARD:
						case Popup.popupid.SHOW_QUEST_REWARD:
							// Reward page setup. The chest animation runs in WAITING_FOR_INPUT
							// from a timer that is reset to 0 at the end of this case.
							TurnOffEverything();
							// This is a real reward, so the interstitial that follows is allowed
							// to show.
							Grid.comp.suppressChartboostThisTime=false;//genuine reward, so show chartboost ad
							popuphelpbutton.hiddenRecursive=true;
							Grid.comp.suppressChartboostThisTime=false;
							popupbackground.hidden=false;
							xButton.hiddenRecursive=true;
							popupButton[0].localPositionY=-270;
							popupLabel[0].text = Dravevia.TextHandler.GetString("continueMess");
							popupButton[0].hiddenRecursive=true;
				
							int sectionreward;
							// The reward and its texts come from the last themed puzzle for a
							// section, or from questGroup for a quest.
							if(popupMenuArray[popupMenuArrayIndex] == Popup.popupid.SHOW_SECTION_REWARD) {
								sectionreward = TextDataCreator.comp.getSectionReward(PlayerProgress.GetLastThemedPuzzleCompleted());
								popupTitle.text=Dravevia.TextHandler.GetString("sectionrewardMess");
								popuptext1.text=Dravevia.TextHandler.GetString("sectionreward2Mess");
							} else {
								sectionreward = TextDataCreator.comp.getQuestReward(questGroup);
								popupTitle.text=Dravevia.TextHandler.GetString("questrewardMess");
								popuptext1.text=Dravevia.TextHandler.GetString("questreward2Mess");
							}
							// The subtitle is drawn small, at 0.375.
							popuptext1.scale=new Vector2(0.375f,0.375f);
							popupTitle.scale=new Vector2(0.7f,0.7f);
							if(Example.GetLanguageEnum()==Example.lang.GERMAN)popupTitle.scale=new Vector2(0.6f,0.6f);
							if(Example.GetLanguageEnum()==Example.lang.ITALIAN)popupTitle.scale=new Vector2(0.6f,0.6f);
							if(Example.GetLanguageEnum()==Example.lang.SPANISH)popupTitle.scale=new Vector2(0.6f,0.6f);
							if(Example.GetLanguageEnum()==Example.lang.PORTUGUESE)popupTitle.scale=new Vector2(0.5f,0.5f);
							
							offerrewardedadbonus=false;
							// A bonus rewarded ad is offered only for token rewards, and only when
							// a video is actually available.
							if(sectionreward<10 && PlayerProgress.GetVungleRewardScreenRewardTokens()>0 && VideoAdCascade.instance.IsAVideoAdAvailable()) {
								tempStr=Dravevia.TextHandler.GetString("watchadextraMess");
								
								// The bonus token count is copied to
								// Main.rewardscreenrewardedadTokensToGive and shown in the offer
								// text, for example the watchadextra text, 3 and then the
								// extrafreetokens text.
								Main.rewardscreenrewardedadTokensToGive=PlayerProgress.GetVungleRewardScreenRewardTokens();
								
								tempStr=tempStr+" "+Main.rewardscreenrewardedadTokensToGive;
								tempStr+=Dravevia.TextHandler.GetString("extrafreetokensMess");
								rewardwatchadvertText.text=tempStr;
								offerrewardedadbonus=true;
							}
							
							popupTitle.localPositionY=398.0f;
							popupTitle.hiddenRecursive=false;
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=256;
							// The bubble is yellow for coins, with "x2" when the doubler is owned,
							// and green for tokens.
							if(sectionreward>=10) {
								// For a coin reward of 250, the bubble shows 250 and the coins
								// word, with x2 added when the doubler is owned.
								TreasureBoxBubbleText1.text=string.Empty+sectionreward;
								tempStr=Dravevia.TextHandler.GetString("coinsMess");
								if(PlayerProgress.GetCoinDoubler()==1) {
									tempStr+=" x2";
								}
								TreasureBoxBubbleText2.text=tempStr;
								TreasureBoxBubbleText1.colour=TreasureBoxBubble.colour=TreasureBoxBubbleText2.colour=Color.yellow;
							} else {
								TreasureBoxBubbleText1.text=string.Empty+sectionreward;
								// A single token takes the singular word.
								if(sectionreward==1) {
									TreasureBoxBubbleText2.text= Dravevia.TextHandler.GetString("tokenMess");
								} else {
									TreasureBoxBubbleText2.text= Dravevia.TextHandler.GetString("tokensMess");
								}
								TreasureBoxBubbleText1.colour=TreasureBoxBubble.colour=TreasureBoxBubbleText2.colour=Color.green;
							}
							// Reset the reward guard and timer so the chest sequence in
							// WAITING_FOR_INPUT starts from the beginning.
							updatedRewards=false;
							
							popupID = popupMenuArray[popupMenuArrayIndex];
							
							// The chest starts closed, and the bubble and ad bar start hidden.
							// WAITING_FOR_INPUT reveals them as the timer advances.
							TreasureChestPicture.hiddenRecursive=false;
							rewardwatchAdBarPicture.hiddenRecursive=true;
							TreasureBoxBubble.hiddenRecursive=true;
							TreasureChestPicture.textureIndex=0;
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							// popupTimer is reset here because START's reset happened before this
							// page was reached.
							popupTimer=0.0f;
						break;
						
						// Rebuild of the pause page when returning from a child page. Unlike
						// START, button 6 is shown without the cache check, button 7 is not
						// positioned, and nothing is pushed, because the pause page is already on
						// the stack.
						case Popup.popupid.MAIN_GAME_PAUSE:
							questMenuItemContainer.hiddenRecursive=true;
							backButton.hidden=true;
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							popupButton[1].hiddenRecursive=false;
							popupButton[2].hiddenRecursive=false;
							popupButton[3].hiddenRecursive=false;
							// The same layout as START: buttons at 240, 118, -4, -126 and -248.
							for(i=0;i<5;i++)popupButton[i].localPositionY=200-122*i+40;
							popupButton[5].localPositionY=popupButton[6].localPositionY=-248;
							popupButton[5].hiddenRecursive=popupButton[6].hiddenRecursive=false;
							popupLabel[0].text= Dravevia.TextHandler.GetString("storeMess");
							popupLabel[1].text= Dravevia.TextHandler.GetString("progressMess");
							popupLabel[2].text= Dravevia.TextHandler.GetString("dailyrewardsMess");
							popupLabel[3].text= Dravevia.TextHandler.GetString("settingsMess");
							popupLabel[5].text= Dravevia.TextHandler.GetString("moreMess");
							popupLabel[6].text= Dravevia.TextHandler.GetString("moregamesMess");
							popupTitle.text= Dravevia.TextHandler.GetString("pauseMess");
							fitForeignTextInBox(popupLabel[2],380.0f,0.75f,35.0f);

							if(AndroidUtils.isAmazonBuild && SocialGamingManager.system.IsAvailable())iosAchievement.hiddenRecursive=false;
						
							if(Exchange.comp.AreCoinsOnSale()|| Exchange.comp.AreTokensOnSale()) {
								saleLabelPicture[0].hiddenRecursive=false;
								saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
								saleLabelText[0].text=Dravevia.TextHandler.GetString("saleMess");
							}
							if(Exchange.comp.AreCoinsOnSpecialOffer()|| Exchange.comp.AreTokensOnSpecialOffer()) {
								saleLabelPicture[0].hiddenRecursive=false;
								saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
								saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
								saleLabelText[0].localPositionY=30.0f;
							}

							popupButton[8].hiddenRecursive=false;
							popupButton[9].hiddenRecursive=false;
							popupButton[3].hiddenRecursive=true;
							popupLabel[8].text= Dravevia.TextHandler.GetString("settingsMess");
							popupLabel[9].text= Dravevia.TextHandler.GetString("mainmenuMess");

							Vector2 pausebuttontextvector2;
							pausebuttontextvector2.x=0.45f;pausebuttontextvector2.y=0.450f;
							popupLabel[5].scale=pausebuttontextvector2;
							popupLabel[6].scale=pausebuttontextvector2;
							popupLabel[8].scale=pausebuttontextvector2;
							popupLabel[9].scale=pausebuttontextvector2;
							
							popupLabel[5].localPositionY=24;
							popupLabel[6].localPositionY=24;
							popupLabel[8].localPositionY=24;
							popupLabel[9].localPositionY=24;
							
							AdjustForeignLanguages(popupLabel[9],0.45f,190,0,36,0.75f,0,0,24);

							PauseIconStore.hiddenRecursive= false;							
							PauseIconStore.localPositionY=popupButton[0].localPositionY;
							PauseIconProgress.hiddenRecursive= false;							
							PauseIconProgress.localPositionY=popupButton[1].localPositionY;
							PauseIconDailyRewards.hiddenRecursive= false;
							PauseIconDailyRewards.localPositionY=popupButton[2].localPositionY;

							// popupID is set from the stack, so WAITING_FOR_INPUT and later states
							// see the pause page again.
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						// Store menu with coins, tokens and specials buttons, each with its own
						// icon.
						case Popup.popupid.STORE_MENU:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_STORE_MENU_CLICKED);
							backButton.hidden=false;
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							popupButton[1].hiddenRecursive=false;
							popupButton[2].hiddenRecursive=false;
							popupLabel[0].text= Dravevia.TextHandler.GetString("coinsMess");
							popupLabel[1].text= Dravevia.TextHandler.GetString("tokensMess");
							popupLabel[2].text= Dravevia.TextHandler.GetString("specialsMess");
							popupTitle.text= Dravevia.TextHandler.GetString("storeMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

							// Three buttons at Y 240, 118 and -4.
							for(i=0;i<3;i++)popupButton[i].localPositionY=200-122*i+40;
							
							PauseIconStoreCoins.hiddenRecursive= false;
							PauseIconStoreCoins.localPositionY=popupButton[0].localPositionY;
							PauseIconStoreTokens.hiddenRecursive= false;
							PauseIconStoreTokens.localPositionY=popupButton[1].localPositionY;
							PauseIconStoreSpecials.hiddenRecursive= false;
							PauseIconStoreSpecials.localPositionY=popupButton[2].localPositionY;

							// Coins use tag 0 on the first row and tokens use tag 1 on the second.
							// Within each row, a special offer overwrites a sale because it is
							// checked second.
							if(Exchange.comp.AreCoinsOnSale()) {
								saleLabelPicture[0].hiddenRecursive=false;
								saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
								saleLabelText[0].text=Dravevia.TextHandler.GetString("saleMess");
							}
							if(Exchange.comp.AreCoinsOnSpecialOffer()) {
								saleLabelPicture[0].hiddenRecursive=false;
								saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
								saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
								saleLabelText[0].localPositionY=30.0f;
							}

							if(Exchange.comp.AreTokensOnSale()) {
								saleLabelPicture[1].hiddenRecursive=false;
								saleLabelPicture[1].localPositionY=popupButton[1].localPositionY;
								saleLabelText[1].text=Dravevia.TextHandler.GetString("saleMess");
							}
							if(Exchange.comp.AreTokensOnSpecialOffer()) {
								saleLabelPicture[1].hiddenRecursive=false;
								saleLabelPicture[1].localPositionY=popupButton[1].localPositionY;
								saleLabelText[1].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
								saleLabelText[1].localPositionY=30.0f;
							}
		
						break;

						case Popup.popupid.STORE_COINS://user has pressed the store button
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COINS_MENU_CLICKED);

							// The same product-loading gate as the specials store. It pushes a
							// please-wait page and returns, so this case runs again once the retry
							// flag is set.
							if(!Example.comp.doWeHaveOurProducts() && !tryProductsAgain) {
								if((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL)||
								   (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
									Example.comp.doRequestProducts();
								}
							
								if(Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS ) {
									popupMenuArrayIndex++;
									popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PRE_STORE_COINS;
									popupStatus = Popup.popupstatus.GOTO_MENU;

									break;
								}
							}

							// From here the page is built, with products loaded or after the
							// retry.
							TurnOffEverything();
							// At the bottom of the stack there is nothing to go back to, so the
							// back button is hidden.
							if(popupMenuArrayIndex==0) {
								backButton.hidden=true;
							} else {
								backButton.hidden=false;
							}
							
							popupTitle.hiddenRecursive=false;
							popupTitle.text= Dravevia.TextHandler.GetString("coinsMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

							// With one or three packs, the first pack goes on top and centred, and
							// the other two sit in a row below.
							if(Exchange.comp.HowManyCoinsItems()==1 || Exchange.comp.HowManyCoinsItems()==3) {
								// One pack is centred on top at Y 180, and two sit below at X -150
								// and 150, Y -70.
								storeboxButton[0].localPositionX=0;			storeboxButton[0].localPositionY=180;		
								storeboxButton[1].localPositionX=-150;		storeboxButton[1].localPositionY=-70;	
								storeboxButton[2].localPositionX=150;		storeboxButton[2].localPositionY=-70;		
							}
							
							Vector2 storebuyfontsize;
							storebuyfontsize.x=0.5f;storebuyfontsize.y=0.5f;

							int temp2;
							// One box per coin pack, up to HowManyCoinsItems. Every per-pack
							// widget array must hold at least that many entries.
							for(int i2=0;i2<Exchange.comp.HowManyCoinsItems();i2++) {
								storeboxButton[i2].hiddenRecursive=false;

								// temp2 is the pack's integer price tier, used below for the sale
								// rules and the best-value tag.
								temp2=Exchange.comp.GetIntegerPriceTierForCoinsPackNumber(i2);
								// Without products, the box is locked.
								if(!Example.comp.doWeHaveOurProducts())storeboxButton[i2].locked=true;
								tempStr=Exchange.comp.GetItemNameForCoinNumber(i2,0);
								storeboxtitleText[i2].text=Dravevia.TextHandler.GetString(tempStr);
								fitForeignTextInBox(storeboxtitleText[i2],260.0f,0.4f,112.0f);

								if(Example.comp.doWeHaveOurProducts()) {
									int temp0=Exchange.comp.GetBaseAmountForCoinsPackNumber(i2);
									int temp1=Exchange.comp.GetExtraFreeForCoinsPackNumber(i2);
									// The first line shows the base amount with the coins word. In
									// the five languages listed below, only the number is shown.
									string tempStr3=string.Empty+temp0+" "+Dravevia.TextHandler.GetString("coinsMess");
									if(Example.GetLanguageEnum()==Example.lang.SPANISH) {
										tempStr3=string.Empty+temp0;
									}
									if(Example.GetLanguageEnum()==Example.lang.RUSSIAN) {
										tempStr3=string.Empty+temp0;
									}
									if(Example.GetLanguageEnum()==Example.lang.GERMAN) {
										tempStr3=string.Empty+temp0;
									}
									if(Example.GetLanguageEnum()==Example.lang.ITALIAN) {
										tempStr3=string.Empty+temp0;
									}
									if(Example.GetLanguageEnum()==Example.lang.PORTUGUESE) {
										tempStr3=string.Empty+temp0;
									}
									// The second line shows base plus extra, for example 100 + 20
									// = 120 coins.
									string tempStr4=""+(temp0+temp1)+" "+Dravevia.TextHandler.GetString("coinsMess");

									storeboxline1Text[i2].localPositionX=-66.0f;
									strikethrough2[i2].hidden=true;
									// A pack with no extra amount shows a single centred line with
									// no strike-through. Otherwise the base amount is struck
									// through and the total is shown next to it.
									if(temp1==0) {
										tempStr4=string.Empty;
										storeboxline1Text[i2].localPositionX=0.0f;
										strikethrough[i2].hidden=true;
									} else {
										strikethrough[i2].hidden=false;
									}
									storeboxline1Text[i2].text=tempStr3;
									storeboxline2Text[i2].text=tempStr4;
								} else {
									// Without products, the box shows unable to connect on one
									// centred line, with no strike-throughs.
									storeboxline1Text[i2].text= Dravevia.TextHandler.GetString("unabletoconnectMess");
									storeboxline2Text[i2].text=string.Empty;
									
									storeboxline1Text[i2].localPositionX=0.0f;
									strikethrough[i2].hidden=true;
									strikethrough2[i2].hidden=true;
								}

								// Price lookup by coin pack id, as on the specials page.
								tempStr=Exchange.comp.GetItemIDForCoinsPackNumber(i2);
								tempStr2=string.Empty;
								if(Example.comp.doWeHaveOurProducts()) {
									for(int i3=0;i3<Exchange.comp.HowManyItems();i3++) {
										if(tempStr==Example.comp.allProducts[i3].id) {
											tempStr2=Example.comp.allProducts[i3].formattedPrice;
											break;
										}
									}
								}
								if(!Example.comp.doWeHaveOurProducts()) {
									// The buy button reads closed when products are missing.
									storebuybuttonText[i2].text=Dravevia.TextHandler.GetString("closedMess");
								} else {
									storebuybuttonText[i2].text=tempStr2;
									// During a coin sale or offer, the buy text becomes the
									// boosted amount followed by the price. Tier 1 packs keep the
									// plain total but use the same format.
									if(Exchange.comp.AreCoinsOnSale()|| Exchange.comp.AreCoinsOnSpecialOffer()) {
										int newval2=Exchange.comp.GetBaseAmountForCoinsPackNumber(i2)+Exchange.comp.GetExtraFreeForCoinsPackNumber(i2);				
										if (temp2 != 1) {
											// Example: 120 at 50 percent adds 60, so 180 is shown
											// and the second strike-through appears.
											newval2+=newval2*Exchange.comp.GetCoinsBonusPercentage()/100;
											strikethrough2[i2].hidden=false;
										}
										
										string tempStr3=""+newval2+" "+Dravevia.TextHandler.GetString("coinsMess")+" "+tempStr2;
										storebuybuttonText[i2].text=tempStr3;
									}
								}
								storeboxline1Text[i2].localPositionY=78;
								// Price tier 10 is tagged as best value. A sale or offer tag then
								// overwrites it, but keeps the best-value X offset.
								if(temp2==10)//greatest value
								{
									saleLabelPicture[i2].hiddenRecursive=false;
									saleLabelPicture[i2].localPositionX=storeboxButton[i2].localPositionX-240.0f;
									saleLabelPicture[i2].localPositionY=storeboxButton[i2].localPositionY;
									saleLabelText[i2].text=Dravevia.TextHandler.GetString("bestvalueMess");
									saleLabelText[i2].localPositionY=30.0f;
								}
								// A sale tag sits 90 to the left of the box, or 240 to the left on
								// a best-value box.
								if(Exchange.comp.AreCoinsOnSale() && temp2!=1) {
									saleLabelPicture[i2].hiddenRecursive=false;
									saleLabelPicture[i2].localPositionX=storeboxButton[i2].localPositionX-90.0f;
									if(temp2==10)saleLabelPicture[i2].localPositionX=storeboxButton[i2].localPositionX-240.0f;
									saleLabelPicture[i2].localPositionY=storeboxButton[i2].localPositionY;
									saleLabelText[i2].text=Dravevia.TextHandler.GetString("saleMess");
									saleLabelText[i2].localPositionY=20.0f;
								}
								// A special-offer tag uses the same positions. It overwrites a
								// sale tag because it comes last.
								if(Exchange.comp.AreCoinsOnSpecialOffer() && temp2!=1) {
									saleLabelPicture[i2].hiddenRecursive=false;
									saleLabelPicture[i2].localPositionX=storeboxButton[i2].localPositionX-90.0f;
									if(temp2==10)saleLabelPicture[i2].localPositionX=storeboxButton[i2].localPositionX-240.0f;
									saleLabelPicture[i2].localPositionY=storeboxButton[i2].localPositionY;
									saleLabelText[i2].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
									saleLabelText[i2].localPositionY=30.0f;
								}								
						}
						break;
					
					// Token store page, with the same loading gate as the coin store.
					case Popup.popupid.STORE_TOKENS: //user has pressed the store button
						Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKENS_MENU_CLICKED);
	
						if(!Example.comp.doWeHaveOurProducts() && !tryProductsAgain) {
							if((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL)||
								(Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
								Example.comp.doRequestProducts();
							}
							
							if(Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS ) {
								popupMenuArrayIndex++;
								popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PRE_STORE_TOKENS;
								popupStatus = Popup.popupstatus.GOTO_MENU;

								break;
							}
						}
	
						// Back is hidden at the bottom of the stack, as for coins.
						TurnOffEverything();
						if(popupMenuArrayIndex==0) {
							backButton.hidden=true;
						} else {
							backButton.hidden=false;
						}
						popupTitle.hiddenRecursive=false;
						popupTitle.text= Dravevia.TextHandler.GetString("tokensMess");
						popupID = popupMenuArray[popupMenuArrayIndex];
						popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						
						// storebuyfontsize was declared in the STORE_COINS section. Switch
						// sections share one scope, so here it is only assigned.
						storebuyfontsize.x=0.5f;storebuyfontsize.y=0.5f;
						
						int xyz=0;

						// Token packs use storebox slots 3 and up in a two-by-two grid. Their tags
						// still use saleLabel slots that start at 0.
						comp.storeboxButton[3].localPositionX=-150.0f;comp.storeboxButton[3].localPositionY=180.0f;
						comp.storeboxButton[4].localPositionX=150.0f;comp.storeboxButton[4].localPositionY=180.0f;
						comp.storeboxButton[5].localPositionX=-150.0f;comp.storeboxButton[5].localPositionY=-70.0f;		
						comp.storeboxButton[6].localPositionX=150.0f;comp.storeboxButton[6].localPositionY=-70.0f;

						// With one or three packs, box 3 is centred on top and boxes 4 and 5 sit
						// below.
						if(Exchange.comp.HowManyTokensItems()==1 || Exchange.comp.HowManyTokensItems()==3) {
							comp.storeboxButton[3].localPositionX=0;			comp.storeboxButton[3].localPositionY=180;		
							comp.storeboxButton[4].localPositionX=-150;		comp.storeboxButton[4].localPositionY=-70;	
							comp.storeboxButton[5].localPositionX=150;		comp.storeboxButton[5].localPositionY=-70;		
						}
						
						for(int i2=0;i2<Exchange.comp.HowManyTokensItems();i2++) {
							// Token boxes are i2 + 3, so pack 0 uses box 3.
							storeboxButton[i2+3].hiddenRecursive=false;

							// nVal2 is the price tier, used for the same sale and best-value rules
							// as coins.
							int nVal2=Exchange.comp.GetIntegerPriceTierForTokensPackNumber(i2);
							if(!Example.comp.doWeHaveOurProducts())storeboxButton[i2+3].locked=true;
							tempStr=Exchange.comp.GetItemNameForTokenNumber(i2,0);
							storeboxtitleText[i2+3].text=Dravevia.TextHandler.GetString(tempStr);
							fitForeignTextInBox(storeboxtitleText[i2+3],260.0f,0.4f,112.0f);										
							
							if(Example.comp.doWeHaveOurProducts()) {
								int temp0=Exchange.comp.GetBaseAmountForTokensPackNumber(i2);
								int temp1=Exchange.comp.GetExtraFreeForTokensPackNumber(i2);
								// Unlike coins, the token line includes the tokens word in every
								// language.
								string tempStr3=string.Empty+temp0+" "+Dravevia.TextHandler.GetString("tokensMess");
								string tempStr4=string.Empty+(temp0+temp1)+" "+Dravevia.TextHandler.GetString("tokensMess");

								storeboxline1Text[i2+3].localPositionX=-66.0f;
								strikethrough2[i2+3].hidden=true;
								if(temp1==0) {
									tempStr4=string.Empty;
									storeboxline1Text[i2+3].localPositionX=0.0f;
									strikethrough[i2+3].hidden=true;
								} else {
									strikethrough[i2+3].hidden=false;
								}
								storeboxline1Text[i2+3].text=tempStr3;
								storeboxline2Text[i2+3].text=tempStr4;
							} else {
								storeboxline1Text[i2+3].text= Dravevia.TextHandler.GetString("unabletoconnectMess");
								storeboxline2Text[i2+3].text=string.Empty;
								
								storeboxline1Text[i2+3].localPositionX=0.0f;
								strikethrough[i2+3].hidden=true;
								strikethrough2[i2+3].hidden=true;
							}

							tempStr2=string.Empty;
							tempStr=Exchange.comp.GetItemIDForTokensPackNumber(i2);
							if(Example.comp.doWeHaveOurProducts()) {
								for(int i4=0;i4<Exchange.comp.HowManyItems();i4++) {
									if(tempStr==Example.comp.allProducts[i4].id) {
										tempStr2=Example.comp.allProducts[i4].formattedPrice;
										break;
									}
								}
							}
							if(!Example.comp.doWeHaveOurProducts()) {
								storebuybuttonText[i2+3].text=Dravevia.TextHandler.GetString("closedMess");
							} else {
								storebuybuttonText[i2+3].text=tempStr2;
								// Example: 12 tokens at 25 percent shows 15, then the tokens word,
								// then the price.
								if(Exchange.comp.AreTokensOnSale() || Exchange.comp.AreTokensOnSpecialOffer()) {
									int newval2=Exchange.comp.GetBaseAmountForTokensPackNumber(i2)+Exchange.comp.GetExtraFreeForTokensPackNumber(i2);				
									if (nVal2 != 1) {
										newval2+=newval2*Exchange.comp.GetTokensBonusPercentage()/100;
										strikethrough2[i2+3].hidden=false;
									}
									string tempStr3=""+newval2+" "+Dravevia.TextHandler.GetString("tokensMess")+" "+tempStr2;
									storebuybuttonText[i2+3].text=tempStr3;
								}
							}
							xyz++;

							storeboxline1Text[i2+3].localPositionY=78;
							// Token tags always sit 90 to the left of the box, the best-value tag
							// included.
							if(nVal2==10)//greatest value
							{
								saleLabelPicture[i2].hiddenRecursive=false;
								saleLabelPicture[i2].localPositionX=storeboxButton[i2+3].localPositionX-90.0f;
								saleLabelPicture[i2].localPositionY=storeboxButton[i2+3].localPositionY;
								saleLabelText[i2].text=Dravevia.TextHandler.GetString("bestvalueMess");
								saleLabelText[i2].localPositionY=30.0f;
							}
							if(Exchange.comp.AreTokensOnSale() && nVal2!=1) {
								saleLabelPicture[i2].hiddenRecursive=false;
								saleLabelPicture[i2].localPositionX=storeboxButton[i2+3].localPositionX-90.0f;
								saleLabelPicture[i2].localPositionY=storeboxButton[i2+3].localPositionY;
								saleLabelText[i2].text=Dravevia.TextHandler.GetString("saleMess");
								saleLabelText[i2].localPositionY=20.0f;
							}

							if(Exchange.comp.AreTokensOnSpecialOffer() && nVal2!=1) {
								saleLabelPicture[i2].hiddenRecursive=false;
								saleLabelPicture[i2].localPositionX=storeboxButton[i2+3].localPositionX-90.0f;
								saleLabelPicture[i2].localPositionY=storeboxButton[i2+3].localPositionY;
								saleLabelText[i2].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
								saleLabelText[i2].localPositionY=30.0f;
							}
						}

						int totalFreeTokenAdvertsAvailable=PlayerProgress.GetVungleRewardedAdsPriority();
						totalFreeTokenAdvertsAvailable += PlayerProgress.GetFlurryRewardedAdsPriority();
						totalFreeTokenAdvertsAvailable += PlayerProgress.GetUnityRewardedAdsPriority();
						totalFreeTokenAdvertsAvailable += PlayerProgress.GetTapjoyRewardedAdsPriority();
						totalFreeTokenAdvertsAvailable += PlayerProgress.GetChartboostRewardedAdsPriority();

						// A token special offer hides the ad option. On Amazon builds it is always
						// shown.
						if(Exchange.comp.AreTokensOnSpecialOffer())totalFreeTokenAdvertsAvailable=0;
						if(AndroidUtils.isAmazonBuild)totalFreeTokenAdvertsAvailable = 1;
						// The watch-ad button sits at X 150. When GetTapjoyOn is false it moves to
						// 0, because the offerwall block below then does nothing.
						if(totalFreeTokenAdvertsAvailable>0) {
							watchadvertButton.hiddenRecursive=false;
							watchadvertButton.localPositionX=150.0f;
							if(PlayerProgress.GetTapjoyOn()==false) {
								watchadvertButton.localPositionX=0.0f;
							}
							// This watchadd text is replaced at once by the count-based text
							// below.
							watchadvertText.text= Dravevia.TextHandler.GetString("watchaddMess");
							
							// advertsToGo selects the text as on the waiting page. For example, 1
							// left selects watchadd1.
							int advertsToGo=PlayerProgress.GetAdvertsNeededToGetAToken();
							advertsToGo-=PlayerProgress.GetAdvertsWatchedCount();
							watchadvertText.text= Dravevia.TextHandler.GetString("watchaddFlurryIOSMess");
							if (advertsToGo==5) watchadvertText.text= Dravevia.TextHandler.GetString("watchadd5FlurryIOSMess");
							if (advertsToGo==4) watchadvertText.text= Dravevia.TextHandler.GetString("watchadd4FlurryIOSMess");
							if (advertsToGo==3) watchadvertText.text= Dravevia.TextHandler.GetString("watchadd3FlurryIOSMess");
							if (advertsToGo==2) watchadvertText.text= Dravevia.TextHandler.GetString("watchadd2FlurryIOSMess");
							if (advertsToGo==1) watchadvertText.text= Dravevia.TextHandler.GetString("watchadd1FlurryIOSMess");								
						}

						// The offerwall button is set up only when tokens are not on special
						// offer.
						if(!Exchange.comp.AreTokensOnSpecialOffer()) {

						if(PlayerProgress.GetTapjoyOn()) {
							freetokensText.text=Dravevia.TextHandler.GetString("freetokensTJMess");
							freetokensButton.localPositionX=-150.0f;
							// The offerwall button sits at X -150, or is centred at 0 when no ad
							// button is shown.
							if(totalFreeTokenAdvertsAvailable==0)freetokensButton.localPositionX=0.0f;
							switchedontapjoybutton=false;
							// Start a five-second window during which the WAITING_FOR_INPUT case
							// keeps checking for the offerwall.
							switchedontapjoybuttontimer=5.0f;
							// If the offerwall is already available, it is shown at once and the
							// five-second polling is skipped.
							if(TJManager.system.IsPlacementAvailable("offerwall") == true)
							{
								freetokensButton.hiddenRecursive=false;
								switchedontapjoybutton = true;
							}
						}						
						}						

						// awPositionAdButtonsDependingOnSettings runs last, after both buttons
						// have their default positions.
						awPositionAdButtonsDependingOnSettings();
						break;
					
						// Specials store built from the stack. It matches the START build, except
						// that an owned item's price text is left empty.
						case Popup.popupid.STORE_SPECIALS:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALS_MENU_CLICKED);

							if(!Example.comp.doWeHaveOurProducts() && !tryProductsAgain) {
								if((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL)||
								   (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
									Example.comp.doRequestProducts();
								}

								if(Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS ) {
									popupMenuArrayIndex++;
									popupMenuArray[popupMenuArrayIndex]=Popup.popupid.PRE_STORE_SPECIALS;
									popupStatus = Popup.popupstatus.GOTO_MENU;
									
									break;
								}
							}
						
							TurnOffEverything();
							if(popupMenuArrayIndex==0) {
								backButton.hidden=true;
							} else {
								backButton.hidden=false;
							}
						
							popupTitle.text=Dravevia.TextHandler.GetString("specialsMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						
							storebuyfontsize.x=0.5f;storebuyfontsize.y=0.5f;

							int id = 0;
							float xo = 150;
							int which=0;
							int isb=id;

							CoinDoublerButton.hiddenRecursive=false;
							RemoveAdsButton.hiddenRecursive=false;
						
							// isb and which move together: 0 fills the coin-doubler widgets and 1
							// the remove-ads widgets.
							for(; isb<2; isb++) {
								if(!Example.comp.doWeHaveOurProducts()) {
									if(which==0)CoinDoublerButton.locked=true;
									else RemoveAdsButton.locked=true;
								}
													
								tempStr=Exchange.comp.GetItemNameForSpecialNumber(isb,0);
								tempStr2=Exchange.comp.GetItemIDForSpecialNumber(isb);
								if(which==0) {
									coindoublerpricetext.text=Dravevia.TextHandler.GetString(tempStr);
								} else {
									removeadspricetext.text=Dravevia.TextHandler.GetString(tempStr);
								}
								bool purchasedalready = Example.comp.doWeHaveOurProducts();
								if ((tempStr2 == "wbsd.iap.special.coindoubler" && PlayerProgress.GetCoinDoubler() == 1)) {
									purchasedalready = true;
								}
								if ((tempStr2 == "wbsd.iap.special.removeads" && PlayerProgress.GetNoAdverts() == 1)) {
									purchasedalready = true;
								}
								if (purchasedalready) {
									tempStr=Exchange.comp.GetItemNameForSpecialNumber(isb,1);
									if(which==0) {
										coindoublertext2.text=Dravevia.TextHandler.GetString(tempStr);
									} else {
										removeadstext2.text=Dravevia.TextHandler.GetString(tempStr);
									}									
								} else {
									if(which==0) {
										coindoublertext2.text=Dravevia.TextHandler.GetString("unabletoconnectMess");
									} else {
										removeadstext2.text=Dravevia.TextHandler.GetString("unabletoconnectMess");
									}
								}
								
								tempStr2=string.Empty;
								tempStr=Exchange.comp.GetItemIDForSpecialNumber(isb);
								if(Example.comp.doWeHaveOurProducts()) {
									for(int i1=0;i1<Exchange.comp.HowManyItems();i1++) {
										if(tempStr==Example.comp.allProducts[i1].id) {
											tempStr2=Example.comp.allProducts[i1].formattedPrice;
											break;
										}
									}
								}
								if(!Example.comp.doWeHaveOurProducts()) {
									if(which==0) {
										coindoublerpricetext.text=Dravevia.TextHandler.GetString("closedMess");
									} else {
										removeadspricetext.text=Dravevia.TextHandler.GetString("closedMess");
									}
								} else {
									if(which==0) {
										coindoublerpricetext.text=Dravevia.TextHandler.GetString("buyMess")+tempStr2;
									} else {
										removeadspricetext.text=Dravevia.TextHandler.GetString("buyMess")+tempStr2;
									}
								}
								if ((tempStr == "wbsd.iap.special.coindoubler" && PlayerProgress.GetCoinDoubler() == 1)) {
									CoinDoublerButton.locked=true;
									// An owned item shows an empty price text here, while the
									// START build shows the purchased text.
									coindoublerpricetext.text=string.Empty;

									priceLabelPicture[which].localPositionX=CoinDoublerButton.localPositionX+100;
									priceLabelPicture[which].localPositionY=CoinDoublerButton.localPositionY-60;
									priceLabelPicture[which].textureIndex=1;
									priceLabelPicture[which].hiddenRecursive= false;
									priceLabelPicture[which].colour=Color.green;
									priceLabelText[which].hidden=true;
								}
								if ((tempStr == "wbsd.iap.special.removeads" && PlayerProgress.GetNoAdverts() == 1)) {
									RemoveAdsButton.locked=true;
									removeadspricetext.text=string.Empty;

									priceLabelPicture[which].localPositionX=RemoveAdsButton.localPositionX+100;
									priceLabelPicture[which].localPositionY=RemoveAdsButton.localPositionY-60;
									priceLabelPicture[which].textureIndex=1;
									priceLabelPicture[which].hiddenRecursive= false;
									priceLabelPicture[which].colour=Color.green;
									priceLabelText[which].hidden=true;
								}
								
								which++;
							}						
							
							popupButton[2].localPositionY=-50;
							popupButton[2].hiddenRecursive=false;
							popupLabel[2].text=Dravevia.TextHandler.GetString("restorepurchasesMess");
							fitForeignTextInBox(popupLabel[2],485.0f,0.75f,35.0f);
							
							fitForeignTextInBox(removeadstext1,240.0f,0.45f,114.0f);
							fitForeignTextInBox(coindoublertext1,240.0f,0.45f,114.0f);
							if(!Example.comp.doWeHaveOurProducts())popupButton[2].locked=true;
							// The restore button is hidden again, as at START.
							popupButton[2].hiddenRecursive=true;
						break;

								// One case rebuilds both not-enough pages and picks the title,
								// gift text and event by id.
								case Popup.popupid.NOT_ENOUGH_COINS:
								case Popup.popupid.NOT_ENOUGH_TOKENS:
									TurnOffEverything();
									popupButton[0].hiddenRecursive=false;
									popupButton[0].localPositionY=-10;
									popupLabel[0].text = Dravevia.TextHandler.GetString("getmoreMess");

									popupTitle.hiddenRecursive=false;
									popupTitle.scale=new Vector2(0.7f,0.7f);
									popupTitle.localPositionY=398.0f;
							
									popupID = popupMenuArray[popupMenuArrayIndex];
									popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
									
									if(popupMenuArray[popupMenuArrayIndex] == Popup.popupid.NOT_ENOUGH_COINS) {
										
										// The gift text and the OK label appear only while the
										// gift flag is 0.
										if(PlayerProgress.Getgivenfreecoinsflag()==0) {
											popuptext1.hiddenRecursive=false;
											popuptext1.localPositionY=220.0f;
											popuptext1.text=Dravevia.TextHandler.GetString("coinsgiftMess");
											popuptext1.text+=PlayerProgress.getGiftCoins();
											popuptext1.text+= Dravevia.TextHandler.GetString("coinsgift2Mess");
											popupLabel[0].text = Dravevia.TextHandler.GetString("okMess");
										}
										
										popupTitle.text=Dravevia.TextHandler.GetString("notenoughcoinsMess");
										Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN);
									}

									if(popupMenuArray[popupMenuArrayIndex] == Popup.popupid.NOT_ENOUGH_TOKENS) {
										popupTitle.text=Dravevia.TextHandler.GetString("notenoughtokensMess");
										Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN);
									}										
									// Spanish titles get 0.5 scale here, against 0.55 at START.
									if(Example.GetLanguageEnum()==Example.lang.SPANISH) {
										popupTitle.scale=new Vector2(0.5f,0.5f);
									}
								break;						

						// Sale page rebuild. Its button reads storeMess instead of the
						// take-me-to-the-store text used at START.
						case Popup.popupid.PROMOTE_THE_SALE:
							TurnOffEverything();
							
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text = Dravevia.TextHandler.GetString("storeMess");
			
							popupTitle.text=Dravevia.TextHandler.GetString("salenowonMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							if(Example.GetLanguageEnum()==Example.lang.PORTUGUESE)popupTitle.scale=new Vector2(0.6f,0.6f);
							popupTitle.localPositionY=398.0f;
			
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=200.0f;
							int percentage=0;
							if (Exchange.comp.AreCoinsOnSale()) {
								popuptext1.text=Dravevia.TextHandler.GetString("coinsonlysaleMess");
								percentage = Exchange.comp.GetCoinsBonusPercentage();
								if (Exchange.comp.AreTokensOnSale()) {
									popuptext1.text=Dravevia.TextHandler.GetString("coinsandtokenssaleMess");
									percentage = Exchange.comp.GetTokensBonusPercentage();
								}
							} else {
								popuptext1.text=Dravevia.TextHandler.GetString("tokensonlysaleMess");
								percentage = Exchange.comp.GetTokensBonusPercentage();
							}

							popuptext2.text=string.Empty+percentage+Dravevia.TextHandler.GetString("stockupMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=70.0f;

							if(percentage==100) {
								popuptext2.text=Dravevia.TextHandler.GetString("bogofMess");
							}

							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("saleMess");
						
							// popupID follows the stack, so the countdown in WAITING_FOR_INPUT
							// runs again.
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;						
			
						// Offer 1 rebuild with the same text and tag as START. The tag's text Y is
						// not raised here.
						case Popup.popupid.PROMOTE_SPECIALOFFER1:
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("storeMess");
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							popuptext1.text= Dravevia.TextHandler.GetString("specialoffer1Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer1Extra;
							popuptext1.text+= Dravevia.TextHandler.GetString("specialoffer1bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer1cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;						

						// Offer 2 rebuild.
						case Popup.popupid.PROMOTE_SPECIALOFFER2:
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("storeMess");
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							popuptext1.text=Dravevia.TextHandler.GetString("specialoffer2Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer2Extra;
							popuptext1.text+=Dravevia.TextHandler.GetString("specialoffer2bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer2cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;						

						// Offer 3 rebuild.
						case Popup.popupid.PROMOTE_SPECIALOFFER3:
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("storeMess");
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							popuptext1.text= Dravevia.TextHandler.GetString("specialoffer3Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer3Extra;
							popuptext1.text+= Dravevia.TextHandler.GetString("specialoffer3bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer3cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;						

						// Offer 4 rebuild.
						case Popup.popupid.PROMOTE_SPECIALOFFER4:
							TurnOffEverything();
						
							popupButton[0].hiddenRecursive=false;
							popupButton[0].localPositionY=-110;
							popupLabel[0].text= Dravevia.TextHandler.GetString("storeMess");
							
							popupTitle.text=Dravevia.TextHandler.GetString("specialofferMess");
							popupTitle.hiddenRecursive=false;
							popupTitle.scale=new Vector2(0.7f,0.7f);
							popupTitle.localPositionY=398.0f;
							
							popuptext1.hiddenRecursive=false;
							popuptext1.localPositionY=220.0f;
							popuptext1.text= Dravevia.TextHandler.GetString("specialoffer4Mess");
							popuptext1.text+=PlayerProgress.SpecialOffer4Extra;
							popuptext1.text+= Dravevia.TextHandler.GetString("specialoffer4bMess");
							popuptext2.text= Dravevia.TextHandler.GetString("specialoffer4cMess");
							popuptext2.hiddenRecursive=false;
							popuptext2.localPositionY=-180.0f;
							
							saleLabelPicture[0].hiddenRecursive=false;
							saleLabelPicture[0].localPositionY=popupButton[0].localPositionY;
							saleLabelText[0].text=Dravevia.TextHandler.GetString("specialoffer2Mess");
						
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;
			
						// Quests page: three slots, each either complete and locked or open with
						// the skip text, plus the player's level.
						case Popup.popupid.QUESTS_MENU:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_QUESTS_PAGE_SELECTED);
							backButton.hidden=false;
							TurnOffEverything();
							popupTitle.text= Dravevia.TextHandler.GetString("questsMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
			
							popuptext1.text=Dravevia.TextHandler.GetString("currentquestsMess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.4f,0.4f);
							popuptext1.localPositionY=208.0f;
							fitForeignTextInBox(popuptext1,180.0f,0.4f,208.0f);
				
							// All three names are read with false as the last two arguments.
							tempStr=Quests.comp.findNameofValidQuestforSlotNum(0,false,false);
							quest1Label.text=tempStr;
							tempStr=Quests.comp.findNameofValidQuestforSlotNum(1,false,false);
							quest2Label.text=tempStr;
							tempStr=Quests.comp.findNameofValidQuestforSlotNum(2,false,false);
							quest3Label.text=tempStr;
							if(Quests.comp.hasPlayerBeatenQuestInSlot(0)) {
								quest1Label.colour=Color.white;
								quest1background.locked=true;
								quest1Label2.text= Dravevia.TextHandler.GetString("completeMess");
								quest1Label2.colour=Color.white;
							}else {
								quest1Label.colour=Color.white;
								quest1background.locked=false;
								quest1Label2.text=GetSkipQuestString();
								quest1Label2.colour=menuBoxTextCol;
							}
							AdjustForeignLanguages(quest1Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
							AdjustForeignLanguages(quest1Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);
				
							if(Quests.comp.hasPlayerBeatenQuestInSlot(1)) {
								quest2Label.colour=Color.white;
								quest2background.locked=true;
								quest2Label2.text= Dravevia.TextHandler.GetString("completeMess");
								quest2Label2.colour=Color.white;
							}else {
								quest2Label.colour=Color.white;
								quest2background.locked=false;
								quest2Label2.text=GetSkipQuestString();
								quest2Label2.colour=menuBoxTextCol;
							}
							AdjustForeignLanguages(quest2Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
							AdjustForeignLanguages(quest2Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);

							if(Quests.comp.hasPlayerBeatenQuestInSlot(2)) {
								quest3Label.colour=Color.white;
								quest3background.locked=true;
								quest3Label2.text= Dravevia.TextHandler.GetString("completeMess");
								quest3Label2.colour=Color.white;
							}else {
								quest3Label.colour=Color.white;
								quest3background.locked=false;
								quest3Label2.text= GetSkipQuestString();
								quest3Label2.colour=menuBoxTextCol;
							}
							AdjustForeignLanguages(quest3Label,0.35f,560.0f,0,52.0f,0.65f,0,0,40.0f);
							AdjustForeignLanguages(quest3Label2,0.425f,560.0f,0,12.0f,0.65f,0,0,0.0f);
						
							// The quest container is shown once the slots are filled.
							questMenuItemContainer.hiddenRecursive=false;
							statsLabel[7].hidden = false;
							// The level is quests beaten / 3 + 1, so 6 beaten gives 3.
							tempStr="SDstatuslevel"+(PlayerProgress.GetNumberOfQuestsBeaten()/3+1)+"Mess";
							tempStr2=Dravevia.TextHandler.GetString(tempStr);
							statsDataLabel[7].text=tempStr2;
							statsDataLabel[7].hidden = false;
							// The level uses a squeezed scale when AdjustForNonEnglishLanguage is
							// true.
							if(AdjustForNonEnglishLanguage()) {
								statsDataLabel[7].scale=new Vector2(0.55f,0.7f);
							}
							statsPanel.hidden=false;
							spacerAbar.hidden=false;
							smallPage1ButtonText.text=Dravevia.TextHandler.GetString("yesMess");
							smallPage2ButtonText.text=Dravevia.TextHandler.GetString("noMess");
							// The skip prompt is prepared the same way as on the quest-beaten
							// page.
							popuptext2.text=Dravevia.TextHandler.GetString("skipthisquestforMess")+PlayerProgress.getCostPerQuest()+" "+Dravevia.TextHandler.GetString("coinsMess")+": "+
								Dravevia.TextHandler.GetString("areyousureMess");
							popuptext2.scale=new Vector2(0.4f,0.4f);
							popuptext2.localPositionY=-234;
							popuptext2.width=350;
						
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;
					
						// Daily rewards viewed from the menu. The header names tomorrow's day, and
						// all five rows are shown as not won.
						case Popup.popupid.DAILY_REWARDS:
							backButton.hidden=false;
							TurnOffEverything();
							spacerA.hiddenRecursive=false;
							spacerB.hiddenRecursive=false;
						
							popupTitle.text = Dravevia.TextHandler.GetString("dailyrewardsMess");
							fitForeignTextInBox(popupTitle,500.0f,0.85f,406.0f);
							popupID = popupMenuArray[popupMenuArrayIndex];
						
							int todaydaynum=PlayerProgress.GetTodaysDayNum();
							todaydaynum+=1;
						
							if(todaydaynum<1)todaydaynum=1;
							// Tomorrow wraps from day 5 back to 1, but the highlight below clamps
							// to 5.
							if(todaydaynum>5)todaydaynum=1;
							// Example: on day 5, tomorrow is 6, which wraps to 1 and gives the
							// day1 text.
							tempStr="day"+todaydaynum+"Mess";
							popuptext1.text=Dravevia.TextHandler.GetString("tomorrowisMess");
							popuptext1.text+=" "+Dravevia.TextHandler.GetString(tempStr);
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.55f,0.55f);
							popuptext1.localPositionY=270;
						
							todaydaynum=PlayerProgress.GetTodaysDayNum();
							if(todaydaynum<1)todaydaynum=1;
							if(todaydaynum>5)todaydaynum=5;

							int tokensTmp;
							int coinsTmp;
						
							// Rows are built the same way as in GIVE_DAILY_REWARDS, with coins
							// doubled when the doubler is owned.
							tokensTmp=Dravevia.ConfigHandler.GetInt("day1tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day1coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday1Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[0].textTitle.text=Dravevia.TextHandler.GetString("day1Mess");
							achievements[0].textTask.text=tempStr;
			
							tokensTmp=Dravevia.ConfigHandler.GetInt("day2tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day2coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday2Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[1].textTitle.text=Dravevia.TextHandler.GetString("day2Mess");
							achievements[1].textTask.text=tempStr;
			
							tokensTmp=Dravevia.ConfigHandler.GetInt("day3tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day3coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday3Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[2].textTitle.text=Dravevia.TextHandler.GetString("day3Mess");
							achievements[2].textTask.text=tempStr;
			
							tokensTmp=Dravevia.ConfigHandler.GetInt("day4tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day4coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday4Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[3].textTitle.text=Dravevia.TextHandler.GetString("day4Mess");
							achievements[3].textTask.text=tempStr;
			
							tokensTmp=Dravevia.ConfigHandler.GetInt("day5tokenrewards");
							coinsTmp=Dravevia.ConfigHandler.GetInt("day5coinsrewards");
							if(PlayerProgress.GetCoinDoubler()==1)coinsTmp*=2;
							tempStr=Dravevia.TextHandler.GetString("playonday5Mess")+tokensTmp+" ";
							if(tokensTmp==1) {
								tempStr+=Dravevia.TextHandler.GetString("tokenMess");
							} else {
								tempStr+=Dravevia.TextHandler.GetString("tokensMess");
							}
							if(coinsTmp!=0)tempStr+=Dravevia.TextHandler.GetString("andMess")+coinsTmp+" "+Dravevia.TextHandler.GetString("coinsMess");
							achievements[4].textTitle.text=Dravevia.TextHandler.GetString("day5Mess");
							achievements[4].textTask.text=tempStr;

							// Rows at Y 140, 40, -60, -160 and -260, all with texture 0.
							// WAITING_FOR_INPUT pulses the highlighted row.
							for(int a=0;a<5;a++){
								achievements[a].trophyPic.localPositionY=140-100*a;
								
								achievements[a].trophyPic.hiddenRecursive=false;
								achievements[a].trophyPic.textureIndex=0;
								fitForeignTextInBox(achievements[a].textTask,550.0f,0.375f,2.0f);
							}
							
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;
					
						// Progress menu with quests, trophies, achievements and stats buttons.
						case Popup.popupid.PROFILE_MENU:
							TurnOffEverything();

							popupTitle.hiddenRecursive=false;

							// Four buttons at Y 240, 118, -4 and -126.
							for(i=0;i<4;i++) {
								popupButton[i].localPositionY=200-122*i+40;
								popupButton[i].hiddenRecursive=false;
							}

							popupLabel[0].text = Dravevia.TextHandler.GetString("questsMess");
							popupLabel[1].text = Dravevia.TextHandler.GetString("trophiesMess");
							popupLabel[2].text = Dravevia.TextHandler.GetString("achievementsMess");
							popupLabel[3].text = Dravevia.TextHandler.GetString("statsMess");
							
							popupTitle.text = Dravevia.TextHandler.GetString("progressMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							// The analytics event is sent on every build of this page, including
							// returns from child pages.
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PROGRESS_PAGE_SHOWN);
						break;
					
						// Trophy overview: fifteen sets, in rows of three.
						case Popup.popupid.PROFILE_TROPHIES:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TROPHIES_PAGE_SELECTED);
							backButton.hidden=false;
							// With no page below, hide the back button.
							if(popupMenuArrayIndex<1)backButton.hidden=true;
							popupTitle.text= Dravevia.TextHandler.GetString("trophiesMess");
							// The sets are reset to their start positions and small size before
							// the container is shown.
							setTrophyStartPosAndScale();
									
							trophyContainer.hiddenRecursive=false;

							setTrophySmall();
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

							TurnOffEverything();
							int tempVar2=250;
							// Sets 0 to 14. tempVar2 starts at 250, so the first row's titles are
							// fitted at Y 286.
							for(i=0;i<15;++i) {
								trophySet[i].button.hidden=false;
								trophySet[i].trophysetTitle.hidden=false;
								trophySet[i].trophy1.hidden=false;
								trophySet[i].trophy2.hidden=false;
								trophySet[i].trophy3.hidden=false;
					
								// Three trophy sets per row and 120 between rows. The title Y
								// follows the row, for example sets 3 to 5 sit at 166.
								if(i%3==0 && i>0)tempVar2-=120;
								fitForeignTextInBox(trophySet[i].trophysetTitle,160.0f,0.33f,tempVar2+36);
							}
					break;

				// A single trophy set: the three trophies enlarged with their words, or ??? where
				// a trophy is not owned.
				case Popup.popupid.SHOW_TROPHY:
					backButton.hidden=false;
					TurnOffEverything();
					// setSpecialBackgroundFlag is cleared once used, so the background is shown
					// only on the first build after the flag is set.
					if(setSpecialBackgroundFlag) {
						setSpecialBackgroundFlag=false;
						specialbackground.hidden=false;
					}

					// Each set's name is stored under the index of its first trophy, which is set
					// × 3.
					popupTitle.text= TextDataCreator.comp.GetTrophyCollectionName(whichTrophySet*3);
					popupTitle.hiddenRecursive=false;
					// Trophies 1 and 2 go left and right at Y 180, and trophy 3 sits in the middle
					// at Y -70.
					trophySet[whichTrophySet].button.localPosition=new Vector2(0.0f,0.0f);
					trophySet[whichTrophySet].trophy1.hidden=false;
					trophySet[whichTrophySet].trophy1.scale=new Vector2(1.0f,1.0f);
					trophySet[whichTrophySet].trophy1.localPosition=new Vector2(-170,180.0f);
					trophySet[whichTrophySet].trophy2.hidden=false;
					trophySet[whichTrophySet].trophy2.scale=new Vector2(1.0f,1.0f);
					trophySet[whichTrophySet].trophy2.localPosition=new Vector2(170.0f,180.0f);
					trophySet[whichTrophySet].trophy3.hidden=false;
					trophySet[whichTrophySet].trophy3.scale=new Vector2(1.0f,1.0f);
					trophySet[whichTrophySet].trophy3.localPosition=new Vector2(0.0f,-70.0f);
					setTrophyColours();

					// Unowned trophies show ??? and a circle button in place of the trophy.
					if(PlayerProgress.GetDoesPlayerOwnTrophy(whichTrophySet*3)==1) {
						popuptext1.text=TextDataCreator.comp.getTrophyWord(whichTrophySet*3);
					} else {
						popuptext1.text= "???";
						// circleButton 0 to 2 take the place of hidden trophies.
						circleButton[0].hiddenRecursive=false;
						trophySet[whichTrophySet].trophy1.hidden=true;
					}
					popuptext1.hiddenRecursive=false;
					// The words sit below their trophies: at ±170 with Y 81, and centred at Y -169
					// for the third.
					popuptext1.scale=new Vector2(0.5f,0.5f);
					popuptext1.localPosition=new Vector2(-170.0f,81);
					popuptext1.colour=Color.white;
					if(AdjustForNonEnglishLanguage()) {
						popuptext1.scale=new Vector2(0.45f,0.5f);
					}

					if(PlayerProgress.GetDoesPlayerOwnTrophy(whichTrophySet*3+1)==1) {
						popuptext2.text=TextDataCreator.comp.getTrophyWord(whichTrophySet*3+1);
					} else {
						popuptext2.text= "???";
						circleButton[1].hiddenRecursive=false;
						trophySet[whichTrophySet].trophy2.hidden=true;
					}
					popuptext2.hiddenRecursive=false;
					popuptext2.scale=new Vector2(0.5f,0.5f);
					popuptext2.localPosition=new Vector2(170.0f,81);
					popuptext2.colour=Color.white;
					if(AdjustForNonEnglishLanguage()) {
						popuptext2.scale=new Vector2(0.45f,0.5f);
					}

					if(PlayerProgress.GetDoesPlayerOwnTrophy(whichTrophySet*3+2)==1) {
						popuptext3.text=TextDataCreator.comp.getTrophyWord(whichTrophySet*3+2);
					} else {
						popuptext3.text= "???";
						circleButton[2].hiddenRecursive=false;
						trophySet[whichTrophySet].trophy3.hidden=true;
					}
					popuptext3.hiddenRecursive=false;
					popuptext3.scale=new Vector2(0.5f,0.5f);
					popuptext3.localPosition=new Vector2(0.0f,-169.0f);
					popuptext3.colour=Color.white;
					if(AdjustForNonEnglishLanguage()) {
						popuptext3.scale=new Vector2(0.45f,0.5f);
					}
					
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
			break;
					
						// Achievements page: ten achievements on two pages of five, with
						// percentages and won state.
						case Popup.popupid.PROFILE_ACHIEVEMENTS:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_ACHIEVEMENTS_PAGE_SELECTED);
							// This is a one-shot flag that hides the back button only for this
							// visit.
							backButton.hidden=disableBackButton;
							disableBackButton=false;
							TurnOffEverything();
							// Page buttons 1 and 2 sit at X ±150, Y -240.
							page1Button.localPosition=new Vector2(-150.0f,-240.0f);
							page2Button.localPosition=new Vector2(150.0f,-240.0f);

							float tempTop10=240;
							int achievementNum=0;
							Achievements.comp.getAchievementPerCent();
							// Ten achievements are split across two pages of five. Y runs from 240
							// in steps of 96 and restarts at 240 for the sixth one.
							for(i=0;i<10;i++) {
								tempStr=Achievements.comp.achievements[achievementNum].title;
								tempStr2=Achievements.comp.achievements[achievementNum].task1;
								achievements[i].textTitle.text=Dravevia.TextHandler.GetString(tempStr);
								// The percentage is read by i, while title and task are read by
								// achievementNum. Both start at 0 and advance together, so they
								// always match.
								int tempPercentage=Achievements.achievementPerCent[i];
								string percentString=" ("+tempPercentage+"%)";
								// For example, 40 shows the title followed by (40%).
								achievements[i].textTitle.text+=percentString;
								achievements[i].textTask.text=Dravevia.TextHandler.GetString(tempStr2);
								achievements[i].trophyPic.localPositionY=tempTop10;
								tempTop10-=96;
								if(i==4)tempTop10=240;
								achievementNum++;
								
								fitForeignTextInBox(achievements[i].textTask,550.0f,0.375f,2.0f);
							}
							popupTitle.text= Dravevia.TextHandler.GetString("achievementsMess");
							popupTitle.hiddenRecursive=false;
							popupID = popupMenuArray[popupMenuArrayIndex];

							achievementsMenuItemContainer.hiddenRecursive=false;
							achievementNum=0;
							Color nicercol;
							nicercol=Color.white;
							// A gold colour used for the task text of won achievements.
							nicercol.r= 0.99607843f;nicercol.g= 0.7647059f;nicercol.b= 0.26274510f;
							for(i=0;i<10;i++) {
								// Won achievements get texture 1 and the gold text; the others
								// keep texture 0.
								int won=PlayerProgress.GetAchievementWon(achievementNum);
								if(won==1) {//yes
									achievements[i].trophyPic.textureIndex=1;
									achievements[i].textTask.colour=nicercol;
								} else {//no
									achievements[i].trophyPic.textureIndex=0;
								}
								achievementNum++;
							}
							// The page buttons read 1 and 2.
							page1ButtonText.text="1";
							page2ButtonText.text="2";
							popuptext2.hiddenRecursive=false;
							popuptext2.scale=new Vector2(0.4f,0.4f);
							popuptext2.localPosition=new Vector2(0.0f,-240.0f);

							// Open on page 1 so only the first five achievements are visible.
							processpage1ButtonPressed();
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;
				
						// Stats page with five rows of totals and the player's level.
						case Popup.popupid.PROFILE_STATS:
							Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_STATS_PAGE_SELECTED);
							backButton.hidden=false;
							if(popupMenuArrayIndex==0)backButton.hidden=true;
							TurnOffEverything();
							popupTitle.text= Dravevia.TextHandler.GetString("statsMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							statsLabel[1].text= Dravevia.TextHandler.GetString("sectionscompletedMess");
							statsLabel[2].text= Dravevia.TextHandler.GetString("trophiescollectedMess");
							statsLabel[3].text= Dravevia.TextHandler.GetString("questscompletedMess");
							statsLabel[4].text= Dravevia.TextHandler.GetString("achievementsMess")+":";
							statsLabel[5].text= Dravevia.TextHandler.GetString("timespentingameMess");
							// With temp7 at -70, row i sits at 200 - 45 i: 200, 155, 110 and on
							// down to -70.
							int temp7=-70;
							for(i=0;i<7;i++) {
								// Stats rows are spaced 45 apart from Y 200 downward.
								float temp8=270+temp7-45*i;
								statsDataLabel[i].localPositionY=temp8;
								statsLabel[i].localPositionY=temp8;
							}
							statsPanel.hidden=false;
							spacerAbar.hidden=false;
							// Totals are shown against fixed maxima: 361 sections, 45 trophies, 57
							// quests and 10 achievements.
							statsDataLabel[1].text= PlayerProgress.GetNumberOfSectionsCompleted()+"/361";
							statsDataLabel[2].text= PlayerProgress.GetNumberOfTrophiesOwned()+"/45";
							statsDataLabel[3].text= PlayerProgress.GetNumberOfQuestsBeaten()+"/57";
							statsDataLabel[4].text= PlayerProgress.getNumberOfAchievements()+"/10";
							statsDataLabel[5].text= PlayerProgress.getTimeString();
							// The level goes into row 7, using the same +1 rule as the quests
							// page.
							tempStr="SDstatuslevel"+(PlayerProgress.GetNumberOfQuestsBeaten()/3+1)+"Mess";
							statsDataLabel[7].text=Dravevia.TextHandler.GetString(tempStr);
							statsMenuItemContainer.hiddenRecursive=false;
							// Row 6 is hidden on this page.
							statsLabel[6].hiddenRecursive=true;
							statsDataLabel[6].hiddenRecursive=true;
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						// Settings menu with help, credits and notices buttons.
						case Popup.popupid.SETTINGS_MENU:
							backButton.hidden=false;
							TurnOffEverything();
							popupButton[0].hiddenRecursive=false;
							popupButton[1].hiddenRecursive=false;
							popupButton[2].hiddenRecursive=false;
							popupLabel[0].text= Dravevia.TextHandler.GetString("helpMess");
							popupLabel[1].text= Dravevia.TextHandler.GetString("creditsMess");
							popupLabel[2].text= Dravevia.TextHandler.GetString("noticesMess");
							// The Russian notices label is shrunk to 0.65.
							if(Example.GetLanguageEnum()==Example.lang.RUSSIAN) {
								popupLabel[2].scale=new Vector2(0.65f,0.65f);
							}
							popupTitle.text= Dravevia.TextHandler.GetString("moreMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						// Confirms the return to the main menu with yes and no.
						case Popup.popupid.MAIN_MENU_RETURN:
							backButton.hidden=false;
							TurnOffEverything();
							popuptext2.hiddenRecursive=false;
							popuptext2.text= Dravevia.TextHandler.GetString("returnmainMess");
							popupButton[1].hiddenRecursive=false;
							popupButton[2].hiddenRecursive=false;
							popupLabel[1].text= Dravevia.TextHandler.GetString("yesMess");
							popupLabel[2].text=Dravevia.TextHandler.GetString("noMess");
							popupTitle.text=Dravevia.TextHandler.GetString("mainmenuMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							// AdvancePromoOrSocial runs every time this page is built.
							PlayerProgress.AdvancePromoOrSocial();
						break;

						// Audio and visual settings: two volume sliders, a hints toggle and five
						// style buttons.
						case Popup.popupid.SETTINGS_AUDIO:
							TurnOffEverything();
						
							popupTitle.text= Dravevia.TextHandler.GetString("settingsMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							volumeContainer.hiddenRecursive=false;

							// Each bar's X scale is the volume itself, so 0.5 draws a half-length
							// bar, and the slider takes the same value.
							float temp106=Example.comp.musicVolume;
							float temp107=Example.comp.sfxVolume;
							volume[0].slideBar.scale=new Vector2(temp106,1.0f);
							volume[0].slider.currentValue=temp106;
							volume[1].slideBar.scale=new Vector2(temp107,1.0f);
							volume[1].slider.currentValue=temp107;			
			
							popuptext1.text=Dravevia.TextHandler.GetString("hintsMess");
							popuptext1.localPositionY=0.0f;
							popuptext1.scale=new Vector2(0.4f,0.4f);
							popuptext1.hiddenRecursive=false;
							
							page1ButtonText.text=Dravevia.TextHandler.GetString("onMess");
							page2ButtonText.text=Dravevia.TextHandler.GetString("offMess");
							page3ButtonText.text=Dravevia.TextHandler.GetString("onMess");
							page4ButtonText.text=Dravevia.TextHandler.GetString("offMess");
							// Buttons 1 and 3 share X -150, and buttons 2 and 4 share X 150, all
							// at Y -100. Only one of each pair is shown.
							page1Button.localPosition=new Vector2(-150,-100);
							page2Button.localPosition=new Vector2(150,-100);
							page3Button.localPosition=new Vector2(-150,-100);
							page4Button.localPosition=new Vector2(150,-100);
						
							pageTick.hiddenRecursive=false;
							// The tick marks the current hints setting, and only the button for
							// the other choice is shown.
							if(PlayerProgress.Gethintson()) {
								// Hints on: the tick sits at X -230, with buttons 2 and 3 shown.
								pageTick.localPositionX=-230;
								page1Button.hiddenRecursive=true;
								page2Button.hiddenRecursive=false;
								page3Button.hiddenRecursive=false;
								page4Button.hiddenRecursive=true;
							} else {
								// Hints off: the tick sits at X 230, with buttons 1 and 4 shown.
								pageTick.localPositionX=230;
								page1Button.hiddenRecursive=false;
								page2Button.hiddenRecursive=true;
								page3Button.hiddenRecursive=true;
								page4Button.hiddenRecursive=false;
							}
						
							popuptext2.text=Dravevia.TextHandler.GetString("visualstyleMess");
							popuptext2.localPositionY=-158;
							popuptext2.scale=new Vector2(0.4f,0.4f);
							popuptext2.hiddenRecursive=false;

							style1Button.hiddenRecursive=false;
							style2Button.hiddenRecursive=false;
							style3Button.hiddenRecursive=false;
							style4Button.hiddenRecursive=false;
							style5Button.hiddenRecursive=false;
							styleTick.hiddenRecursive=false;
							// Five style ticks sit 115 apart, from X -230 up to X 230.
							if(PlayerProgress.Getvisualstyle()==0)styleTick.localPositionX=-230;
							if(PlayerProgress.Getvisualstyle()==1)styleTick.localPositionX=-115;
							if(PlayerProgress.Getvisualstyle()==2)styleTick.localPositionX=0;
							if(PlayerProgress.Getvisualstyle()==3)styleTick.localPositionX=115;
							if(PlayerProgress.Getvisualstyle()==4)styleTick.localPositionX=230;
						
							// Four divider bars are shown, and the first is moved to Y 264.
							spacerAbar.hidden=false;
							spacerAbar2.hidden=false;
							spacerAbar3.hidden=false;
							spacerAbar4.hidden=false;
							spacerAbar.localPositionY=264.0f;

							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						// Help-at-start rebuild: the same four blocks as at START, except that the
						// last sits at Y -300.
						case Popup.popupid.SETTINGS_HELP_AT_START:
							TurnOffEverything();
						
							popupTitle.text= Dravevia.TextHandler.GetString("helpMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popuptext1.text= Dravevia.TextHandler.GetString("SDhelp1Mess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.525f,0.525f);
							popuptext1.localPosition=new Vector2(0.0f,220.0f);
							popuptext1.width=580;
							popuptext2.text= Dravevia.TextHandler.GetString("SDhelp2Mess");
							popuptext2.hiddenRecursive=false;
							popuptext2.scale=new Vector2(0.525f,0.525f);
							popuptext2.localPosition=new Vector2(0.0f,80.0f);
							popuptext2.width=580;
							popuptext3.text= Dravevia.TextHandler.GetString("SDhelp3Mess");
							popuptext3.hiddenRecursive=false;
							popuptext3.scale=new Vector2(0.525f,0.525f);
							popuptext3.localPosition=new Vector2(0.0f,-60.0f);
							popuptext3.width=580;
							popuptext4.text= Dravevia.TextHandler.GetString("SDhelp4Mess");
							popuptext4.hiddenRecursive=false;
							popuptext4.scale=new Vector2(0.4f,0.4f);
							popuptext4.localPosition=new Vector2(0.0f,-300.0f);
							popuptext4.width=580;
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						// Help from settings: the first three help blocks, without the fourth.
						case Popup.popupid.SETTINGS_HELP:
							TurnOffEverything();
						
							popupTitle.text= Dravevia.TextHandler.GetString("helpMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popuptext1.text= Dravevia.TextHandler.GetString("SDhelp1Mess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.525f,0.525f);
							popuptext1.localPosition=new Vector2(0.0f,220.0f);
							popuptext1.width=580;
							popuptext2.text= Dravevia.TextHandler.GetString("SDhelp2Mess");
							popuptext2.hiddenRecursive=false;
							popuptext2.scale=new Vector2(0.525f,0.525f);
							popuptext2.localPosition=new Vector2(0.0f,80.0f);
							popuptext2.width=580;
							popuptext3.text= Dravevia.TextHandler.GetString("SDhelp3Mess");
							popuptext3.hiddenRecursive=false;
							popuptext3.scale=new Vector2(0.525f,0.525f);
							popuptext3.localPosition=new Vector2(0.0f,-60.0f);
							popuptext3.width=580;
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;
	
						// Credits page of two text blocks.
						case Popup.popupid.SETTINGS_CREDITS:
							TurnOffEverything();
							
							popupTitle.text= Dravevia.TextHandler.GetString("creditsMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popuptext1.text= Dravevia.TextHandler.GetString("actualcredits1Mess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.65f,0.65f);
							popuptext1.localPosition=new Vector2(0.0f,220.0f);
							popuptext2.text= Dravevia.TextHandler.GetString("actualcredits2Mess");
							popuptext2.hiddenRecursive=false;
							popuptext2.scale=new Vector2(0.5f,0.5f);
							popuptext2.localPosition=new Vector2(0.0f,60.0f);
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						// Notices page with PelraTec shown and the version string below it.
						case Popup.popupid.SETTINGS_NOTICES:
							TurnOffEverything();
							popupTitle.text= Dravevia.TextHandler.GetString("noticesMess");
							if(Example.GetLanguageEnum()==Example.lang.RUSSIAN) {
								popupTitle.scale=new Vector2(0.55f,0.55f);
							}
							popupID = popupMenuArray[popupMenuArrayIndex];
							popuptext1.text= Dravevia.TextHandler.GetString("actualnotices1Mess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.6f,0.6f);
							popuptext1.localPosition=new Vector2(0.0f,220.0f);
							PelraTec.hiddenRecursive=false;
							tempStr=Data.instance.GetVersion();
							// Show placeholder text when the version is not known.
							if(tempStr==null)tempStr="Version number: unknown";
							popuptext2.text=tempStr; popuptext2.hiddenRecursive=false;
							popuptext2.scale=new Vector2(0.5f,0.5f);
							// The version line sits at Y -220.
							popuptext2.localPosition=new Vector2(0.0f,-220.0f);
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;
						
						// Confirms buying a trophy, with its coin cost and one OK button.
						case Popup.popupid.BUY_TROPHY:
							TurnOffEverything();
							popupTitle.text=Dravevia.TextHandler.GetString("findtrophyMess");
							popupID = popupMenuArray[popupMenuArrayIndex];
							popuptext1.text= Dravevia.TextHandler.GetString("costMess")+" "+PlayerProgress.getcostpertrophy()+" "+Dravevia.TextHandler.GetString("coinsMess");
							popuptext1.hiddenRecursive=false;
							popuptext1.scale=new Vector2(0.65f,0.65f);
							popuptext1.localPosition=new Vector2(0.0f,220.0f);
							popupButton[1].hiddenRecursive=false;
							popupLabel[1].text=Dravevia.TextHandler.GetString("okMess");
						popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
						break;

						// Section-locked rebuild. The content matches START, but popuptext1 is
						// recoloured and nothing is pushed, because the page is already on the
						// stack.
						case Popup.popupid.SECTION_LOCKED:
							TurnOffEverything();
							backButton.hidden=true;
							popupTitle.text= Dravevia.TextHandler.GetString("opensectionMess");
							popupTitle.hiddenRecursive=false;

							popuptext2.hiddenRecursive=false;
							popuptext1.hiddenRecursive=false;

							popuptext1.text= Dravevia.TextHandler.GetString("doyouwanttounlockMess");
							popuptext1.localPositionY=250;
							popuptext1.colour=textCol;
							
							popuptext2.localPositionY=170;

							// The cost again comes from the first valid grid.
							int sectionofgridwearelookingat = Grid.comp.validGrids[0];
							int thecost = TextDataCreator.comp.getTokenCost(sectionofgridwearelookingat);
							popuptext2.text=Dravevia.TextHandler.GetString("costMess")+" "+thecost+" ";
							if(thecost>1) {
								popuptext2.text+=Dravevia.TextHandler.GetString("tokensMess");
							} else {
								popuptext2.text+=Dravevia.TextHandler.GetString("tokenMess");
							}
							popuptext2.scale=new Vector2(0.8f,0.8f);
						
							if( (PlayerProgress.GetTokens() < thecost && PlayerProgress.GetTokens() < PlayerProgress.getMaxRegenTokens() ) ||
								(PlayerProgress.GetTokens() == 0 && PlayerProgress.getMaxRegenTokens() == 0)) {//run out of tokens
								// Short of tokens: the buy-more button, the countdown and the
								// buy-more-now text, as at START.
								popuptext3.text= Dravevia.TextHandler.GetString("youdonthaveenoughMess");
								popuptext3.hiddenRecursive=false;
								
								popupLabel[1].text=Dravevia.TextHandler.GetString("buymoreMess");
								popupButton[1].hiddenRecursive=false;
								popupButton[1].localPositionY=-270;

								DateTime ft = DateTime.Now;
								int ph=ft.Second+(ft.Minute*60)+(ft.Hour*60*60);
								int timeUntilNewToken2=PlayerProgress.getTokenTime()-ph;
							
								string returnstring=PlayerProgress.makeatimestring(timeUntilNewToken2);
							
								popuptext4.text= Dravevia.TextHandler.GetString("newtokeninMess")+returnstring+",";
								popuptext4.hiddenRecursive=false;
							
								bool givethemafreeadvert=false;

								if(PlayerProgress.GetNumFreeTokensFromWatchingAd()>0 && givethemafreeadvert) {
									popuptext5.text= Dravevia.TextHandler.GetString("orgainfreeMess");
									popuptext6.localPositionY=-165;
									popuptext6.text= Dravevia.TextHandler.GetString("orbuymorenowMess");
									popuptext5.hiddenRecursive=false;
									popuptext6.hiddenRecursive=false;
								} else {
									popuptext5.text= Dravevia.TextHandler.GetString("orbuymorenowMess");
									popuptext5.hiddenRecursive=false;
								}
							
								if(PlayerProgress.GetNumFreeTokensFromWatchingAd()>0 && givethemafreeadvert) {
									popupButton[2].hiddenRecursive=false;
									popupButton[2].localPositionY=-105;
									popupLabel[2].scale=new Vector2(0.5f,0.5f);
									popupLabel[2].text= Dravevia.TextHandler.GetString("watchaddMess");
									popupLabel2[2].text= Dravevia.TextHandler.GetString("freetokensMess");

									popupLabel2[2].scale=new Vector2(0.37f,0.37f);	
								}
								
							} else {//button1 = Ok
								// Affordable: OK and Cancel, as at START.
								popupLabel[1].text=Dravevia.TextHandler.GetString("okMess");
								popupButton[1].hiddenRecursive=false;
								popupButton[1].localPositionY=-130;
							
								popupButton[2].hiddenRecursive=false;
								popupLabel[2].text=Dravevia.TextHandler.GetString("cancelMess");
								popupButton[2].localPositionY=-270;
							}
							
							// popupID is set from the stack after the status, which makes no
							// difference within this frame.
							popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
							popupID = popupMenuArray[popupMenuArrayIndex];
						break;
						}
					// Ends GOTO_MENU. The page it built waits for input from the next frame.
					break;	
			}
		}
	}
}
