// Stand-in for the AppsFlyer SDK for Unity (4.x): keeps its settings, the tracked events and the receipts.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
	public static string devKey, appId;
	public static bool isDebug;
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();
	public static readonly List<string> receipts = new List<string>();

	public static void init(string key) { devKey = key; }
	public static void setAppID(string id) { appId = id; }
	public static void setIsDebug(bool debug) { isDebug = debug; }

	public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> extraParams)
	{
		// Only recorded here; no check runs and no result comes back.
		receipts.Add(purchaseData);
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		Debug.Log("AppsFlyer: event " + eventName + " " + SdkLog.Params(eventValues));
		events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, new Dictionary<string, string>(eventValues)));
	}
}
