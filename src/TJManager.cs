using UnityEngine;
using System;
using System.Collections;

public class TJManager : MonoBehaviour
{
	[Serializable]
	public class Config
	{
		public bool disabled;
		public string appId;
		public bool debugLogging = true;
		public bool showDefaultAlert = true;
		
		//
		//	internal
		//
		
		public override string ToString()
		{
			return String.Format("[TJManager.Config {0} \"{1}\" {2}]", this.disabled, this.appId, this.showDefaultAlert);
		}
	}
	
	private static TJManager _instance;
	private static TJSystem _system;
	
	public static TJManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	public static TJSystem system
	{
		get
		{
			return _system;
		}
	}

	//
	//	dev config
	//
	
	public TJManager.Config editor = null;
	
	public TJManager.Config iOS = null;
	
	public TJManager.Config android = null;

	//
	//	common
	//

	private void Awake()
	{
		_instance = this;
	}
	
	private IEnumerator Start()
	{
		#if UNITY_EDITOR && !UNITY_ANDROID
		TJManager.Config config = editor;
		#elif UNITY_IOS
		TJManager.Config config = iOS;
		#elif UNITY_ANDROID
		TJManager.Config config = android;
		#else
		TJManager.Config config = editor;
		#endif
		
		GameObject.Destroy(this.GetComponent<EditorTJ>());
		if (config.disabled)
		{
			_system = this.gameObject.AddComponent<DummyTJ>();
		}
		else
		{
			#if UNITY_EDITOR && !UNITY_ANDROID
			_system = this.gameObject.AddComponent<EditorTJ>();
			#elif UNITY_IOS
			_system = this.gameObject.AddComponent<iOSTJ>();
			#elif UNITY_ANDROID
			_system = this.gameObject.AddComponent<AndroidTJ>();
			#else
			_system = this.gameObject.AddComponent<EditorTJ>();
			#endif
			
			_system.config = config;
		}
		
		yield return null;
	}
}
