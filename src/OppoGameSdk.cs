/*
 * Static wrapper around the Java class named in SDK_JAVA_CLASS; each public call forwards its
 * arguments to a Java static method by name. It also holds session state. OnGetUserInfo, called
 * from OppoCallbackMessage, stores ssoid and token and derives OppoConfig.logined from the token.
 */
using UnityEngine;

public class OppoGameSdk
{
    private const string appKey = "YOUR_OPPO_APP_KEY";
    private const string appSecret = "YOUR_OPPO_APP_SECRET";
    private const string SDK_JAVA_CLASS = "com.game.u3d.nearme.OppoGameSdk";
    private const string appId = "YOUR_OPPO_APP_ID";
    public static string token = string.Empty;
    public static string ssoid = string.Empty;
    private static string nickName = string.Empty;

    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        // The literal here names the same class as SDK_JAVA_CLASS; a new AndroidJavaClass is
        // created and disposed per call.
        using (AndroidJavaClass androidClass = new AndroidJavaClass("com.game.u3d.nearme.OppoGameSdk"))
            androidClass.CallStatic(apiName, args);
    }

    private static void log(string msg)
    {
        Debug.Log(msg);
    }

    public static void initSDK()
    {
        log("call initSDK....");
        // appKey and appSecret are sent in this order as the two arguments.
        OppoGameSdk.callSdkApi("initSDK", appKey, appSecret);
    }

    public static void login()
    {
        OppoGameSdk.callSdkApi("login");
    }

    public static string getNikename()
    {
        return OppoGameSdk.nickName;
    }

    public static void getUserInfo()
    {
        OppoGameSdk.callSdkApi("getUserInfo");
    }

    public static void OnGetUserInfo(string uSsoid, string uToken)
    {
        OppoGameSdk.token = uToken;
        OppoGameSdk.ssoid = uSsoid;
        // A null or empty token counts as logged out, e.g. OnGetUserInfo("", "") sets logined to
        // false; the panel is refreshed in both cases.
        if (!string.IsNullOrEmpty(OppoGameSdk.token))
            OppoConfig.logined = true;
        else
            OppoConfig.logined = false;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public static void pay(int moneyAmount, string productName, string productId, string backUrl, string appName, string userName, string userId, string appExt)
    {
        // The eight values are boxed and sent in exactly this order, so the Java method's
        // parameters must match it.
        OppoGameSdk.callSdkApi("pay", (object)moneyAmount, (object)productName, (object)productId, (object)backUrl, (object)appName, (object)userName, (object)userId, (object)appExt);
    }

    public static void SwitchAccount()
    {
        OppoGameSdk.callSdkApi("SwitchAccount");
    }

    public static void submitExtendData(string serverName, string name, string level)
    {
        // appId is prepended, so the Java method receives four strings.
        OppoGameSdk.callSdkApi("submitExtendData", appId, serverName, name, level);
    }

    public static void exit()
    {
        OppoGameSdk.callSdkApi("exit");
    }

    public static void showSprite()
    {
        OppoGameSdk.callSdkApi("showSprite");
    }

    public static void dissmissSprite()
    {
        OppoGameSdk.callSdkApi("dissmissSprite");
    }

    public static void showGameCenter()
    {
        OppoGameSdk.callSdkApi("showGameCenter");
    }
}
