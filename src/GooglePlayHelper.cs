/*
 * Holds static Google Play sign-in state; ShowGooglePlayPopup only clears AndroidUtils.fromBoot.
 */
using Dravevia;

public static class GooglePlayHelper
{
    public static bool fromPopupSignIn;
    public static bool signInError;
    public static string signInErrorStr = string.Empty;

    public static void ShowGooglePlayPopup()
    {
        AndroidUtils.fromBoot = false;
    }
}
