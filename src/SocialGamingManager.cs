using System.Collections;
using UnityEngine;

/// <summary>
/// Chooses the social gaming backend in Start, so system stays null until the first frame has run.
/// A disabled setting gets DummySocialGaming; otherwise Android gets AndroidSocialGaming.
/// </summary>
public class SocialGamingManager : MonoBehaviour
{
	[System.Serializable]
	public class Settings
	{
		public bool disabled;
	}

	static SocialGamingManager _instance;
	static SocialGamingSystem _system;

	public Settings android;

	public static SocialGamingManager instance
	{
		get { return _instance; }
	}

	public static SocialGamingSystem system
	{
		get { return _system; }
	}

	void Awake()
	{
		_instance = this;
	}

	IEnumerator Start()
	{
		if (android.disabled)
			_system = gameObject.AddComponent<DummySocialGaming>();
		else
			_system = gameObject.AddComponent<AndroidSocialGaming>();
		_system.settings = android;

		yield return null;
	}
}
