using UnityEngine;

/// <summary>
/// Static bridge to the Vivo Java class.
/// </summary>
public class VivoGameSdk
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.vivo.VivoGameSdk";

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

    public static void SwitchAccount()
    {
        callSdkApi("SwitchAccount");
    }

    /// <summary>
    /// id is the event name ("createRole", "levelUp").
    /// </summary>
    public static void submitExtendData(string id, string roleLevel, string serverId, string roleName, string serverName)
    {
        callSdkApi("submitExtendData", id, roleLevel, serverId, roleName, serverName);
    }
}
