// Stand-in helper for the SDK stand-ins: runs an SDK's answer on a later frame, as a native SDK does.
using System;
using System.Collections;
using UnityEngine;

internal class SdkLater : MonoBehaviour
{
	static SdkLater runner;

	internal static void Run(Action answer)
	{
		if (runner == null)
		{
			runner = new GameObject("[SDK stand-ins]").AddComponent<SdkLater>();
			DontDestroyOnLoad(runner.gameObject);
		}
		runner.StartCoroutine(Next(answer));
	}

	static IEnumerator Next(Action answer)
	{
		yield return null;
		answer();
	}
}
