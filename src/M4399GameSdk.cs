/*
 * Forwards logout, exit and role data by name to static methods of the 4399 Java class, making a
 * new AndroidJavaClass for each call.
 */
using UnityEngine;

/// <summary>
/// Static bridge to the 4399 Java class.
/// </summary>
public class M4399GameSdk
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.m4399.M4399GameSdk";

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

    public static void logout()
    {
        callSdkApi("logout");
    }

    public static void exitSDK()
    {
        callSdkApi("exitSDK");
    }

    public static void submitExtendData(string dataType, string serverId)
    {
        // Both strings are passed unchanged, data type first, then server id.
        callSdkApi("submitExtendData", dataType, serverId);
    }
}
