/*
 * Shows rewarded video ads by rotating through four providers, starting from a position saved in
 * PlayerProgress. Start launches a ten-second poll that records which providers are ready and asks
 * Chartboost and Tapjoy to load when they are not. ShowAVideoAd moves round-robin to the next
 * provider with a ready ad and shows it. Each provider's completion callback runs the user action
 * only on a full view, rechecks providers, saves the position and sets a flag on Example.comp.
 */
using System;
using System.Collections;
using UnityEngine;

public class VideoAdCascade : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one reachable here.
	/// </summary>
	public static VideoAdCascade instance { get; private set; }
	
	//On Video Ad Completed Callback set by user
	private Action videoAdPlayed;
	
	//Provider specific data for trying different ad providers in sequence
	private bool VGLAdAvailable;
	private bool CBAdAvailable;
	private bool TJAdAvailable;
	private bool UAAdAvailable;
	
	/// <summary>
	/// Holds the provider shown last, because SetNextAdToPlay advances before it tests. The next
	/// show therefore begins with the provider after this one.
	/// </summary>
	private AdProviderState nextAdToPlay;
	
	/// <summary>
	/// Member order is the rotation order. End (5) bounds the try loop, and the loop never picks
	/// Start (0) or End.
	/// </summary>
	private enum AdProviderState
	{
		Start,
		Vungle,
		Chartboost,
		Tapjoy,
		Unity,
		End
	}

	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(MonitorAdAvailabilty());
		VGLSystem.onAdPlayed += VGLCompleteAction;
	
		// Restores the saved position. For example, a stored 2 means Chartboost was last, so the
		// next show tries Tapjoy first.
		InitNextAdToPlay();
	}

	void OnDestroy()
	{
		VGLSystem.onAdPlayed -= VGLCompleteAction;
	}
	
	public void SetVideoOnCompleteAction(Action action)
	{
		videoAdPlayed = action;
	}

	public bool ShowAVideoAd()
	{	
		if(SetNextAdToPlay())
		{
			switch(nextAdToPlay)
			{
				case AdProviderState.Vungle:
				{
					VGLManager.system.ShowAd(VGL.AdType.Incentivised);
					VGLAdAvailable = false;
					break;
				}
				case AdProviderState.Chartboost:
				{
					CBManager.system.ShowRewardedVideo("Rewarded Video", CBCompleteAction);
					CBAdAvailable = false;
					break;
				}
				case AdProviderState.Tapjoy:
				{
					TJManager.system.ShowPlacement("Rewarded Video", TJCompleteAction);
					TJAdAvailable = false;
					break;
				}
				case AdProviderState.Unity:
				{
					Common.UAdsManager.system.ShowAd(string.Empty, UACompleteAction);
					UAAdAvailable = false;
					break;
				}
			}
			
			// Returns as soon as the ad is requested; the result arrives later through the
			// matching completion callback.
			return true;
		}
		
		return false;
	}
	
	public bool IsAVideoAdAvailable()
	{
		// A provider counts only when its manager exists, its priority is nonzero and it has an ad
		// ready, so a priority of 0 turns that provider off.
		if((VGLManager.system != null) && (PlayerProgress.GetVungleRewardedAdsPriority() != 0) && VGLManager.system.IsAdAvailable())
			return true;
		
		if((CBManager.system != null) && (PlayerProgress.GetChartboostRewardedAdsPriority() != 0) && CBManager.system.IsRewardedVideoCached("Rewarded Video"))
			return true;

		if((TJManager.system != null) && (PlayerProgress.GetTapjoyRewardedAdsPriority() != 0) && TJManager.system.IsPlacementAvailable("Rewarded Video"))
			return true;
		
		if((Common.UAdsManager.system != null) && (PlayerProgress.GetUnityRewardedAdsPriority() != 0) && Common.UAdsManager.system.IsAdAvailable(string.Empty))
			return true;
		
		return false;
	}
	
	private void InitNextAdToPlay()
	{
		nextAdToPlay = (AdProviderState) PlayerProgress.GetVideoAdvertStartPoint();
	}
	
	private void SaveNextAdToPlay()
	{
		PlayerProgress.SetVideoAdvertStartPoint((int)nextAdToPlay);
	}
	
	private IEnumerator MonitorAdAvailabilty()
	{
		while(true)
		{
			// The first check runs ten seconds after Start, not at once.
			yield return new WaitForSeconds(10.0f);
			
			CheckAdProviderStatus();
		}
	}

	private void CheckAdProviderStatus()
	{
		// Vungle and Unity are only polled, while Chartboost and Tapjoy are also asked to load an
		// ad when none is ready.
		if((VGLManager.system != null) && (PlayerProgress.GetVungleRewardedAdsPriority() != 0))
		{
			if(VGLManager.system.IsAdAvailable())
			{
				VGLAdAvailable = true;
			}
		}
		
		if((CBManager.system != null) && (PlayerProgress.GetChartboostRewardedAdsPriority() != 0))
		{
			if(CBManager.system.IsRewardedVideoCached("Rewarded Video"))
			{
				CBAdAvailable = true;
			}
			else
			{
				// Cache it
				CBManager.system.CacheRewardedVideo("Rewarded Video");
			}
		}

		if((TJManager.system != null) && (PlayerProgress.GetTapjoyRewardedAdsPriority() != 0))
		{
			if(TJManager.system.IsPlacementAvailable("Rewarded Video"))
			{
				TJAdAvailable = true;
			}
			else
			{
				// Request it
				TJManager.system.RequestPlacement("Rewarded Video");
			}

		}
		
		if((Common.UAdsManager.system != null) && (PlayerProgress.GetUnityRewardedAdsPriority() != 0))
		{
			if(Common.UAdsManager.system.IsAdAvailable(string.Empty))
			{
				UAAdAvailable = true;
			}
		}
	}
	
	private bool SetNextAdToPlay()
	{
		//Not even a single ad is available
		if(!IsAVideoAdAvailable())
		{
			return false;
		}
		
		// Example: starting from Chartboost (2), the loop tries Tapjoy (3), then Unity (4), then
		// wraps from End to Vungle (1). With five tries, all four providers get a turn.
		for (int tries = 0; tries < (int)AdProviderState.End; ++tries) 
		{	
			nextAdToPlay ++;
		
			if(nextAdToPlay == AdProviderState.End)
			{
				nextAdToPlay = AdProviderState.Vungle;
			}
			
			if(IsAdAvailable(nextAdToPlay))
				return true;
		}
		
		//Not even a single ad is available
		return false;
	}
	
	/// <summary>
	/// Uses the same test as IsAVideoAdAvailable, but for one provider. Start and End fall through
	/// and return false.
	/// </summary>
	private bool IsAdAvailable(AdProviderState adProvider)
	{
		bool available = false;
		
		switch (adProvider) 
		{
			case AdProviderState.Vungle:
			{
				if((VGLManager.system != null) && (PlayerProgress.GetVungleRewardedAdsPriority() != 0) && VGLManager.system.IsAdAvailable())
					available = true;
			
				break;
			}
			case AdProviderState.Chartboost:
			{
				if((CBManager.system != null) && (PlayerProgress.GetChartboostRewardedAdsPriority() != 0) && CBManager.system.IsRewardedVideoCached("Rewarded Video"))
					available = true;
				
				break;
			}
			case AdProviderState.Tapjoy:
			{
				if((TJManager.system != null) && (PlayerProgress.GetTapjoyRewardedAdsPriority() != 0) && TJManager.system.IsPlacementAvailable("Rewarded Video"))
					available = true;
				
				break;
			}
			case AdProviderState.Unity:
			{
				if((Common.UAdsManager.system != null) && (PlayerProgress.GetUnityRewardedAdsPriority() != 0) && Common.UAdsManager.system.IsAdAvailable(string.Empty))
					available = true;
				
				break;
			}
		}
		
		return available;
	}
	
	//Ad providers On Completed callback 
	private void VGLCompleteAction(int percentage)
	{		
		// Vungle reports the percentage watched, and only a full 100 counts as a completed view.
		if(percentage == 100)
		{
			if(videoAdPlayed != null)
				videoAdPlayed();
		}

		CheckAdProviderStatus();
		
		//Update Next Start Position in the Cascade
		SaveNextAdToPlay();
		
		
		Example.comp.showingFAAFullscreenCompletedFlag= true;
	}
	
	private void CBCompleteAction(int result)
	{
		// Only a Chartboost result of 1 runs the reward action.
		if(result == 1)
		{
			if(videoAdPlayed != null)
				videoAdPlayed();
		}
		
		CheckAdProviderStatus();
		
		//Update Next Start Position in the Cascade
		SaveNextAdToPlay();
		
		
		Example.comp.showingFAAFullscreenCompletedFlag= true;
	}
	
	private void TJCompleteAction(string result)
	{
		// Tapjoy passes back a placement name, and only the rewarded placement runs the action.
		if(result == "Rewarded Video")
		{
			if(videoAdPlayed != null)
				videoAdPlayed();
		}

		CheckAdProviderStatus();
		
		//Update Next Start Position in the Cascade
		SaveNextAdToPlay();
		
		
		Example.comp.showingFAAFullscreenCompletedFlag= true;
	}
	
	private void UACompleteAction(bool success, bool finished)
	{
		// Unity must report both success and finished before the action runs.
		if(success && finished)
		{
			if(videoAdPlayed != null)
				videoAdPlayed();
		}
		
		CheckAdProviderStatus();
		
		//Update Next Start Position in the Cascade
		SaveNextAdToPlay();	
		
		
		Example.comp.showingFAAFullscreenCompletedFlag= true;
	}
}
