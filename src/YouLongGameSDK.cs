/*
 * Forwards the exit call and role reports to static methods of one Android Java class, logging
 * each call first; nothing comes back.
 */
using UnityEngine;

/// <summary>
/// Static bridge to the YouLong Java class.
/// </summary>
public class YouLongGameSDK
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.youlong.YouLongGameSDK";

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

    public static void exitSDK()
    {
        callSdkApi("exitSDK");
    }

    public static void submitExtendData(string roleId, string roleName, string serverId)
    {
        // The three strings go across as separate Java arguments, in this order.
        callSdkApi("submitExtendData", roleId, roleName, serverId);
    }
}
