/*
 * Wraps the AppsFlyer plugin for event tracking and receipt validation. Awake publishes the static
 * Instance and creates a reusable dictionary. Init must run before anything else, because
 * ValidateReceipt and both TrackRichEvent overloads do nothing until IsInitialised is set. Only
 * the google credentials are read: key feeds init and Key, and id feeds setAppID. The params
 * overload turns alternating name/value arguments into the shared dictionary and hands it to the
 * dictionary overload, which sends it on.
 */
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0414

namespace Common
{
    public class AF : MonoBehaviour
    {
        [System.Serializable]
        private class Credentials
        {
            public string key = string.Empty;
            [Tooltip("App store id (iOS) / Package name (Android)")]
            public string id = string.Empty;
        }

        [SerializeField]
        private AF.Credentials iOS;

        [SerializeField]
        private AF.Credentials amazon;

        [SerializeField]
        private AF.Credentials google;

        /// <summary>
        /// Reused by every tracking call and cleared before each fill, so its contents only
        /// describe the current event.
        /// </summary>
        private Dictionary<string, string> dic;

        //--------------------
        // ACCESSORS
        //--------------------

        public static AF Instance { get; private set; }
        public bool IsInitialised { get; private set; }
        public string Key { get { return google.key; } }

        //--------------------
        // UNITY
        //--------------------

        private void Awake()
        {
            Instance = this;
            this.dic = new Dictionary<string, string>();

            this.IsInitialised = false;
        }

        //--------------------
        // INIT AF METHODS
        //--------------------

        public void Init(bool isDebug, bool isSandbox)
        {
            // isSandbox is accepted but not passed to the plugin.
            AppsFlyer.init(google.key);
            AppsFlyer.setAppID(google.id);
            AppsFlyer.setIsDebug(isDebug);

            IsInitialised = true;
        }

        public void ValidateReceipt(string purchaseData, string signature, string price, string currency)
        {
            if (IsInitialised)
            {
                AppsFlyer.validateReceipt(Key, purchaseData, signature, price, currency, null);
            }
        }

        //--------------------
        // PUBLIC METHODS
        //--------------------

        public void TrackRichEvent(string name, Dictionary<string, string> parameters)
        {
            if (IsInitialised)
            {
                // A null dictionary is swapped for the empty shared one, so trackRichEvent never
                // receives null.
                if (parameters == null)
                {
                    this.dic.Clear();
                    parameters = this.dic;
                }

                AppsFlyer.trackRichEvent(name, parameters);
            }
        }

        public void TrackRichEvent(string name, params object[] parameters)
        {
            if (IsInitialised)
            {
                // Pairs are counted by integer division, so an odd trailing argument is dropped:
                // five arguments give count 2 and use indices 0 to 3.
                int count = parameters == null ? 0 : parameters.Length / 2;
                if (count == 0)
                {
                    // With no complete pair, the event is still sent, with an empty dictionary.
                    this.dic.Clear();
                    TrackRichEvent(name, this.dic);
                }
                else
                {
                    this.dic.Clear();
                    for (int n = 0; n < count; n += 1)
                    {
                        object from = parameters[(n * 2)];
                        object to = parameters[(n * 2) + 1];
                        // A name that is not a string becomes a null key and Add throws; a
                        // repeated name also throws, and a null value throws at ToString.
                        this.dic.Add(from as string, to.ToString());
                    }

                    TrackRichEvent(name, this.dic);
                }
            }
        }

        //--------------------
        // UTILITIES
        //--------------------

        [Conditional("UNITY_EDITOR")]
        [Conditional("DEVELOPMENT_BUILD")]
        private void DumpDic(Dictionary<string, string> dic)
        {
            // Because of the Conditional attributes, calls to DumpDic are dropped unless
            // UNITY_EDITOR or DEVELOPMENT_BUILD is defined.
            Prime31.Utils.logObject(dic);
        }
    }
}
