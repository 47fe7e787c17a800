using System;
using UnityEngine;

namespace Common
{
	public abstract class UAdsSystem : MonoBehaviour
	{
		/// <summary>
		/// True only for DummyUAds itself, not for its subclasses.
		/// </summary>
		public bool isDummy                   { get { return GetType() == typeof( DummyUAds ); } }
		public UAdsManager.Settings settings  { get; set; }
		public bool                isInitialising { get; protected set; }
		public bool                isInitialised { get; protected set; }

		/// <summary>
		/// AddComponent runs Awake at once, so settings must be assigned after it, as UAdsManager
		/// does.
		/// </summary>
		void Awake()
		{
			settings       = null;
			isInitialising = false;
			isInitialised  = false;
		}

		/// <summary>
		/// settings must be set before this call. CommonUAds reads it immediately.
		/// </summary>
		public void Init( Action action = null )
		{
			Init( settings, action );
		}

		// overriden by sub class to check if a video is available for a zone
		// success returns true if available
		public virtual bool IsAdAvailable( string zone )
		{
			// Reached only when a subclass does not override this method.
			Debug.LogError( "UAdsSystem.IsAdAvailable" );
			return false;
		}

		// overriden by sub class to show a video
		// success returns true if showing a video
		public virtual bool ShowAd( string zone, Action<bool, bool> action )
		{
			Debug.LogError( "UAdsSystem.ShowAd" );
			return false;
		}

		// overriden by sub class to check if a video is already showing
		public virtual bool IsAdShowing()
		{
			Debug.LogError( "UAdsSystem.IsAdShowing" );
			return false;
		}

		protected virtual void Init( UAdsManager.Settings settings, Action action )
		{
			Debug.LogError( "UAdsSystem.Init" );
		}
	}
}
