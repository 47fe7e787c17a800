/*
 * CommonUAds variant whose adNotAvailable flag forces every zone to report unavailable, so ShowAd
 * then returns false without showing.
 */
using System;

namespace Common
{
	public class EditorUAds : CommonUAds
	{
		public bool adNotAvailable = false;

		public override bool IsAdAvailable( string zone )
		{
			if( adNotAvailable ) return false;

			return base.IsAdAvailable( zone );
		}

		public override bool ShowAd( string zone, Action<bool, bool> action )
		{
			if( IsAdAvailable( zone ) == false ) return false;

			return base.ShowAd( zone, action );
		}
	}
}
