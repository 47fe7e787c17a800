/*
 * Resolves named text data, preferring downloaded content and falling back to per-platform lists
 * in a bundled DataAsset. GetText asks DataDownload first when it exists and is valid, and only on
 * a null result picks the DataListAsset for the current platform. A null return means neither
 * source had the name. Awake publishes the component as a static instance.
 */
using UnityEngine;

/// <summary>
/// Data manager.
/// </summary>

public class Data : MonoBehaviour
{
    #region member

    private static Data _instance;
    public DataAsset dataAsset;
    #endregion


    #region properties

    public static Data instance
    {
        get { return _instance; }
    }
    #endregion


    #region internal

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Returns null when no DataDownload exists or it is not valid; the version has no bundled
    /// fallback.
    /// </summary>
    public string GetVersion()
    {
        string version = null;

        if (DataDownload.instance != null &&
            DataDownload.instance.isValid)
        {
            version = DataDownload.instance.GetVersion();
        }

        return version;
    }

    public string GetText(string name)
    {
        string text = null;
        if (DataDownload.instance != null &&
            DataDownload.instance.isValid)
        {
            text = DataDownload.instance.GetText(name);
            if (text == null)
            {
            }
        }

        if (text == null && dataAsset != null)
        {
            DataListAsset asset = null;
            switch (Toolbox.UnityPlatform.id)
            {
                case Toolbox.UnityPlatform.Id.UNITY_IPHONE:
                    asset = dataAsset.iOS;
                    break;
                case Toolbox.UnityPlatform.Id.UNITY_ANDROID:
                    asset = dataAsset.android;
                    break;
                case Toolbox.UnityPlatform.Id.UNITY_WP8:
                    asset = dataAsset.wp8;
                    break;
                case Toolbox.UnityPlatform.Id.UNITY_METRO:
                    asset = dataAsset.w8Store;
                    break;
                case Toolbox.UnityPlatform.Id.UNITY_STANDALONE_OSX:
                    // Standalone macOS and Windows fall back to the iOS list when their own is
                    // null; for example, on Windows with win unset, the name is looked up in
                    // dataAsset.iOS.
                    asset = dataAsset.osx == null ? dataAsset.iOS : dataAsset.osx;
                    break;
                case Toolbox.UnityPlatform.Id.UNITY_STANDALONE_WIN:
                    asset = dataAsset.win == null ? dataAsset.iOS : dataAsset.win;
                    break;
                case Toolbox.UnityPlatform.Id.UNKNOWN:
                // For an unknown platform asset stays null and no text is found.
                default:
                    break;
            }

            TextAsset textAsset = asset == null ? null : asset.GetTextAsset(name);
            if (null == textAsset)
            {
            }

            if (textAsset != null)
            {
                text = textAsset.text;
            }
        }
        return text;
    }

    public void UnloadDataAsset()
    {
        DataAsset unloaded = dataAsset;

        // Both references are cleared before unloading, so neither Data nor DataDownload keeps
        // pointing at the unloaded asset, and GetText then relies on downloaded data alone.
        dataAsset = null;
        if (DataDownload.instance) DataDownload.instance.dataAsset = null;

        if (unloaded != null)
            Resources.UnloadAsset(unloaded);
    }
    #endregion

}
