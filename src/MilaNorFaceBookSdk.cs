/*
 * A static wrapper that forwards init, login, logout, share and invite requests to the Java class
 * named in SDK_JAVA_CLASS through Unity's JNI bridge. Fire-and-forget requests go through
 * callSdkApi and return nothing; the Login, Logout and SharePicture names match the callbackType
 * values that MilaNorCallbackMessage dispatches. The getters call the Java class synchronously and
 * return its string.
 */
using UnityEngine;

public class MilaNorFaceBookSdk
{
    private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.FBGameSdk";

    public static bool IsInitFinish = false;

    public static void initSDK()
    {
        callSdkApi("initSDK");
    }

    /// <summary>
    /// Opens a JNI handle to the Java class for each call and disposes it at the end of the using
    /// block. The args are passed in order as the static method's parameters, so an empty params
    /// list calls a method that takes no arguments.
    /// </summary>
    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }

    public static void login()
    {
        callSdkApi("Login");
    }

    public static string getAccessToken()
    {
        log("Unity3D getAccessToken calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            // Blocks until the Java getter returns; the handle is disposed after the return value
            // has been read.
            return jc.CallStatic<string>("getLoginAccessToken");
        }
    }

    public static string getFBUserid()
    {
        return string.Empty;
    }

    /// <summary>
    /// 退出
    /// </summary>
    public static void LoginOut()
    {
        callSdkApi("Logout");
    }

    public static string GetUserId()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getUserId");
        }

    }

    public static string GetUUID()
    {

        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("GetUUID");
        }
    }
    /// <summary>
    /// 分享图片
    /// </summary>
    /// <param name="picture"></param>
    /// <param name="description"></param>
    public static void SharePicture(byte[] picture, string description)
    {
        // The byte array and the description become a two-element argument array, so the Java
        // SharePicture method receives them in this order.
        callSdkApi("SharePicture", picture, description);
    }

    /// <summary>
    /// 分享网页
    /// </summary>
    /// <param name="title"></param>
    /// <param name="description"></param>
    public static void ShareApp(string title, string description)
    {
        callSdkApi("ShareApp", title, description);
    }

    /// <summary>
    /// 邀请好友
    /// </summary>
    public static void Invite()
    {
        callSdkApi("Invite");
    }

    private static void log(string msg)
    {
        Debug.Log(msg);

    }
}
