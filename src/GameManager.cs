using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;
using GameClientNet;
using Util;

/// <summary>
/// The start of the game: the "Login" scene's object. It lives across scenes, creates the
/// managers, reads the data tables, shows the start panel, holds the player, and hands the
/// game server's messages to the actions each frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    private Player player;

    public bool isVisitorLogin = false;

    public bool IsDemo = false;

    private List<IDatabase> pools = new List<IDatabase>
    {
        new TipPool(),
        new PlayerPool(),
    };

    public static GameManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        // "Login" is loaded again on relogin; the manager kept from before stays the only one.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<MusicManager>();
        gameObject.AddComponent<LoadingControl>();
        gameObject.AddComponent<TipManager>();
        gameObject.AddComponent<ToScene>();
        gameObject.AddComponent<AccountControl>();
        gameObject.AddComponent<PanelManager>();
        if (AccountControl.Channel == ChannelType.Android_Sj || AccountControl.Channel == ChannelType.Android_SjFB)
        {
            new GameObject("SJSdk").AddComponent<SJSdk>();
        }
        GameObject title = Object.Instantiate(ResManager.LoadExist("Prefabs/UI/PlayerTitle")) as GameObject;
        title.transform.parent = transform;
    }

    IEnumerator Start()
    {
        Debug.Log("GameManager started");
        foreach (IDatabase pool in pools)
        {
            yield return StartCoroutine(pool.Read());
        }
        yield return StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.StartPanel));
        StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        panel.ShowLogin();
        yield return StartCoroutine(AccountControl.GetInstance().GetServerList());
    }

    void Update()
    {
        ushort msgId;
        ByteBuffer buffer;
        while (NetManager.GetInstance().TryGetMessage(out msgId, out buffer))
        {
            MainAction.GetInstance().ProcessMessage(msgId, buffer);
        }
    }

    /// <summary>
    /// Reads the tables again, for the examine version's texts.
    /// </summary>
    public IEnumerator ReloadPool()
    {
        foreach (IDatabase pool in pools)
        {
            yield return StartCoroutine(pool.ReRead());
        }
    }

    public Player GetPlayer()
    {
        return player;
    }

    public Player NewPlayer()
    {
        player = new Player();
        return player;
    }

    public void ClearPlayer()
    {
        player = null;
    }

    public static string GetDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static string GetMacAddress()
    {
        NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
            .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        return nic != null ? nic.GetPhysicalAddress().ToString() : string.Empty;
    }

    /// <summary>
    /// 1 on Android, 2 on iPhone, 0 elsewhere.
    /// </summary>
    public static int GetPlatformId()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return 1;
            case RuntimePlatform.IPhonePlayer:
                return 2;
        }
        return 0;
    }

    /// <summary>
    /// Shows the login server's announcement, if there is one.
    /// </summary>
    public IEnumerator GetAnnounce()
    {
        WWW www = new WWW(Config.LoginServerURL + Config.AnnounceInterface);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
            TipManager.GetInstance().ShowFloatTip(www.text);
        }
    }

    /// <summary>
    /// The terms of use are agreed on the start panel, so it is shown again.
    /// </summary>
    public void ShowUsedTermsAgain()
    {
        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
    }
}
