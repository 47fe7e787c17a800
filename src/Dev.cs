using System.Diagnostics;
using UnityEngine;

public static class Dev
{
	/// <summary>
	/// Removed unless ASSERT is defined. On failure it logs an error and pauses the editor.
	/// </summary>
	[Conditional("ASSERT")] private static void _Assert(bool condition, string message)
	{
		if(!condition)
		{
			UnityEngine.Debug.LogError(FormatLogString("Dev.Assert: " + message));
			UnityEngine.Debug.Break();
		}
	}

	private static string FormatLogString(object s)
	{
		// Prefixes the frame number, for example "[120] message".
		return string.Format("[{0}] {1}", UnityEngine.Time.frameCount, s);
	}

	/// <summary>
	/// Logs text to the unity console (for debug builds only)
	/// </summary>
	[Conditional("LOG")] public static void Log(object s, params object[] p)
    {
		// Only string messages go through string.Format; other objects log as they are and p is
		// ignored. Literal braces in a string must be doubled even with no p.
		if (s is string) {
			s = string.Format(s as string, p);
		}

		UnityEngine.Debug.Log(FormatLogString(s));
	}
	
	/// <summary>
	/// Logs text as a warning to the unity console (for debug builds only)
	/// </summary>
	[Conditional("LOG")] public static void LogWarning(object s, params object[] p)
    {
		if (s is string) {
			s = string.Format(s as string, p);
		}

		UnityEngine.Debug.LogWarning(FormatLogString(s));
	}
	
	/// <summary>
	/// Logs text as an error to the unity console (for debug builds only)
	/// </summary>
	[Conditional("LOG")] public static void LogError(object s, params object[] p)
    {
		if (s is string) {
			s = string.Format(s as string, p);
		}

		UnityEngine.Debug.LogError(FormatLogString(s));	
	}

	[Conditional("ASSERT")] public static void Assert(bool b)
    {
	}
	
	[Conditional("ASSERT")] public static void Assert(bool b, string s, params object[] p)
    {
		s = string.Format(s, p);
	}

	[Conditional("ASSERT")] public static void Assert(object o)
    {
	}
	
	[Conditional("ASSERT")] public static void Assert(object o, string s, params object[] p)
    {
		s = string.Format(s, p);
	}
}
