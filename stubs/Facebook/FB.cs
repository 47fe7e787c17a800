// Stand-in for the Facebook SDK for Unity (Facebook.Unity): shares are kept and reported as posted a frame
// later, app events are kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface IShareResult : IResult
	{
	}

	class ShareResult : IShareResult
	{
		/// <summary>
		/// Shares never fail or get cancelled in this stub; the post id just counts shares from 1.
		/// </summary>
		public string Error { get { return null; } }
		public bool Cancelled { get { return false; } }
		public string RawResult { get; set; }
	}

	public static class FB
	{
		public static readonly List<string> shares = new List<string>();
		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> appEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

		public static void Init()
		{
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Debug.Log("Facebook: link shared: " + contentDescription);
			shares.Add(contentDescription);
			string postId = "post." + shares.Count;
			SdkLater.Run(() => callback?.Invoke(new ShareResult { RawResult = "{\"postId\":\"" + postId + "\"}" }));
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("Facebook: app event " + logEvent + " value " + valueToSum + " " + SdkLog.Params(parameters));
			appEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(logEvent, parameters));
		}
	}
}
