/*
 * No-op ad system: nothing is ever available or shown, no callback is invoked, and Init leaves
 * isInitialised false.
 */
using System;

namespace Common
{
	public class DummyUAds : UAdsSystem
	{
		public override bool IsAdAvailable( string zone )
		{
			return false;
		}

		public override bool ShowAd( string zone, Action<bool, bool> action )
		{
			return false;
		}

		public override bool IsAdShowing()
		{
			return false;
		}

		protected override void Init( UAdsManager.Settings settings, Action action = null )
		{
		}
	}
}
