/*
 * Forwards each string given to HandleMessage to all onMessage subscribers; instance holds the
 * most recently awakened component.
 */
using UnityEngine;

public class NativeMessageHandler : MonoBehaviour
{
    /// <summary>
    /// The empty default handler lets HandleMessage raise the event without a null check when
    /// nobody has subscribed.
    /// </summary>
    public static event System.Action<string> onMessage = delegate { };

    static NativeMessageHandler m_Instance;


    public static NativeMessageHandler instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    void HandleMessage(string message)
    {
        onMessage(message);
    }
}
