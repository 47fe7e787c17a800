using System;
using System.Collections;
using UnityEngine;

public class VGLManager : MonoBehaviour
{
	[Serializable]
	public class Settings
	{
		public bool   disabled = false;
		public string appId    = null;

		public bool   debugLogging = true;
		public bool   soundEnabled = true;

		public Settings()
		{
		}

		public override string ToString()
		{
			return string.Format( "[VGLManager.Settings: {0} \"{1}\" {2}]", disabled, appId, soundEnabled );
		}
	}

	static VGLManager _instance;
	static VGLSystem  _system;

	public Settings editor;
	public Settings iOS;
	public Settings android;

	public static VGLManager instance
	{
		get { return _instance; }
	}

	public static VGLSystem system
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

		Destroy( GetComponent<EditorVGL>() );

		// if disabled, VGLSystem will just be dummy methods
		if( settings.disabled )
		{
			_system = gameObject.AddComponent<DummyVGL>();
		}
		else
		{
			_system = gameObject.AddComponent<CommonVGL>();
			_system.settings = settings;
		}
		yield return null;
	}
}
