/*
 * Forwards calls by name to static methods of one Android Java class, logging each call first;
 * setUserInfo sends the role id and name.
 */
using UnityEngine;

/// <summary>
/// Static bridge to the YunOS Java class.
/// </summary>
public class YunOsSDK
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.yunos.YunOsSDK";

    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        // The class handle is disposed after each call, so no Java handle is kept between calls.
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    private static void log(string msg)
    {
        Debug.Log(msg);
    }

    public static void setUserInfo(string roleId, string roleName)
    {
        callSdkApi("setUserInfo", roleId, roleName);
    }
}
