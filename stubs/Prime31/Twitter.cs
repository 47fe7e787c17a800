// Stand-in for Prime31's Twitter plugin for Android: the login dialog logs in a frame later, and a posted
// status is kept and reported as sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class TwitterManager
	{
		public static Action<string> loginSucceededEvent;
		public static Action<string> loginFailedEvent;
		public static Action<object> requestDidFinishEvent;
		public static Action<string> requestDidFailEvent;
	}

	public static class TwitterAndroid
	{
		public static readonly List<string> posts = new List<string>();
		static bool loggedIn;

		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
		}

		public static bool isLoggedIn()
		{
			return loggedIn;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			SdkLater.Run(() => { loggedIn = true; TwitterManager.loginSucceededEvent?.Invoke("player"); });
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			Debug.Log("Twitter: status posted: " + status);
			posts.Add(status);
			SdkLater.Run(() => TwitterManager.requestDidFinishEvent?.Invoke(status));
		}
	}
}
