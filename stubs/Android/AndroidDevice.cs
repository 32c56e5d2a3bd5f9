// Stand-in for the Android Java side of the channel SDKs (sign-in, billing, sharing) and the
// permission requests. Each SDK's Java class answers the game as the real one does: a Unity message
// to its callback object by name, which arrives on a later frame. Init answers inited, login answers
// a token made from the device id (or failed when told to), logout answers logged out, and every
// payment answers not paid; only a test's own call may set paid. The analytics SDK's device id is
// made from the device id too.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// The device's Java side: Install registers what each SDK's Java class does when the game calls it.
/// </summary>
public static class AndroidDevice
{
    /// <summary>Payments answer paid; only a test's own call sets it.</summary>
    public static bool paid;

    /// <summary>The Huawei, Oppo, 360 and Russian SDK logins answer failed or cancelled: a test's own
    /// call sets it, or the setting SDK_LOGIN_FAILS=1 in the environment.</summary>
    public static bool loginFails;

    /// <summary>The permissions the user refuses when asked.</summary>
    public static readonly HashSet<string> refused = new HashSet<string>();

    static readonly HashSet<string> granted = new HashSet<string>();

    public static void Install()
    {
        paid = false;
        loginFails = Environment.GetEnvironmentVariable("SDK_LOGIN_FAILS") == "1";
        refused.Clear();
        granted.Clear();
        Huawei();
        Oppo();
        P360();
        Baidu();
        AnZhi();
        Mzw();
        AiPai();
        IappPay();
        Russian();
        Permissions();
        Returns("com.aly.ltjd.unicloud.UniCloud", "getDeviceId", () => Token("unicloud"));
        Returns("com.unity3d.player.UnityPlayer", "currentActivity", () => new AndroidJavaObject("com.unity3d.player.UnityPlayer.currentActivity"));
    }

    static void Huawei()
    {
        const string sdk = "com.aly.ltjd.huawei.HuaweiGameSDK";
        Action<string, Func<object[], string>> on = (method, answer) => On(sdk, method, () => "HuaweiCallbackMessage", "OnHuaweiGameSdkCallback", answer);
        on("initSDK", a => Message("InitSDK", 1, string.Empty));
        on("login", a => loginFails ? Message("Login", 0, string.Empty) : Message("Login", 1, Json("accesstoken", Token("huawei"), "username", Token("huawei-user"))));
        on("logout", a => Message("Logout", 0, string.Empty));
        on("pay", a => Message("Pay", paid ? 0 : -1, string.Empty));
        on("exitSDK", a => Message("ExitSDK", -702, "exit"));
    }

    // Oppo's answers carry their fields beside the type and code
    static void Oppo()
    {
        const string sdk = "com.game.u3d.nearme.OppoGameSdk";
        Action<string, Func<object[], string>> on = (method, answer) => On(sdk, method, () => "OppoCallbackMessage", "OnOppoGameSdkCallback", answer);
        on("login", a => Json("callbackType", "Login", "code", loginFails ? 0 : 1).ToJson());
        on("getUserInfo", a => Json("callbackType", "GetUserInfo", "code", 1, "ssoid", Token("oppo-user"), "token", Token("oppo")).ToJson());
        on("SwitchAccount", a => Json("callbackType", "UserLoginOut", "code", 1).ToJson());
        on("pay", a => Json("callbackType", "Pay", "code", paid ? 1 : -1).ToJson());
    }

    static void P360()
    {
        const string sdk = "cn.p360.gamesdk.unity3d.P360GameSdk";
        Action<string, Func<object[], string>> on = (method, answer) => On(sdk, method, () => "P360CallbackMessage", "OnP360GameSdkCallback", answer);
        on("login", a => Json("callbackType", "Login", "code", loginFails ? -1 : 1).ToJson());
        on("SwitchAccount", a => Json("callbackType", "SwitchAccount", "code", 1).ToJson());
        on("pay", a => Json("callbackType", "Pay", "code", paid ? 0 : 1, "msg", paid ? "Paid." : "Payment failed.").ToJson());
        on("exitSDK", a => Json("callbackType", "ExitSDK", "code", 2).ToJson());
        Returns(sdk, "getAccessToken", () => Token("360"));
        Returns(sdk, "getSid", () => Token("360-user"));
        Returns(sdk, "getNikename", () => Token("360-user"));
    }

    static void Baidu()
    {
        const string sdk = "cn.baidu.gamesdk.unity3d.BDGameSdk";
        Action<string, Func<object[], string>> on = (method, answer) => On(sdk, method, () => "BDCallbackMessage", "OnGameSdkCallback", answer);
        on("initSDK", a => Message("InitSDK", 0, "inited"));
        on("login", a => Message("Login", 0, "logined"));
        on("exitSDK", a => Message("Logout", 0, "logged out"));
        on("pay", a => Message("Pay", paid ? 0 : -31, paid ? "paid" : "not paid"));
        Returns(sdk, "getLoginUid", () => Token("bd-user"));
        Returns(sdk, "getLoginAccessToken", () => Token("bd"));
    }

    static void AnZhi()
    {
        const string sdk = "com.briredor.ltjd.anzhi.AnZhiSDK";
        Action<string, Func<object[], string>> on = (method, answer) => On(sdk, method, () => "AnZhiCallbackController", "OnGameSdkCallback", answer);
        on("initSDK", a => Message("InitSDK", 1, string.Empty));
        on("login", a => Message("Login", 0, Token("anzhi")));
        on("loginout", a => Message("Logout", 0, string.Empty));
        on("SwitchAccount", a => Message("Logout", 0, string.Empty));
        on("pay", a => Message("Pay", paid ? 1 : 0, string.Empty));
        on("exit", a => Message("ExitSDK", 0, "exit"));
        Returns(sdk, "getSid", () => Token("anzhi-user"));
        Returns(sdk, "getSessionId", () => Token("anzhi"));
        Returns(sdk, "getNikename", () => Token("anzhi-user"));
    }

    static void Mzw()
    {
        const string sdk = "com.aly.ltjd.mzw.MzwGameSdk";
        Action<string, Func<object[], string>> on = (method, answer) => On(sdk, method, () => "MzwCallbackMessage", "OnMzwGameSdkCallback", answer);
        on("initSDK", a => Message("InitSDK", 1, string.Empty));
        on("login", a => Message("Login", 1, Token("mzw")));
        on("logout", a => Message("Logout", 0, string.Empty));
        on("pay", a => Message("Pay", paid ? 0 : -1, string.Empty));
        on("exitSDK", a => Message("ExitSDK", -702, "exit"));
    }

    // AiPai's answers name no callback object in the game; its user comes back from the getters
    static void AiPai()
    {
        const string sdk = "com.briredor.ltjd.aipai.AiPaiSDK";
        Returns(sdk, "getSid", () => Token("aipai-user"));
        Returns(sdk, "getSessionId", () => Token("aipai"));
        Returns(sdk, "getNikename", () => Token("aipai-user"));
    }

    static void IappPay()
    {
        On("com.iapppay.ipaysdk.IappPaySdk", "order", () => "ApayCallbacnMessage", "orderBack", a => paid ? "0" : "1");
    }

    // Facebook, VK, Ucube and Google Play answer RussCallbackMessage, naming themselves in
    // "RussChannel"; on the MilaNor channels Facebook answers MilaNorCallbackMessage
    static void Russian()
    {
        const string fb = "cn.gamesdk.unity3d.FBGameSdk", vk = "cn.gamesdk.unity3d.VKGameSdk";
        const string ucube = "com.aly.ltjd.ucube.UcubeSdk", play = "cn.gamesdk.unity3d.InAppSdk";
        foreach (var sdk in new[] { (fb, 1, "fb"), (vk, 2, "vk"), (ucube, 3, "ucube") })
        {
            string name = sdk.Item1, user = sdk.Item3;
            int channel = sdk.Item2;
            Func<string> to = () => GameObject.Find("MilaNorCallbackMessage") != null ? "MilaNorCallbackMessage" : "RussCallbackMessage";
            Action<string, Func<object[], string>> on = (method, answer) => On(name, method, to, "OnGameSdkCallback", answer);
            on("initSDK", a => Russ(channel, "InitSDK", 0, string.Empty));
            on("Login", a => loginFails ? Russ(channel, "Login", 1, string.Empty) : Russ(channel, "Login", 0, Token(user + "-user")));
            on("Logout", a => Russ(channel, "Logout", 0, string.Empty));
            on("SharePicture", a => Russ(channel, "SharePicture", 0, string.Empty));
            Returns(name, name == vk ? "GetUserId" : "getUserId", () => Token(user + "-user"));
            Returns(name, "getfbUserid", () => Token(user + "-user"));
            Returns(name, "getLoginAccessToken", () => Token(user));
            Returns(name, "GetUUID", () => SystemInfo.deviceUniqueIdentifier);
        }
        On(play, "Init", () => "RussCallbackMessage", "OnGameSdkCallback", a => Russ(4, "InitSDK", 0, string.Empty));
        On(play, "Pay", PlayReceiver, "OnGameSdkCallback", a => PlayPay(paid ? Purchase((string)a[0], (string)a[1]) : null));
    }

    // Google Play answers the store bridge the build has: SJSdk takes the purchase as a JSON string,
    // DraviTra's callback object as it is, the Russian channels' as channel 4
    static string PlayReceiver()
    {
        if (GameObject.Find("SJSdk") != null) return "SJSdk";
        return GameObject.Find("DraviTraCallbackController") != null ? "DraviTraCallbackController" : "RussCallbackMessage";
    }

    static string PlayPay(JsonData purchase)
    {
        int code = purchase != null ? 0 : 1;
        if (PlayReceiver() == "SJSdk") return Message("Pay", code, purchase != null ? purchase.ToJson() : string.Empty);
        if (PlayReceiver() == "DraviTraCallbackController") return Message("Pay", code, purchase ?? new JsonData(string.Empty));
        return Russ(4, "Pay", code, purchase ?? new JsonData(string.Empty));
    }

    // A Google Play purchase of the product for the order, signed with its hash
    static JsonData Purchase(string productId, string orderId)
    {
        string purchase = Json("productId", productId, "orderId", orderId, "purchaseState", 0).ToJson();
        string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(purchase)));
        return Json("purchase", purchase, "signature", signature, "orderId", orderId, "store", "GooglePlay", "price", string.Empty);
    }

    // Asking for a permission the user hasn't granted shows the request; the answer is 0 when granted
    static void Permissions()
    {
        AndroidJavaObject.Answer("cn.gamesdk.unity3d.PermissionRequestSDK", "CheckPermission", a =>
        {
            string permission = (string)a[0];
            if (granted.Contains(permission)) return true;
            if (!refused.Contains(permission)) granted.Add(permission);
            AndroidJavaObject.UnitySendMessage("CheckPermission", "OnRequestPermission",
                Json("permission", permission, "grantResult", refused.Contains(permission) ? -1 : 0).ToJson());
            return false;
        });
    }

    /// <summary>What the SDK makes of the device's user: a token or user id from the device id.</summary>
    static string Token(string sdk)
    {
        return sdk + "-" + SystemInfo.deviceUniqueIdentifier;
    }

    static string Message(string type, int code, object data)
    {
        return Json("callbackType", type, "code", code, "data", data).ToJson();
    }

    static string Russ(int channel, string type, int code, object data)
    {
        return Json("RussChannel", channel, "callbackType", type, "code", code, "data", data).ToJson();
    }

    static JsonData Json(params object[] keysAndValues)
    {
        JsonData json = new JsonData();
        for (int i = 0; i < keysAndValues.Length; i += 2)
        {
            object value = keysAndValues[i + 1];
            json[(string)keysAndValues[i]] = value as JsonData ?? new JsonData(value);
        }
        return json;
    }

    /// <summary>Calling the method of the Java class sends its answer to the callback object.</summary>
    static void On(string javaClass, string method, Func<string> receiver, string callback, Func<object[], string> answer)
    {
        AndroidJavaObject.Answer(javaClass, method, args =>
        {
            AndroidJavaObject.UnitySendMessage(receiver(), callback, answer(args));
            return null;
        });
    }

    static void Returns(string javaClass, string method, Func<object> value)
    {
        AndroidJavaObject.Answer(javaClass, method, args => value());
    }
}
