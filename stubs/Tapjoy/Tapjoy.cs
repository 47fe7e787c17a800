// Stand-in for the Tapjoy plugin (Prime31-style binding): init and placement requests succeed a frame later,
// a shown placement disappears a frame after it is shown, and the currency balance is kept here: what the Tapjoy
// server holds for this player, SUDOKU_TAPJOY_BALANCE at first and then kept in the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public static class TapjoyManager
	{
		public static Action<bool> tapjoyInitCompletedEvent;
		public static Action<string> requestDidSucceedEvent;
		public static Action<string> requestDidFailEvent;
		public static Action<string> contentDidDisappearEvent;
		public static Action<string, int> currencyRequestSucceededEvent;
		public static Action<string> currencyRequestFailedEvent;
		public static Action spendCurrencySucceededEvent;
		public static Action<string> spendCurrencyFailedEvent;
		public static Action<int> currencyEarnedEvent;
	}

	public static class Tapjoy
	{
		public static int balance;
		public static readonly List<string> completedActions = new List<string>();
		static readonly HashSet<string> content = new HashSet<string>();
		static string balanceFile { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "tapjoy_balance.txt"); } }

		public static void init(string appId, bool showDefaultAlert, Dictionary<string, object> connectFlags)
		{
			SdkLater.Run(() => TapjoyManager.tapjoyInitCompletedEvent?.Invoke(true));
			// If neither the file nor the variable gives a number, TryParse leaves the balance at
			// 0.
			int.TryParse(File.Exists(balanceFile) ? File.ReadAllText(balanceFile) : Environment.GetEnvironmentVariable("SUDOKU_TAPJOY_BALANCE"), out balance);
		}

		public static void setDebugEnabled(bool enabled)
		{
		}

		public static void requestPlacement(string placement)
		{
			SdkLater.Run(() => { content.Add(placement); TapjoyManager.requestDidSucceedEvent?.Invoke(placement); });
		}

		public static bool isPlacementContentAvailable(string placement)
		{
			return content.Contains(placement);
		}

		public static void showPlacementContent(string placement)
		{
			Debug.Log("Tapjoy: placement " + placement + " shown");
			content.Remove(placement);
			SdkLater.Run(() => { Debug.Log("Tapjoy: placement " + placement + " closed"); TapjoyManager.contentDidDisappearEvent?.Invoke(placement); });
		}

		public static void getCurrencyBalance()
		{
			// The currency is always named Tokens here, and the answer comes from the local
			// balance, not a server.
			SdkLater.Run(() => TapjoyManager.currencyRequestSucceededEvent?.Invoke("Tokens", balance));
		}

		public static void spendCurrency(int amount)
		{
			if (amount > balance)
			{
				SdkLater.Run(() => TapjoyManager.spendCurrencyFailedEvent?.Invoke("Balance too low"));
				return;
			}
			balance -= amount;
			SdkLater.Run(() => TapjoyManager.spendCurrencySucceededEvent?.Invoke());
			File.WriteAllText(balanceFile, "" + balance);
		}

		public static void actionComplete(string actionId)
		{
			completedActions.Add(actionId);
		}
	}
}
