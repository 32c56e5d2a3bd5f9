using UnityEngine;
using Xunit;

public class ChannelLoginTests : LoginTest
{
    const string Huawei = "com.aly.ltjd.huawei.HuaweiGameSDK";

    [Fact]
    public void HuaweiTokenLoginEntersTheGameAsLoginDoes()
    {
        AccountControl.Channel = ChannelType.Android_Huawei;
        StartAtLogin();
        HuaweiConfig.inited = false;
        Run(Accounts.ObtainHuaweiFloatKey());
        Assert.True(HuaweiConfig.inited);
        Assert.Equal("buoy" + (int)ChannelType.Android_Huawei, HuaweiConfig.floatKey);

        Run(Accounts.LoginHuawei("hw-token", Accounts.currentServerId));
        Until(() => Panel<CreateRolePanel>(Config.CreateRolePanel) != null);
        Panel<CreateRolePanel>(Config.CreateRolePanel).roleName.value = "kim";
        Panel<CreateRolePanel>(Config.CreateRolePanel).OnCreateClick();
        Until(() => CurrentPlayer != null);
        Player first = CurrentPlayer;
        Assert.Equal("kim", first.name);
        Assert.Contains(AndroidJavaObject.CallsTo(Huawei), c => c.method == "submitExtendData" && ((string)c.args[0]).Contains("\"gameRole\":\"kim\""));

        // the same token is the same account, whose role loads at once
        uint account = AccountControl.udid;
        Run(Accounts.LoginHuawei("hw-token", Accounts.currentServerId));
        Until(() => CurrentPlayer != first && CurrentPlayer != null);
        Assert.Equal(account, AccountControl.udid);
        Assert.Equal("kim", CurrentPlayer.name);
    }

    [Fact]
    public void ChannelRepliesWithTheirOwnFieldsAreReadIntoTheirSdks()
    {
        StartAtLogin();
        int server = Accounts.currentServerId;

        AccountControl.Channel = ChannelType.Android_360;
        Run(Accounts.Login360("qh-user", server));
        Assert.Contains(AndroidJavaObject.CallsTo("cn.p360.gamesdk.unity3d.P360GameSdk"),
            c => c.method == "setQihooUserInfo" && (string)c.args[0] == "qh-user");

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
        StartAtLogin();
        int server = Accounts.currentServerId;
        Run(Accounts.Regist("lea", "pw"));
        uint lea = AccountControl.udid;

        Expect(Accounts.BindingUcube("uc-1", server), 7101);
        Run(Accounts.LoginUcube("uc-1", server));
        Assert.Equal(lea, AccountControl.udid);
        Assert.Equal(new[] { (int)ChannelType.Android_Ucube }, Accounts.BdingChannel);

        Run(Accounts.Regist("max", "pw"));
        Expect(Accounts.BindingUcube("uc-1", server), 7103);
        AccountControl.udid = 0;
        Expect(Accounts.BindingUcube("uc-2", server), 7104);
    }
}
