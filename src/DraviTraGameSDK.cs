using UnityEngine;

/// <summary>
/// Static bridge to the DraviTra (America area) event reporting Java class.
/// </summary>
public class DraviTraGameSDK
{
    private const string SDK_JAVA_CLASS = "com.aly.ltjd.dravitra.DraviTraGameSDK";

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
    /// Reports a game event by name; the numbers go to Java positionally, unused ones as 0.
    /// </summary>
    public static void submitExtendData(string eventName, int playerLevel, int playerExp, int id, int fightPower, int level, int type, int extra)
    {
        callSdkApi("submitExtendData", eventName, playerLevel, playerExp, id, fightPower, level, type, extra);
    }

    /// <summary>
    /// Sends a Facebook event, e.g. type 3 with the level reached.
    /// </summary>
    public static void toSendFBEventsList(int type, int value)
    {
        callSdkApi("toSendFBEventsList", type, value);
    }
}
