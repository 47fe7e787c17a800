/*
 * Connects the TJSystem bookkeeping hooks to the static Tapjoy and TapjoyManager calls of the
 * Prime31 plugin. Each asynchronous operation calls its BEGIN hook, subscribes one-shot handlers
 * to TapjoyManager events, then issues the Tapjoy call. Whichever handler fires calls the matching
 * END hook and unsubscribes both handlers. The flags that BEGIN sets make a second request or
 * spend return false until the first finishes. Each overridden public method does nothing and
 * returns false until Init has received a successful tapjoyInitCompletedEvent.
 */
using UnityEngine;
using System;
using Prime31;

public class CommonTJ : TJSystem
{
	public override bool RequestPlacement(string placement, Action<bool, string> onCompletionAction = null)
	{
		// Returns false without asking when content for this placement is already available, so a
		// request only goes out for content not yet loaded.
		if (this.isInitialised && !this.isRequestingPlacement && !this.IsPlacementAvailable(placement))
		{
			this.REQUEST_PLACEMENT_BEGIN(placement);
			// cleanUp is declared before the handlers so the lambdas can capture it, and is
			// assigned below once both handlers exist, since it must name them to remove them.
			Action cleanUp = null;
			// A success event does not by itself mean content is ready, so the result passed on is
			// read again from isPlacementContentAvailable.
			Action<string> succeeded = (p) => { bool success = Tapjoy.isPlacementContentAvailable(placement); this.REQUEST_PLACEMENT_END(p, success, onCompletionAction); cleanUp(); };
			Action<string> failed = (p) => { this.REQUEST_PLACEMENT_END(p, false, onCompletionAction); cleanUp(); };
			cleanUp = () => { TapjoyManager.requestDidSucceedEvent -= succeeded; TapjoyManager.requestDidFailEvent -= failed; };
			TapjoyManager.requestDidSucceedEvent += succeeded;
			TapjoyManager.requestDidFailEvent += failed;
			// Handlers are attached before the call, so a reply raised during it is still caught.
			Tapjoy.requestPlacement(placement);
			return true;
		}
		return false;
	}
	
	public override bool IsPlacementAvailable(string placement)
	{
		return this.isInitialised && Tapjoy.isPlacementContentAvailable(placement);
	}
	
	public override bool ShowPlacement(string placement, Action<string> onCompletionAction = null)
	{
		// Content must already be loaded, normally through RequestPlacement, or nothing is shown
		// and false is returned.
		if (this.isInitialised && this.IsPlacementAvailable(placement))
		{
			this.SHOW_PLACEMENT_BEGIN(placement);
			Action cleanUp = null;
			// Only the disappearance of content ends the show, and SHOW_PLACEMENT_END then raises
			// the static onPlacementClosed event as well as the caller's callback.
			Action<string> closed = (s) => { this.SHOW_PLACEMENT_END(s, onCompletionAction); cleanUp(); };
			cleanUp = () => { TapjoyManager.contentDidDisappearEvent -= closed; };
			TapjoyManager.contentDidDisappearEvent += closed;
			Tapjoy.showPlacementContent(placement);
			return true;
		}
		return false;
	}
	
	public override bool RequestCurrencyBalance(Action<bool, string, int> onCompletionAction = null)
	{
		if (this.isInitialised && !this.isRequestingCurrencyBalance)
		{
			this.REQUEST_CURRENCY_BALANCE_BEGIN();
			Action cleanUp = null;
			Action<string, int> succeeded = (currency, amount) => { this.REQUEST_CURRENCY_BALANCE_END(true, string.Empty, currency, amount, onCompletionAction); cleanUp(); };
			// On failure listeners receive an empty currency name and an amount of 0.
			Action<string> failed = (error) => { this.REQUEST_CURRENCY_BALANCE_END(false, error, string.Empty, 0, onCompletionAction); cleanUp(); };
			cleanUp = () => { TapjoyManager.currencyRequestSucceededEvent -= succeeded; TapjoyManager.currencyRequestFailedEvent -= failed; };
			TapjoyManager.currencyRequestSucceededEvent += succeeded;
			TapjoyManager.currencyRequestFailedEvent += failed;
			Tapjoy.getCurrencyBalance();
			return true;
		}
		return false;
	}
	
	public override bool SpendCurrency(int amount)
	{
		if (this.isInitialised && !this.isSpendingCurrency)
		{
			// This method takes no callback, so the outcome reaches code only through the static
			// TJSystem.onCurrencySpent event.
			this.SPEND_CURRENCY_BEGIN(amount);
			Action cleanUp = null;
			Action succeeded = () => { this.SPEND_CURRENCY_END(true, string.Empty); cleanUp(); };
			Action<string> failed = (error) => { this.SPEND_CURRENCY_END(false, error); cleanUp(); };
			cleanUp = () =>  { TapjoyManager.spendCurrencySucceededEvent -= succeeded; TapjoyManager.spendCurrencyFailedEvent -= failed; };
			TapjoyManager.spendCurrencySucceededEvent += succeeded;
			TapjoyManager.spendCurrencyFailedEvent += failed;
			Tapjoy.spendCurrency(amount);
			return true;
		}
		return false;
	}
	
	public override bool ActionComplete(string action)
	{
		if (this.isInitialised)
		{
			// No reply is awaited, so true means only that the call was made while initialised.
			this.ACTION_COMPLETE(action);
			Tapjoy.actionComplete(action);
			return true;
		}
		return false;
	}

	protected override void Init(TJManager.Config config)
	{
		this.INIT_BEGIN(config);
		// This subscription is not removed here, unlike the one-shot handlers, so earned currency
		// keeps being forwarded for the object's life.
		TapjoyManager.currencyEarnedEvent += this.CurrencyEarned;
		Action cleanUp = null;
		// INIT_END sets isInitialised from the reported success, which is what enables the public
		// methods above.
		Action<bool> initDone = (success) => { this.INIT_END(success); cleanUp(); };
		cleanUp = () => { TapjoyManager.tapjoyInitCompletedEvent -= initDone; };
		TapjoyManager.tapjoyInitCompletedEvent += initDone;
		Tapjoy.init(config.appId, config.showDefaultAlert, null);
		Tapjoy.setDebugEnabled(false);
	}
	
	// events
	
	private void CurrencyEarned(int amount)
	{
		this.CURRENCY_EARNED(amount);
	}

}
