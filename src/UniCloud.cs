using UnityEngine;

/// <summary>
/// Static bridge to the UniCloud analytics Java class (Russian area).
/// </summary>
public class UniCloud
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.unicloud.UniCloud";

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
    /// The analytics device id, sent with the Russian login.
    /// </summary>
    public static string DeviceId
    {
        get
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                return jc.CallStatic<string>("getDeviceId");
            }
        }
    }

    /// <summary>
    /// The two numbers go to Java as given; callers pass 0.
    /// </summary>
    public static void trackRegistration(string accountId, string userName, int arg1 = 0, int arg2 = 0)
    {
        callSdkApi("trackRegistration", accountId, userName, arg1, arg2);
    }

    public static void trackRoleCreate(string accountId, string roleId, string serverId, int roleLevel, string roleName)
    {
        callSdkApi("trackRoleCreate", accountId, roleId, serverId, roleLevel, roleName);
    }

    public static void trackSignin(string accountId, string roleId, string serverId, int roleLevel)
    {
        callSdkApi("trackSignin", accountId, roleId, serverId, roleLevel);
    }

    public static void trackLogout()
    {
        callSdkApi("trackLogout");
    }
}
