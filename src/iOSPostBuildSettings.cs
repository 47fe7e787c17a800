/*
 * Serializable settings only, with field defaults editable on the asset: build flags, bundle
 * version, localizations, extra plist strings, URL scheme options and native message settings,
 * with nested serializable classes for the last two groups.
 */
using System;
using UnityEngine;

/// <summary>
/// Payload that stores any configured options for Xcode projects after native build completion.
/// </summary>
public class iOSPostBuildSettings : ScriptableObject
{
	[Serializable]
	public class NativeMessages
	{
		/// <summary>
		/// Off by default; target and message hold default names.
		/// </summary>
		public bool   addCode = false;
		public string target  = "NativeMessageHandler";
		public string message = "HandleMessage";
	}

	[Serializable]
	public class CustomPListString
	{
		/// <summary>
		/// One extra plist entry with a string key and string value.
		/// </summary>
		public string key;
		public string val;
	}

	public bool   asteriskDevelopmentBuild = true;
	public bool   setBundleVersion         = true;
	public string bundleShortVersion;

	public string[] localizations;
	public CustomPListString[] customPListStrings;

	public string   urlScheme;
	/// <summary>
	/// Default whitelist entries, kept as given.
	/// </summary>
	public string[] urlSchemesToWhitelist =
		new[] { "ppcw", "occw", "wbws", "wbpc", "wbsd", "wbjs", "wbcw", "wbmj", "wbst", "celebritynuggets" };

	public NativeMessages nativeMessages;
}
