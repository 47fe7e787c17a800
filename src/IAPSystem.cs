using System;
using UnityEngine;

/// <summary>
/// Base of the store backends. Each BEGIN keeps the caller's action; the matching END calls that
/// action once and then raises the static event, as TJSystem does.
/// </summary>
public abstract class IAPSystem : MonoBehaviour
{
	public static event Action<bool, string, IAP.ProductList> onRequest;
	public static event Action<IAP.PurchaseResult, string, IAP.Transaction> onPurchase;
	public static event Action<bool, string, IAP.TransactionList> onRestore;

	Action<bool, string, IAP.ProductList> _requestAction;
	Action<IAP.PurchaseResult, string, IAP.Transaction> _purchaseAction;
	Action<bool, string, IAP.TransactionList> _restoreAction;

	/// <summary>
	/// Stays null for DummyIAP, so INIT must not read it.
	/// </summary>
	public IAPManager.Settings settings
	{
		get;
		set;
	}

	protected virtual void Awake()
	{
	}

	public virtual void Init(string key = null)
	{
	}

	public virtual bool Request(string[] ids, Action<bool, string, IAP.ProductList> action = null)
	{
		return false;
	}

	public virtual bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
	{
		return false;
	}

	public virtual bool Restore(Action<bool, string, IAP.TransactionList> action = null)
	{
		return false;
	}

	protected void INIT(string key)
	{
	}

	protected void REQUEST_BEGIN(string[] ids, Action<bool, string, IAP.ProductList> action)
	{
		_requestAction = action;
	}

	protected void REQUEST_END(bool success, string error, IAP.ProductList products)
	{
		// Cleared before the call, so the action can start the next request.
		var action = _requestAction;
		_requestAction = null;

		if (action != null)
			action(success, error, products);

		if (onRequest != null)
			onRequest(success, error, products);
	}

	protected void PURCHASE_BEGIN(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action)
	{
		_purchaseAction = action;
	}

	protected void PURCHASE_END(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
	{
		var action = _purchaseAction;
		_purchaseAction = null;

		if (action != null)
			action(result, error, transaction);

		if (onPurchase != null)
			onPurchase(result, error, transaction);
	}

	protected void RESTORE_BEGIN(Action<bool, string, IAP.TransactionList> action)
	{
		_restoreAction = action;
	}

	protected void RESTORE_END(bool success, string error, IAP.TransactionList transactions)
	{
		var action = _restoreAction;
		_restoreAction = null;

		if (action != null)
			action(success, error, transactions);

		if (onRestore != null)
			onRestore(success, error, transactions);
	}
}
