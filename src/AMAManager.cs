/*
 * Chooses the ad backend once at startup. Awake publishes this component as the static instance.
 * The Start coroutine then removes any EditorAMA component and adds a DummyAMA when the google
 * settings are disabled, or otherwise an AndroidAMA that is given those settings. It then calls
 * Init on the chosen component. That component is exposed through the static system accessor,
 * which stays null until Start has run.
 */
using System.Collections;
//
using UnityEngine;

#pragma warning disable 0414

public class AMAManager : MonoBehaviour
{
    //--------------------
    // INSTANCE
    //--------------------

    private static AMAManager _instance;
    private static AMASystem _system;

    //--------------------
    // PUBLIC VARS
    //--------------------

    public Settings editor;
    public Settings iOS;
    public Settings google;
    public Settings amazon;

    //--------------------
    // ACCESSORS
    //--------------------

    public static AMAManager instance
    {
        get { return _instance; }
    }

    public static AMASystem system
    {
        get { return _system; }
    }

    //--------------------
    // UNITY
    //--------------------

    void Awake()
    {
        _instance = this;
    }

    IEnumerator Start()
    {
        // Only the google entry is read here; the editor, iOS and amazon entries are not consulted
        // by Start.
        Settings settings = google;
        Destroy(GetComponent<EditorAMA>());

        //---

        if (settings.disabled)
        {
            _system = gameObject.AddComponent<DummyAMA>();
        }
        else
        {
            _system = gameObject.AddComponent<AndroidAMA>();

            // AddComponent runs the new component's Awake at once, so settings are not yet set
            // during Awake, but they are set before Init.
            _system.settings = settings;
        }

        _system.Init();

        yield return null;
    }

    //--------------------
    // DATA STRUCT.
    //--------------------

    [System.Serializable]
    public class Settings
    {
        public bool disabled;
        public string key;
        public bool infoLogging = true;
        public bool amazonLogging;
        public bool testAds = true;
        public bool locationEnabled;

        public override string ToString()
        {
            // infoLogging and amazonLogging are left out of this text.
            return string.Format("[AMAManager.Settings: {0} \"{1}\" {2} {3}]", disabled, key, testAds, locationEnabled);
        }
    }
}
