/*
 * Loads a platform-specific key/value text bundle that is cached on disk and refreshed from a
 * remote bucket. Awake picks the bundle name and platform folder and parses any cached copy.
 * BeginDownload then runs a coroutine that first fetches a small version file and compares it with
 * the cached version; it fetches the full bundle only when the server copy is newer. Callers wait
 * on WaitUntilCompleted, after which GetText, GetVersion and GetVersionAsInt read the chosen
 * dictionary, which is either the fresh download or the cached copy as a fallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Toolbox;
using System.Text;
using System.Xml.Serialization;
using UnityEngine.UI;

public class DataDownload : MonoBehaviour
{
    /// <summary>
    /// Timeout handed to Download.BeginDownload for the version request; the bundle request uses
    /// dataTimeOutSeconds instead.
    /// </summary>
    public float versionTimeOutSeconds = 10.0f;
    public float dataTimeOutSeconds = 60.0f;
    
    /// <summary>
    /// Set by every Awake, so if two instances exist the later one wins.
    /// </summary>
    private static DataDownload _instance;
    public string                       testBucketUrl;
    public string                       liveBucketUrl;

    public DataAsset                    dataAsset;

    [System.Serializable]
    public class DevelopmentSettings
    {
        public bool noCachedData = false;
        public bool versionDownloadFail = false;
        public bool dataDownloadFail = false;
    }
    [Space(10)]
    public DevelopmentSettings          developmentSettings;


    Encoding                            _encoding   = Encoding.UTF8;

    /// <summary>
    /// Parsed contents of the on-disk cache file, kept only until the download coroutine finishes.
    /// </summary>
    Dictionary<string, string>          _cachedWadDic;
    /// <summary>
    /// Dictionary served to callers; it stays null until the coroutine picks a source, and remains
    /// null if there is no cache and the download fails.
    /// </summary>
    Dictionary<string, string>          _wadDic;
    bool                                _completed  = false;
    string                              _wadName;
    string                              _platform;
    string                              _cacheFilePath;


    #region public Methods

    public static DataDownload instance
    {
        get { return _instance; }
    }

    public bool isValid
    {
        get { return _wadDic != null; }
    }

    #endregion


    #region Overrides

    /// <summary>
    /// Must run before BeginDownload, because it sets the bundle name, platform folder and cache
    /// path that the coroutine uses.
    /// </summary>
    void Awake()
    {
        _instance = this;

        DontDestroyOnLoad(gameObject);

        switch (UnityPlatform.id)
        {
            case UnityPlatform.Id.UNITY_IPHONE:
                _wadName    = dataAsset.iOS.name;
                _platform   = "ios";
                break;
            case UnityPlatform.Id.UNITY_ANDROID:
                _wadName    = dataAsset.android.name;
                _platform   = "android";
                break;

            case UnityPlatform.Id.UNITY_WP8:
                _wadName    = dataAsset.wp8.name;
                _platform   = "wp8";
                break;
            // OSX and Windows builds fall back to the iOS bundle and folder when no dedicated
            // asset is assigned; the other platforms read their asset directly.
            case UnityPlatform.Id.UNITY_STANDALONE_OSX:
                _wadName    = dataAsset.osx != null ? dataAsset.osx.name : dataAsset.iOS.name;
                _platform   = dataAsset.osx != null ? "osx" : "ios";
                break;
            case UnityPlatform.Id.UNITY_STANDALONE_WIN:
                _wadName    = dataAsset.win != null ? dataAsset.win.name : dataAsset.iOS.name;
                _platform   = dataAsset.win != null ? "win" : "ios";
                break;
            case UnityPlatform.Id.UNITY_METRO:
                _wadName    = dataAsset.w8Store.name;
                _platform   = "w8";
                break;

            case UnityPlatform.Id.UNKNOWN:
            default:
                break;
        }

        _cacheFilePath  = string.Format("{0}/{1}", Application.persistentDataPath, _wadName);

        // A missing cache is not an error: _cachedWadDic stays null, and the cached version counts
        // as 0 in the comparison.
        bool fileExists = File.Exists(_cacheFilePath);

        if (fileExists)
        {
            string text = File.ReadAllText(_cacheFilePath, _encoding);
            _cachedWadDic = ParseWad(text);
        }
        
        // Trimmed because the URLs are inserted verbatim at the start of every request path.
        testBucketUrl = testBucketUrl.Trim();
        liveBucketUrl = liveBucketUrl.Trim();
    }

    #endregion

    public void BeginDownload(bool isLive)
    {
        StartCoroutine(DownloadCR(isLive));
    }

    /// <summary>
    /// Yields once per frame and finishes only after a DownloadCR run sets _completed, so it must
    /// be paired with BeginDownload.
    /// </summary>
    public IEnumerator WaitUntilCompleted()
    {
        while (!_completed)
            yield return null;
    }

    public string GetVersion()
    {
        if (_completed && isValid)
            return GetVersion(_wadDic);
        else
            return null;
    }

    public int GetVersionAsInt()
    {
        if (_completed && isValid)
            return GetVersionAsInt(_wadDic);
        else
            return 0;
    }

    /// <summary>
    /// Reads _wadDic directly without checking _completed, and returns null while nothing is loaded
    /// or when the key is absent.
    /// </summary>
    public string GetText(string name)
    {
        string result = null;

        if (_wadDic != null && _wadDic.ContainsKey(name))
        	result = _wadDic [name];

        return result;
    }

    
    #region Private Methods


        /// <summary>
        /// Runs the two-step refresh. Example: a cached version of 12 and a server version of 15
        /// downloads the bundle, while a server version of 12 or 9 keeps the cache. With no cache,
        /// any positive server version triggers a download.
        /// </summary>
        IEnumerator DownloadCR(bool isLive)
        {
            bool        wait = true;
            int         cachedDataVersion = 0;
            bool        downloadWad = false;
            
            if (_cachedWadDic != null)
            {
                cachedDataVersion  = GetVersionAsInt (_cachedWadDic);
            }

            // download version first
            string      url         = BuildUrl(_platform, _wadName, isLive, false);
            // The callback runs later and clears the captured local wait, which releases the
            // polling loop below; wait, downloadWad and cachedDataVersion are shared with this
            // closure.
            Download.BeginDownload (url, versionTimeOutSeconds, null, delegate (bool success, WWW www, object context)
            {
                if (success)
                {
                    int     serverDataVersion   = 0;
                    try
                    {
                        // A non-numeric reply is logged and treated as version 0, which never
                        // beats the cached version, so the cache is kept.
                        serverDataVersion       = int.Parse(www.text);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                        Debug.LogError (www.text);
                        serverDataVersion       = 0;
                    }

                    if (serverDataVersion > cachedDataVersion)
                        downloadWad             = true;
                    else
                        _wadDic                 = _cachedWadDic;
                }
                else
                {
                    // A failed version request also falls back to the cache, which may be null.
                    _wadDic                     = _cachedWadDic;
                }

                wait                            = false;
            });

            // wait until cached data version is checked
            while (wait)
                yield return null;

            if (downloadWad)
            {
                wait                            = true;

                url                             = BuildUrl(_platform, _wadName, isLive, true);
                Download.BeginDownload (url, dataTimeOutSeconds, null, delegate (bool success, WWW www, object context) 
                    {
                        // An empty reply counts as failure. Only a non-empty bundle is parsed and
                        // written to the cache file, so a failed download leaves the existing file
                        // untouched.
                        if (success && www.text.Length > 0)
                        {
                            string text = www.text;

                            _wadDic                     = ParseWad(text);

                            // update cache file
                            File.WriteAllText(_cacheFilePath, text, _encoding);
                        }
                        else
                        {
                            if (_cachedWadDic != null)
                            {
                                _wadDic                 = _cachedWadDic;
                            }
                        }
                        
                        wait                            = false;
                    });
                
                while (wait)
                    yield return null;
            }

            // _completed is set even when nothing loaded, so waiters always resume and isValid
            // tells whether data exists. The cache dictionary is then dropped, although _wadDic
            // may still refer to it.
            _completed                                  = true;
            _cachedWadDic                               = null;
        }
        
        private string BuildUrl(string platform, string name, bool isLive, bool isWad)
        {
            // Produces base/data/platform/name/live-or-test/file.txt, where file is the bundle
            // name or dv for the version file. The tick count in the query makes each URL
            // distinct, so an HTTP cache cannot return an older response.
            string      url             = string.Format("{0}/data/{1}/{2}/{3}/{4}.txt?dummy={5}", 
                                                        isLive ? liveBucketUrl : testBucketUrl, platform, name, isLive ? "live" : "test", isWad ? name : "dv", DateTime.Now.Ticks);

            return url;
        }

        private Dictionary<string, string> ParseWad(string wad)
        {
            Dictionary<string, string>      result       = TextWad.ParseWad(wad, null, null);

            return result;
        }

        private string GetVersion(Dictionary<string, string> dic)
        {
            string      result          = null;

            if (dic.ContainsKey("version"))
            {
                result                  = dic["version"];
            }

            return result;
        }
        
        /// <summary>
        /// TryParse leaves 0 on failure, so a missing or non-numeric version such as 7a reads as 0.
        /// </summary>
        private int GetVersionAsInt(Dictionary<string, string> dic)
        {
            int     result              = 0;

            string  version             = GetVersion(dic);
            
            if (version != null)
                int.TryParse(version, out result);
            
            return result;
        }

    #endregion

}
