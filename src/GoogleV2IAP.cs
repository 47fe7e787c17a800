/*
 * Implements the IAPSystem request, purchase and restore calls on the Prime31 GoogleIAB plugin.
 * Init starts billing, and none of the calls work until GoogleIABManager reports billing support.
 * Each call runs the base *_BEGIN helper, subscribes its own GoogleIABManager handlers and starts
 * the plugin call. The handlers unsubscribe before calling the matching *_END helper, so each call
 * gets exactly one reply. An inventory query also gathers products the user already owns and hands
 * them to a static completion handler once the game reports it is ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class GoogleV2IAP : IAPSystem
{
	/// <summary>
	/// This instance flag gates the public calls; the static billingSupported copies it for other
	/// code.
	/// </summary>
	private bool _billingSupported;

	public static bool billingSupported = false;

	protected override void Awake()
	{
		base.Awake();
	}
		

	public override void Init(string key = null)
	{
		INIT(key);

		GoogleIABManager.billingSupportedEvent              += OnBillingSupported;
		GoogleIAB.init(key);
	}

	/// <summary>
	/// Returns false without querying until billing support is confirmed; Purchase and Restore
	/// follow the same rule.
	/// </summary>
	public override bool Request(string[] ids, Action<bool, string, IAP.ProductList> action = null)
	{
		if(_billingSupported)
		{
			REQUEST_BEGIN(ids, action);
			
			AddRequestHandlers();
			
			GoogleIAB.queryInventory(ids);

			return true;
		}
			
		
		return false;
	}

	public override bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
	{
		if(_billingSupported)
		{
			if(settings.debugLogging)
			{
			}

			PURCHASE_BEGIN(product, action);
			
			AddPurchaseHandlers();
			
			GoogleIAB.purchaseProduct(product.id);
			
			return true;
		}

		return false;
	}

	private IAP.TransactionList         _transactionsToRestore;

	public override bool Restore(Action<bool, string, IAP.TransactionList> action = null)
	{
		if(_billingSupported)
		{
			
			RESTORE_BEGIN(action);
			
			// A fresh list, filled by OnRestoreTransaction and passed to RESTORE_END.
			_transactionsToRestore      = new IAP.TransactionList();
			
			AddRestoreHandlers();
			
			return true;
		}
		
		return false;
	}

	#region object methods

	void OnItemDataRequestFinished( List<Prime31.GooglePurchase> purchases ,  List<Prime31.GoogleSkuInfo> skus )
	{
		// Reset on every query, so owned products found by an earlier query are dropped and a new
		// RestoreCR can run.
		tList = new IAP.TransactionList();
		restoreCompleted = false;
		RemoveRequestHandlers();
		IAP.ProductList products     = new IAP.ProductList();

			
		foreach(Prime31.GoogleSkuInfo a in skus)
		{
			IAP.Product p           = new IAP.Product();

			p.id                    = a.productId;
			p.currencySymbol        = a.price;
			p.currencyCode          = a.priceCurrencyCode;
			p.description           = a.description;
			// Google gives prices in micros, so 990000 becomes 0.99 before it is turned into a
			// string.
			p.price                 = (a.priceAmountMicros / 1000000f).ToString();
			p.title                 = a.title;
			p.formattedPrice        = a.price;
				
			products.Add(p);
		}

		// Each purchased item sets its product's purchaseState to 0 and adds a transaction with
		// quantity 1; purchases with no matching sku are skipped.
		foreach(Prime31.GooglePurchase a in purchases)
		{
			if(a.purchaseState == Prime31.GooglePurchase.GooglePurchaseState.Purchased)
			{
				foreach(IAP.Product p in products)
				{
					if(p.id == a.productId)
					{
						p.purchaseState = 0;
						IAP.Transaction t =  new IAP.Transaction();
						t.productId = a.productId;
						t.quantity = 1;
						tList.Add(t);
						break;
					}
				}
			}
		}
		// Owned products are delivered later by RestoreCR, after the product list is reported
		// below.
		if(tList.Count >0)
		{
			StartCoroutine(RestoreCR());
		}


		REQUEST_END(true, string.Empty, products);

	}

	private IAP.TransactionList       tList;
	bool restoreCompleted;
	private static System.Action<bool, IAP.TransactionList>     restoreTransactionsCompletionHandler;
	static System.Func<bool> readyToRestoreAction;
	/// <summary>
	/// Both static delegates must be set before a query returns owned products, because RestoreCR
	/// calls them without null checks.
	/// </summary>
	public static void SetRestoreTransactionsCompletionHandler(System.Action<bool, IAP.TransactionList> completionhandler){
		restoreTransactionsCompletionHandler = completionhandler;
	}
	public static void SetReadyToRestoreAction(System.Func<bool> completionhandler){
		readyToRestoreAction = completionhandler;
		}

	/// <summary>
	/// Waits one second, then polls readyToRestoreAction every frame. Once it returns true, tList
	/// goes to the completion handler and is then cleared, so a handler that keeps the list must
	/// copy it.
	/// </summary>
	IEnumerator RestoreCR()
	{
		yield return new WaitForSeconds(1f);
		while (restoreCompleted == false) {
			if (readyToRestoreAction()) {
				restoreTransactionsCompletionHandler (true, tList);
				tList.Clear ();
				restoreCompleted = true;
			}
			yield return null;
		}
	}


	void OnItemDataRequestFailed( string error )
	{
		RemoveRequestHandlers();
		
		REQUEST_END(false, string.Empty, null);
	}
	
	
	void OnPurchaseSucceeded( Prime31.GooglePurchase item )
	{
		RemovePurchaseHandlers();
		
		if(settings.debugLogging)
		{
			Debug.Log("OnPurchaseSucceeded " + item.productId);
		}
		
		IAP.Transaction t       = new IAP.Transaction();
		
		t.productId             = item.productId;
		t.transactionId         = item.orderId;
		t.quantity              = 1;
		// The purchase signature is passed on as the receipt.
		t.receipt               = item.signature;

		// Consumable products are consumed right after purchase. The consume handlers only
		// unsubscribe, and the purchase is reported as succeeded without waiting for the consume
		// result.
		if(GoogleIAPHelper.instance.IsProductConsumable(item.productId))
		{
			AddConsumeHandlers();
			GoogleIAB.consumeProduct(item.productId);
		}
		
		PURCHASE_END(IAP.PurchaseResult.Succeeded, string.Empty, t);
		
		if(settings.debugLogging)
		{
		}

	}
	/// <summary>
	/// Variant that carries only ids, so the transaction gets an empty transaction id and receipt.
	/// </summary>
	void OnPurchaseSucceeded( string itemId, string developerPayload )
	{
		RemovePurchaseHandlers();

		IAP.Transaction t       = new IAP.Transaction();
		
		t.productId             = itemId;
		t.transactionId         = string.Empty;
		t.quantity              = 1;
		t.receipt               = string.Empty;
			
			
		PURCHASE_END(IAP.PurchaseResult.Succeeded, string.Empty, t);

	}
	
	void OnPurchaseCancelled( string itemId, string developerPayload )
	{
		RemovePurchaseHandlers();
		
		PURCHASE_END(IAP.PurchaseResult.Cancelled, string.Empty, null);
	}
	
	void OnPurchaseFailed( string error , int errorcode)
	{
		RemovePurchaseHandlers();
		
		PURCHASE_END(IAP.PurchaseResult.Failed, error, null);
		
	}
	
	void OnConsumeSucceeded( Prime31.GooglePurchase item )
	{
		RemoveConsumeHandlers();
	}
	
	void OnConsumeCancelled( string itemId, string developerPayload )
	{
		RemoveConsumeHandlers();
		
		if(settings.debugLogging)
		{
		}
	}
	
	void OnConsumeFailed( string error )
	{
		RemoveConsumeHandlers();
		
		if(settings.debugLogging)
		{
		}
	}

	void OnRestoreTransaction( Prime31.GooglePurchase items )
	{
	}

	void OnRestoreTransaction( string itemId, string developerPayload)
	{
		IAP.Transaction t       = new IAP.Transaction();
		
		t.productId             = itemId;
		t.transactionId         = string.Empty;
		t.quantity              = 1;
		t.receipt               = string.Empty;

		_transactionsToRestore.Add(t);
	}

	/// <summary>
	/// Reports the collected transactions with false as the success flag, then drops the list.
	/// </summary>
	void OnTransactionsRestored()
	{
		RemoveRestoreHandlers();
		
		RESTORE_END(false, string.Empty, _transactionsToRestore);
		
		_transactionsToRestore  = null;
	}
	
	void OnTransactionsRestoreFailed( string error )
	{
		RemoveRestoreHandlers();
		
		// A failure passes the error and no list.
		RESTORE_END(false, error, null);
		
		_transactionsToRestore  = null;
	}
	
	/// <summary>
	/// Unsubscribes itself, so billing support is recorded once per Init.
	/// </summary>
	void OnBillingSupported()
	{
		GoogleIABManager.billingSupportedEvent        -= OnBillingSupported;
		
		_billingSupported                   = true;
		billingSupported = true;

	}

	#endregion
	#region main methods

	void AddRequestHandlers()
	{
		GoogleIABManager.queryInventorySucceededEvent += OnItemDataRequestFinished;
		GoogleIABManager.queryInventoryFailedEvent    += OnItemDataRequestFailed;
	}
	
	void RemoveRequestHandlers()
	{
		GoogleIABManager.queryInventorySucceededEvent -= OnItemDataRequestFinished;
		GoogleIABManager.queryInventoryFailedEvent    -= OnItemDataRequestFailed;
	}
	
	void AddPurchaseHandlers()
	{
		GoogleIABManager.purchaseSucceededEvent       += OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent          += OnPurchaseFailed;
	}
	
	void RemovePurchaseHandlers()
	{
		GoogleIABManager.purchaseSucceededEvent       -= OnPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent          -= OnPurchaseFailed;
	}
	
	void AddConsumeHandlers()
	{
		GoogleIABManager.consumePurchaseSucceededEvent        += OnConsumeSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent           += OnConsumeFailed;
	}
	
	void RemoveConsumeHandlers()
	{
		GoogleIABManager.consumePurchaseSucceededEvent        -= OnConsumeSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent           -= OnConsumeFailed;
	}
	
	void AddRestoreHandlers()
	{
	}
	
	void RemoveRestoreHandlers()
	{
	}

	#endregion
	
}
