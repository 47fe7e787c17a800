/*
 * Loads one scene at a time, additively and in the background. BeginAsyncLoad creates a temporary
 * GameObject whose Surrogate component hosts the coroutine, since a static class cannot start one.
 * The static _asyncOperation marks a load in progress and feeds isLoading, progress and
 * WaitForLoadToFinish. After loading, onSceneLoaded fires, the operation is cleared and the host
 * object is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Scene  = UnityEngine.SceneManagement.Scene;

namespace Toolbox
{
	public static class SceneLoad
	{
		public static event Action<string> onSceneLoaded;

		static AsyncOperation _asyncOperation = null;

		public static bool isLoading
		{
			get { return _asyncOperation != null; }
		}

		public static float progress
		{
			// Reports 0 whenever no load is running.
			get { return ( _asyncOperation == null ) ? 0.0f : _asyncOperation.progress; }
		}

		static IEnumerator LoadCoroutine( string scene, GameObject go )
		{
			_asyncOperation = SceneManager.LoadSceneAsync( scene, LoadSceneMode.Additive );
			// Resumes only after the scene has finished loading.
			yield return _asyncOperation;

			// I think we need to call onSceneLoaded, before setting _asyncOperation = null to prevent null refs in controllers
			if( onSceneLoaded != null )
			{
				onSceneLoaded( scene );
			}

			_asyncOperation = null;

			Object.Destroy( go );
		}

		public static void BeginAsyncLoad( string scene )
		{
			// A request made while another load runs is dropped, not queued.
			if( _asyncOperation == null )
			{
				GameObject      go = new GameObject( "[Toolbox.SceneLoad.Proxy]" );
				MonoBehaviour proxy = go.AddComponent<Coroutines.Surrogate>();
				proxy.StartCoroutine( LoadCoroutine( scene, go ) );
			}
		}

		public static IEnumerator WaitForLoadToFinish()
		{
			// Waits one frame at a time and ends only after onSceneLoaded handlers have run, or at
			// once if nothing is loading.
			while( _asyncOperation != null )
			{
				yield return null;
			}
		}
	}
}
