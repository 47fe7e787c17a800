/*
 * Runs one WWW download at a time on a coroutine and reports its text or error through a static
 * event; callers can poll progress or yield on WaitForDownloadToComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("Shared/Downloader")]
public class Downloader : MonoBehaviour
{
	public static event Action<bool,string> onDownloadFinished;

	static Downloader m_Instance = null;
	WWW m_WWW = null;

	public static Downloader instance {
		get { return m_Instance; }
	}

	void Awake()
	{
		// The most recently awakened Downloader becomes the shared instance.
		m_Instance = this;
	}

	void OnDestroy()
	{
		m_Instance = null;
	}

	public bool isDownloading {
		get { return m_WWW != null; }
	}

	public float progress {
		get { return (m_WWW == null ? 0.0f : m_WWW.progress); }
	}

	void Start()
	{
	}
	
	IEnumerator DownloadCoroutine(string url)
	{
		m_WWW = new WWW(url);

		yield return m_WWW;

		if (onDownloadFinished != null) {
			if (m_WWW.error == null) {
				onDownloadFinished(true, m_WWW.text);
			} else {
				onDownloadFinished(false, m_WWW.error);
			}
		}

		// m_WWW is cleared only after listeners run, so isDownloading is still true inside the
		// callback.
		m_WWW.Dispose();
		m_WWW = null;
	}

	public bool Download(string url)
	{
		if (m_WWW == null) {
			StartCoroutine(DownloadCoroutine(url));
			return true;
		}
		
		return false;
	}
	
	public IEnumerator WaitForDownloadToComplete()
	{
		while ((m_WWW != null)) {
			yield return null;
		}
	}
}
