/*
 * Wraps the Unity Ads Advertisement API behind UAdsSystem: availability, showing and the showing
 * flag go straight to the static Advertisement members. Init sets the log level from the settings,
 * then a coroutine polls each frame until Advertisement reports it is initialised and flips the
 * flags. Callers should wait for isInitialised or the Init callback before showing ads. The show
 * outcome arrives later through the callback, not through the return value.
 */
using System;
using UnityEngine.Advertisements;

namespace Common
{
	public class CommonUAds : UAdsSystem
	{
		public override bool IsAdAvailable( string zone )
		{
			// An empty string is passed on as null rather than as a zone name.
			if( string.IsNullOrEmpty( zone ) )
				zone = null;

			return Advertisement.IsReady( zone );
		}

		public override bool ShowAd( string zone, Action<bool, bool> action )
		{
			if( string.IsNullOrEmpty( zone ) )
				zone = null;
			
			// Maps ShowResult to the two callback flags: the first is false only on Failed, the
			// second is true only on Finished, so Skipped gives (true, false).
			var nativeAction = new Action<ShowResult>( ( ShowResult result ) => {
					switch( result )
					{
						case ShowResult.Finished : action( true,  true ); break;
						case ShowResult.Skipped  : action( true,  false ); break;
						case ShowResult.Failed   : action( false, false ); break;
					}
				} );

			var options = new ShowOptions();
			options.resultCallback = nativeAction;

			Advertisement.Show( zone, options );

			// Returns true as soon as Show is called; the outcome is reported only through the
			// callback.
			return true;
		}

		public override bool IsAdShowing()
		{
			return Advertisement.isShowing;
		}

		protected override void Init( UAdsManager.Settings settings, Action action )
		{
			SetDebugLevel( settings );

			// Set before the coroutine starts so callers can tell a pending init from none.
			isInitialising = true;

			StartCoroutine( InitialiseCR( action ) );
		}

		System.Collections.IEnumerator InitialiseCR( Action action )
		{
			// If the SDK never initialises, this loop never ends, the callback never fires and
			// isInitialising stays true.
			while( !Advertisement.isInitialized )
			{
				yield return null;
			}

			isInitialising = false;
			isInitialised  = true;

			if( action != null )
			{
				action();
			}
		}

		void SetDebugLevel( UAdsManager.Settings settings )
		{
			// Resets to NONE, then ORs in each enabled level; with only errorLogs true the level
			// is just ERROR.
			Advertisement.debugLevel = Advertisement.DebugLevel.NONE;
			if( settings.infoLogs  ) Advertisement.debugLevel |= Advertisement.DebugLevel.INFO;
			if( settings.debugLogs ) Advertisement.debugLevel |= Advertisement.DebugLevel.DEBUG;
			if( settings.warningLogs ) Advertisement.debugLevel |= Advertisement.DebugLevel.WARNING;
			if( settings.errorLogs ) Advertisement.debugLevel |= Advertisement.DebugLevel.ERROR;
		}
	}
}
