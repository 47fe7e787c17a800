/*
 * Keeps at most one scheduled local notification. CreateNew cancels the previous one, schedules
 * another through the Android plugin and stores its ID in a static field, where 0 means none is
 * pending.
 */
using UnityEngine;
using Common;

public class LocalNotifications : MonoBehaviour
{
    private static int notificationID; 

    private static LocalNotifications m_Instance = null;
    public static LocalNotifications instance { get { return m_Instance; } }

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
    }

    public void RegisterForNotifications()
    {
    }

    public void CreateNew(int secondsFromNow, string alertText)
    {
        // kindly make sure all other ones cancelled first
        CancelAll();
        
        // Both text arguments receive alertText.
        notificationID = Prime31.EtceteraAndroid.scheduleNotification(secondsFromNow, "WBPC", alertText, alertText, "extradata");
    }

    public void CancelAll()
    {
        if (notificationID != 0)
        {
            Prime31.EtceteraAndroid.cancelNotification(notificationID);
            notificationID = 0;
        }
    }
}
