/*
 * Exercises the account flow from the Login scene into the game: registering, logging in, picking
 * a server, guest and Sj channel registration, re-login and losing the connection. The LoginTest
 * base clears the recorded Java calls and the debug log, and its helpers run an AccountControl
 * coroutine to its end, expect a tip by id and check which Java methods were called. A tip counts
 * as shown only when the tip label holds exactly TipPool's description for that id. Login details
 * saved in PlayerPrefs must survive an engine reset within a test, and the refill check relies on
 * that.
 */
using System;
using System.Collections;
using System.Linq;
using GameClientNet;
using UnityEngine;
using Xunit;

/// <summary>What the login tests share: an empty call log, and waiting for a coroutine's end.</summary>
public abstract class LoginTest : GameTest
{
    protected LoginTest()
    {
        AndroidJavaObject.calls.Clear();
        lock (Debug.lines) Debug.lines.Clear();
    }

    /// <summary>Runs the coroutine on AccountControl until it ends.</summary>
    protected static void Run(IEnumerator routine)
    {
        // The flag flips only at the end of the wrapper, so Until blocks the test until the whole
        // routine has finished.
        bool done = false;
        Accounts.StartCoroutine(Then(routine, () => done = true));
        Until(() => done);
    }

    static IEnumerator Then(IEnumerator routine, Action end)
    {
        // Yielding the routine runs it as a nested coroutine, so end runs only after it completes.
        yield return routine;
        end();
    }

    protected static string Tip(int id) { return TipPool.GetTipInfo(id).description; }

    /// <summary>Runs the coroutine from a blank tip; the tip id it shows, waited for.</summary>
    protected static void Expect(IEnumerator routine, int tip)
    {
        // Blanking the label first keeps a tip that was already showing with the same text from
        // ending the wait.
        TipManager.GetInstance().tipLabel.text = string.Empty;
        Run(routine);
        Until(() => TipText == Tip(tip));
    }

    protected static bool Called(string javaClass, string method)
    {
        // True if any recorded call on that Java class used this method name.
        return AndroidJavaObject.CallsTo(javaClass).Any(c => c.method == method);
    }

    protected static Player CurrentPlayer { get { return GameManager.GetInstance().GetPlayer(); } }
}

public class LoginTests : LoginTest
{
    [Fact]
    public void NewAccountRegistersLogsInCreatesItsRoleAndEntersTheGame()
    {
        Player player = EnterGame("alice");

        Assert.Equal("alice", player.name);
        Assert.Equal((int)AccountControl.udid, player.Account);
        // A new role is expected to start with 100 diamonds, 5000 gold, 60 energy and 30 fuel.
        Assert.Equal(new[] { 100, 5000, 60, 30 }, new[] { player.Diamond, player.gold, player.Energy, player.fuel });
        Assert.Equal("icon1", player.icon);
        Assert.Equal(1, player.level);
        Assert.False(Panel<StartPanel>(Config.StartPanel).gameObject.activeSelf);
        // The login name is saved, and under a key built from it, the account id, for the next
        // start.
        Assert.Equal("alice", PlayerPrefs.GetString("loginName"));
        Assert.Equal((int)AccountControl.udid, PlayerPrefs.GetInt("loginId_alice"));

        Run(Accounts.GetServerStatus());
        // After entering, a fresh server status marks only server 1 as holding a role.
        Assert.Equal(new[] { 1 }, Accounts.serList.Where(s => s.isHaveRole).Select(s => s.Logicid));
    }

    [Fact]
    public void ServerListPicksTheFirstOpenServerAndKeepsTheOneChosen()
    {
        StartAtLogin();
        LoginPanel panel = Panel<LoginPanel>(Config.LoginPanel);

        // Server 1 is chosen even though server 3 is listed first, so the choice is not simply the
        // first entry.
        Assert.Equal(new[] { 3, 1, 2 }, Accounts.serList.Select(s => s.Logicid));
        Assert.Equal(1, Accounts.currentServerId);
        Assert.Equal("Atlantic", panel.label_Server.text);

        panel.selectCommunity.GetComponent<UIPopupList>().value = "Pacific";
        panel.OnSelectionChange();
        Assert.Equal(2, Accounts.currentServerId);
        // Reloading the list must keep the hand-picked server 2 rather than choosing again.
        Run(Accounts.GetServerList());
        Assert.Equal(2, Accounts.currentServerId);
        Assert.Equal("Pacific", panel.label_Server.text);
    }

    [Fact]
    public void LoginPanelChecksTheTypedAccountAndRefillsItOnTheNextStart()
    {
        StartAtLogin();
        Run(Accounts.Regist("carl", "pw"));
        Run(Accounts.Regist("dan", "pw"));
        // The second account is locked on the server, so its otherwise valid login gets its own
        // tip.
        server.LockAccount("dan");
        Panel<StartPanel>(Config.StartPanel).ShowLogin();
        Engine.Frame();
        LoginPanel panel = Panel<LoginPanel>(Config.LoginPanel);

        // Each case blanks the tip, types a pair and waits for its tip: empty name 50009, empty
        // password 50010, wrong password 21, locked account 20078.
        foreach (var (name, password, tip) in new[] { ("", "pw", 50009), ("carl", "", 50010), ("carl", "bad", 21), ("dan", "pw", 20078) })
        {
            TipManager.GetInstance().tipLabel.text = string.Empty;
            panel.loginName.value = name;
            panel.loginPassword.value = password;
            panel.OnLoginClick();
            Until(() => TipText == Tip(tip));
        }
        panel.loginName.value = "carl";
        panel.loginPassword.value = "pw";
        panel.OnLoginClick();
        // A good login closes the login panel and brings back the start panel.
        Until(() => !panel.gameObject.activeSelf);
        Assert.True(Panel<StartPanel>(Config.StartPanel).gameObject.activeSelf);

        // After the reset, the login panel must refill the name and password saved by the good
        // login.
        Engine.Reset();
        StartAtLogin();
        panel = Panel<LoginPanel>(Config.LoginPanel);
        Assert.Equal(("carl", "pw"), (panel.loginName.value, panel.loginPassword.value));
    }

    [Fact]
    public void RegisterPanelGuestRegistrationAndVisitorLogin()
    {
        StartAtLogin();
        Panel<LoginPanel>(Config.LoginPanel).OnRegClick();
        Until(() => Panel<RegisterPanel>(Config.RegisterPanel) != null);
        RegisterPanel register = Panel<RegisterPanel>(Config.RegisterPanel);
        register.registName.value = "erin";
        register.registPassword.value = "pw";
        // A successful registration shows tip 20080, closes the register panel and returns to the
        // start panel; registering the same name again gives 20079.
        register.OnRegisterClick();
        Until(() => TipText == Tip(20080));
        Assert.True(Panel<StartPanel>(Config.StartPanel).gameObject.activeSelf);
        Assert.False(register.gameObject.activeSelf);
        Expect(Accounts.Regist("erin", "pw"), 20079);

        // a guest whose name is taken and who has no saved account logs into it
        PlayerPrefs.DeleteKey("loginName");
        // With no saved login name, a guest registration on a taken name logs into that account,
        // opens role creation and saves the name again.
        Run(Accounts.GuestRegist("erin", "pw"));
        Until(() => Panel<CreateRolePanel>(Config.CreateRolePanel) != null);
        Assert.Equal("erin", PlayerPrefs.GetString("loginName"));

        // visitorLogin with the last flag false on the current server closes role creation and
        // returns to the start panel.
        Run(Accounts.visitorLogin("erin", "pw", Accounts.currentServerId, false));
        Until(() => !Panel<CreateRolePanel>(Config.CreateRolePanel).gameObject.activeSelf);
        Assert.True(Panel<StartPanel>(Config.StartPanel).gameObject.activeSelf);
    }

    [Fact]
    public void SjChannelRegistersThroughItsInterfaceAndLogsInRightAway()
    {
        AccountControl.Channel = ChannelType.Android_Sj;
        StartAtLogin();

        // With the last flag true, registration logs in at once: the SDK then holds the account
        // and platform id 1 is saved.
        Run(Accounts.RegistSJ("fay", "pw", true));
        Until(() => SJSdk.GetInstance().milaNorAccount != null);
        Assert.Equal("fay", SJSdk.GetInstance().milaNorAccount.accountName);
        Assert.Equal(1, PlayerPrefs.GetInt("MilaNorLoginPlatformID"));
        // Without that flag, registering the same name a second time gives tip 20079.
        Expect(Accounts.RegistSJ("fay", "pw"), 20079);
    }

    [Fact]
    public void AutoReLoginThenEnteringLoadsTheRoleFromTheLoginBundle()
    {
        Player first = EnterGame("gus");
        // The level cap of 80, the opened VIP chat shield and examine mode are set on the server
        // only after the first login, so they can reach the player only through the re-login
        // below.
        server.LevelCap = 80;
        server.FunctionShields[(byte)FunctionShieldType.ShowChatVIP] = (byte)FunctionShieldState.Open;
        server.SetExamineMode("gus", true);

        Accounts.AutoReLogin();
        // AutoReLogin drops the current player at once; entering again rebuilds it.
        Assert.Null(CurrentPlayer);
        Until(() => Panel<StartPanel>(Config.StartPanel).gameObject.activeSelf);
        Panel<StartPanel>(Config.StartPanel).OnEnterGame();
        Until(() => CurrentPlayer != null);

        // The same role comes back, now carrying the new cap and shield state.
        Assert.Equal(first.id, CurrentPlayer.id);
        Assert.Equal(80, CurrentPlayer.MaxLv);
        Assert.Equal(FunctionShieldState.Open, CurrentPlayer.functionShieldDic[FunctionShieldType.ShowChatVIP].state);

        // the China area asked for the examine sign first
        Assert.True(AccountControl.isExamineMode);
        // With examine mode on, a ChangeShenHeSprite on a fresh object swaps its sprite to the
        // examine name within one frame.
        GameObject logo = new GameObject("logo");
        UISprite sprite = logo.AddComponent<UISprite>();
        ChangeShenHeSprite change = logo.AddComponent<ChangeShenHeSprite>();
        change.normalSpriteName = "logo";
        change.shenHeSpriteName = "logo_examine";
        Engine.Frame();
        Assert.Equal("logo_examine", sprite.spriteName);
    }

    [Fact]
    public void ALostGameConnectionAndEnteringWithoutTheServerShowTip22()
    {
        EnterGame("hal");
        // Stopping the server while in the game brings up tip 22.
        server.Stop();
        Until(() => TipText == Tip(22));

        // back at the start panel, entering can't connect either
        GameManager.GetInstance().StartCoroutine(Accounts.ReLogin());
        BackAtStart();
        TipManager.GetInstance().tipLabel.text = string.Empty;
        Panel<StartPanel>(Config.StartPanel).OnEnterGame();
        Until(() => TipText == Tip(22));
    }
}
