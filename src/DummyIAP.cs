/*
 * No-op IAPSystem that IAPManager attaches when settings are disabled: Init does nothing, and
 * Request, Purchase and Restore return false without calling their actions.
 */
using System;
using UnityEngine;

public class DummyIAP : IAPSystem
{
	public DummyIAP()
	{
	}

	public override void Init(string key = null)
	{
	}

	public override bool Request(string[] ids, Action<bool, string, IAP.ProductList> action = null)
	{
			return false;
	}

	public override bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
	{
			return false;
	}

	public override bool Restore(Action<bool, string, IAP.TransactionList> action = null)
	{
			return false;
	}


}
