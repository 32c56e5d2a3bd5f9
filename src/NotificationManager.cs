using UnityEngine;

/// <summary>
/// The device's local notifications, through the game's Java notification class.
/// </summary>
public class NotificationManager
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.notification.LocalNotification";

    private static NotificationManager instance;

    public static NotificationManager GetInstance()
    {
        if (instance == null)
        {
            instance = new NotificationManager();
        }
        return instance;
    }

    /// <summary>
    /// The daily reminders.
    /// </summary>
    public void StartNotification()
    {
        callSdkApi("startNotification");
    }

    /// <summary>
    /// A reminder after the game is left.
    /// </summary>
    public void StartOnceNotification()
    {
        callSdkApi("startOnceNotification");
    }

    private static void callSdkApi(string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }
}
