// Stand-in for Prime31's Etcetera plugin for Android: toasts and scheduled notifications are kept, not shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		/// <summary>
		/// Never raised in this stub, since no alert can be shown.
		/// </summary>
		public static Action<string> alertButtonClickedEvent;
	}

	public static class EtceteraAndroid
	{
		public static readonly List<string> toasts = new List<string>();
		public static readonly Dictionary<int, string> notifications = new Dictionary<int, string>();
		static int lastNotification;

		public static void showToast(string text, bool useShortDuration = true)
		{
			toasts.Add(text);
		}

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
		{
			notifications[++lastNotification] = title + ": " + subtitle;
			Debug.Log("Etcetera: notification " + lastNotification + " scheduled in " + secondsFromNow + " s: " + notifications[lastNotification]);
			return lastNotification;
		}

		public static void cancelNotification(int notificationId)
		{
			Debug.Log("Etcetera: notification " + notificationId + " cancelled");
			notifications.Remove(notificationId);
		}
	}
}
