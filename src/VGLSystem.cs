using System;
using UnityEngine;

public abstract class VGLSystem : MonoBehaviour
{
	protected string _userId;

	/// <summary>
	/// Static, so listeners are shared by every instance and stay attached until removed.
	/// </summary>
	public static Action onAdOpened;
	public static Action<int> onAdPlayed;
	public static Action onAdClosed;

	/// <summary>
	/// True only for DummyVGL itself.
	/// </summary>
	public bool           isDummy       { get { return GetType() == typeof( DummyVGL ); } }
	public VGLManager.Settings settings { get; set; }
	public bool           isInitialised { get; private set; }

	/// <summary>
	/// isInitialised becomes true only through INIT, so an override of Init must call it.
	/// </summary>
	public void Init( string userId, VGL.Gender gender = VGL.Gender.Unknown, int? age = null )
	{
		Init( settings, userId, gender, age );
	}

	// overriden by sub class to check if a video is available for a zone
	// success returns true if available
	public virtual bool IsAdAvailable()
	{
		return false;
	}

	// overriden by sub class to show a video
	// success returns true if showing a video
	public virtual bool ShowAd( VGL.AdType adType )
	{
		return false;
	}

	protected virtual void Init( VGLManager.Settings settings, string userId, VGL.Gender gender, int? age )
	{
	}

	protected void INIT( VGLManager.Settings settings, string userId, VGL.Gender gender, int? age )
	{
		isInitialised = true;
		_userId       = userId;
		if( settings.debugLogging )
		{
		}
	}

	protected void SHOW_AD( VGL.AdType adType )
	{
		if( settings.debugLogging )
		{
		}
	}

	/// <summary>
	/// These helpers read settings, so settings must be non-null before any callback fires.
	/// </summary>
	protected void AD_OPENED()
	{
		if( settings.debugLogging )
		{
		}

		if( onAdOpened != null )
		{
			onAdOpened();
		}
	}

	protected void AD_PLAYED( int percentage )
	{
		if( settings.debugLogging )
		{
		}

		// percentage is passed to listeners unchanged.
		if( onAdPlayed != null )
		{
			onAdPlayed( percentage );
		}
	}

	protected void AD_CLOSED()
	{
		if( settings.debugLogging )
		{
		}

		if( onAdClosed != null )
		{
			onAdClosed();
		}
	}
}
