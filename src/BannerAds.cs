/*
 * Rotates a top banner between the Amazon and Facebook ad networks. A coroutine started in Start
 * wakes every 30 seconds and removes any current banner. Once the first puzzle is beaten and
 * banners are not suppressed, it asks the network chosen by toggle to load. Each load callback
 * falls back to the other network on failure. The config flags are reread every cycle, and Update
 * removes banners whenever adverts are off or suppressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Dravevia;

using UnityEngine;

public class BannerAds : MonoBehaviour
{
	private static BannerAds m_component = null;
	public static BannerAds comp { get { return m_component; } }

	[Serializable] public class Settings {
		public string FB_placement_id;
	}

	public Settings iOS;
	public Settings android;
	public Settings amazon;

	public Settings settings { get; private set; }
	/// <summary>
	/// 0 while a fallback to the other network is still allowed this cycle. Set to 1 after one
	/// fallback or by RemoveBanners, which stops callbacks from starting further loads.
	/// </summary>
	private int retries;
	/// <summary>
	/// 1 makes Amazon the first choice and 0 makes Facebook the first choice; flipped each cycle
	/// and also set by successful loads.
	/// </summary>
	private int toggle = 1;

	void Awake()
	{
		m_component = this;
		settings = null;
		settings = android;
	}

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(this.LoadAndDisplayBanners());
	}

	void Update()
	{
		if (PlayerProgress.GetNoAdverts() == 1)
		{
			RemoveBanners();
		}
		if (PlayerProgress.GetSuppressBanners() == 1)
		{
			RemoveBanners ();
		}
	}

	public void RemoveBanners()
	{
		int amaOn = ConfigHandler.GetInt ("AmazonBannersOn");
		int facebookOn = ConfigHandler.GetInt ("FacebookBannersOn");
		retries = 1;
		if (facebookOn == 1)
		{
			Common.FBAN.Instance.RemoveBanner(settings.FB_placement_id);
		}		
		if ((amaOn == 1) && (AMAManager.system.isShowingBanner))
		{
			AMAManager.system.RemoveBanner();
		}
	}

	private IEnumerator LoadAndDisplayBanners()
	{
		while (true) 
		{
			// The wait comes before the first attempt, so no banner appears for the first 30
			// seconds. Setting no-adverts ends the loop for good.
			yield return new WaitForSeconds (30.0f);
			if (PlayerProgress.GetNoAdverts() == 1)
			{
				break;
			}

			retries = 0;

			int amaOn = ConfigHandler.GetInt ("AmazonBannersOn");
			int facebookOn = ConfigHandler.GetInt ("FacebookBannersOn");

			if (facebookOn == 1) 
			{
				Common.FBAN.Instance.RemoveBanner (settings.FB_placement_id);
			}		
			if ((amaOn == 1) && (AMAManager.system.isShowingBanner)) 
			{
				AMAManager.system.RemoveBanner ();
			}

			if (PlayerProgress.HasPlayerBeatenFirstPuzzle() && (PlayerProgress.GetSuppressBanners() == 0))
			{
				if (toggle == 1) 
				{
					if (amaOn == 1) 
					{
						if (!AMAManager.system.isLoadingBanner) 
						{
							AMAManager.system.LoadAndShowBanner (AMA.BannerPosition.Top, new System.Action<bool> (AmazonAdLoaded));
						}
					} 
					else if (facebookOn == 1) 
					{
						if (!Common.FBAN.Instance.isLoadingBanner && !Common.FBAN.Instance.IsBannerLoaded (settings.FB_placement_id)) 
						{
							Common.FBAN.Instance.LoadBanner (settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Top, new System.Action<bool> (FBAdLoaded));
						}
					}
				} 
				else 
				{
					if (facebookOn == 1) 
					{
						if (!Common.FBAN.Instance.isLoadingBanner && !Common.FBAN.Instance.IsBannerLoaded (settings.FB_placement_id)) 
						{
							Common.FBAN.Instance.LoadBanner (settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Top, new System.Action<bool> (FBAdLoaded));
						}
					} 
					else if (amaOn == 1) 
					{
						if (!AMAManager.system.isLoadingBanner) 
						{
							AMAManager.system.LoadAndShowBanner (AMA.BannerPosition.Top, new System.Action<bool> (AmazonAdLoaded));
						}
					}
				}
				// Flipping alternates which network is tried first on the next cycle when both are
				// enabled.
				toggle ^= 1;
			}
		}
	}

	private void AmazonAdLoaded(bool success) 
	{
		int facebookOn = ConfigHandler.GetInt ("FacebookBannersOn");
		if (success)
		{
			// A successful Amazon load sets toggle to 0, giving Facebook first turn on a later
			// cycle.
			toggle = 0;
		}
		else
		{
			// Falls back to Facebook only once per cycle, and only when no Facebook banner is
			// loading, loaded or showing.
			if ((facebookOn == 1) && (retries == 0) && !Common.FBAN.Instance.isLoadingBanner && !Common.FBAN.Instance.IsBannerLoaded(settings.FB_placement_id) && !Common.FBAN.Instance.isShowingBanner)
			{
				Common.FBAN.Instance.LoadBanner(settings.FB_placement_id, Common.FBAN.BannerHeight.BH50, Common.FBAN.BannerPosition.Top, new System.Action<bool>(FBAdLoaded));
			}
			retries = 1;
		}
	}

	private void FBAdLoaded(bool success) 
	{
		int amaOn = ConfigHandler.GetInt ("AmazonBannersOn");
		if (success)
		{
			if (!Common.FBAN.Instance.isShowingBanner)
			{
				Common.FBAN.Instance.ShowBanner(settings.FB_placement_id);
			}
			// A successful Facebook load sets toggle to 1, giving Amazon first turn on a later
			// cycle.
			toggle = 1;
		}
		else
		{
			if ((amaOn == 1) && (retries == 0) && !AMAManager.system.isLoadingBanner && !AMAManager.system.isShowingBanner)
			{
				AMAManager.system.LoadAndShowBanner(AMA.BannerPosition.Top, new System.Action<bool>(AmazonAdLoaded));
			}
			retries = 1;
		}
	}
}
