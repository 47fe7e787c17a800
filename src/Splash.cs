using UnityEngine;

/// <summary>
/// The splash screen that covers loading. It survives the load of Main, whose Example destroys it
/// once everything is built.
/// </summary>
public class Splash : MonoBehaviour
{
    private static Splash _instance = null;
    public static Splash instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
