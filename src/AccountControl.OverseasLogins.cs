/*
 * Runs the overseas login flows as Unity coroutines. Each flow posts a WWWForm to the login
 * server, waits for the reply, splits the comma-separated text and branches on the first field as
 * a status code. Success statuses store the account id, GM flag and a logic-server address in the
 * static udid and the instance fields account, mess and uri. Then they either open a socket
 * through ConnectServer and call InitPlayer, or, in the name-and-password path, continue into
 * LoginLoginServer or the start panel. Failure and error branches close the loading overlay that
 * the coroutine opened, while a successful connect leaves it running. Two more coroutines bind a
 * token to the current udid and fetch a key into static config fields.
 */
using UnityEngine;
using System;
using System.Collections;
using GameClientNet;

public partial class AccountControl : MonoBehaviour
{
    /// <summary>
    /// Logs in with a user name, posting it with the three client version parts, the chosen logic
    /// server id and the channel. It has to be started with StartCoroutine, because it yields on
    /// the web request and again on ConnectServer.
    /// </summary>
    public IEnumerator LoginMoYouYou(string userId, int logicid)
    {
        // Opens the login-mode overlay; every failure branch below closes it again with EndLoading
        // for LoginMode.
        LoadingControl.GetInstance().StartLoading(LoadingControl.LoginMode, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // The short cast makes ToString send the channel's numeric value rather than any symbolic
        // form.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        // No parameter is called name in this method, so this assigns a member of the class, not
        // userId.
        account.name = name;

        Debug.Log("customChannel : " + Channel);

        // The endpoint is the shared login server URL joined to this flow's interface path; giving
        // WWW a form makes it send a POST.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceMoYouYou, loginForm);
        Debug.Log(loginWWW.url);
        // Yielding the WWW suspends the coroutine until the request completes, so text and error
        // are only read once the reply is in.
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        // Only a non-null, non-empty error counts as a transport failure; an error string that is
        // present but blank falls through to parsing.
        if (loginWWW.error != null && (!loginWWW.error.Equals(string.Empty)))
        {
            LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            // The logic server id is saved and flushed before the status is read, so it persists
            // even when the server then reports a locked account or a wrong password.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // IsLoginSdk is set for any reply that arrived, before the status decides the outcome;
            // LoginSJ sets it only in its two success branches.
            IsLoginSdk = true;
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            // Split always returns at least one element, so index 0 exists even for an empty body;
            // that gives an empty status, which falls to default.
            status = strList[0];
            switch (status)
            {

                // The id is parsed as UInt32 and stored in both the static udid and account.id, so
                // code reading either sees the same value; UInt32.Parse throws on a non-numeric
                // field.
                case Regist_Succeed_New_User:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    // In this coroutine registration tracking runs only for new users; LoginVK,
                    // LoginUcube and LoginFaceBookSJ call it in the existing-actor branch instead.
                    UniCloud.trackRegistration (account.id + "", VkSdk.GetUserId(), 0, 0);
                    mess = strList[3];
                    // The GM byte is optional: with only four fields, account.isGM keeps whatever
                    // value it already had.
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    // GetBangdingInfo gets the whole split array, so it can read fields beyond
                    // those parsed here.
                    GetBangdingInfo(strList);
                    Debug.Log("Regist_Succeed_New_User");
                    // The parsed address stays on the instance; its host and its port, cast to
                    // ushort, are the ConnectServer arguments.
                    this.uri = new Uri(logic);
                    // yield return StartCoroutine waits for ConnectServer to finish, so Connected
                    // is read only after the connection attempt has run.
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        // InitPlayer receives the udid and the message from field 3; this path
                        // does not end the loading overlay.
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        // On a failed connect the overlay is closed, tip 20054 is shown (the same
                        // tip as a transport error) and the net manager is closed.
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
						GameClientNet.NetManager.GetInstance().CloseNet();
                    }

                    break;
                // Parses the same fields and follows the same connect sequence as registration;
                // here the only difference is that no tracking call is made.
                case Login_Succeed_Exist_Actor:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }

                    break;
                // Failure statuses only show a tip and close the overlay; Account_Not_Exist and
                // Password_Not_Correct share tip 21.
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Ser_Ex:
                    // Ser_Ex shows config string 2537 through the version-error tip rather than a
                    // numeric tip id.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                // Unrecognised statuses, including the empty status from an empty body, close the
                // overlay without any tip.
                default:
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
            }


        }

        yield break;
    }

    /// <summary>
    /// Token login: userId is posted as accessToken, together with device id and platform id fields
    /// that the name-based flow omits. Unlike LoginMoYouYou, it leaves IsLoginSdk unchanged.
    /// </summary>
    public IEnumerator LoginVK(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LoadingControl.LoginMode, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        // idfa and platform carry the values returned by GameManager.GetDeviceID and
        // GetPlatformId.
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        account.name = name;

        Debug.Log("customChannel : " + Channel);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceVK, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && (!loginWWW.error.Equals(string.Empty)))
        {
            LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // The reply layout and the parsing rules match LoginMoYouYou: status first, then id,
            // host, message and an optional GM byte.
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];
            switch (status)
            {

                case Regist_Succeed_New_User:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
						GameClientNet.NetManager.GetInstance().CloseNet();
                    }

                    // Runs after the connect attempt, whatever its result, so Russian-area builds
                    // record the channel as the last login type even when the socket failed.
                    if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }

                        break;
                case Login_Succeed_Exist_Actor:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
					// Tracking is sent on every existing-actor login here, using the SDK user id,
					// and before the optional GM field is parsed.
					UniCloud.trackRegistration (account.id + "", VkSdk.GetUserId(), 0, 0);
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
						GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                        break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
            }


        }

        yield break;
    }

    /// <summary>
    /// Same request fields as LoginVK, posted to its own interface path; the existing-actor branch
    /// also takes a user name for tracking from an optional sixth field.
    /// </summary>
    public IEnumerator LoginUcube(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LoadingControl.LoginMode, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        account.name = name;

        Debug.Log("customChannel : " + Channel);

        // BindingUcube posts to this same interface path, so the server tells login and binding
        // apart by the fields they send.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceUcube, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && (!loginWWW.error.Equals(string.Empty)))
        {
            LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];
            switch (status)
            {

                case Regist_Succeed_New_User:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
						GameClientNet.NetManager.GetInstance().CloseNet();
                    }

                    if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }

                        break;
                case Login_Succeed_Exist_Actor:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // userName stays empty unless the reply has at least six fields; for example
                    // "<status>,7,h:1,m,0,player1" tracks player1.
                    string userName = string.Empty;
                    if (strList.Length > 5)
                    {
                        userName = strList[5];
                    }
                    UniCloud.trackRegistration(account.id + "", userName, 0, 0);
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
            }


        }

        yield break;
    }

    /// <summary>
    /// Binds a token to the account that is already logged in by posting the static udid as
    /// accountId, so it is meant to run after a login has set udid. The reply's first field selects
    /// one of four tips, and any other value shows none.
    /// </summary>
    public IEnumerator BindingUcube(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LoadingControl.LoginMode, false);

        WWWForm loginForm = new WWWForm();
        // The token goes under accessToken, as in LoginUcube, while accountId ties it to the
        // current account.
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("accountId", AccountControl.udid.ToString());
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        account.name = name;

        Debug.Log("customChannel : " + Channel);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceUcube, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        // A transport error shows no tip here; the overlay end and the panel refresh after the
        // branch still run.
        if (loginWWW.error != null && (!loginWWW.error.Equals(string.Empty)))
        {
            LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
        }
        else
        {
            string[] strList = loginWWW.text.Split(',');
            // Status strings are compared exactly, without trimming, so a code with surrounding
            // whitespace matches no branch.
            if (strList[0].Equals("1"))
            {
                TipManager.GetInstance().ShowTip(7101);
            }
            else if (strList[0].Equals("10"))
            {
                TipManager.GetInstance().ShowTip(7012);
            }
            else if (strList[0].Equals("11"))
            {
                TipManager.GetInstance().ShowTip(7103);
            }
            else if (strList[0].Equals("12"))
            {
                TipManager.GetInstance().ShowTip(7104);
            }

        }
        // Runs on every path, so after any bind result the overlay closes and the current panel
        // redraws.
        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
        PanelManager.GetInstance().RefrushCurrentPanel();
        yield break;
    }

    /// <summary>
    /// Requests a key from the login server's buoy path, posting the channel as an int string.
    /// Status "1" stores field 1 in the static floatKey and sets inited. Any other status or a
    /// transport error sets obtainKeyFail instead, so callers can tell the outcomes apart by those
    /// flags.
    /// </summary>
    public IEnumerator ObtainHuaweiFloatKey()
    {
        LoadingControl.GetInstance().StartLoading(LoadingControl.LoginMode, false);

        WWWForm obtainWWWForm = new WWWForm();
        obtainWWWForm.AddField("channel", ((int)Channel).ToString());

        // The path is a literal appended to LoginServerURL, whereas the login flows take their
        // paths from Config.
        WWW obtainWWW = new WWW(Config.LoginServerURL + "huawei/buoy", obtainWWWForm);
        yield return obtainWWW;

        if ((obtainWWW.error != null) && (!obtainWWW.error.Equals(string.Empty)))
        {
            LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
            // The failure flag is set and floatKey and inited are left untouched, so an earlier
            // successful key is kept.
            HuaweiConfig.obtainKeyFail = true;
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            string[] strList = obtainWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];
            switch (status)
            {

                // Status "1" expects a second field holding the key, which is stored before the
                // overlay ends.
                case "1":
                    HuaweiConfig.floatKey = strList[1];
                    HuaweiConfig.inited = true;
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    HuaweiConfig.obtainKeyFail = true;
                    break;
             }
        }

        yield break;
    }

    /// <summary>
    /// Name-and-password login that can also register a new account. On success it saves the
    /// credentials locally, then either waits for LoginLoginServer or shows the start panel,
    /// depending on loginLogicServer. It ends with area-specific records.
    /// </summary>
    public IEnumerator LoginSJ(string name, string password, Int32 id, bool loginLogicServer)
    {
        // The current platform id is switched to MilaNor before the request is sent, so it stays
        // switched even if the login then fails.
        SJSdk.GetInstance().curMilaNorPlatformID = MilaNorPlatformID.MilaNor;
        LoadingControl.GetInstance().StartLoading(LoadingControl.LoginMode, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        // The s, sex and avatar values are fixed defaults, posted on every call, because the same
        // request may register a new account.
        loginForm.AddField("s", string.Empty);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", id);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // The channel goes as an Int32 under the key channel, not as a short under customChannel
        // as in the token flows.
        loginForm.AddField("channel", (Int32)Channel);
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());

        Debug.Log((int)Channel);

        // Here name is the method parameter, so account.name takes the login name typed by the
        // user.
        account.name = name;

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceSJ, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && (!loginWWW.error.Equals(string.Empty)))
        {
            LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
            // A transport failure in this flow shows tip 22, not the 20054 used by the other
            // flows.
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", id);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];
            switch (status)
            {

                case Regist_Succeed_New_User:
                    // Credentials are written to PlayerPrefs and flushed, then passed to
                    // SaveUserInfo, all before the reply fields are parsed.
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    IsLoginSdk = true;
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    // this.uri is already set when LoginLoginServer starts, and the coroutine
                    // waits for LoginLoginServer to finish before the area records below.
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        // Without the logic-server step the start panel opens and the overlay ends
                        // here; this branch passes false as ShowPanel's second argument, while the
                        // existing-actor branch uses the default.
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel, false);
						LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    }


                    // Runs after either route. America stores the callback controller's login type
                    // as a byte, Russian stores the channel, and Formosa stores the platform id
                    // and builds a new in-memory account.
                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (Byte)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Formosa)
                    {
                        PlayerPrefs.SetInt("MilaNorLoginPlatformID", (int)MilaNorPlatformID.MilaNor);
                        // A new account object replaces any previous one on the SDK instance,
                        // holding this login's name, password and platform.
                        SJSdk.GetInstance().milaNorAccount = new MilaNorAccount();
                        SJSdk.GetInstance().milaNorAccount.accountName = name;
                        SJSdk.GetInstance().milaNorAccount.password = password;
                        SJSdk.GetInstance().milaNorAccount.platformID = MilaNorPlatformID.MilaNor;
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    IsLoginSdk = true;
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    // Same split as in registration: continue into the logic server, or stop at
                    // the start panel with the overlay closed.
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
						LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    }

                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (Byte)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Formosa)
                    {
                        PlayerPrefs.SetInt("MilaNorLoginPlatformID", (int)MilaNorPlatformID.MilaNor);
                        SJSdk.GetInstance().milaNorAccount = new MilaNorAccount();
                        SJSdk.GetInstance().milaNorAccount.accountName = name;
                        SJSdk.GetInstance().milaNorAccount.password = password;
                        SJSdk.GetInstance().milaNorAccount.platformID = MilaNorPlatformID.MilaNor;
                    }


                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
					// The failure branches match the other flows and do not touch the saved
					// credentials.
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
            }


        }

        yield break;
    }

    /// <summary>
    /// Token login with the same request fields as LoginVK, posted to its own interface path. After
    /// the connect attempt, Russian builds record the channel and Formosa builds record the FB
    /// platform id. On existing-actor login, tracking is limited to Russian builds.
    /// </summary>
    public IEnumerator LoginFaceBookSJ(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LoadingControl.LoginMode, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        account.name = name;

        Debug.Log("customChannel : " + Channel);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFBSJ, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && (!loginWWW.error.Equals(string.Empty)))
        {
            LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];
            // The raw status is logged before the switch, so codes that fall to default still show
            // up in the log.
            Debug.Log(" DraviTra  Status :" + status);
            switch (status)
            {

                case Regist_Succeed_New_User:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
						GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Formosa)
                    {
                        // Formosa records the FB platform id, while LoginSJ records MilaNor for
                        // the same key.
                        PlayerPrefs.SetInt("MilaNorLoginPlatformID", (int)MilaNorPlatformID.FB);
                    }
                        break;
                case Login_Succeed_Exist_Actor:
                    AccountControl.udid = UInt32.Parse(strList[1]);
                    account.id = AccountControl.udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
					// Unlike LoginVK, tracking here depends on the area type and uses this SDK's
					// user id.
					if (GetAreaType() == AreaType.Russian) {
						UniCloud.trackRegistration (account.id + "", FaceBookSdk.GetUserId (), 0, 0);
					}
                    if (strList.Length > 4)
                    {
                        account.isGM = Byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    if (GetInstance().GetAreaType() == AreaType.Russian)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Formosa)
                    {
                        PlayerPrefs.SetInt("MilaNorLoginPlatformID", (int)MilaNorPlatformID.FB);
                    }
                        break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(LoadingControl.LoginMode);
                    break;
            }


        }

        yield break;
    }
}
