/*
 * Runs one WWW download at a time, held in the static _www field. Each download gets its own
 * temporary GameObject to host the coroutine, and that object is destroyed when the download ends.
 * BeginDownload does nothing while a download is in progress. progress and isDownloading read the
 * same field, and WaitForDownloadToFinish yields until it is cleared. The result reaches the
 * caller through the action, together with the caller's context object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Toolbox
{
	public static class Download
	{
		// action
		
		[Obsolete("Do not use. Please see Robin.", true)]
		public static Action<bool, WWW, object> onDownloadFinished = null;

		// state
		
		public static bool isDownloading
		{
			get
			{
				return null != _www;
			}
		}
		
		public static float progress
		{
			get
			{
				return (null == _www) ? 0 : _www.progress;
			}
		}
		
		// work
		
		private static WWW _www;
		
		private static IEnumerator DownloadCoroutine(string url, float timeOut, object context, Action<bool, WWW, object> action, GameObject go)
		{
			_www = new WWW(url);
			
			float startTime = Time.realtimeSinceStartup;
			
			while (!_www.isDone)
			{
				if (timeOut > 0)
				{
					float duration = Time.realtimeSinceStartup - startTime;
					// A timeout of 0 or less disables this check. On timeout the request is
					// disposed and the field cleared, which sends control to the failure branch.
					if (duration > timeOut)
					{
						_www.Dispose();
						_www = null;
						break;
					}
				}
				
				yield return null;
			}

			if (null != _www)
			{
				// Success means WWW reported no error, and the action gets the WWW before the
				// field is cleared.
				bool success = (null == _www.error);
				
				if (null != action)
					action(success, _www, context);
				
				_www = null;
			}
			else
			{
				if (null != action)
					action(false, null, context);
			}

			// destroy proxy
			
			GameObject.Destroy(go);
		}
		
		public static void BeginDownload(string url, float timeOut, object context = null, Action<bool, WWW, object> action = null)
		{
			// A call made while a download is pending is ignored, and its action never runs.
			if (null == _www)
			{
				GameObject go = new GameObject("[Toolbox.Download.Proxy]");
				MonoBehaviour mb = go.AddComponent<Coroutines.Surrogate>();
				mb.StartCoroutine(DownloadCoroutine(url, timeOut, context, action, go));
			}
		}
		
		public static IEnumerator WaitForDownloadToFinish()
		{
			while (null != _www)
			{
				yield return null;
			}
		}
	}
}
