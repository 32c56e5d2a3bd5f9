/*
 * Calls static methods of one Android Java class through AndroidJavaClass. The setters and Logout
 * go through callSdkApi, which logs the method name and passes the arguments on as given. GetUID
 * makes the call itself because it needs a string back. Each call opens a new class handle and
 * disposes it when done.
 */
using UnityEngine;

/// <summary>
/// Bridge to the CyreVo Java class, reached through GetInstance().
/// </summary>
public class CyreVoSDK
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.cyrevo.CyreVoSDK";
    private static CyreVoSDK instance;

    public static CyreVoSDK GetInstance()
    {
        if (instance == null)
        {
            instance = new CyreVoSDK();
        }
        return instance;
    }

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
    /// The SDK's user id, sent as user_id with the login.
    /// </summary>
    public string GetUID()
    {
        log("Unity3D GetUID calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("GetUID");
        }
    }

    public void SetUserId(string userId)
    {
        // params wraps userId into a one-element argument array; Logout's call passes an empty
        // one.
        callSdkApi("SetUserId", userId);
    }

    public void SetUserName(string userName)
    {
        callSdkApi("SetUserName", userName);
    }

    public void Logout()
    {
        callSdkApi("Logout");
    }
}
