/*
 * Declares inspector-editable fields grouped by operation. No TJSystem method is overridden here,
 * so every request still returns the base default of false.
 */
using UnityEngine;

public class EditorTJ : TJSystem
{
	[Header("Currency")]
	public int currencyBalance;
	public int currencyToEarn;
	
	[Header("Request Placement")]
	public bool requestPlacementCanBegin = true;
	public int requestPlacementFramesDelay = 60;
	public bool requestPlacementSuccess = true;
	
	[Header("Show Placement")]
	public bool showPlacementCanBegin = true;
	
	[Header("Request Currency")]
	public bool requestCurrencyCanBegin = true;
	public int requestCurrencyFramesDelay = 60;
	public bool requestCurrencySuccess = true;
	
	[Header("Spend Currency")]
	public bool spendCurrencyCanBegin = true;
	public int spendCurrencyFramesDelay = 60;
	public bool spendCurrencySuccess = true;
}
