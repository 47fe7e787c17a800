/*
 * Wraps Audience Network banner and interstitial ads in a singleton MonoBehaviour that keeps one
 * Ad record per requested placement in the ads list. Awake uses the google settings unless they
 * are disabled, and with no settings every public call does nothing or returns false. Each Load
 * call checks a busy flag and records the caller's callback through a *_BEGIN helper. It then
 * creates and registers the native ad, whose load or fail delegate updates the record and calls
 * the matching *_END helper; that helper clears the flag and fires the callback. Show and Remove
 * look the record up again by placement.
 */
using System;
using System.Collections.Generic;
using AudienceNetwork;
using AudienceNetwork.Utility;
using UnityEngine;

namespace Common
{
	public class FBAN : MonoBehaviour
	{
		// Settings

		[System.Serializable]
		public class EditorBehaviour
		{
			public bool            loadBannerSuccess = true;
			public int             loadBannerFramesDelay = 100;
			public bool            loadInterstitialSuccess = true;
			public int             loadInterstitialFramesDelay = 100;
		}

		[System.Serializable]
		public class Settings
		{
			public bool            disabled;
			public bool            debugLogging  = true;
		}

		public enum BannerHeight
		{
			BH50,
			BH90
		}

		public enum BannerPosition
		{
			Top,
			Bottom
		}

		private enum AdState
		{
			Loading,
			Loaded,
			Showing
		}

		/// <summary>
		/// One requested ad, with exactly one of banner or interstitial set; state moves from
		/// Loading to Loaded to Showing. Failed loads and closed interstitials are dropped from
		/// ads.
		/// </summary>
		private class Ad
		{
			public string			placement;
			public AdState			state;
			public BannerPosition	bannerPosition;
			public AdSize			bannerSize;

			public AudienceNetwork.AdView banner;
			public InterstitialAd interstitial;
		}
			
		public Settings				editor;
		public Settings				iOS;
		public Settings				google;
		public Settings				amazon;
		public EditorBehaviour		editorBehaviour;
		
		/// <summary>
		/// Only one callback per ad kind is held, so the isLoading flags stop a second load of that
		/// kind until the first one reports back.
		/// </summary>
		private System.Action<bool>	loadBannerAction;
		private System.Action<bool>	loadInterstitialAction;
		private System.Action		showInterstitialAction;
		
		private List<Ad>			ads = new List<Ad>();

		private AdSize				bannerSize;
		
		public static FBAN			Instance { get; private set; }

		/// <summary>
		/// Device width and height from AdUtility, read once in Awake.
		/// </summary>
		public Vector2              points { get;  private set; }

		public bool					isLoadingBanner { get; private set; }
		public bool					isShowingBanner { get; private set; }
		public bool					isLoadingInterstitial { get; private set; }
		public bool					isShowingInterstitial  { get; private set; }
		
		public bool					isLoading { get { return isLoadingBanner || isLoadingInterstitial; } }
		/// <summary>
		/// True when Awake found no enabled settings; every public method then does nothing or
		/// returns false.
		/// </summary>
		public bool					isDummy { get { return settings == null; } }
		public Settings				settings { get; private set; }
		
		
		private void Awake()
		{
			Instance        = this;
			settings        = null;
			
			// Only the google settings are read, so the iOS, amazon and editor settings never
			// enable the wrapper.
			if (!google.disabled)
			{
				settings    = google;
			}

			isShowingInterstitial = isLoadingInterstitial = isShowingBanner = isLoadingBanner = false;

			points = new Vector2(AdUtility.width(), AdUtility.height());
		}


		public void AddTestDevice(string id)
		{
			if(isDummy)
				return;
			AdSettings.AddTestDevice(id);
		}
		
		
		/// <summary>
		/// Returns false without loading when disabled, when another banner load is running, or
		/// when this placement already has a Loaded banner. Otherwise it returns true at once and
		/// reports the outcome later through onCompletionAction.
		/// </summary>
		public bool LoadBanner(string placement, BannerHeight bannerHeight, BannerPosition bannerPosition, System.Action<bool> onCompletionAction)
		{
			if(isDummy)
				return false;

			if(isLoadingBanner)
				return false;

			if(IsBannerLoaded(placement))
				return false;

			LOAD_BANNER_BEGIN(placement, bannerPosition, onCompletionAction);

			if (bannerHeight == BannerHeight.BH90)
			{
				bannerSize = AudienceNetwork.AdSize.BANNER_HEIGHT_90;
			}
			else
			{
				bannerSize = AudienceNetwork.AdSize.BANNER_HEIGHT_50;
			}

			Ad ad           = new Ad();
			ad.placement    = placement;
			ad.state        = AdState.Loading;
			ad.banner       = new AudienceNetwork.AdView(placement, bannerSize);
			ad.bannerPosition = bannerPosition;
			ad.bannerSize   = bannerSize;

			// The record is listed while still Loading, so IsBannerLoaded ignores it until
			// AdViewDidLoad changes the state.
			ads.Add(ad);

			ad.banner.Register(this.gameObject);

			ad.banner.AdViewDidLoad = delegate()
			{
				ad.state = AdState.Loaded;
				LOAD_BANNER_END(true);
			};
			
			// A failed banner is disposed and dropped, so the same placement can be loaded again.
			ad.banner.AdViewDidFailWithError = delegate(string error)
			{
				ad.banner.Dispose();
				ads.Remove(ad);

				LOAD_BANNER_END(false);
			};

			ad.banner.LoadAd();

			return true;
		}
		
		/// <summary>
		/// Only records in the Loaded state count, so a banner that is already Showing gives false.
		/// </summary>
		public bool IsBannerLoaded(string placement)
		{
			if(isDummy)
				return false;

			int L = ads.Count;
			
			for (int a = 0; a < L; ++a)
			{
				Ad ad = ads[a];
				
				if(ad.banner != null && ad.state == AdState.Loaded && ad.placement == placement)
				{
					return true;
				}
			}
			
			return false;
		}


		public bool ShowBanner(string placement)
		{
			if(isDummy)
				return false;

			if(isShowingBanner)
				return false;
			
			if(!IsBannerLoaded(placement))
				return false;

			SHOW_BANNER(placement);

			Ad ad = FindBannerAd(placement);
			// Top banners sit at y 0 and bottom ones at the converted screen height minus the
			// banner height. For example, a converted height of 640 with a 90-high banner gives
			// 550.
			double posY = 0;
			if (ad.bannerPosition == BannerPosition.Bottom) {
				double height = ad.bannerSize == AdSize.BANNER_HEIGHT_90 ? 90 : 50;
				posY = AdUtility.convert(Screen.height) - height;
			}
			
			ad.banner.Show(posY);
			ad.state = AdState.Showing;
			
			return true;
		}
		
		public bool RemoveBanner(string placement)
		{
			if(isDummy)
				return false;

			// The single isShowingBanner flag allows one shown banner at a time. Removal clears
			// the flag and disposes the first banner record for the placement.
			if(!isShowingBanner)
				return false;

			REMOVE_BANNER(placement);

			Ad ad           = FindBannerAd(placement);
			
			ad.banner.Dispose();
			
			ads.Remove(ad);
			
			return true;
		}

		public bool LoadInterstitial(string placement, System.Action<bool> onCompletionAction = null)
		{
			if(isDummy)
				return false;
			
			if(isLoadingInterstitial)
				return false;

			if(IsInterstitialLoaded(placement))
				return false;
			
			LOAD_INTERSTITIAL_BEGIN(placement, onCompletionAction);

			Ad ad           = new Ad();
			ad.placement    = placement;
			ad.state        = AdState.Loading;
			ad.interstitial = new InterstitialAd(placement);
			
			ads.Add(ad);
			
			ad.interstitial.Register(this.gameObject);
			ad.interstitial.InterstitialAdDidLoad = delegate()
			{
				ad.state = AdState.Loaded;

				LOAD_INTERSTITIAL_END(true);
			};
			
			// A failed interstitial is removed from ads so the placement can be tried again.
			ad.interstitial.InterstitialAdDidFailWithError = delegate(string error)
			{
				ads.Remove(ad);

				LOAD_INTERSTITIAL_END(false);
			};
			
			ad.interstitial.LoadAd();
			
			return true;
		}
		
		public bool IsInterstitialLoaded(string placement)
		{
			if(isDummy)
				return false;

			int L = ads.Count;
			
			for (int a = 0; a < L; ++a)
			{
				Ad ad = ads[a];
				
				if(ad.interstitial != null && ad.state == AdState.Loaded && ad.placement == placement)
				{
					return true;
				}
			}
			
			return false;
		}
		
		public bool ShowInterstitial(string placement, System.Action onCompletionAction)
		{
			if(isDummy)
				return false;

			if(isShowingInterstitial)
				return false;
			
			if(!IsInterstitialLoaded(placement))
				return false;

			SHOW_INTERSTITIAL_BEGIN(placement, onCompletionAction);

			Ad ad           = FindInterstitalAd(placement);
			
			// A shown interstitial is used once: closing it drops its record and fires the show
			// callback, so it must be loaded again before it can be shown again.
			ad.interstitial.InterstitialAdDidClose =  delegate ()
			{
				ads.Remove(ad);

				SHOW_INTERSTITIAL_END();
			};

			ad.interstitial.Show();
			ad.state = AdState.Showing;
			
			return true;
		}



		/// <summary>
		/// Returns the first banner record for the placement in any state, or null.
		/// </summary>
		private Ad FindBannerAd(string placement)
		{
			int L = ads.Count;
			
			for (int a = 0; a < L; ++a)
			{
				Ad ad = ads[a];

				if(ad.banner != null && ad.placement == placement)
				{
					return ad;
				}
			}

			return null;
		}

		private Ad FindInterstitalAd(string placement)
		{
			int L = ads.Count;
			
			for (int a = 0; a < L; ++a)
			{
				Ad ad = ads[a];
				
				if(ad.interstitial != null && ad.placement == placement)
				{
					return ad;
				}
			}
			
			return null;
		}


		protected void LOAD_BANNER_BEGIN(string placement, BannerPosition position, System.Action<bool> action)
		{
			if(settings.debugLogging)
			{
			}
		
			loadBannerAction    = action;
			
			isLoadingBanner     = true;
			
		}
		
		protected void LOAD_BANNER_END(bool success)
		{
			if(settings.debugLogging)
			{
			}
			
			isLoadingBanner         = false;

			if(loadBannerAction != null)
				loadBannerAction(success);
		}


		protected void SHOW_BANNER(string placement)
		{
			if(settings.debugLogging)
			{
			}

			isShowingBanner          = true;
		}

		protected void REMOVE_BANNER(string placement)
		{
			if(settings.debugLogging)
			{
			}

			isShowingBanner	        = false;
		}

		
		protected void LOAD_INTERSTITIAL_BEGIN(string placement, System.Action<bool> action)
		{
			if(settings.debugLogging)
			{
			}
			
			loadInterstitialAction    = action;
			
			isLoadingInterstitial     = true;

		}

		protected void LOAD_INTERSTITIAL_END(bool success)
		{
			if(settings.debugLogging)
			{
			}

			isLoadingInterstitial     = false;

			if(loadInterstitialAction != null)
				loadInterstitialAction(success);
		}

		protected void SHOW_INTERSTITIAL_BEGIN(string placement, System.Action action)
		{
			if(settings.debugLogging)
			{
			}
			
			showInterstitialAction    = action;
			
			isShowingInterstitial     = true;
			
		}
		
		protected void SHOW_INTERSTITIAL_END()
		{
			if(settings.debugLogging)
			{
			}
			
			isShowingInterstitial     = false;
			
			if(showInterstitialAction != null)
				showInterstitialAction();		
		}

		/// <summary>
		/// Only banners are disposed here; interstitial records are left as they are.
		/// </summary>
		void OnDestroy()
		{
			int L = ads.Count;
			
			for (int a = 0; a < L; ++a)
			{
				Ad ad = ads[a];
				
				if(ad.banner != null)
				{
					ad.banner.Dispose();
				}
			}
		}
	}
}
