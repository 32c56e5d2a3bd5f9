/*
 * Checks the channel logins whose replies carry fields of their own. Each step sets
 * AccountControl.Channel and empties the value it will assert, so a non-empty or changed value
 * afterwards proves that login wrote it: KuaiYong's uid, the DraviTra Facebook token, and CyreVo's
 * SDK calls, code and account id. The Ucube test then follows three binding cases and the account
 * that the start panel enters.
 */
using UnityEngine;
using Xunit;

public class ChannelLoginTests : LoginTest
{
    [Fact]
    public void ChannelRepliesWithTheirOwnFieldsAreReadIntoTheirSdks()
    {
        StartAtLogin();
        int server = Accounts.currentServerId;

        AccountControl.Channel = ChannelType.Android_KuaiYong;
        Run(Accounts.LoginKuaiYong("ky-user", server));
        Assert.Equal("ky-user", KuaiYongConfig.uid);

        AccountControl.Channel = ChannelType.Android_DraviTraFB;
        AccountControl.muguafbtoken = string.Empty;
        Run(Accounts.LoginDraviTraFaceBook("fb-user", server));
        Assert.False(Accounts.isBdingDraviTraFB);
        Assert.NotEmpty(AccountControl.muguafbtoken);

        // CyreVo logs in without connecting; the code it is given deletes the account
        AccountControl.Channel = ChannelType.App_Store;
        Accounts.code = string.Empty;
        Run(Accounts.LoginCyreVo("cy-user", "cy-token", server, "mac", "android", false));
        Assert.True(Called("com.aly.ltjd.cyrevo.CyreVoSDK", "SetUserName"));
        Assert.True(Called("com.aly.ltjd.cyrevo.CyreVoSDK", "SetUserId"));
        Assert.NotEmpty(Accounts.code);
        // The account id before deletion; logging the same CyreVo user in again must give a
        // different one.
        uint deleted = AccountControl.udid;
        Run(Accounts.DelAccount());
        Until(() => !Accounts.IsRelogining && Panel<LoginPanel>(Config.LoginPanel) != null);
        Run(Accounts.LoginCyreVo("cy-user", "cy-token", server, "mac", "android", false));
        Assert.NotEqual(deleted, AccountControl.udid);
    }

    [Fact]
    public void UcubeBindsTheLoggedInAccountAndThenLogsIntoIt()
    {
        AccountControl.Channel = ChannelType.Android_Ucube;
        RussConfig.CurUserId = string.Empty;
        StartAtLogin();
        int server = Accounts.currentServerId;
        string user = "ucube-user-" + SystemInfo.deviceUniqueIdentifier;
        Run(Accounts.Regist("lea", "pw"));
        uint lea = AccountControl.udid;

        // The three codes cover: this user bound while lea is the logged-in account, the same user
        // once max is registered, and another user with udid 0, meaning no account.
        Expect(Accounts.BindingUcube(user, server), 7101);
        Run(Accounts.Regist("max", "pw"));
        Expect(Accounts.BindingUcube(user, server), 7103);
        AccountControl.udid = 0;
        Expect(Accounts.BindingUcube("uc-2", server), 7104);

        // Ucube's login from the start panel logs into the account it is bound to
        Panel<StartPanel>(Config.StartPanel).OnEnterGame();
        Until(() => Panel<CreateRolePanel>(Config.CreateRolePanel) != null);
        // The start panel enters lea's account, the one bound first, not max's.
        Assert.Equal(lea, AccountControl.udid);
        Assert.Equal(new[] { (int)ChannelType.Android_Ucube }, Accounts.BdingChannel);
    }
}
