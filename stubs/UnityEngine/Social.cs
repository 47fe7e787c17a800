// Stand-in for the Unity engine: the social API, with no platform behind it. The local user signs in at once;
// each achievement reported is kept and logged, and each request to show the achievements is logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		public static readonly List<(string id, double progress)> reported = new List<(string, double)>();

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reported.Add((achievementID, progress));
			Debug.Log("Social: achievement " + achievementID + " reported at " + progress);
			if (callback != null) callback(true);
		}

		public static void ShowAchievementsUI() { Debug.Log("Social: show achievements"); }
	}
}
