using System.Collections;
using UnityEngine;

/// <summary>
/// Chooses the social gaming backend in Start, so system stays null until the first frame has run.
/// No Google Play Games or GameCircle backend is in the game, so every build gets DummySocialGaming.
/// </summary>
public class SocialGamingManager : MonoBehaviour
{
	[System.Serializable]
	public class Settings
	{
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
		_system = gameObject.AddComponent<DummySocialGaming>();
		_system.settings = android;

		yield return null;
	}
}
