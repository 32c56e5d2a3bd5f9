/*
 * Talks to a login web server through HTTP form posts to sign in, register, fetch the server list
 * and the servers where the account has roles, and set profile fields. Login and register replies
 * are comma-separated strings whose first field is matched against the status constants. On
 * success the code stores the credentials in PlayerPrefs and keeps the account id, message and
 * logic-server address in fields. It can then open a socket through ConnectServer and hand the
 * player to PlayerAction.InitPlayer. GetServerList fills serList and picks currentServerId, while
 * GetServerStatus needs account.id from an earlier login before it can mark roles through
 * foreachItem. Every network method is a coroutine and must be run with StartCoroutine, and the
 * singleton exists only after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

using GameClientNet;
public partial class AccountControl : MonoBehaviour
{
    //登录
    public const string Regist_Succeed_New_User = "0";
    /// <summary>
    /// These and the neighbouring constants are compared as exact strings with the first comma
    /// field of a reply, so "10" is its own case and never matches "1".
    /// </summary>
    public const string Login_Succeed_Exist_Actor = "1";
    public const string Account_Not_Exist = "2";
    public const string Account_Locked = "3";
    public const string Password_Not_Correct = "4";
    //注册
    public const string Account_Exist_On_Regist = "5";
    public const string Data_Ex = "6";
    /// <summary>
    /// Both login switches and both register switches route this status to ShowVersionErrorTip with
    /// config string 2537, not to a numbered tip.
    /// </summary>
    public const string Ser_Ex = "7"; //客户端版本错误
    public const string Account_Name_Wrongful = "8";
    public const string Account_Check_Error = "9";

    /// <summary>
    /// Only the two login coroutines handle this status, with tip 50020. The register switches have
    /// no case for it, so only the loading end after the switch runs.
    /// </summary>
    public const string Server_WeiHu = "10";

    /// <summary>
    /// Shared by every request here. Its name is set before each login or register post, its id is
    /// filled from a successful reply, and that id is later sent as account_id and udid.
    /// </summary>
    private Account account = new Account();    // 登录账号
    /// <summary>
    /// Taken from the second field of a successful reply and passed with mess to InitPlayer once
    /// the socket connects.
    /// </summary>
    public static uint udid;                    // 游戏ID
    public string BangdingToken = string.Empty;  //绑定获取的token

    public Uri uri;
    /// <summary>
    /// Assigned in Start. GetInstance and several calls in this class go through it, so it is null
    /// before the component has started.
    /// </summary>
    public static AccountControl instance;

    public List<int> BdingChannel = new List<int>();

    private bool isRegister = false;          // 是否是新玩家

    /// <summary>
    /// Fallback for the "logicid" preference when none has been saved yet. Its value here is 0.
    /// </summary>
    private int defaultServerId = 0;     //默认服务器

    /// <summary>
    /// Chosen in GetServerList from the saved preference or the first opened server, and used by
    /// AutoReLogin and GuestRegist as the target logic id.
    /// </summary>
    public int currentServerId = 0;    //当前登录的服务器
    public List<ServerInfo> serList = new List<ServerInfo>();    //全部服务器列表

    /// <summary>
    /// Logic ids where the account has a role, rebuilt from the ';'-separated reply of
    /// GetServerStatus.
    /// </summary>
    public List<int> curListid = new List<int>();                //当前账户所拥有的服务器

    /// <summary>
    /// Sent as an int in every login and register form. The register coroutines add the idfa field
    /// only for the one channel value they test.
    /// </summary>
    public static ChannelType Channel = ChannelType.App_Store;

    public static StoreType BranchChannel = StoreType.GOOGLE_PLAY;

    public List<ServerGroup> allServerGroup = new List<ServerGroup>();

    /// <summary>
    /// Fourth field of a successful login or register reply. It is kept statically and passed to
    /// InitPlayer together with udid.
    /// </summary>
    public static string mess = string.Empty;
    public static string key = string.Empty;
    public static string muguafbtoken = string.Empty;

    public static bool isGetExamineSign = false;         //审核版是否已获取
    public static bool isExamineMode = false;            //是否是审核版本

    public string code;

    /// <summary>
    /// Set to true after a successful Login, Regist or GuestRegist. visitorLogin never sets it.
    /// </summary>
    public bool IsLoginSdk = false;

    public bool isBdingDraviTraFB = false;//绑定MuGuaFB更换账号的标示

    /// <summary>
    /// Reused across loop passes in GetServerList. Each pass assigns a fresh ServerInfo before
    /// adding it, so the entries in serList are distinct objects.
    /// </summary>
    private ServerInfo serTemp = null;

    public bool IsRelogining = false;

    /// <summary>
    /// Publishes the singleton in Start rather than Awake, so other scripts' Awake methods run
    /// before it is set.
    /// </summary>
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static AccountControl GetInstance()
    {
        return instance;
    }

    public Account GetAccount()
    {
        return account;
    }

    public bool IsRegister
    {
        get
        {
            return isRegister;
        }
        set
        {
            isRegister = value;
        }
    }

    /// <summary>
    /// Asks the login server which logic servers the account has roles on, using account.id from a
    /// completed login. A body like "3;7" makes curListid [3, 7]. An empty body leaves curListid
    /// and every role flag as they were.
    /// </summary>
    public IEnumerator GetServerStatus()
    {
        Debug.Log("GetServerStatus");
        Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + account.id);
        // There is no transport-error check here. A failed request normally yields empty text and
        // so falls into the empty case below.
        WWW loginwww = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + account.id);
        yield return loginwww;

        Debug.Log(loginwww.text.Length + "   **********");
        if (!string.IsNullOrEmpty(loginwww.text))
        {
            string[] ids = loginwww.text.Split(';');
            Debug.Log(loginwww.text + "内容");
            Debug.Log(ids.Length + "长度");
            // The list is cleared only after a non-empty body arrives, so a blank reply keeps the
            // previous ids.
            curListid.Clear();
            for (int i = 0; i < ids.Length; i++)
            {
                Debug.Log(ids[i] + "每一项");
                // Each ';' segment must be an integer. int.Parse throws otherwise, the coroutine
                // stops, and curListid holds only the ids parsed before that segment.
                curListid.Add(int.Parse(ids[i]));
            }
            // foreachItem runs first so the role flags are current when each group's getGroupState
            // is called.
            foreachItem();
            for (int i = 0; i < allServerGroup.Count; i++)
            {
                allServerGroup[i].getGroupState();
            }
        }
    }

    /// <summary>
    /// 根据当前服务器信息更新服务器列表中的信息
    /// </summary>
    public void foreachItem()
    {
        // Clears every flag first so a server no longer in curListid loses its mark. Then each
        // server is compared with every id, so the cost grows with servers times ids.
        for (int i = 0; i < serList.Count; i++)
        {
            serList[i].isHaveRole = false;
        }

        for (int i = 0; i < serList.Count; i++)
        {
            for (int j = 0; j < curListid.Count; j++)
            {
                // Reads curListid through the singleton rather than this, which is the same list
                // only while instance refers to this component.
                if (serList[i].Logicid.Equals(AccountControl.GetInstance().curListid[j]))
                {
                    //更新服务器信息
                    serList[i].isHaveRole = true;
                }
            }
        }

    }

    /// <summary>
    /// Posts the account name and the three client version parts, then rebuilds serList from the
    /// JSON "list" array and settles currentServerId. On a transport error it sets isNetError and
    /// shows the no-reconnect tip, and serList stays as it was.
    /// </summary>
    public IEnumerator GetServerList()
    {
        Debug.Log("GetServerList");
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", account.name);
        ResManager.Version tempVersion = ResManager.GetInstance().GetClientVersion();
        loginForm.AddField("v1", tempVersion.version1);
        loginForm.AddField("v2", tempVersion.version2);
        loginForm.AddField("v3", tempVersion.version3);

        Debug.Log("GetServerList: " + tempVersion.version1 + "." + tempVersion.version2 + "." + tempVersion.version3);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.GetServerList, loginForm);
        yield return loginWWW;

        // A request counts as failed only when error is non-null and non-empty.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            ResManager.GetInstance().isNetError = true;
            TipManager.GetInstance().ShowNoReconnectionTip(0, string.Empty);
        }
        else
        {
            JsonData response = JsonMapper.ToObject(loginWWW.text);
            JsonData serverData;

            JsonData serverListData;
            serverListData = response[("list")];

            // The list is cleared only on a good reply, after the JSON has parsed and "list" has
            // been read.
            serList.Clear();
            // A successful login writes the "logicid" key, so the last server used is preferred
            // here.
            currentServerId = PlayerPrefs.GetInt("logicid", AccountControl.GetInstance().defaultServerId);
            bool isHave = false;

            for (int i = 0; i < serverListData.Count; i++)
            {
                serverData = serverListData[i];
                serTemp = new ServerInfo();

                // The index counts down. With 3 entries the first gets 3, the second 2 and the
                // third 1.
                serTemp.index = serverListData.Count - i;

                serTemp.Logicid = (int)serverData["logicid"];
                serTemp.Logicname = serverData["logicname"].ToString();
                // logicip must be "host:port". "host:9001" gives Logicip "host" and LogicPort
                // 9001. A value with no colon throws at [1], and a port above 65535 fails
                // ushort.Parse.
                serTemp.Logicip = serverData["logicip"].ToString().Split(':')[0];
                serTemp.LogicPort = ushort.Parse(serverData["logicip"].ToString().Split(':')[1]);
                // status2 is read as an int, narrowed to a byte and then cast to ServerState, so
                // only its low 8 bits count.
                serTemp.Status2 = (ServerState)(byte)((int)serverData["status2"]);

                serList.Add(serTemp);

                //判断是否有当前服务器
                if (currentServerId == serTemp.Logicid)
                {
                    isHave = true;
                }

            }

            // If the saved id is not in the list, the first entry not marked NoOpen becomes
            // current. If every entry is NoOpen, currentServerId keeps the saved value even though
            // no such server exists.
            if (!isHave && serList.Count > 0)
            {
                for (int i = 0; i < serList.Count; i++)
                {
                    if (serList[i].Status2 != ServerState.NoOpen)
                    {
                        currentServerId = serList[i].Logicid;
                        break;
                    }
                }
            }
            // The panel is refreshed only after serList and currentServerId are both settled.
            PanelManager.GetInstance().RefrushCurrentPanel();

            ResManager.GetInstance().isNetError = false;
        }
        yield break;
    }

    /// <summary>
    /// Returns a new list of the servers not marked NoOpen, in serList order. It is empty when
    /// serList is empty.
    /// </summary>
    public List<ServerInfo> GetOpenServerList()
    {
        List<ServerInfo> list = new List<ServerInfo>();
        foreach (ServerInfo item in serList)
        {
            if (item.Status2 != ServerState.NoOpen)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Drops the socket and the current player and removes any guide panel. It then logs in again
    /// with the stored credentials on currentServerId, passing false so a success shows the start
    /// panel instead of connecting.
    /// </summary>
    public void AutoReLogin()
    {
        NetManager.GetInstance().CloseNet();
        GameManager.GetInstance().ClearPlayer();
        if (GuidePanel.GetInstance() != null)
            NGUITools.Destroy(GuidePanel.GetInstance().gameObject);
        // Both values are empty strings when nothing is stored, and the login post is still sent
        // with them.
        string tempName = PlayerPrefs.GetString("loginName", string.Empty);
        string tempPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
        StartCoroutine(GetInstance().Login(tempName, tempPassword, currentServerId, false));
    }
    /// <summary>
    /// Sends the same form as Login and runs the same status switch. On success it does not read
    /// binding info, set IsLoginSdk or record the last login type.
    /// </summary>
    public IEnumerator visitorLogin(string name, string password, int id, bool loginLogicServer)
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        loginForm.AddField("s", string.Empty);
        // Latitude and longitude come from the shared account, so they are whatever was last set
        // on it.
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", id);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("channel", (int)Channel);
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        Debug.Log((int)Channel);
        account.name = name;
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        // The text is split before the error check, so the log shows the first comma field of
        // whatever body came back.
        Debug.Log("Login : " + loginWWW.text.Split(',')[0]);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            // logicid is saved on any reply without a transport error, including failure statuses
            // such as a wrong password.
            PlayerPrefs.SetInt("logicid", id);
            PlayerPrefs.Save();

            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // The GM byte is read only when a fifth field exists. Otherwise account.isGM
                    // keeps its earlier value.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new Uri(logic);
                    if (loginLogicServer)
                    {
                        // Waits until the socket attempt and InitPlayer finish. LoginLoginServer
                        // ends loading itself only when the connection fails.
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        // With loginLogicServer false, no socket is opened. The start panel is
                        // shown and the loading step ends here.
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    }

                    break;
                case Login_Succeed_Exist_Actor:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new Uri(logic);
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    }

                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                // Any status without a case, including the register-only codes, just ends the
                // loading step without a tip.
                default:
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
            }
        } 
    }
    /// <summary>
    /// The main credential login. Its request, reply layout and status switch match visitorLogin,
    /// and on success it also reads binding info, sets IsLoginSdk and records the area-specific
    /// last login type. The loading step starts here and is ended by every failure branch.
    /// </summary>
    public IEnumerator Login(string name, string password, int id, bool loginLogicServer)
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        loginForm.AddField("s", string.Empty);
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", id);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("channel", (int)Channel);
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        Debug.Log((int)Channel);
        account.name = name;
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text.Split(',')[0]);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            // The chosen server id is stored before the status is known, so GetServerList will
            // prefer it next time.
            PlayerPrefs.SetInt("logicid", id);
            PlayerPrefs.Save();

            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Gets the whole split reply, so any fields beyond the fifth are read there.
                    GetBangdingInfo(strList);
                    IsLoginSdk = true;
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new Uri(logic);
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    }
                    // Runs only after the connection attempt or the panel switch has finished. It
                    // stores the login type for America and the channel for Russian, and nothing
                    // for other areas.
                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (byte)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian)
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    break;
                // Same steps as the new-user case, except that IsLoginSdk is set before the reply
                // fields are parsed.
                case Login_Succeed_Exist_Actor:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    IsLoginSdk = true;
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new Uri(logic);
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    }
                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (byte)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian)
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
            }
        }
    }

    /// <summary>
    /// Needs uri from a successful login. It connects to uri.Host and uri.Port, with 200 passed as
    /// ConnectServer's third argument. InitPlayer gets udid and mess only if the manager then
    /// reports Connected.
    /// </summary>
    public IEnumerator LoginLoginServer()
    {
        
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

        // Connected is checked after ConnectServer has finished, not while it is still trying.
        if (GameClientNet.NetManager.GetInstance().Connected)
        {
            PlayerAction.GetInstance().InitPlayer(udid, mess);
        }
        else
        {
            Debug.Log("Create connection failed.");
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(22);
            // The net is closed after a failed attempt so that the next login starts from a closed
            // state.
            GameClientNet.NetManager.GetInstance().CloseNet();
        }
    }

    /// <summary>
    /// Posts name, password and channel to the register endpoint. Unlike Login, a success saves no
    /// logicid, sets no uri and opens no socket; it shows the servers panel and marks the session
    /// as a visitor login.
    /// </summary>
    public IEnumerator Regist(string name, string password, string idfa = "")
    {
        // This coroutine uses loading step 400, not LOGINING, and ends it once after the switch
        // whatever the status.
        LoadingControl.GetInstance().StartLoading(400);
        WWWForm registForm = new WWWForm();
        registForm.AddField("username", name);
        registForm.AddField("password", password);
        account.name = name;
        registForm.AddField("channel", (int)Channel);

        // idfa is added only for the channel value tested here, so other channels send no such
        // field.
        if (Channel == ChannelType.App_Store)
        {
            registForm.AddField("idfa", idfa);
        }

        WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistInterface, registForm);
        yield return registWWW;

        if (registWWW.error != null && !registWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(400);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            // 返回0	注册成功并建角色
            // 返回1	注册成功但没有建角色
            // 返回2	没有此账号
            // 返回3	账号被锁定
            // 返回4	密码不正确
            // 返回5	账号已存在
            // 返回6	数据异常
            // 返回7	客户端版本错误
            string[] strList = registWWW.text.Split(',');
            // Uses the same layout as the login reply, but no GM byte is read here, so isGM is
            // left as it was.
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    Debug.Log("Regist_Succeed");
                    TipManager.GetInstance().ShowTip(20080);
                    PanelManager.GetInstance().ShowPanel(Config.ServersPanel);
                    IsLoginSdk = true;
                    GameManager.GetInstance().isVisitorLogin = true;
                    // Tracks the registration only for the Russian area, passing the account id
                    // twice. The Formosa branch does nothing.
                    if (GetAreaType() == AreaType.Russian)
                    {
                        UniCloud.trackRegistration(account.id.ToString(), account.id.ToString(), 0, 0);
                    }
                    else if (GetAreaType() == AreaType.Formosa)
                    {
                    }
                    break;
                case Account_Exist_On_Regist:
                    Debug.Log("Account_Exist");//注册时账户存在
                    TipManager.GetInstance().ShowTip(20079);
                    break;
                // A locked account is only logged here and shows no tip.
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    break;
                case Account_Name_Wrongful:
                    TipManager.GetInstance().ShowTip(41051);
                    break;
            }
            // Runs for every status, including ones with no case, so loading never stays open
            // after a reply.
            LoadingControl.GetInstance().EndLoading(400);
        }
    }

    /// <summary>
    /// Sends the same post as Regist and handles success the same way. If the name already exists
    /// and no login name is stored yet, it stores these credentials and starts a full Login that
    /// connects to the logic server.
    /// </summary>
    public IEnumerator GuestRegist(string name, string password, string idfa = "")
    {
        LoadingControl.GetInstance().StartLoading(400);
        WWWForm registForm = new WWWForm();
        registForm.AddField("username", name);
        registForm.AddField("password", password);
        account.name = name;
        registForm.AddField("channel", (int)Channel);

        if (Channel == ChannelType.App_Store)
        {
            registForm.AddField("idfa", idfa);
        }

        WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistInterface, registForm);
        yield return registWWW;

        if (registWWW.error != null && !registWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(400);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            // 返回0	注册成功并建角色
            // 返回1	注册成功但没有建角色
            // 返回2	没有此账号
            // 返回3	账号被锁定
            // 返回4	密码不正确
            // 返回5	账号已存在
            // 返回6	数据异常
            // 返回7	客户端版本错误
            string[] strList = registWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];

            switch (status)
            {
                case Regist_Succeed_New_User:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    Debug.Log("Regist_Succeed");
                    TipManager.GetInstance().ShowTip(20080);
                    PanelManager.GetInstance().ShowPanel(Config.ServersPanel);
                    GameManager.GetInstance().isVisitorLogin = true;
                    IsLoginSdk = true;
                    if (GetAreaType() == AreaType.Russian)
                    {
                        UniCloud.trackRegistration(account.id.ToString(), account.id.ToString(), 0, 0);
                    }
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    break;
                case Account_Exist_On_Regist:
                    // With no default given, these reads return empty strings when nothing is
                    // stored, which the check below treats as a first run.
                    string tempName = PlayerPrefs.GetString("loginName");
                    string tempPassword = PlayerPrefs.GetString("loginPassword");
                    if (tempName == null || tempName.Equals(string.Empty))
                    {
                        Debug.Log("Account_Exist_On_Regist + loginname ");
                        PlayerPrefs.SetString("loginName", name);
                        PlayerPrefs.SetString("loginPassword", password);
                        PlayerPrefs.Save();
                        SaveUserInfo(name, password);
                        // This call is started, not awaited, so EndLoading(400) below runs at once
                        // while Login keeps its own LOGINING step open.
                        StartCoroutine(GetInstance().Login(name, password, GetInstance().currentServerId, true));
                    }
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    break;
                case Account_Name_Wrongful:
                    TipManager.GetInstance().ShowTip(41051);
                    break;
            }

            LoadingControl.GetInstance().EndLoading(400);
        }
    }

    /// <summary>
    /// Shows the reconnect tip only when a logic address is known and the socket is down. Both
    /// paths end loading step 0 and refresh the current panel, and since nothing is awaited the
    /// coroutine finishes in its first step.
    /// </summary>
    public IEnumerator Reconnection()
    {
        if (uri != null && uri.Host != null && !uri.Host.Equals(string.Empty) && !GameClientNet.NetManager.GetInstance().Connected)
        {
            TipManager.GetInstance().ShowReconnectionTip();
            LoadingControl.GetInstance().EndLoading(0);
            PanelManager.GetInstance().RefrushCurrentPanel();
            yield break;
        }

        LoadingControl.GetInstance().EndLoading(0);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Posts account.id as udid and the sex byte as text. Only a transport error shows tip 22; the
    /// reply body is only logged.
    /// </summary>
    public IEnumerator SetPlayerSex(byte sex)
    {
        WWWForm sexForm = new WWWForm();
        sexForm.AddField("udid", account.id.ToString());
        sexForm.AddField("sex", sex.ToString());

        WWW sexWWW = new WWW(Config.LoginServerURL + Config.SetPlayerSexInterface, sexForm);
        yield return sexWWW;

        Debug.Log("Receive JSON : " + sexWWW.text);

        if (sexWWW.error != null && !sexWWW.error.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(22);
        }
    }

    /// <summary>
    /// provinceID goes into the district field and areaID into the city field, the reverse of the
    /// parameter order.
    /// </summary>
    public IEnumerator SetPlayerArea(ushort areaID, ushort provinceID)
    {
        WWWForm areaForm = new WWWForm();
        areaForm.AddField("udid", account.id.ToString());
        areaForm.AddField("district", provinceID);
        areaForm.AddField("city", areaID);
        WWW areaWWW = new WWW(Config.LoginServerURL + Config.SetPlayerAreaInterface, areaForm);
        yield return areaWWW;

        Debug.Log("Receive JSON : " + areaWWW.text);

        if (areaWWW.error != null && !areaWWW.error.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(22);
        }
    }

    /// <summary>
    /// Only forwards the name to PlayerAction and sends no request of its own.
    /// </summary>
    public void SetPlayerName(string name)
    {
        PlayerAction.GetInstance().SetPlayerName(name);
    }
}
