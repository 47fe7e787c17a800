/*
 * Abstract base whose public virtual methods return false or do nothing until a subclass overrides
 * them, and whose protected upper-case hooks keep the state flags and raise events. A subclass
 * brackets each asynchronous operation with a BEGIN hook and an END hook. BEGIN sets the matching
 * flag and, for placements, the placement name. END clears them, then calls the per-call callback
 * and the static event. Init forwards the config property to the protected overload, so config
 * must be set first.
 */
using UnityEngine;
using System;

public abstract class TJSystem : MonoBehaviour
{
	/// <summary>
	/// Static, so subscribers hear results from any instance; the END hooks raise them after the
	/// per-call callback.
	/// </summary>
	public static event Action<string> onPlacementClosed;
	public static event Action<bool, string, int> onCurrencyBalanceReceived;
	public static event Action<int> onCurrencyEarned;
	public static event Action<bool> onCurrencySpent;

	public bool isDummy
	{
		get
		{
			return this.GetType() == typeof(DummyTJ);
		}
	}
	
	/// <summary>
	/// TJManager assigns this when it creates a non-dummy system; Init() passes it to the protected
	/// overload.
	/// </summary>
	public TJManager.Config config
	{
		get;
		set;
	}
	
	/// <summary>
	/// These setters are private, so only the hooks below change the state flags.
	/// </summary>
	public bool isInitialised
	{
		get;
		private set;
	}
	
	public bool isRequestingPlacement
	{
		get;
		private set;
	}
	
	public bool isShowingPlacement
	{
		get;
		private set;
	}
	
	public bool isRequestingCurrencyBalance
	{
		get;
		private set;
	}
	
	public bool isSpendingCurrency
	{
		get;
		private set;
	}
	
	public string placementBeingRequested
	{
		get;
		private set;
	}
	
	public string placementBeingShown
	{
		get;
		private set;
	}
	
	public virtual void Init()
	{
		this.Init(this.config);
	}
	
	public virtual bool RequestPlacement(string placement, Action<bool, string> onCompletionAction = null)
	{
		return false;
	}
	
	public virtual bool IsPlacementAvailable(string placement)
	{
		return false;
	}
	
	public virtual bool ShowPlacement(string placement, Action<string> onCompletionAction = null)
	{
		return false;
	}
	
	public virtual bool RequestCurrencyBalance(Action<bool, string, int> onCompletionAction = null)
	{
		return false;
	}
	
	public virtual bool SpendCurrency(int amount)
	{
		return false;
	}
	
	public virtual bool ActionComplete(string action)
	{
		return false;
	}

	public virtual void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId=null)
	{
	}

	public virtual void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId=null)
	{
	}

	
	//
	// internal/overrideable
	//
	
	protected virtual void Init(TJManager.Config config)
	{

	}
	
	protected void INIT_BEGIN(TJManager.Config config)
	{
	}

	protected void INIT_END(bool success)
	{
		// A failed init leaves this false, which keeps the subclass operations that check it from
		// doing anything.
		this.isInitialised = success;
	}

	protected void REQUEST_PLACEMENT_BEGIN(string placement)
	{
		this.isRequestingPlacement = true;
		this.placementBeingRequested = placement;			
	}

	/// <summary>
	/// State is cleared before the callback runs, so the callback may start a new request at once.
	/// </summary>
	protected void REQUEST_PLACEMENT_END(string placement, bool success, Action<bool, string> onCompletionAction = null)
	{
		this.isRequestingPlacement = false;
		this.placementBeingRequested = null;
		
		if (null != onCompletionAction)
			onCompletionAction(success, placement);
	}
	
	protected void SHOW_PLACEMENT_BEGIN(string placement)
	{
		this.isShowingPlacement = true;
		this.placementBeingShown = placement;
	}
	
	protected void SHOW_PLACEMENT_END(string placement, Action<string> onCompletionAction = null)
	{
		this.isShowingPlacement = false;
		this.placementBeingShown = null;
		
		// The per-call callback runs first, then the static onPlacementClosed event, both with the
		// same placement name.
		if (null != onCompletionAction)
			onCompletionAction(placement);
		
		if (null != onPlacementClosed)
			onPlacementClosed(placement);
	}
	
	protected void REQUEST_CURRENCY_BALANCE_BEGIN()
	{
		this.isRequestingCurrencyBalance = true;		
	}
	
	/// <summary>
	/// Listeners get success, currency and amount; the callback runs before the static event.
	/// </summary>
	protected void REQUEST_CURRENCY_BALANCE_END(bool success, string error, string currency, int amount, Action<bool, string, int> onCompletionAction = null)
	{
		this.isRequestingCurrencyBalance = false;
		
		if (null != onCompletionAction)
			onCompletionAction(success, currency, amount);
		
		if (null != onCurrencyBalanceReceived)
			onCurrencyBalanceReceived(success, currency, amount);	
	}
	
	protected void SPEND_CURRENCY_BEGIN(int amount)
	{
		this.isSpendingCurrency = true;		
	}
	
	/// <summary>
	/// Only the success flag reaches listeners, and only through the static event.
	/// </summary>
	protected void SPEND_CURRENCY_END(bool success, string error)
	{
		this.isSpendingCurrency = false;
		
		if (null != onCurrencySpent)
			onCurrencySpent(success);
	}
	
	/// <summary>
	/// Not tied to any request: it forwards the earned amount when anyone listens.
	/// </summary>
	protected void CURRENCY_EARNED(int amount)
	{
		if (null != onCurrencyEarned)
			onCurrencyEarned(amount);
	}
	
	protected void ACTION_COMPLETE(string action)
	{
	}

	protected void TRACK_PURCHASE_IN_GOOGLE_PLAY_STORE(string skuDetails, string purchaseData, string dataSignature, string campaignId=null)
	{
	}

	protected void TRACK_PURCHASE_IN_APPLE_APP_STORE(string productId, string currencyCode, double productPrice, string transactionId, string campaignId=null)
	{
	}
}
