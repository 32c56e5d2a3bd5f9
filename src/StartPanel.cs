using System.Collections;
using UnityEngine;

/// <summary>
/// The first panel: the chosen server, entering the game with the logged-in account, and the
/// way to the login panel. On a build whose channel SDK logs the player in (Huawei, Oppo, 360,
/// Facebook, VK, Ucube), entering asks the SDK, and its recorded login logs into the login server.
/// </summary>
public class StartPanel : BasePanel
{
    public UILabel label_Server;

    /// <summary>
    /// The player asked to enter through the SDK; its recorded login starts one login server login.
    /// </summary>
    private bool sdkAsked = false;

    /// <summary>
    /// What the channel's SDK needs before its login; Huawei's login takes the float key.
    /// </summary>
    public override IEnumerator Init()
    {
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Huawei:
                yield return StartCoroutine(AccountControl.GetInstance().ObtainHuaweiFloatKey());
                HuaweiSdk.initSDK();
                break;
            case ChannelType.Android_Oppo: OppoGameSdk.initSDK(); break;
            case ChannelType.Android_360: P360GameSdk.initSDK(); break;
            case ChannelType.Android_FaceBook: case ChannelType.Android_VK: case ChannelType.Android_Ucube: RussSdk.initSDK(); break;
        }
    }

    public override void Refresh()
    {
        ServerInfo server = AccountControl.GetInstance().GetCurServerInfo();
        label_Server.text = server != null ? server.Logicname : string.Empty;
        if (sdkAsked && SdkLogined() == true)
        {
            sdkAsked = false;
            AccountControl.GetInstance().StartCoroutine(LoginSdkAccount(AccountControl.GetInstance().currentServerId));
        }
    }

    public void ShowLogin()
    {
        if (SdkLogined() == null)
        {
            PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false);
        }
    }

    /// <summary>
    /// Enters the game on the chosen server with the account that logged in without connecting,
    /// or, on a channel SDK's build, with the SDK's login, asked for first if there is none.
    /// </summary>
    public void OnEnterGame()
    {
        bool? sdkLogined = SdkLogined();
        if (sdkLogined != null)
        {
            sdkAsked = true;
            if (sdkLogined == true)
            {
                Refresh();
            }
            else
            {
                SdkLogin();
            }
        }
        else if (AccountControl.GetInstance().uri == null)
        {
            ShowLogin();
        }
        else if (!GameClientNet.NetManager.GetInstance().Connected)
        {
            StartCoroutine(AccountControl.GetInstance().LoginLoginServer());
        }
    }

    /// <summary>
    /// Whether the channel's SDK has recorded its login; null on a build that logs in with an account.
    /// </summary>
    static bool? SdkLogined()
    {
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Huawei: return HuaweiConfig.logined;
            case ChannelType.Android_Oppo: return OppoConfig.logined;
            case ChannelType.Android_360: return P360Config.logined;
            case ChannelType.Android_FaceBook: case ChannelType.Android_VK: case ChannelType.Android_Ucube: return !string.IsNullOrEmpty(RussConfig.CurUserId);
        }
        return null;
    }

    static void SdkLogin()
    {
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Huawei: HuaweiSdk.login(); break;
            case ChannelType.Android_Oppo: OppoGameSdk.login(); break;
            case ChannelType.Android_360: P360GameSdk.login(); break;
            case ChannelType.Android_Ucube: UcubeSdk.login(); break;
            default: RussSdk.login(); break;
        }
    }

    /// <summary>
    /// Logs into the login server with the channel's method and the user or token its SDK recorded.
    /// </summary>
    static IEnumerator LoginSdkAccount(int logicid)
    {
        AccountControl account = AccountControl.GetInstance();
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Huawei: return account.LoginHuawei(HuaweiConfig.token, logicid);
            case ChannelType.Android_Oppo: return account.LoginOppo(OppoGameSdk.ssoid, OppoGameSdk.token, logicid);
            case ChannelType.Android_360: return account.Login360(P360GameSdk.getAccessToken(), logicid);
            case ChannelType.Android_FaceBook: return account.LoginFaceBook(RussConfig.CurUserId, logicid);
            case ChannelType.Android_VK: return account.LoginVK(RussConfig.CurUserId, logicid);
            default: return account.LoginUcube(RussConfig.CurUserId, logicid);
        }
    }
}
