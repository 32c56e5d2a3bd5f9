using UnityEngine;

/// <summary>
/// Static bridge to the VK Java class (Russian area).
/// </summary>
public class VkSdk
{
    private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.VKGameSdk";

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
    /// The VK user id; empty or null when not logged in.
    /// </summary>
    public static string GetUserId()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("GetUserId");
        }
    }

    public static void LoginOut()
    {
        callSdkApi("Logout");
    }

    public static void ShareApp(string title, string description)
    {
        callSdkApi("ShareApp", title, description);
    }

    public static void SharePicture(byte[] picture, string description, int id = 0)
    {
        callSdkApi("SharePicture", picture, description, id);
    }

    /// <summary>
    /// Asks Java for the friends to invite; the list comes back through the callback object.
    /// </summary>
    public static void GetInviteList()
    {
        callSdkApi("GetInviteList");
    }
}
