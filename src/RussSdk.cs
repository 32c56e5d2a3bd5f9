/*
 * Routes social actions (login, logout, share and invite) to the Facebook or the VK Java class
 * chosen by channel, and captures the screen for picture sharing. initSDK must run first, because
 * it selects SDK_JAVA_CLASS and every other native call uses that class name. Picture sharing is a
 * coroutine on GameManager: it waits for the end of the frame, grabs the full screen as PNG bytes
 * and passes them, with the description and an id, to the channel's SDK wrapper.
 */
using UnityEngine;
using System.Collections;

public class RussSdk
{
    /// <summary>
    /// initSDK sets it to the channel's Java class: VK on the VK channel, else Facebook.
    /// </summary>
    private static string SDK_JAVA_CLASS = string.Empty;
    private const string FB_JAVA_CLASS = "cn.gamesdk.unity3d.FBGameSdk";
    private const string VK_JAVA_CLASS = "cn.gamesdk.unity3d.VKGameSdk";
    
    public static bool IsInitFinish = false;

    public static void initSDK()
    {
        // Any channel other than Android_VK falls back to the Facebook class.
        SDK_JAVA_CLASS = AccountControl.Channel == ChannelType.Android_VK ? VK_JAVA_CLASS : FB_JAVA_CLASS;
        callSdkApi("initSDK");
    }

    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        // Needs initSDK to have run first; until then SDK_JAVA_CLASS is empty.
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
            return jc.CallStatic<string>("getLoginAccessToken");
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public static void LoginOut()
    {
        callSdkApi("Logout");
    }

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

    private static string GetPath
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Application.persistentDataPath + "/AssetBundle/";
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                return Application.persistentDataPath;
            }
            return Application.dataPath + "/StreamingAssets/AssetBundle/";
        }
    }

    public static void SharePicture(ChannelType channel, string description,int ID = 0)
    {
        // Only Android_FaceBook and Android_VK start a capture, and other channels do nothing;
        // these are the same two channels ShareManager.CanShare allows.
        switch (channel)
        {
            case ChannelType.Android_FaceBook:
                GameManager.GetInstance().StartCoroutine(GetCaptureFB(description, ID));
                break;
            case ChannelType.Android_VK:
                GameManager.GetInstance().StartCoroutine(GetCaptureVk(description, ID));
                break;
        }
    }

    public static void ShareApp()
    {
    }

    public static IEnumerator GetCaptureFB(string description, int ID = 0)
    {
        // ReadPixels has to read a finished frame, so the capture waits for the end of the frame.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Copies the whole screen, from the bottom-left origin, into an RGB24 texture without
        // alpha.
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
        byte[] imagebytes = tex.EncodeToPNG();
        tex.Compress(false);
        // The PNG bytes are a separate array, so the texture can be destroyed before the share
        // call.
        Object.Destroy(tex);
        FaceBookSdk.SharePicture(imagebytes, description, ID);
    }

    public static IEnumerator GetCaptureVk(string description, int id = 0)
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
        byte[] imagebytes = tex.EncodeToPNG();
        tex.Compress(false);
        Object.Destroy(tex);
       // The same capture as GetCaptureFB; only the receiving wrapper differs.
       VkSdk.SharePicture(imagebytes, description, id);
    }

    public static void ShareUrl()
    { }
}
