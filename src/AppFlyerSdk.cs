using UnityEngine;

/// <summary>
/// Static bridge to the AppsFlyer tracking Java class (Russian area).
/// </summary>
public class AppFlyerSdk
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.appflyer.AppFlyerSdk";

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
    /// Reports a newly created role.
    /// </summary>
    public static void Resit_Player()
    {
        callSdkApi("Resit_Player");
    }
}
