/*
 * Chooses and starts the store back end, then relays its static result events to UnityEvents set
 * in the inspector. Awake publishes the instance. The Start coroutine picks the android settings,
 * removes any EditorIAP, and adds a DummyIAP when disabled or otherwise an Amazon or Google
 * component. It then calls Init and subscribes the forwarders.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

public class IAPManager : MonoBehaviour
{
	[System.Serializable]
	public class Settings
	{
		public bool         disabled;
		public bool         debugLogging        = true;

		public override string ToString ()
		{
			// Only the disabled flag is printed.
			return string.Format ("[IAPManager.Settings: {0}]", disabled);
		}
	}

	#region Events

	[System.Serializable]
	public class OnRequestUnityEvent: UnityEvent<bool,  string, IAP.ProductList> {}

	[System.Serializable]
	public class OnPurchaseUnityEvent: UnityEvent<IAP.PurchaseResult, string, IAP.Transaction> {}

	[System.Serializable]
	public class OnRestoreUnityEvent: UnityEvent<bool, string, IAP.TransactionList> {}

	#endregion
	
	static IAPManager                   _instance;
	static IAPSystem                    _system;

	public static IAPManager instance
	{
		get
		{
			return _instance;
		}
	}

	public static IAPSystem system
	{
		get
		{
			return _system;
		}
	}

	[Space(20)]
	public Settings                     editor;
	public Settings                     iOS;
	public Settings                     android;
	public Settings                     wp8;
	public Settings                     w8;
	
	[Space(20)]
	public OnRequestUnityEvent          onRequest;
	public OnPurchaseUnityEvent         onPurchase;
	public OnRestoreUnityEvent          onRestore;

	void Awake()
	{
		_instance                                   = this;
	}

	IEnumerator Start()
	{
		string key                                  = null;
		Settings settings                           = null;
		
		// The android settings are used on every platform; editor, iOS, wp8 and w8 are not read
		// here.
		settings = android;

		Destroy(GetComponent<EditorIAP>());
		
		if(settings.disabled)
		{
			// The dummy gets no settings and is initialised with a null key.
			_system                                 = this.gameObject.AddComponent<DummyIAP>();
		}
		else
		{
			
			if(AndroidUtils.isAmazonBuild)
			{
				_system                             = this.gameObject.AddComponent<AmaznIAP>();
			}
			else
			{
				_system                             = this.gameObject.AddComponent<GoogleV2IAP>();
				// Only the Google back end receives a license key; the Amazon and dummy Init calls
				// get null.
				key                                 = AndroidUtils.licenseKey;
			}

			_system.settings                        = settings;
		}

		_system.Init(key);

		// The forwarders are added after Init and never removed; each one invokes its inspector
		// event with the same arguments.
		IAPSystem.onRequest     += delegate(bool success, string error, IAP.ProductList list) {
			onRequest.Invoke (success, error, list);
		};
		
		IAPSystem.onPurchase    += delegate(IAP.PurchaseResult result, string error, IAP.Transaction transaction) {
			onPurchase.Invoke (result, error, transaction);
		};
		
		IAPSystem.onRestore     += delegate(bool success, string error, IAP.TransactionList list) {
			onRestore.Invoke (success, error, list);
		};
		
		// All setup above runs in the first Start call; this yield only lets the coroutine finish
		// on the next frame.
		yield return null;
	}
}
