/*
 * Inert TJSystem that TJManager attaches when the config is disabled: every operation returns
 * false and each tracking call does nothing.
 */
using System;

public class DummyTJ : TJSystem
{
	public override bool RequestPlacement(string placement, Action<bool, string> onCompletionAction = null)
	{
		return false;	
	}
		
	public override bool IsPlacementAvailable(string placement)
	{
		return false;	
	}
		
	public override bool ShowPlacement(string placement, Action<string> onCompletionAction = null)
	{
		return false;	
	}
		
	public override bool RequestCurrencyBalance(Action<bool, string, int> onCompletionAction = null)
	{
		return false;	
	}
	
	public override bool SpendCurrency(int amount)
	{
		return false;		
	}
	
	public override bool ActionComplete(string action)
	{	
		return false;
	}
	
	public override void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null)
	{
	}

	public override void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId=null)
	{
	}

	/// <summary>
	/// Does nothing, so INIT_END is never called and isInitialised stays false; isDummy is true for
	/// this exact type.
	/// </summary>
	protected override void Init(TJManager.Config config)
	{

	}
}
