using UnityEngine;

/// <summary>
/// Static bridge to the EFun Java class.
/// </summary>
public class EFunGameSdk
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.efun.EFunGameSdk";

    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    private static void log(string msg)
    {
        Debug.Log(msg);
    }

    /// <summary>
    /// Tracks a level event by its number (1 to 4 for levels 5, 9, 12, 15).
    /// </summary>
    public static void Android_TrackingEvent(int eventId)
    {
        callSdkApi("Android_TrackingEvent", eventId);
    }
}
