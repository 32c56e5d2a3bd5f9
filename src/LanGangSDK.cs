/*
 * Wraps the LanGang Java class. The void methods go through callSdkApi, which logs the name and
 * calls the static Java method with the arguments in order. The getters call typed static methods
 * and return their results. The object holds no state: each call makes and disposes its own
 * AndroidJavaClass, and nothing is cached, so each read asks the Java side again.
 */
using UnityEngine;

/// <summary>
/// Bridge to the LanGang Java class, reached through GetInstance().
/// </summary>
public class LanGangSDK
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.langang.LanGangSDK";
    private static LanGangSDK instance;

    /// <summary>
    /// Made on the first call; every later call gets the same object.
    /// </summary>
    public static LanGangSDK GetInstance()
    {
        if (instance == null)
        {
            instance = new LanGangSDK();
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
    /// True once the SDK has logged the user out.
    /// </summary>
    public bool isLoginOut
    {
        // Unlike the other getters it writes no log line, and it is asked anew each time it is
        // read.
        get
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                return jc.CallStatic<bool>("isLoginOut");
            }
        }
    }

    public string GetUID()
    {
        log("Unity3D GetUID calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            // The uid, token and user name each come straight from the Java side on every call.
            return jc.CallStatic<string>("GetUID");
        }
    }

    public string GetToken()
    {
        log("Unity3D GetToken calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("GetToken");
        }
    }

    public string GetUserName()
    {
        log("Unity3D GetUserName calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("GetUserName");
        }
    }

    /// <summary>
    /// Appended to the custom channel id to find the channel's area.
    /// </summary>
    public string GetChannelCode()
    {
        log("Unity3D GetChannelCode calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("GetChannelCode");
        }
    }

    public void CreateRole(int serverId, string serverName, string roleId, string roleName)
    {
        // serverId goes as an int and the other values as strings, in this order, which must match
        // the Java method's parameters.
        callSdkApi("CreateRole", serverId, serverName, roleId, roleName);
    }

    public void EnterGame(int serverId, string serverName, string roleId, string roleName, string roleLevel, string vipLevel, string unionName, string diamond)
    {
        callSdkApi("EnterGame", serverId, serverName, roleId, roleName, roleLevel, vipLevel, unionName, diamond);
    }

    public void Logout()
    {
        callSdkApi("Logout");
    }

    public void exitSDK()
    {
        callSdkApi("exitSDK");
    }
}
