using Common;
using UnityEngine;

namespace Toolbox
{
	public static class UnityPlatform
	{
		public enum Id
		{
			UNKNOWN = 0,
			UNITY_IPHONE,
			UNITY_ANDROID,
			UNITY_WP8,
			UNITY_STANDALONE_OSX,
			UNITY_STANDALONE_WIN,
			UNITY_METRO,
		};

		static Id _id;

		// statics
		static UnityPlatform ()
		{
#if UNITY_EDITOR            // For testing in editor, set as whichever you wish to simulate
			_id = Id.UNITY_ANDROID;
#elif UNITY_ANDROID
			_id = Id.UNITY_ANDROID;
#elif UNITY_IOS
			_id = Id.UNITY_IPHONE;
#elif UNITY_STANDALONE_OSX
			_id = Id.UNITY_STANDALONE_OSX;
#elif UNITY_STANDALONE_WIN
			_id = Id.UNITY_STANDALONE_WIN;
#elif UNITY_WP8
			_id = Id.UNITY_WP8;
#elif UNITY_METRO
			_id = Id.UNITY_METRO;
#else
			_id = Id.UNKNOWN;
#endif
		}

		public static Id id { get { return _id; } }
	}
}
