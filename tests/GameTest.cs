using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, fresh saved data, the game's scenes registered,
/// and the login server pointing at a fresh servers stand-in.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly GameServer server = GameServer.Start();

    protected GameTest()
    {
        Config.LoginServerURL = server.LoginUrl;
        AccountControl.Channel = ChannelType.App_Store;
        AccountControl.isGetExamineSign = false;
        AccountControl.isExamineMode = false;
        Debug.echo = false;
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Application.isQuitting = false;
        Input.touches.Clear();
        Program.RegisterScenes();
        AndroidDevice.Install();
        DraviTraPaySDK.myDic.Clear();
    }

    /// <summary>Starts the game at "Login", as the host does once the loader has gone on.</summary>
    protected void StartGame()
    {
        Engine.LoadScene("Login");
        Engine.Frame();
    }

    /// <summary>Runs frames until the condition holds; fails the test after 10 s.</summary>
    protected static void Until(Func<bool> condition)
    {
        Assert.True(Engine.RunUntil(condition), "timed out");
    }

    protected static AccountControl Accounts { get { return AccountControl.GetInstance(); } }

    /// <summary>Starts the game and waits for the start panel and the server list.</summary>
    protected void StartAtLogin()
    {
        StartGame();
        Until(() => Accounts != null && Accounts.serList.Count > 0 && Panel<StartPanel>(Config.StartPanel) != null);
    }

    protected static T Panel<T>(string name) where T : BasePanel
    {
        return PanelManager.GetInstance().GetPanel(name) as T;
    }

    /// <summary>The arguments of the last call of the Java class's method.</summary>
    protected static object[] Args(string javaClass, string method)
    {
        return AndroidJavaObject.CallsTo(javaClass).Last(c => c.method == method).args;
    }

    /// <summary>Waits until a relogin has ended at the start panel.</summary>
    protected void BackAtStart()
    {
        Until(() => GameManager.GetInstance().GetPlayer() == null && !Accounts.IsRelogining && Panel<StartPanel>(Config.StartPanel) != null);
    }

    protected static string TipText { get { return TipManager.GetInstance().tipLabel.text; } }

    /// <summary>Registers the account, logs in and enters the game with a role named after it.</summary>
    protected Player EnterGame(string name)
    {
        StartAtLogin();
        Accounts.StartCoroutine(Accounts.Regist(name, "pw"));
        Until(() => AccountControl.udid != 0 && TipText == "Registered.");
        Accounts.StartCoroutine(Accounts.Login(name, "pw", Accounts.currentServerId, true));
        Until(() => Panel<CreateRolePanel>(Config.CreateRolePanel) != null);
        Panel<CreateRolePanel>(Config.CreateRolePanel).roleName.value = name;
        Panel<CreateRolePanel>(Config.CreateRolePanel).OnCreateClick();
        Until(() => GameManager.GetInstance().GetPlayer() != null);
        return GameManager.GetInstance().GetPlayer();
    }

    public void Dispose()
    {
        GameClientNet.NetManager.GetInstance().CloseNet();
        server.Stop();
        Engine.Reset();
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }
}
