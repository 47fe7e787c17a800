// Stand-in for the Unity Ads 1.x package (UnityEngine.Advertisements): always initialised and ready when not
// showing; a shown ad finishes a frame later.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		[Flags]
		public enum DebugLevel { NONE = 0, ERROR = 1, WARNING = 2, INFO = 4, DEBUG = 8 }

		public static DebugLevel debugLevel;
		public static bool isInitialized { get { return true; } }
		public static bool isShowing { get; private set; }

		public static bool IsReady(string zoneId = null)
		{
			return !isShowing;
		}

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Action<ShowResult> result = options == null ? null : options.resultCallback;
			Debug.Log("Unity Ads: ad shown in zone " + zoneId);
			isShowing = true;
			SdkLater.Run(() => { Debug.Log("Unity Ads: ad finished in zone " + zoneId); isShowing = false; result?.Invoke(ShowResult.Finished); });
		}
	}
}
