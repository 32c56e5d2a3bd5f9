/*
 * Forwards each call by name to a static method of the Kugou Java class, passing the arguments in
 * the order given.
 */
using UnityEngine;

/// <summary>
/// Static bridge to the Kugou Java class.
/// </summary>
public class KugouSdk
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.kugou.KugouSdk";

    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        // A new AndroidJavaClass is made for every call and disposed by the using block once the
        // call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    private static void log(string msg)
    {
        Debug.Log(msg);
    }

    public static void destroyFloatButton()
    {
        callSdkApi("destroyFloatButton");
    }

    public static void exitSDK(string roleName, int roleLevel)
    {
        // The role name and level are passed as they are, name first.
        callSdkApi("exitSDK", roleName, roleLevel);
    }

    /// <summary>
    /// id is the event name ("enterServer", "levelUp").
    /// </summary>
    public static void submitExtendData(string id, string roleName, int roleLevel)
    {
        callSdkApi("submitExtendData", id, roleName, roleLevel);
    }
}
