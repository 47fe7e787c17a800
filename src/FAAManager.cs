/*
 * Installs the ad and analytics backend at startup. Start removes any EditorFAA on the object and
 * picks the amazon or google config from the build flavour. It then adds a DummyFAA if that config
 * is disabled, or an AndroidFAA otherwise, and calls Init on it. The backend and config are
 * exposed through static properties.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using FAA;

public class FAAManager : MonoBehaviour
{
    static FAAManager   _instance;
    static FAASystem    _system;


    #region public Methods

    static public FAAManager instance        { get { return _instance; } }
    static public FAASystem  system          { get { return _system; } }

    #endregion


    [System.Serializable]
    public class Config
    {
        public bool     disabled    = false;
        public string   key;
        public Ads      ads;
        public bool     debugLogging    = true;
        public bool     analytics       = true;

        public override string ToString()
        {
            return string.Format("[FAAManager.Config {0} \"{1}\" {2} {3}]", disabled, key, ads, analytics);
        }
    }

    public static Config config
    {
        get;
        private set;
    }

    public Config editor;
    public Config iOS;
    [FormerlySerializedAs("android")]
    public Config google;
    public Config amazon;
    public Config wp8;


    void Awake()
    {
        _instance = this;
    }

    IEnumerator Start()
    {
        string  key         = null;
        Ads     ads         = Ads.None;
        bool    analytics   = true;

        Destroy (GetComponent<EditorFAA>());

        if (AndroidUtils.isAmazonBuild)
            config          = amazon;
        else
            config          = google;

        // A disabled config leaves config null and initialises the dummy with a null key, Ads.None
        // and analytics on.
        if(config.disabled)
        {
            config          = null;
            _system         = gameObject.AddComponent<DummyFAA>();
        }
        else
        {
            _system         = gameObject.AddComponent<AndroidFAA>();

            key             = config.key;
            ads             = config.ads;
            analytics       = config.analytics;
        }

        _system.Init(key, ads, analytics);

        yield return null;
    }
}
