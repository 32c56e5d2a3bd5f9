/*
 * Forwards login and logout to static methods of one Android Java class, logging each call; no
 * result comes back here.
 */
using UnityEngine;

/// <summary>
/// Static bridge to the Ucube Java class (Russian area).
/// </summary>
public class UcubeSdk
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.ucube.UcubeSdk";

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

    public static void login()
    {
        // The Java method names are capitalized, unlike this C# method.
        callSdkApi("Login");
    }

    public static void LoginOut()
    {
        callSdkApi("Logout");
    }
}
