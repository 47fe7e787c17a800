/*
 * Holds inspector fields for request, purchase and restore outcomes and wait frame counts, with no
 * logic of its own. IAPManager.Start destroys any EditorIAP on its GameObject.
 */
using UnityEngine;

public class EditorIAP : IAPSystem
{

	public bool ProductsAreInvalid = false;

	public IAP.PurchaseResult purchaseResult;

	public string[]             restoreProducts;

	public bool requestBegin                                = true;
	public int requestWaitFrames                            = 60;
	public bool requestResult                               = true;
	public bool purchaseBegin                               = true;
	public int purchaseWaitFrames                           = 60;
	public bool restoreBegin                                = true;
	public int restoreWaitFrames                            = 60;
	public bool restoreResult                               = true;	
}
