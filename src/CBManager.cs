/*
 * Picks and starts the Chartboost backend for the scene. Awake publishes the component as a static
 * instance. Start removes any EditorCB on the GameObject, selects the Amazon or Google Android
 * config, and adds an AndroidCB or, when that config is disabled, a DummyCB, then calls Init on
 * it. The chosen system and config are exposed statically, and CBSystem's helpers read
 * config.debugLogging.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Chartboost manager.
/// </summary>

public class CBManager : MonoBehaviour
{
    #region config

    [Serializable]
    public class Config
    {
        public bool disabled = false;

        public string appId;
        public string appSignature;
        public bool debugLogging = true;
        public override string ToString()
        {
            return string.Format("[CBManager.Config: {0} \"{1}\" \"{2}\"]", disabled, appId, appSignature);
        }
    }
    #endregion


    #region member

    private static CBManager _instance;
    private static CBSystem _system;
    public CBManager.Config editor;
    public CBManager.Config iOS;
    public CBManager.Config android_google;
    public CBManager.Config android_amazon;
    #endregion


    #region properties
    public static CBManager instance
    {
        get { return _instance; }
    }

    public static CBSystem system
    {
        get { return _system; }
    }

    /// <summary>
    /// Null exactly when the selected config was disabled, which is also when system is a DummyCB.
    /// </summary>
    public static CBManager.Config config
    {
        get;
        private set;
    }
    #endregion


    #region MonoBehaviour

    void Awake()
    {
        _instance = this;
    }

    IEnumerator Start()
    {
        // select
        string appId = null;
        string appSignature = null;

        GameObject.Destroy(GetComponent<EditorCB>());

        if (AndroidUtils.isAmazonBuild)
        {
            config = android_amazon;
        }
        else
        {
            config = android_google;
        }

        if (config.disabled)
        {
            // A disabled config leaves appId and appSignature null; they still reach Init, which
            // DummyCB ignores.
            config = null;
            _system = gameObject.AddComponent<DummyCB>();
        }
        else
        {
            _system = gameObject.AddComponent<AndroidCB>();
            appId = config.appId;
            appSignature = config.appSignature;
        }

        // init
        _system.Init(appId, appSignature);

        yield return null;
    }

    #endregion
}
