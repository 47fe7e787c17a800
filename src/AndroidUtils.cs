/*
 * Holds static build and platform settings; getLowSpecKindle always reports false.
 */
using System.Security.Cryptography;

using Prime31;

using UnityEngine;

public static class AndroidUtils
{
	public static bool isAmazonBuild = false;
	public static bool fromLBorAchievements = false;
	public static bool fbInitForLowSpecKindle = false;
	public static string bundleid = "com.valterix.wbsd";
	public static string licenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	public static bool fromBoot = true;

	public static bool getLowSpecKindle()
	{
        return false;
	}
}
