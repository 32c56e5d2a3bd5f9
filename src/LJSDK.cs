using UnityEngine;

/// <summary>
/// Bridge to the LJ Java class, reached through Instance.
/// </summary>
public class LJSDK
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.lj.LJSDK";
    private static LJSDK instance;

    public static LJSDK Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LJSDK();
            }
            return instance;
        }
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

    public void Logout(string customParams)
    {
        callSdkApi("Logout", customParams);
    }

    public void exit()
    {
        callSdkApi("exit");
    }

    public void releaseResource()
    {
        callSdkApi("releaseResource");
    }

    /// <summary>
    /// Role data for the event id ("createRole", "enterServer", "levelUp").
    /// </summary>
    public void setExtData(string id, string roleId, string roleName, int roleLevel, int zoneId, string zoneName, int balance, int vip, string partyName)
    {
        callSdkApi("setExtData", id, roleId, roleName, roleLevel, zoneId, zoneName, balance, vip, partyName);
    }

    /// <summary>
    /// The sub-channel label, looked up in PlayerPool's channel table.
    /// </summary>
    public string getChannelLabel()
    {
        log("Unity3D getChannelLabel calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getChannelLabel");
        }
    }
}
