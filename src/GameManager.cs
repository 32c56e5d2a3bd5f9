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

    public GameLanguage language = GameLanguage.Chinese;

    /// <summary>
    /// A payment is under way; the channel's pay callback clears it.
    /// </summary>
    public static bool IsChongZhi = false;

    /// <summary>
    /// The tip offering to bind Facebook was accepted (DraviTraTips).
    /// </summary>
    public bool isBdingTips = false;

    /// <summary>
    /// The next Facebook login binds the account instead of logging in.
    /// </summary>
    public bool isBDingFB = false;

    /// <summary>
    /// The DraviTra account's Facebook binding is done; the settings show it as bound.
    /// </summary>
    public bool isRefrush = false;

    /// <summary>
    /// The player level from which the Sj channel's settings offer MyCard.
    /// </summary>
    public int mycardLevel = 10;

    /// <summary>
    /// The account plays the review version (AccountControl's examine mode).
    /// </summary>
    public static bool isInReview
    {
        get { return AccountControl.isExamineMode; }
    }

    private List<IDatabase> pools = new List<IDatabase>
    {
        new TipPool(),
        new PlayerPool(),
        new CurrencyPool(),
        new VipPool(),
        new BackpackPool(),
        new ConstructionPool(),
        new IconPool(),
        new ChatPool(),
        new ShieldedWordPool(),
        new WarshipPool(),
        GuankaPool.GetInstance(),
        new OfficerPool(),
        new SailorPool(),
        new SharePool(),
        new LanguagePool(),
        new RechargePool(),
        new LevelPool(),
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
        if (PlayerPrefs.HasKey("CurLanguage"))
        {
            language = (GameLanguage)System.Enum.Parse(typeof(GameLanguage), PlayerPrefs.GetString("CurLanguage"));
        }
        gameObject.AddComponent<MusicManager>();
        gameObject.AddComponent<LoadingControl>();
        gameObject.AddComponent<TipManager>();
        gameObject.AddComponent<ToScene>();
        gameObject.AddComponent<AccountControl>();
        gameObject.AddComponent<PanelManager>();
        gameObject.AddComponent<TimeManager>();
        GameObject title = Object.Instantiate(ResManager.LoadExist("Prefabs/UI/PlayerTitle")) as GameObject;
        title.transform.parent = transform;
        title.SetActive(false);
        AddSdkCallback();
    }

    /// <summary>
    /// The channel SDK's Java side answers through an object named after its callback script.
    /// </summary>
    void AddSdkCallback()
    {
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Huawei: AddSdkCallback<HuaweiCallbackMessage>(); break;
            case ChannelType.Android_Oppo: AddSdkCallback<OppoCallbackMessage>(); break;
            case ChannelType.Android_360: AddSdkCallback<P360CallbackMessage>(); break;
            case ChannelType.Android_AnZhi: AddSdkCallback<AnZhiCallbackController>(); break;
            case ChannelType.Android_Mzw: AddSdkCallback<MzwCallbackMessage>(); break;
            case ChannelType.Android_Sj: case ChannelType.Android_SjFB: AddSdkCallback<MilaNorCallbackMessage>(); AddSdkCallback<SJSdk>(); break;
            case ChannelType.Android_IappPay: AddSdkCallback<ApayCallbacnMessage>(); break;
            case ChannelType.Android_DraviTra: case ChannelType.Android_DraviTraFB: AddSdkCallback<DraviTraCallbackController>(); DraviTraPaySDK.Init(); break;
            case ChannelType.Android_RusChengYou: case ChannelType.Android_FaceBook:
            case ChannelType.Android_VK: case ChannelType.Android_Ucube: AddSdkCallback<RussCallbackMessage>(); break;
        }
    }

    static void AddSdkCallback<T>() where T : MonoBehaviour
    {
        new GameObject(typeof(T).Name).AddComponent<T>();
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
        if (NetManager.GetInstance().TakeLost())
        {
            StartCoroutine(AccountControl.GetInstance().Reconnection());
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

    /// <summary>
    /// Asks for the energy recovery again after time seconds; a relogin stops it by its name.
    /// </summary>
    public void StartCurrencyRecoverTimer(int time)
    {
        StopCoroutine("CurrencyRecoverTimer");
        StartCoroutine("CurrencyRecoverTimer", time);
    }

    IEnumerator CurrencyRecoverTimer(int time)
    {
        yield return new WaitForSeconds(time);
        CurrencyController controller = player.GetHandler(HandlerType.CURRENCY) as CurrencyController;
        controller.ApplyRecoverJingLi();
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

    /// <summary>
    /// Asks the login server again whether the account is in review, and refreshes the panel by it.
    /// </summary>
    public IEnumerator GetStatus()
    {
        yield return StartCoroutine(AccountControl.GetInstance().GetExamineSign(AccountControl.udid, AccountControl.mess));
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Opens the game's page in the store for a comment, once for each player unless asked from
    /// the settings; the server is told of it.
    /// </summary>
    public IEnumerator ShowCommentTipE(bool fromSetting)
    {
        if (fromSetting || PlayerPrefs.GetInt("CommentTip" + player.id) == 0)
        {
            Application.OpenURL(Config.CommentURL);
            SystemOptionAction.GetInstance().ApplyShopComment(1);
        }
        yield break;
    }

    /// <summary>
    /// Opens the game's fans page, once for each player unless asked from the settings; the
    /// server is told of it.
    /// </summary>
    public void GotoFacebookFans(bool fromSetting)
    {
        if (fromSetting || PlayerPrefs.GetInt("FacebookFansTip" + player.id) == 0)
        {
            Application.OpenURL(Config.FacebookFansURL);
            SystemOptionAction.GetInstance().ApplyShopComment(2);
        }
    }

    /// <summary>
    /// Keeps the chosen language (a row of the language table) and reads the tables again.
    /// </summary>
    public IEnumerator ChangeLanguage(string name)
    {
        PlayerPrefs.SetString("CurLanguage", name);
        language = (GameLanguage)System.Enum.Parse(typeof(GameLanguage), name);
        yield return StartCoroutine(ReloadPool());
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
