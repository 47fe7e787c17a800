using System;
using System.Collections;
using UnityEngine;

namespace Common
{
	public class UAdsManager : MonoBehaviour
	{
		[Serializable]
		public class Settings
		{
			public bool disabled = false;
			public string gameId = null;
			public bool testMode = true;

			public bool infoLogs = true;
			public bool debugLogs = true;
			public bool warningLogs = true;
			public bool errorLogs = true;

			public Settings()
			{
			}

			public override string ToString()
			{
				return string.Format( "[UAdsManager.Settings: disabled={0}]", disabled );
			}
		}

		static UAdsManager _instance;
		static UAdsSystem   _system;

		public Settings iOS;
		public Settings android;

		public static UAdsManager instance
		{
			get { return _instance; }
		}

		public static UAdsSystem system
		{
			get { return _system; }
		}

		void Awake()
		{
			_instance = this;
		}

		IEnumerator Start()
		{
			#if UNITY_IOS || UNITY_EDITOR
			Settings settings = iOS;
			#else
			Settings settings = android;
			#endif

			// if disabled, UAdSystem will just be dummy methods
			if( settings.disabled )
			{
				_system = gameObject.AddComponent<DummyUAds>();
			}
			else
			{
				if( !Application.isEditor )
				{
					if( GetComponent<EditorUAds>() )
					{
						Destroy( GetComponent<EditorUAds>() );
					}
					_system = gameObject.AddComponent<CommonUAds>();
				}
				else
				{
					_system = GetComponent<EditorUAds>();
					if( _system == null )
					{
						_system = gameObject.AddComponent<EditorUAds>();
					}
				}
				_system.settings = settings;
			}
			yield return null;
		}
	}
}
