/*
 * Handles the Android back key each frame. An open popup gets its back or close action; otherwise
 * the shared Example.backStatus chooses between quitting, starting a FrontEnd fade, or opening the
 * pause popup. While alive, it listens for alert-button clicks and quits after cancelling local
 * notifications when OK is pressed. On regaining focus, it dismisses a popup if morePressed was
 * set.
 */
using Prime31;
using Dravevia;

using UnityEngine;

public class AndroidQuit : MonoBehaviour
{
	public static bool mapMode = true;

	public static bool morePressed;
	// Use this for initialization
	void Start () 
	{
		Debug.Log("QUIT BUTTON START");
		// Paired with the removal in OnDestroy, so the static event keeps no reference to a
		// destroyed component.
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		morePressed = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			Debug.Log("QUIT BUTTON SHOWN");
			if (Popup.comp.doingPopup)
			{
				if (!Popup.comp.backButton.hidden)
				{
                    Popup.comp.processBackButtonPress ();
                }
                else
                {
                    Popup.comp.processXButtonPress ();
                }
                // Returning here also skips the no-adverts banner removal for this frame.
                return;
            }
			else
			{
				// The three backStatus checks are independent; any value other than 0, 1 or 2
				// makes the back key do nothing.
				if (Example.backStatus == 0)
				{
					Application.Quit();
				}
				if (Example.backStatus == 1)
				{
					dismissTutorials();
					FrontEnd.comp.fadeDir = 1.0f;
					FrontEnd.comp.fadeVal = 0.0f;
					Example.newGameStatus = 0;
				}
				if (Example.backStatus == 2)
				{
					dismissTutorials();

					PlayerProgress.Settouchedpausebutton();
					Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PAUSE_BUTTON, -120.0f);
                    Popup.comp.doingPopup = true;
                    Popup.comp.popupStatus = Popup.popupstatus.START;
                    Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
					Example.comp.updateTimeFlag = false;
				}
			}
		}
		if (PlayerProgress.GetNoAdverts() == 1)
		{
			Debug.Log("AW OUT removing ad");
			FAAManager.system.RemoveAd(Example.topBannerAdSpace);
		}
	}
	
	void dismissTutorials()
	{
		if (Tutorials.comp.doingTutorial)
		{
			Tutorials.comp.restoreDisabledButtons();				
			Tutorials.comp.tutorialContainer.hiddenRecursive = true;
			Tutorials.comp.doingTutorial = false;
			Tutorials.comp.tutorialStatus = Tutorials.tutorialstatus.START;
			// Hands the timer flag held by the tutorial back to the game, then clears it so a
			// later dismissal does not reuse it.
			Example.comp.updateTimeFlag = Tutorials.comp.restartTimerFlag;
			Tutorials.comp.restartTimerFlag = false;
		}
	}

	void OnDestroy()
	{
		Debug.Log("QUIT BUTTON DESTROY");
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	void alertButtonClickedEvent( string positiveButton)
    {       
		Debug.Log("alertButtonClickedEvent " + positiveButton);

		// Case-insensitive match against the localized OK label, so quitting works whatever the
		// device language.
		if (string.Compare(positiveButton, TextHandler.GetString("okMess"), true) == 0)
		{
			LocalNotifications.instance.CancelAll();
            Application.Quit();
        }
	}

	void OnApplicationQuit()
	{
		Debug.Log("QUIT OnApplicationQuit ");
	}

	void OnApplicationFocus(bool state)
    {
		if (state) 
		{
			if (morePressed) 
			{
				Popup.comp.restartTimerFlag = true;
				Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			}
			// Cleared on every focus gain, so one press dismisses at most one popup.
			morePressed = false;
		}
	}
}
