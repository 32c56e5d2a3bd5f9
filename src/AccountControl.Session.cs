/*
 * Handles the account session: login-server HTTP calls (registration, account deletion,
 * review-mode check, password change, guide statistics), waiting on the socket connection, the
 * full return-to-login reset, exiting, and per-channel reporting to distribution SDKs. Each web
 * call is a coroutine that yields a WWW request and then branches on the reply text, showing tips
 * or setting shared fields such as udid, account, mess, isExamineMode and BangdingToken. Most
 * branching depends on the static Channel and on GetAreaType, which maps the custom channel id to
 * a ChannelInfo area through PlayerPool. Saved logins live in PlayerPrefs, both as one last-login
 * pair and as a numbered history kept by SaveUserInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameClientNet;

public partial class AccountControl : MonoBehaviour {

    /// <summary>
    /// Registers an account and, on success, saves the credentials and opens the server list. The
    /// loading overlay with id 400 opened here is closed on both the error path and the reply path.
    /// The reply is a comma-separated string whose first field is a status code matched against the
    /// class's status constants.
    /// </summary>
    public IEnumerator RegistSJ(string name, string password, bool isAutoLogin = false) {
        LoadingControl.GetInstance().StartLoading(400, false, 0f);

        WWWForm registForm = new WWWForm();
        registForm.AddField("username", name);
        registForm.AddField("password", password);
        // account.name is set before the request is sent, so it holds the submitted name even when
        // registration fails.
        account.name = name;
        registForm.AddField("channel", (int)Channel);
        registForm.AddField("idfa", GameManager.GetDeviceID());
        registForm.AddField("platform", GameManager.GetPlatformId().ToString());
        WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistSJInterface, registForm);
        yield return registWWW;
        // A request counts as failed only when error is non-null and non-empty; on failure the
        // response text is never read.
        if (registWWW.error != null && !registWWW.error.Equals(string.Empty)) {
            LoadingControl.GetInstance().EndLoading(400);
            TipManager.GetInstance().ShowTip(22);
        } else {
            // A new-user reply carries status, udid, logic host and mess as fields 0 to 3, so that
            // case needs at least four fields and a numeric second field, or the index reads and
            // uint.Parse throw.
            string[] strList = registWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status) {
                case Regist_Succeed_New_User:
                    // LoginPanel reads this single loginName/loginPassword pair back into its
                    // inputs; SaveUserInfo separately keeps the numbered history.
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

                    // Area-specific follow-up: the Russian area reports the registration to the
                    // tracking SDK with the new account id. The Formosa area logs straight in with
                    // the same credentials when isAutoLogin is set, and runs LoginSJ on
                    // GameManager so it does not depend on this component.
                    if (GetAreaType() == AreaType.Russian) {
                        UniCloud.trackRegistration(account.id.ToString(), account.id.ToString(), 0, 0);
                    }
                    else if (GetAreaType() == AreaType.Formosa) {
                        if (isAutoLogin)
                            GameManager.GetInstance().StartCoroutine(LoginSJ(name, password, AccountControl.GetInstance().currentServerId, false));
                    }
                    break;
                // A locked account is only logged; the user sees no tip.
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    break;
                case Account_Exist_On_Regist:
                    Debug.Log("Account_Exist");
                    TipManager.GetInstance().ShowTip(20079);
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
            // Runs for every parsed reply, including status codes with no case above, so the
            // overlay closes after any reply that parses.
            LoadingControl.GetInstance().EndLoading(400);
        }
    }

    /// <summary>
    /// Connects to the given endpoint and waits for the attempt to end. If connected, it
    /// initialises the player with the udid and a token made of the udid followed by a fixed
    /// suffix; if not, it does nothing.
    /// </summary>
    public IEnumerator TestLogin(string uri, ushort port, uint udid) {
        yield return StartCoroutine(ConnectServer(uri, port, 200));
        if (GameClientNet.NetManager.GetInstance().Connected) {
            PlayerAction.GetInstance().InitPlayer(udid, udid.ToString() + "dengluzhengchang");
        }
    }

    /// <summary>
    /// 测试登陆
    /// </summary>
    public IEnumerator LoginTest() {
        // Test entry point against a fixed endpoint and account. The loading overlay with id 0
        // closes whether or not the connection succeeds, and a failure shows tip 22, the same tip
        // the web-request errors show.
        LoadingControl.GetInstance().StartLoading(0, false, 1f);
        yield return StartCoroutine(ConnectServer("192.168.2.174", 9001, 200));
        if (NetManager.GetInstance().Connected) {
            PlayerAction.GetInstance().InitPlayer(27631u, "27631dengluzhengchang");
        }
        else
            TipManager.GetInstance().ShowTip(22);
        LoadingControl.GetInstance().EndLoading(0);
    }

    /// <summary>
    /// 测试注册
    /// </summary>
    public IEnumerator SiginTest() {
        // Only sends the player creation request and finishes without waiting for anything.
        PlayerAction.GetInstance().ApplyPlayer();
        yield break;
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    public IEnumerator ConnectServer(string ipStr, ushort port, int type = 200) {
        // The network layer connects asynchronously, so this coroutine returns when the attempt
        // ends, successful or not; callers must check Connected themselves.
        NetManager.GetInstance().ConnectServer(ipStr, port, type);
        while (NetManager.GetInstance().IsConnecting()) {
            // In Unity, yielding a plain value waits one frame, so IsConnecting is polled once per
            // frame; the 10 is not a delay.
            yield return 10;
        }
    }

    public IEnumerator ReLogin() {
        // IsRelogining makes the reset non-reentrant: a call during a reset returns at once. The
        // flag is cleared only at the very end, after the server list and level data have been
        // read.
        if (!IsRelogining) {
            IsRelogining = true;
            ToScene.GetInstance().ReadyShowScene();
            NetMsg.SetStop(false);
            // Music keeps playing for the Germany and Indonesia areas and stops for every other
            // area; each GetAreaType call repeats the channel lookup.
            if (AccountControl.GetInstance().GetAreaType() != AreaType.Germany && AccountControl.GetInstance().GetAreaType() != AreaType.Indonesia) {
                MusicManager.instance.StopAll();
            }
            if (ShipController.Instance != null) {
                ShipController.Instance.DestroyAllBlood();
            }
            // Stopping by name affects only a coroutine that GameManager started through the
            // string overload under this name.
            GameManager.GetInstance().StopCoroutine("CurrencyRecoverTimer");
            // Order matters: the Login scene loads and the panels are cleared and rebuilt with the
            // start panel before the network is closed and player data is wiped. Each yielded step
            // finishes before the next one starts.
            yield return Application.LoadLevelAsync("Login");
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().Clear(true));
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.StartPanel));
            if (PauseFightTips.GetInstance() != null)
            {
                PauseFightTips.GetInstance().DestroySelf();
            }

            ToScene.GetInstance().ShowToScene(true);
            // Session teardown: the socket closes and the cached player, chat, title, demo and
            // currency state is reset, so the next login starts empty.
            NetManager.GetInstance().CloseNet();
            GameManager.GetInstance().ClearPlayer();
            ChatPool.Clear();
            ChatPool.lastChatMsgInfo = null;
            PlayerTitle.GetInstance().labMessage.text = string.Empty;
            PlayerTitle.GetInstance().labMessage2.text = string.Empty;
            GameManager.GetInstance().IsDemo = false;
            bool isShowAnnounce = true;
            TipManager.GetInstance().GetCurrencyList().Clear();
            if (GuidePanel.GetInstance() != null) {
                NGUITools.Destroy(GuidePanel.GetInstance().gameObject);
            }

            // The start panel was shown above, so this lookup expects it to exist; ShowLogin is
            // called on it after the channel-specific resets.
            StartPanel panel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;

            // Channel-specific resets: some channels re-create or remove their floating SDK button
            // and clear cached SDK login fields, so a fresh SDK login is needed. LanGang shows the
            // terms again when its SDK reports a logged-out state with no uid or token.
            if (Channel == ChannelType.Android_UC) {
                UCGameSdk.createFloatButton();
            }
            else if (Channel == ChannelType.Android_Mzw) {

            }
            else if (Channel == ChannelType.Android_M4399) {
                M4399Config.logined = false;
                M4399Config.uid = string.Empty;
                M4399Config.state = string.Empty;
            }
            else if (AccountControl.Channel == ChannelType.Android_Kugou) {
                KugouConfig.logined = false;
                KugouConfig.username = string.Empty;
                KugouConfig.token = string.Empty;
                KugouSdk.destroyFloatButton();
            }
            else if (AccountControl.Channel == ChannelType.Android_LanGang) {
                if (string.IsNullOrEmpty(LanGangSDK.GetInstance().GetUID()) && string.IsNullOrEmpty(LanGangSDK.GetInstance().GetToken()) && LanGangSDK.GetInstance().isLoginOut) {
                    GameManager.GetInstance().ShowUsedTermsAgain();
                }
            }

            panel.ShowLogin();
            // Waits for the server list, then starts the announcement fetch without waiting for it
            // (isShowAnnounce is always true here), then waits for GuankaPool to read before
            // clearing the flag.
            yield return StartCoroutine(GetInstance().GetServerList());
            if (isShowAnnounce)
                StartCoroutine(GameManager.GetInstance().GetAnnounce());
            yield return StartCoroutine(GuankaPool.GetInstance().Read());
            IsRelogining = false;
        }
    }

    private void OnGUI() {
    }

    /// <summary>
    /// Channels with their own SDK exit quit through it, and in those branches this method neither
    /// closes the network nor calls Application.Quit. Three of those channels call their SDK exit
    /// only when a player exists, so with no player nothing happens for them.
    /// </summary>
    public void Exit() {

        if (AccountControl.Channel == ChannelType.Android_LJ) {
            LJSDK.Instance.exit();
        }
        else if (AccountControl.Channel == ChannelType.Android_UC) {
            UCGameSdk.exitSDK();
        }
        else if (AccountControl.Channel == ChannelType.Android_M4399) {
            M4399GameSdk.exitSDK();
        }
        else if (AccountControl.Channel == ChannelType.Android_AnZhi) {
            AnZhiGameSDK.exitSDK();
        }
        else if (AccountControl.Channel == ChannelType.Android_Kugou) {
            if (GameManager.GetInstance().GetPlayer() != null) {
                KugouSdk.exitSDK(GameManager.GetInstance().GetPlayer().name, GameManager.GetInstance().GetPlayer().level);
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_KuaiYong) {
            if (GameManager.GetInstance().GetPlayer() != null) {
                KuaiYongGameSDK.exitSDK();
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_YouLong) {
            if (GameManager.GetInstance().GetPlayer() != null) {
                YouLongGameSDK.exitSDK();
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_LanGang) {
            LanGangSDK.GetInstance().exitSDK();
        }
        else {
            // Default path: schedules the one-shot notification if a player is loaded, closes the
            // socket, then quits.
            if (GameManager.GetInstance().GetPlayer() != null) {
                NotificationManager.GetInstance().StartOnceNotification();
            }
            NetManager.GetInstance().CloseNet();
            Application.Quit();
        }
    }

    /// <summary>
    /// Final shutdown. For the LJ channel it releases SDK resources unless the custom channel id is
    /// 22, then kills the process, so the steps below run only for other channels.
    /// </summary>
    public void OnExit() {
        if (AccountControl.Channel == ChannelType.Android_LJ) {
            int custom = AccountControl.GetCustomChannel();
            if (custom != 22) {
                LJSDK.Instance.releaseResource();//内存
            }

            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        if (GameManager.GetInstance().GetPlayer() != null) {
            NotificationManager.GetInstance().StartOnceNotification();
        }
        NetManager.GetInstance().CloseNet();
        Application.Quit();
    }


    /// <summary>
    /// Reports a player event to the current channel's SDK; id is "createRole", "enterServer" or
    /// "levelUp". Only the first matching branch runs, so the America and Russian area branches are
    /// reached only when Channel matches none of the channel branches before them. curServerInfo is
    /// looked up only when a player exists and stays null otherwise.
    /// </summary>
    public void SetExtData(string id) {
        Player player = GameManager.GetInstance().GetPlayer();
        ServerInfo curServerInfo = null;
        if (player != null) {
            curServerInfo = GetServerInfo(currentServerId);
        }
        if (AccountControl.Channel == ChannelType.Android_LJ) {
            if (curServerInfo != null) {
                // Sends every event id with role, server, gold and VIP data, using a fixed text
                // for the union field; this runs only when the server info was found.
                LJSDK.Instance.setExtData(id, player.id.ToString(), player.name, player.level, curServerInfo.Logicid, curServerInfo.Logicname, player.gold, player.vipLevel, "无联盟");
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_UC) {
            if (curServerInfo != null) {
                // For this channel only enterServer sends data: a JSON object with role and zone
                // fields under the "loginGameRole" key. createRole and levelUp send nothing.
                if (!id.Equals("createRole")) {
                    if (id.Equals("enterServer")) {
                        JsonData extraData = new JsonData();
                        extraData["roleId"] = player.id.ToString();
                        extraData["roleName"] = player.name;
                        extraData["roleLevel"] = player.level.ToString();
                        extraData["zoneId"] = curServerInfo.Logicid.ToString();
                        extraData["zoneName"] = curServerInfo.Logicname;
                        UCGameSdk.submitExtendData("loginGameRole", extraData.ToJson());
                    }
                    else if (id.Equals("levelUp")) {

                    }
                }
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_360) {
            if (curServerInfo != null) {
                if (id.Equals("createRole")) {
                    // This channel uploads the player's level as a score on role creation and on
                    // level-up.
                    P360GameSdk.uploadScore(player.level);
                }
                else if (id.Equals("enterServer")) {

                }
                else if (id.Equals("levelUp")) {
                    P360GameSdk.uploadScore(player.level);
                }
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Tencent) {
            // This channel ignores id: every call asks the recharge handler to request a user
            // token and then returns. A loaded player is needed, since GetPlayer is dereferenced
            // directly.
            ChongZhiController cctl = (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController);
            cctl.ApplyTencentUserToken();
            return;
        }
        else if (AccountControl.Channel == ChannelType.Android_M4399) {
            if (curServerInfo != null) {
                if (id.Equals("enterServer")) {
                    // Only enterServer is reported, carrying just the server id.
                    M4399GameSdk.submitExtendData("loginGameRole", curServerInfo.Logicid.ToString());
                }
                else if (id.Equals("levelUp")) {
                }
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Kugou) {
            // enterServer and levelUp send the event id with the player's name and level;
            // createRole sends nothing.
            if (id.Equals("enterServer")) {
                KugouSdk.submitExtendData(id, GameManager.GetInstance().GetPlayer().name, GameManager.GetInstance().GetPlayer().level);
            }
            else if (id.Equals("levelUp")) {
                KugouSdk.submitExtendData(id, GameManager.GetInstance().GetPlayer().name, GameManager.GetInstance().GetPlayer().level);
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Huawei) {
            if (id.Equals("enterServer")) {
                // enterServer and levelUp send the same JSON payload: role name, level, area name
                // and union name.
                JsonData gameData = new JsonData();
                gameData["gameRole"] = player.name;//游戏角色
                gameData["gameRank"] = player.level.ToString();//角色等级
                gameData["gameArea"] = curServerInfo.Logicname;//游戏区服
                gameData["gameSociaty"] = player.unionName;//所属社团
                HuaweiSdk.submitExtendData(gameData.ToJson());
            }
            else if (id.Equals("levelUp")) {
                JsonData gameData = new JsonData();
                gameData["gameRole"] = player.name;//游戏角色
                gameData["gameRank"] = player.level.ToString();//角色等级
                gameData["gameArea"] = curServerInfo.Logicname;//游戏区服
                gameData["gameSociaty"] = player.unionName;//所属社团
                HuaweiSdk.submitExtendData(gameData.ToJson());
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Oppo) {
            if (id.Equals("enterServer")) {
                OppoGameSdk.submitExtendData(curServerInfo.Logicname, GameManager.GetInstance().GetPlayer().name, GameManager.GetInstance().GetPlayer().level.ToString());
            }
            else if (id.Equals("levelUp")) {
                OppoGameSdk.submitExtendData(curServerInfo.Logicname, GameManager.GetInstance().GetPlayer().name, GameManager.GetInstance().GetPlayer().level.ToString());
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Vivo) {
            // Only createRole and levelUp are reported here; enterServer sends nothing.
            if (id.Equals("createRole")) {
                VivoGameSdk.submitExtendData(id, GameManager.GetInstance().GetPlayer().level.ToString(), curServerInfo.Logicid.ToString(), GameManager.GetInstance().GetPlayer().name, GetCurServerInfo().Logicname);

            }
            else if (id.Equals("levelUp")) {
                VivoGameSdk.submitExtendData(id, GameManager.GetInstance().GetPlayer().level.ToString(), curServerInfo.Logicid.ToString(), GameManager.GetInstance().GetPlayer().name, GetCurServerInfo().Logicname);
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_KuaiYong) {
            if (id.Equals("createRole")) {
                // The last argument tells the SDK which event this is: 1 for createRole, 2 for
                // levelUp, 3 for enterServer. The server name comes from serTemp, while the server
                // id comes from currentServerId.
                KuaiYongGameSDK.submitExtendData(GameManager.GetInstance().GetPlayer().id.ToString(), GameManager.GetInstance().GetPlayer().name,
                    GameManager.GetInstance().GetPlayer().level.ToString(), GameManager.GetInstance().GetPlayer().Diamond.ToString(), GameManager.GetInstance().GetPlayer().vipLevel.ToString(),
                    GameManager.GetInstance().GetPlayer().unionName.ToString(), AccountControl.GetInstance().serTemp.Logicname, AccountControl.GetInstance().currentServerId.ToString(),1);
            }
            else if (id.Equals("levelUp")) {
                KuaiYongGameSDK.submitExtendData(GameManager.GetInstance().GetPlayer().id.ToString(), GameManager.GetInstance().GetPlayer().name,
                    GameManager.GetInstance().GetPlayer().level.ToString(), GameManager.GetInstance().GetPlayer().Diamond.ToString(), GameManager.GetInstance().GetPlayer().vipLevel.ToString(),
                    GameManager.GetInstance().GetPlayer().unionName.ToString(), AccountControl.GetInstance().serTemp.Logicname, AccountControl.GetInstance().currentServerId.ToString(),2);
            } else if (id.Equals("enterServer")) {
                KuaiYongGameSDK.submitExtendData(GameManager.GetInstance().GetPlayer().id.ToString(), GameManager.GetInstance().GetPlayer().name,
                     GameManager.GetInstance().GetPlayer().level.ToString(), GameManager.GetInstance().GetPlayer().Diamond.ToString(), GameManager.GetInstance().GetPlayer().vipLevel.ToString(),
                     GameManager.GetInstance().GetPlayer().unionName.ToString(), AccountControl.GetInstance().serTemp.Logicname, AccountControl.GetInstance().currentServerId.ToString(), 3);
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_YouLong) {
            if (id.Equals("createRole")) {
                YouLongGameSDK.submitExtendData(GameManager.GetInstance().GetPlayer().id.ToString(), GameManager.GetInstance().GetPlayer().name, AccountControl.GetInstance().currentServerId.ToString());
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_LanGang) {
            // createRole reports the server and role; enterServer adds level, VIP, union and
            // diamonds; levelUp sends nothing.
            Player pl = GameManager.GetInstance().GetPlayer();
            if (id.Equals("createRole")) {
                LanGangSDK.GetInstance().CreateRole(AccountControl.GetInstance().currentServerId, AccountControl.GetInstance().GetCurServerInfo().Logicname, pl.id.ToString(), pl.name);
            } else if (id.Equals("enterServer")) {
                LanGangSDK.GetInstance().EnterGame(AccountControl.GetInstance().currentServerId, AccountControl.GetInstance().GetCurServerInfo().Logicname, pl.id.ToString(),
                    pl.name, pl.level.ToString(), pl.vipLevel.ToString(), pl.unionName.ToString(), pl.Diamond.ToString());
            }
        } else if (AccountControl.GetInstance().GetAreaType() == AreaType.America) {
            if (id.Equals("createRole"))
            {
            }
            else if (id.Equals("levelUp"))
            {
                // Only levels 5, 10 and 15 are reported, each as event type 3 with the level as
                // the second argument; other levels send nothing.
                if (player.level == 5)
                {
                    DraviTraGameSDK.toSendFBEventsList(3, 5);
                }
                else if (player.level == 10)
                {
                    DraviTraGameSDK.toSendFBEventsList(3, 10);
                }
                else if (player.level == 15)
                {
                    DraviTraGameSDK.toSendFBEventsList(3, 15);
                }
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_EFun) {
            if (id.Equals("levelUp"))
            {
                if (player.level == 5)
                {
                }
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Indonesia)
        {
            // 埋点统计
            if (id.Equals("levelUp"))
            {
                // Levels 5, 9, 12 and 15 map to tracking events 1 to 4; for example, reaching
                // level 12 sends 3. Any other level sends nothing.
                int track_int = 0;
                switch (player.level)
                {
                    case 5:
                        Debug.Log("玩家5级事件追踪");
                        track_int = 1;
                        EFunGameSdk.Android_TrackingEvent(track_int);
                        break;
                    case 9:
                        Debug.Log("玩家9级事件追踪");
                        track_int = 2;
                        EFunGameSdk.Android_TrackingEvent(track_int);
                        break;
                    case 12:
                        Debug.Log("玩家12级事件追踪");
                        track_int = 3;
                        EFunGameSdk.Android_TrackingEvent(track_int);
                        break;
                    case 15:
                        Debug.Log("玩家15级事件追踪");
                        track_int = 4;
                        EFunGameSdk.Android_TrackingEvent(track_int);
                        break;
                    default:
                        break;
                }
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_YunOS)
        {
            if (id.Equals("enterServer") || id.Equals("createRole"))
            {
                // Both enterServer and createRole pass the player id and name to the SDK.
                YunOsSDK.setUserInfo(player.id.ToString(), player.name);
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Sj || AccountControl.Channel == ChannelType.Android_SjFB) {

        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            // In the Russian area only createRole is reported.
            if (id.Equals("createRole"))
            {
                AppFlyerSdk.Resit_Player();
            }
        }
    }

    /// <summary>
    /// Linear search of serList by Logicid; returns the first match, or null when the id is not in
    /// the list.
    /// </summary>
    public ServerInfo GetServerInfo(int serverId) {
        for (int i = 0; i < serList.Count; i++) {
            ServerInfo serInfo = serList[i];
            if (serverId == serInfo.Logicid) {
                return serInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps a most-recent-first history of up to Config.SaveUserCount logins under the keys
    /// "loginName0", "loginPassword0" and so on. Slots where either value is empty are skipped on
    /// read, so gaps close when the list is written back.
    /// </summary>
    public void SaveUserInfo(string username, string password) {
        int loginsaveusercache = Config.SaveUserCount;
        List<string> curAccountlist = new List<string>();
        List<string> curPasswordlist = new List<string>();
        for (int i = 0; i < loginsaveusercache; i++) {
            string savedName = PlayerPrefs.GetString("loginName" + i, string.Empty);
            string savedPassword = PlayerPrefs.GetString("loginPassword" + i, string.Empty);
            if (savedName != string.Empty && savedPassword !=  string.Empty) {
                curAccountlist.Add(savedName);
                curPasswordlist.Add(savedPassword);
            }
        }
        // A known name keeps its position and only its password changes. A new name goes to the
        // front, and when the list is full the last entry is dropped first. With a limit of 3 and
        // saved a, b, c, saving d gives d, a, b; saving b again gives a, b, c with b's new
        // password.
        int index = curAccountlist.IndexOf(username);
        if (index >= 0) {
            curPasswordlist[index] = password;
        } else {
            if (curAccountlist.Count >= loginsaveusercache) {
                curAccountlist.RemoveAt(curAccountlist.Count - 1);
                curPasswordlist.RemoveAt(curPasswordlist.Count - 1);
            }
            curAccountlist.Insert(0, username);
            curPasswordlist.Insert(0, password);
        }
        // Only slots 0 to Count-1 are written; slots beyond the new count are left unchanged.
        for (int i = 0; i < curAccountlist.Count; i++) {
            if (i < curAccountlist.Count) {
                PlayerPrefs.SetString("loginName" + i, curAccountlist[i]);
                PlayerPrefs.SetString("loginPassword" + i, curPasswordlist[i]);
            }
        }
    }

    /// <summary>
    /// Returns the numeric channel id used for area lookups. For LJ it is the id of the ChannelInfo
    /// matching the SDK's channel label, or 0 when none matches; for other channels it is the
    /// Channel enum value, passed through a short cast.
    /// </summary>
    public static int GetCustomChannel() {
        int result = 0;
        if (Channel == ChannelType.Android_LJ) {
            string channelLabel = LJSDK.Instance.getChannelLabel();
            Debug.Log("channelLabel: " + channelLabel);
            ChannelInfo ci = PlayerPool.GetChannelInfo(channelLabel);
            if (ci != null) {
                result = ci.id;
            }
        } else {
            result = (short)AccountControl.Channel;
        }
        return result;
    }

    /// <summary>
    /// Always resolves through the singleton instance and its currentServerId, not through this
    /// object; returns null when that id is not in serList.
    /// </summary>
    public ServerInfo GetCurServerInfo() {
        return GetInstance().GetServerInfo(GetInstance().currentServerId);
    }

    public AreaType GetAreaType() {
        // The lookup key is the custom channel id as text, with the SDK channel code appended for
        // LanGang; for example, id 12 and code "ab" give "12ab". Unknown keys fall back to
        // AreaType.China.
        string channelStr = AccountControl.GetCustomChannel().ToString();
        if (AccountControl.Channel == ChannelType.Android_LanGang) {
            channelStr = channelStr + LanGangSDK.GetInstance().GetChannelCode();
        }
        ChannelInfo chl = PlayerPool.GetChannelInfoById(channelStr);
        if (chl != null) {
            return chl.areaType;
        }
        return AreaType.China;
    }

    public IEnumerator ApplySendSystemPoint(int point, string info) {
        // Sends a guide-step statistic as a GET query with the point, the info and the device
        // identifier. The result is only logged and no state changes.
        string idfa = SystemInfo.deviceUniqueIdentifier;
        WWW pointWWW = new WWW(Config.LoginServerURL + "/statistic/guide_step?" + "point=" + point + "&info=" + info + "&idfa=" + idfa);
        yield return pointWWW;
        if (pointWWW.error != null && !pointWWW.error.Equals(string.Empty)) {
            Debug.Log("Login error : " + pointWWW.error);
        } else {
            Debug.Log("Login : " + pointWWW.text);
        }
    }

    /// <summary>
    /// Reads binding data from a split login reply: field 6 becomes BangdingToken, and field 8 is a
    /// semicolon list of channel ids. Entries that fail to parse or parse to 0 are dropped, so
    /// "3;x;0;7" gives 3 and 7. BdingChannel is cleared only when field 8 is present, so a shorter
    /// reply keeps the previous list.
    /// </summary>
    public void GetBangdingInfo(string[] strList) {
        if (strList.Length > 6) {
            BangdingToken = strList[6];
        }
        if (strList.Length > 8) {
            BdingChannel.Clear();
            string bding_channel_string = strList[8];
            string[] bding_channelList = bding_channel_string.Split(';');
            for (int i = 0; i < bding_channelList.Length; i++) {
                int bding_channel = 0;
                int.TryParse(bding_channelList[i], out bding_channel);
                if (bding_channel != 0) {
                    BdingChannel.Add(bding_channel);
                }
            }
        }
    }

    /// <summary>
    /// Asks the login server to delete the account in udid using the stored code. Reply "1" logs
    /// out, through the SDK for LanGang and otherwise by running ReLogin on GameManager. "-1" and
    /// "-2" show the same tip, and any other reply shows nothing.
    /// </summary>
    public IEnumerator DelAccount() {
        WWWForm form = new WWWForm();
        form.AddField("accountId", udid.ToString());
        form.AddField("code", code);
        WWW deleteWWW = new WWW(Config.LoginServerURL + Config.HandleDelete, form);
        Debug.Log(deleteWWW.url);
        yield return deleteWWW;
        if (deleteWWW.error != null && !deleteWWW.error.Equals(string.Empty)) {
            TipManager.GetInstance().ShowTip(22);
        }
        else {
            string result = deleteWWW.text;
            switch (result) {
                case "1":
                    if (AccountControl.Channel == ChannelType.Android_LanGang)
                        LanGangSDK.GetInstance().Logout();
                    else {
                        GameManager.GetInstance().StartCoroutine(GetInstance().ReLogin());
                    }
                    break;
                case "-1":
                    TipManager.GetInstance().ShowTip(20074);
                    break;
                case "-2":
                    TipManager.GetInstance().ShowTip(20074);
                    break;
            }
        }
    }

    public IEnumerator GetExamineSign(uint accountId, string mess)
    {
        // Queries the account state to decide review mode. isGetExamineSign records whether the
        // query got a reply, and isExamineMode is true only for the exact reply "1". On a request
        // error, the loading overlay for the logging-in step closes and a tip carrying accountId
        // and mess is shown.
        string url = Config.LoginServerURL + "getAccountState?account=" + accountId;
        Debug.Log("examine url : " + url);
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null && !www.error.Equals(string.Empty))
        {
            isGetExamineSign = false;
            TipManager.GetInstance().ShowNoReconnectionTip(accountId, mess);
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
        }
        else
        {
            isGetExamineSign = true;
            string result = www.text;
            Debug.Log("examine result : " + result);
            switch (result)
            {
                case "1":
                    isExamineMode = true;
                    break;
                default:
                    isExamineMode = false;
                    break;
            }
        }
    }

    /// <summary>
    /// 修改密码
    /// </summary>
    public IEnumerator EditPassword(string accountName, string oldPassword, string newPassword) {
        // Posts the account name, the old and new passwords and the channel. Replies "1", "2" and
        // "3" each show their own tip, a request error shows tip 500, and any other reply shows
        // nothing. Nothing is saved locally, so the stored login password stays unchanged.
        WWWForm form = new WWWForm();
        form.AddField("username", accountName);
        form.AddField("oldPassword", oldPassword);
        form.AddField("newPassword", newPassword);
        form.AddField("channel", (int)Channel);
        WWW passwordWWW = new WWW(Config.LoginServerURL + Config.ChangeUserPassword, form);
        yield return passwordWWW;
        if (passwordWWW.error != null && !passwordWWW.error.Equals(string.Empty)) {
            TipManager.GetInstance().ShowTip(500);
        }
        else if (passwordWWW.text.Equals("1")) {
            TipManager.GetInstance().ShowTip(36);
            yield break;
        }
        else if (passwordWWW.text.Equals("2")) {
            TipManager.GetInstance().ShowTip(35);
            yield break;
        }
        else if (passwordWWW.text.Equals("3")) {
            TipManager.GetInstance().ShowTip(38);
            yield break;
        }
    }
}
