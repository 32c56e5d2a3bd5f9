using UnityEngine;

/// <summary>
/// Static bridge to the KuaiYong Java class.
/// </summary>
public class KuaiYongGameSDK
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.kuaiyong.KuaiYongGameSDK";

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

    public static void loginout()
    {
        callSdkApi("loginout");
    }

    public static void exitSDK()
    {
        callSdkApi("exitSDK");
    }

    /// <summary>
    /// Role data; type is 1 create role, 2 level up, 3 enter server.
    /// </summary>
    public static void submitExtendData(string roleId, string roleName, string roleLevel, string diamond, string vipLevel, string unionName, string serverName, string serverId, int type)
    {
        callSdkApi("submitExtendData", roleId, roleName, roleLevel, diamond, vipLevel, unionName, serverName, serverId, type);
    }
}
