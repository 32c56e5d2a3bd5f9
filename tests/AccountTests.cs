/*
 * Drives a logged-in client through account requests and checks both the player's state and the
 * login server's logging. The first test sends rename, team, icon, level-cap, function-shield and
 * military-rank requests, waits only on the last reply, then deletes the account and follows the
 * client back to the login panel and on to role creation. The second counts log lines and reply
 * codes for the login server's sex, area, point, password and deletion requests. The third
 * switches the channel type in turn and checks which Java class and method each role report and
 * each exit reaches.
 */
using System.Linq;
using GameClientNet;
using UnityEngine;
using Xunit;

public class AccountTests : LoginTest
{
    [Fact]
    public void PlayerRequestsChangeTheRoleAndDeletingItGoesBackToTheStart()
    {
        Player player = EnterGame("ike");
        // The detail panel comes from its prefab, and the rename prompt checked below is found
        // through it, so the label and the prompt asserted later belong to this one instance.
        PlayerDetail detail = (Object.Instantiate(Resources.Load("Prefabs/UI/PlayerDetail")) as GameObject).GetComponent<PlayerDetail>();
        ChangeNamePanel prompt = detail.ChangeNamePanel.GetComponent<ChangeNamePanel>();   // the detail's rename prompt
        // The server's cap of 70 and its open LocalRecharge shield are set before the requests, so
        // the replies carry these values into the player.
        server.LevelCap = 70;
        server.FunctionShields[(byte)FunctionShieldType.LocalRecharge] = (byte)FunctionShieldState.Open;
        // A ViewAndPK entry is planted so the key check below shows that the shield reply replaced
        // the player's dictionary instead of adding to it.
        player.functionShieldDic[FunctionShieldType.ViewAndPK] = new FunctionShieldInfo();
        // Rank 9 differs from the rank the server answers with, so the wait for 0 below ends only
        // once that reply has been handled.
        player.playerMilitaryRank = 9;

        PlayerAction action = PlayerAction.GetInstance();
        prompt.nameInput.value = "ike2";
        prompt.OnOkClick();
        action.SetTeam(2);
        action.ApplySavePlayerIcon(7);
        action.ApplyLvMax();
        action.ApplyFunctionShieldState();
        action.ApplyGetPlayerMilitaryRank();
        // Only the last request's reply is waited on; the assertions below rely on the earlier
        // requests, sent first, having been answered by then.
        Until(() => player.playerMilitaryRank == 0);

        // A single tuple checks the new name on the player and on the detail label, and that OK
        // closed the prompt.
        Assert.Equal(("ike2", "ike2", false), (player.name, detail.nameLabel.text, prompt.gameObject.activeSelf));
        Assert.Equal(2, (int)player.school);
        Assert.Equal(("icon7", 7), (player.icon, (int)player.iconId));
        Assert.Equal(70, player.MaxLv);
        Assert.Equal(new[] { FunctionShieldType.LocalRecharge }, player.functionShieldDic.Keys);
        Assert.True(Called("com.aly.ltjd.notification.LocalNotification", "startNotification"));

        // The announcement is set before the deletion, so the tip the client shows once it is back
        // at login is this exact text.
        server.Announcement = "Maintenance at noon.";
        action.DelAccount();
        // Both conditions are needed: the player is cleared before the relogin that follows the
        // deletion has finished.
        Until(() => CurrentPlayer == null && !Accounts.IsRelogining);
        Until(() => TipText == "Maintenance at noon.");
        Assert.True(Panel<LoginPanel>(Config.LoginPanel).gameObject.activeSelf);
        // After the deletion the game connection is closed, while the downloaded config string is
        // kept.
        Assert.False(NetManager.GetInstance().Connected);
        Assert.NotEmpty(Config.ConfigString);
        // the role is gone: the account creates one again
        Run(Accounts.Login("ike", "pw", Accounts.currentServerId, true));
        // The create-role panel opening proves the account has no role left.
        Until(() => Panel<CreateRolePanel>(Config.CreateRolePanel) != null);
    }

    [Fact]
    public void AccountRequestsOfTheLoginServer()
    {
        EnterGame("ivy");
        // what the login and the point sent on entering logged
        Until(() => Debug.lines.Count(l => l == "Login : 1") == 2);
        // Of these three requests, two each log a "Receive JSON : 1" line and one more adds a
        // "Login : 1", taking that count from 2 to 3.
        Run(Accounts.SetPlayerSex(1));
        Run(Accounts.SetPlayerArea(3, 5));
        Run(Accounts.ApplySendSystemPoint(5, "GUIDE"));
        Assert.Equal(2, Debug.lines.Count(l => l == "Receive JSON : 1"));
        Assert.Equal(3, Debug.lines.Count(l => l == "Login : 1"));

        // Each password edit is checked by the code in its reply: 35 for a wrong old password, 38
        // for an unknown user, 36 for the right one.
        Expect(Accounts.EditPassword("ivy", "bad", "new"), 35);
        Expect(Accounts.EditPassword("nobody", "pw", "new"), 38);
        Expect(Accounts.EditPassword("ivy", "pw", "new"), 36);
        // The old password now gives 21, showing that the last edit did change it.
        Expect(Accounts.Login("ivy", "pw", Accounts.currentServerId, false), 21);

        // A code that does not belong to the account makes the deletion answer 20074; the code is
        // emptied again before the real deletion.
        Accounts.code = "not-this-account";
        Expect(Accounts.DelAccount(), 20074);
        Accounts.code = string.Empty;
        Run(Accounts.DelAccount());
        Until(() => CurrentPlayer == null && !Accounts.IsRelogining);
        // Once the account is deleted, the new password gets the same 21 that the stale password
        // got above.
        Expect(Accounts.Login("ivy", "new", Accounts.currentServerId, false), 21);
    }

    [Fact]
    public void ChannelsThatReportGetTheRoleAndExitThroughTheirSdk()
    {
        Player player = EnterGame("jay");
        // The level is set before the reports so each one carries the player's current data.
        player.level = 5;
        var reports = new (ChannelType channel, string id, string javaClass, string method)[]
        {
            (ChannelType.Android_UC, "enterServer", "com.aly.ltjd.uc.UCGameSdk", "submitExtendData"),
            (ChannelType.Android_Huawei, "levelUp", "com.aly.ltjd.huawei.HuaweiGameSDK", "submitExtendData"),
            (ChannelType.Android_Oppo, "enterServer", "com.game.u3d.nearme.OppoGameSdk", "submitExtendData"),
            (ChannelType.Android_Vivo, "createRole", "com.aly.ltjd.vivo.VivoGameSdk", "submitExtendData"),
            (ChannelType.Android_KuaiYong, "levelUp", "com.aly.ltjd.kuaiyong.KuaiYongGameSDK", "submitExtendData"),
            (ChannelType.Android_M4399, "enterServer", "com.aly.ltjd.m4399.M4399GameSdk", "submitExtendData"),
            (ChannelType.Android_Kugou, "levelUp", "com.aly.ltjd.kugou.KugouSdk", "submitExtendData"),
            (ChannelType.Android_YunOS, "createRole", "com.aly.ltjd.yunos.YunOsSDK", "setUserInfo"),
            (ChannelType.Android_DraviTraFB, "levelUp", "com.aly.ltjd.dravitra.DraviTraGameSDK", "toSendFBEventsList"),
            (ChannelType.Android_Indonesia, "levelUp", "com.aly.ltjd.efun.EFunGameSdk", "Android_TrackingEvent"),
            (ChannelType.Android_RusChengYou, "createRole", "com.aly.ltjd.appflyer.AppFlyerSdk", "Resit_Player"),
        };
        // Each channel is set before its report, and the channel's name is the failure message, so
        // a missing call names the channel at fault.
        foreach (var r in reports)
        {
            AccountControl.Channel = r.channel;
            Accounts.SetExtData(r.id);
            Assert.True(Called(r.javaClass, r.method), r.channel.ToString());
        }
        // Argument 1 of UC's first submitExtendData call carries the role as JSON, including the
        // role name.
        Assert.Contains("\"roleName\":\"jay\"", (string)AndroidJavaObject.CallsTo("com.aly.ltjd.uc.UCGameSdk").First(c => c.method == "submitExtendData").args[1]);

        // UC exits through its SDK's exitSDK and leaves the application running.
        AccountControl.Channel = ChannelType.Android_UC;
        Accounts.Exit();
        Assert.True(Called("com.aly.ltjd.uc.UCGameSdk", "exitSDK"));
        Assert.False(Application.isQuitting);
        // App_Store has no SDK exit: the client schedules a one-time notification, quits and drops
        // the game connection.
        AccountControl.Channel = ChannelType.App_Store;
        Accounts.Exit();
        Assert.True(Called("com.aly.ltjd.notification.LocalNotification", "startOnceNotification"));
        Assert.True(Application.isQuitting);
        Assert.False(NetManager.GetInstance().Connected);
        // The flag is cleared so that the quit done by OnExit itself can be seen.
        Application.isQuitting = false;
        Accounts.OnExit();
        Assert.True(Application.isQuitting);
    }
}
