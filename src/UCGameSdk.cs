/*
 * Forwards calls by method name to static methods of one Android Java class, logging each call
 * before it is made.
 */
using UnityEngine;

/// <summary>
/// Static bridge to the UC Java class.
/// </summary>
public class UCGameSdk
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.uc.UCGameSdk";

    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        // Each call makes a fresh class handle, which the using block disposes; args go across in
        // the given order.
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    private static void log(string msg)
    {
        Debug.Log(msg);
    }

    public static void createFloatButton()
    {
        callSdkApi("createFloatButton");
    }

    public static void exitSDK()
    {
        callSdkApi("exitSDK");
    }

    /// <summary>
    /// dataStr is a JSON object, e.g. {"roleId":..,"roleName":..,"roleLevel":..,"zoneId":..,"zoneName":..}.
    /// </summary>
    public static void submitExtendData(string dataType, string dataStr)
    {
        // Both strings go across as two separate Java arguments.
        callSdkApi("submitExtendData", dataType, dataStr);
    }
}
