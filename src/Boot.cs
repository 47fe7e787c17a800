/*
 * Runs at startup: it shows a localized welcome toast and then, unless devSkipDownload is set,
 * starts the data download. It waits for the download to finish before loading the Main scene. The
 * download is flagged live when the bundle id contains "com.valterix", which holds for
 * AndroidUtils' initial value.
 */
using System.Collections;
using UnityEngine;

public class Boot : MonoBehaviour
{
    private static Boot _instance;
    public bool devSkipDownload;

    public static Boot instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        // Cleared so instance reads null once this component is destroyed.
        _instance = null;
    }

    IEnumerator Start()
    {
        ShowWelcomeToast();

        if (devSkipDownload)
        {

        }
        else
        {
            bool isLive = false;
            string bundleId = AndroidUtils.bundleid;
            isLive = bundleId.Contains("com.valterix") ? true : false;

            DataDownload.instance.BeginDownload(isLive);
            yield return StartCoroutine(DataDownload.instance.WaitUntilCompleted());
            yield return null;
        }

        Application.LoadLevel("Main");
    }

    private void ShowWelcomeToast()
    {
        string welcome = "Welcome";

        // Languages other than the six listed keep the English text.
        switch (Example.GetLanguageEnum())
        {
            case Example.lang.FRENCH:
                welcome = "Bienvenue";
                break;

            case Example.lang.GERMAN:
                welcome = "Willkommen";
                break;

            case Example.lang.ITALIAN:
                welcome = "Benvenuto";
                break;

            case Example.lang.PORTUGUESE:
                welcome = "Bem vindo";
                break;

            case Example.lang.RUSSIAN:
                welcome = "Добро пожаловать";
                break;

            case Example.lang.SPANISH:
                welcome = "Bienvenido";
                break;
        }

        Prime31.EtceteraAndroid.showToast(welcome, false);
    }
}
