using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The channel SDKs' bridges and callbacks, answered by the Android Java-side stand-in.</summary>
public class ChannelTests : GameTest
{
    /// <summary>
    /// The tip expected after a payment whose answer is not a success.
    /// </summary>
    const string NotPaidTip = "The payment was not completed.";

    /// <summary>
    /// Feeds the expected tokens and user ids, such as "huawei-" plus this id, so the assertions
    /// follow whatever device runs the tests.
    /// </summary>
    static string Device { get { return SystemInfo.deviceUniqueIdentifier; } }

    void StartOn(ChannelType channel)
    {
        // The channel must be set before the start, because the start panel and the SDK set-up run
        // under it.
        AccountControl.Channel = channel;
        StartAtLogin();
    }

    /// <summary>Runs the channel's token login, or enters from the start panel through the channel's
    /// SDK, and creates the role: the player is in the game.</summary>
    void IntoGame(IEnumerator login = null)
    {
        // A channel's token login runs as a coroutine on Accounts; without one, the start panel's
        // enter goes through the channel's SDK.
        if (login != null) Accounts.StartCoroutine(login);
        else Panel<StartPanel>(Config.StartPanel).OnEnterGame();
        Until(() => Panel<CreateRolePanel>(Config.CreateRolePanel) != null);
        Panel<CreateRolePanel>(Config.CreateRolePanel).roleName.value = "Captain";
        Panel<CreateRolePanel>(Config.CreateRolePanel).OnCreateClick();
        // Waiting for the player, not for the panel to close, ensures role creation is complete
        // before a test continues.
        Until(() => GameManager.GetInstance().GetPlayer() != null);
    }

    static void NotPaid(Action pay)
    {
        // The flag is set first and waited on until cleared, which marks the payment's answer as
        // handled before the tip is read.
        GameManager.IsChongZhi = true;
        pay();
        Until(() => !GameManager.IsChongZhi);
    }

    static void Leaves(Action exit)
    {
        exit();
        // The exit's answer is asynchronous, so only the quit flag shows that it arrived.
        Until(() => Application.isQuitting);
    }

    [Fact]
    public void HuaweiLogsInFromTheStartPanelLogsOutExitsAndLogsInAgainOnTheNextStart()
    {
        const string java = "com.aly.ltjd.huawei.HuaweiGameSDK";
        // Reset because these flags are static and could already be true from another test.
        HuaweiConfig.inited = HuaweiConfig.logined = false;
        StartOn(ChannelType.Android_Huawei);
        Until(() => HuaweiConfig.inited);
        // the SDK's own init answer marks it inited too
        HuaweiConfig.inited = false;
        HuaweiSdk.initSDK();
        Until(() => HuaweiConfig.inited);

        IntoGame();
        // The login call gets "buoy" followed by the channel's number, then the app id, cp id and
        // private key from HuaweiConfig, in that order.
        Assert.Equal(new object[] { "buoy" + (int)ChannelType.Android_Huawei, HuaweiConfig.appId, HuaweiConfig.cpId, HuaweiConfig.privateKey }, Args(java, "login"));
        Assert.Equal("huawei-" + Device, HuaweiConfig.token);
        // The role report's JSON (argument 0) carries the new role's name.
        Assert.Contains(AndroidJavaObject.CallsTo(java), c => c.method == "submitExtendData" && ((string)c.args[0]).Contains("\"gameRole\":\"Captain\""));
        // Kept to compare with the account the next start logs into.
        uint account = AccountControl.udid;

        HuaweiSdk.logout();
        Until(() => !HuaweiConfig.logined);
        BackAtStart();
        Assert.Equal(string.Empty, HuaweiConfig.token);
        Leaves(HuaweiSdk.exitSDK);

        // the next start on this device logs the same account in, whose role loads at once
        Engine.Reset();
        StartOn(ChannelType.Android_Huawei);
        Panel<StartPanel>(Config.StartPanel).OnEnterGame();
        Until(() => GameManager.GetInstance().GetPlayer() != null);
        Assert.Equal((account, "Captain"), (AccountControl.udid, GameManager.GetInstance().GetPlayer().name));
    }

    [Fact]
    public void OppoLoginAsksForTheUserAndSwitchingAccountLogsOut()
    {
        const string java = "com.game.u3d.nearme.OppoGameSdk";
        OppoConfig.logined = false;
        StartOn(ChannelType.Android_Oppo);

        // The Oppo SDK is initialised during the start, with two arguments.
        Assert.Equal(2, Args(java, "initSDK").Length);
        IntoGame();
        Assert.Equal("oppo-" + Device, OppoGameSdk.token);

        OppoGameSdk.SwitchAccount();
        Until(() => !OppoConfig.logined);
        BackAtStart();
    }

    [Fact]
    public void P360LogsInSwitchesAccountAndExits()
    {
        const string java = "cn.p360.gamesdk.unity3d.P360GameSdk";
        P360Config.logined = false;
        StartOn(ChannelType.Android_360);

        IntoGame();
        Assert.Equal("360-" + Device, Args(java, "setQihooUserInfo")[0]);

        // Set before the switch; the wait below ends when the switch's answer clears it, and the
        // SDK is then logged in again.
        P360StatusCode.IsSwitchAccount = true;
        P360GameSdk.SwitchAccount();
        Until(() => !P360StatusCode.IsSwitchAccount);
        BackAtStart();
        Assert.True(P360Config.logined);
        Leaves(P360GameSdk.exitSDK);
    }

    [Fact]
    public void CancelledSdkLoginStaysOnTheStartPanel()
    {
        OppoConfig.logined = false;
        AndroidDevice.loginFails = true;
        StartOn(ChannelType.Android_Oppo);

        Panel<StartPanel>(Config.StartPanel).OnEnterGame();
        Until(() => TipText == "Login was not completed.");
        // Two more frames give any late step a chance to run, so the checks below show the client
        // really stayed on the start panel.
        Engine.Frames(2);
        Assert.False(OppoConfig.logined);
        Assert.True(Panel<StartPanel>(Config.StartPanel).gameObject.activeSelf);
        Assert.Null(Panel<CreateRolePanel>(Config.CreateRolePanel));
    }

    [Fact]
    public void BaiduInitsLogsInPaysNotAndLogsOut()
    {
        const string java = "cn.baidu.gamesdk.unity3d.BDGameSdk";
        BDGameSdk.IsInitFinish = BDConfig.logined = false;
        StartAtLogin();
        // No channel of ChannelType is Baidu's, so the game makes no callback object for it.
        new GameObject("BDCallbackMessage").AddComponent<BDCallbackMessage>();

        BDGameSdk.initSDK(BDConfig.DebugMode, BDConfig.AppId, BDConfig.AppKey);
        Until(() => BDGameSdk.IsInitFinish);
        // The three config values given to initSDK reach the Java side unchanged and in order.
        Assert.Equal(new object[] { true, 0, "YOUR_APP_KEY" }, Args(java, "initSDK"));
        BDGameSdk.login();
        Until(() => BDConfig.logined);
        Assert.Contains(AndroidJavaObject.CallsTo(java), c => c.method == "showFloatView");
        IntoGame(Accounts.LoginBD(BDGameSdk.getSid(), Accounts.currentServerId));

        NotPaid(() => BDGameSdk.pay(false, "60 diamonds", 600L, 10, "order-7"));
        // The pay call's five arguments reach Java in the order given, the amount still a long.
        Assert.Equal(new object[] { false, "60 diamonds", 600L, 10, "order-7" }, Args(java, "pay"));
        Assert.Equal(NotPaidTip, TipText);

        BDGameSdk.exitSDK();
        Until(() => !BDConfig.logined);
        BackAtStart();
    }

    [Fact]
    public void AnZhiInitsLogsInLogsOutAndExits()
    {
        const string java = "com.briredor.ltjd.anzhi.AnZhiSDK";
        AnZhiConfig.inited = AnZhiConfig.logined = false;
        StartOn(ChannelType.Android_AnZhi);

        AnZhiGameSDK.initSDK();
        Until(() => AnZhiConfig.inited);
        // AnZhi's init passes two empty strings to Java.
        Assert.Equal(new object[] { "", "" }, Args(java, "initSDK"));
        AnZhiGameSDK.login();
        Until(() => AnZhiConfig.logined);
        Assert.Equal("anzhi-" + Device, AnZhiConfig.token);

        AnZhiGameSDK.loginout();
        // Logout is detected by the token being emptied.
        Until(() => AnZhiConfig.token == string.Empty);
        BackAtStart();
        Leaves(AnZhiGameSDK.exitSDK);
    }

    [Fact]
    public void MzwInitsLogsInAndExits()
    {
        MzwConfig.inited = MzwConfig.logined = false;
        StartOn(ChannelType.Android_Mzw);

        MzwSdk.initSDK();
        Until(() => MzwConfig.inited);
        MzwSdk.login();
        Until(() => MzwConfig.logined);
        Assert.Equal("mzw-" + Device, MzwConfig.token);
        // Mzw's token is used for the MoYouYou login.
        IntoGame(Accounts.LoginMoYouYou(MzwConfig.token, Accounts.currentServerId));

        Leaves(MzwSdk.exitSDK);
    }

    [Fact]
    public void AiPaiCallsItsJavaClassWithTheArgumentsItsJavaSideReads()
    {
        const string java = "com.briredor.ltjd.aipai.AiPaiSDK";
        AiPaiGameSDK.initSDK();
        Assert.Equal(new object[] { "", "" }, Args(java, "initSDK"));

        AiPaiGameSDK.pay("1", "6.00", "60 diamonds", "gems", "6.00", "1", "Atlantic", 60, 1, 7, "order-7");
        // The eleven pay arguments become one JSON string in argument order, with diamonds, level
        // and user id unquoted numbers and the rest strings.
        Assert.Equal("{\"productid\":\"1\",\"final_price\":\"6.00\",\"productName\":\"60 diamonds\",\"productDes\":\"gems\",\"price\":\"6.00\","
            + "\"serverid\":\"1\",\"serverName\":\"Atlantic\",\"getdiamond\":60,\"userlevel\":1,\"userId\":7,\"cpParam\":\"order-7\"}", Args(java, "pay")[0]);
    }

    [Fact]
    public void MilaNorFacebookLogsInAndOut()
    {
        StartOn(ChannelType.Android_Sj);

        MilaNorFaceBookSdk.initSDK();
        // The only sign of a successful init is this log line.
        Until(() => Debug.lines.Contains("FaceBook init success"));
        MilaNorFaceBookSdk.login();
        Until(() => Accounts.IsLoginSdk);
        IntoGame(Accounts.LoginFaceBookSJ(MilaNorFaceBookSdk.GetUserId(), Accounts.currentServerId));

        MilaNorFaceBookSdk.LoginOut();
        Until(() => !Accounts.IsLoginSdk);
        BackAtStart();
    }

    /// <summary>
    /// The three Russian channels share one flow; the user id is the SDK's prefix, "-user-", then
    /// the device id.
    /// </summary>
    [Theory]
    [InlineData(ChannelType.Android_FaceBook, "fb")]
    [InlineData(ChannelType.Android_VK, "vk")]
    [InlineData(ChannelType.Android_Ucube, "ucube")]
    public void RussianLoginEntersTheGameAndLogoutReturnsToStart(ChannelType channel, string sdk)
    {
        RussConfig.CurUserId = string.Empty;
        StartOn(channel);

        IntoGame();
        Assert.Equal(sdk + "-user-" + Device, RussConfig.CurUserId);
        // The server records the client's device id for the new account.
        Assert.Equal(UniCloud.DeviceId, server.DeviceOf(AccountControl.udid));

        // Ucube logs out through its own SDK; the other two through RussSdk.
        if (channel == ChannelType.Android_Ucube) UcubeSdk.LoginOut();
        else RussSdk.LoginOut();
        Until(() => !Accounts.IsLoginSdk);
        BackAtStart();
    }

    [Fact]
    public void RussianBindingAsksThenBindsOrIsClosed()
    {
        AccountControl.Channel = ChannelType.Android_RusChengYou;
        EnterGame("alice");

        // Facebook's sign-in, as the settings' binding starts it: asked, then bound
        GameManager.GetInstance().isBDingFB = true;
        FaceBookSdk.login();
        Until(() => Object.FindObjectOfType<RussBdingTip>() != null);
        // IsBangDing stays true while the question is open and is false again once the binding is
        // done.
        Assert.True(RussCallbackMessage.IsBangDing);
        Object.FindObjectOfType<RussBdingTip>().SureTo();
        Until(() => TipText == "Account bound.");
        Assert.Equal(new[] { (int)ChannelType.Android_FaceBook }, Accounts.BdingChannel);
        Assert.False(RussCallbackMessage.IsBangDing);

        // The same sign-in again enters the bound account: no question
        GameManager.GetInstance().isBDingFB = true;
        FaceBookSdk.login();
        Until(() => TipText == "This account is already bound.");
        Assert.Null(Object.FindObjectOfType<RussBdingTip>());

        // Ucube's sign-in from the game asks too; closing binds nothing
        UcubeSdk.login();
        Until(() => Object.FindObjectOfType<RussBdingTip>() != null);
        Object.FindObjectOfType<RussBdingTip>().OnClose();
        // One frame lets the closed tip's destruction happen before it is looked for.
        Engine.Frame();
        Assert.False(RussCallbackMessage.IsBangDing);
        Assert.Null(Object.FindObjectOfType<RussBdingTip>());
        Assert.Equal(new[] { (int)ChannelType.Android_FaceBook }, Accounts.BdingChannel);
    }

    [Fact]
    public void FailedOrUnaskedAnswersChangeNothing()
    {
        // Mzw starts logged in; after the answer below it is asserted logged out with a null
        // token. The other flags start false and must stay so.
        HuaweiConfig.logined = false;
        MzwConfig.logined = true;
        P360Config.logined = false;
        P360StatusCode.IsSwitchAccount = false;
        StartAtLogin();

        // Each answer goes straight to its callback object: logins with code 0 and empty data, a
        // SwitchAccount that was never started, and an ExitSDK with code 0.
        Answer<HuaweiCallbackMessage>("OnHuaweiGameSdkCallback", "{\"callbackType\":\"Login\",\"code\":0,\"data\":\"\"}");
        Answer<MzwCallbackMessage>("OnMzwGameSdkCallback", "{\"callbackType\":\"Login\",\"code\":0,\"data\":\"\"}");
        Answer<P360CallbackMessage>("OnP360GameSdkCallback", "{\"callbackType\":\"SwitchAccount\",\"code\":1}");
        Answer<P360CallbackMessage>("OnP360GameSdkCallback", "{\"callbackType\":\"ExitSDK\",\"code\":0}");
        Answer<OppoCallbackMessage>("OnOppoGameSdkCallback", "{\"callbackType\":\"Login\",\"code\":0}");
        // Two frames let the sent answers be handled before anything is checked.
        Engine.Frames(2);
        // Huawei's float key is refused to another channel's build
        HuaweiConfig.inited = HuaweiConfig.obtainKeyFail = false;
        Accounts.StartCoroutine(Accounts.ObtainHuaweiFloatKey());
        Until(() => HuaweiConfig.obtainKeyFail);

        Assert.False(HuaweiConfig.logined);
        Assert.False(HuaweiConfig.inited);
        Assert.False(MzwConfig.logined);
        Assert.Null(MzwConfig.token);
        Assert.False(P360Config.logined);
        Assert.False(Accounts.IsRelogining);
        Assert.False(Application.isQuitting);
        Assert.Equal("Login was not completed.", TipText);
    }

    static void Answer<T>(string method, string json) where T : MonoBehaviour
    {
        // UnitySendMessage finds its receiver by object name, so an object named after the
        // callback type is created if none exists.
        if (GameObject.Find(typeof(T).Name) == null) new GameObject(typeof(T).Name).AddComponent<T>();
        AndroidJavaObject.UnitySendMessage(typeof(T).Name, method, json);
    }

    [Fact]
    public void PermissionRequestWaitsForTheAnswersAndPassesOnlyWhenAllAreGranted()
    {
        const string storage = "android.permission.READ_EXTERNAL_STORAGE", audio = "android.permission.RECORD_AUDIO";
        StartGame();
        new GameObject("CheckPermission").AddComponent<CheckPermission>();

        string[] first = { storage, "android.permission.CAMERA" };
        GameManager.GetInstance().StartCoroutine(CheckPermission.RequestPermissionList(first));
        // Waits until both permissions have answers recorded.
        Until(() => CheckPermission.NeedPermissionList.Count == 2);
        Assert.True(CheckPermission.CheckPermissionList(first));

        AndroidDevice.refused.Add(audio);
        string[] second = { storage, audio };
        GameManager.GetInstance().StartCoroutine(CheckPermission.RequestPermissionList(second));
        Until(() => CheckPermission.NeedPermissionList.ContainsKey(audio));
        Assert.False(CheckPermission.CheckPermissionList(second));
        // Storage's entry, kept from its answers, is 0.
        Assert.Equal(0, CheckPermission.NeedPermissionList[storage]);
    }

    [Fact]
    public void DraviTraTipsCloseRefreshingThePanelOrStartTheFacebookBinding()
    {
        StartAtLogin();
        LoginPanel login = Panel<LoginPanel>(Config.LoginPanel);
        DraviTraTips tips = Tips();
        // One frame lets the tips set up their collider, whose width is then 3000.
        Engine.Frame();
        Assert.Equal(3000, tips.boxcollider.size.x);

        // Emptied so that a refilled label proves closing refreshed the login panel.
        login.label_Server.text = string.Empty;
        tips.ClosePanel();
        Engine.Frame();
        // A destroyed Unity object converts to false, so this checks that the tips are gone.
        Assert.False(tips);
        Assert.Equal(Accounts.GetCurServerInfo().Logicname, login.label_Server.text);

        tips = Tips();
        tips.OkToBding();
        Engine.Frame();
        Assert.False(tips);
        Assert.True(GameManager.GetInstance().isBdingTips);
        // The binding starts with a Bangding call on the FB SDK's Java class, the last call
        // recorded there.
        Assert.Equal("Bangding", AndroidJavaObject.CallsTo("cn.gamesdk.unity3d.FBGameSdk").Last().method);
    }

    static DraviTraTips Tips()
    {
        // A new instance each time, since each use destroys the previous one.
        return ((GameObject)Object.Instantiate(Resources.Load("Prefabs/UI/DraviTraTips"))).GetComponent<DraviTraTips>();
    }
}
