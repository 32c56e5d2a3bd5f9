/*
 * Receives SDK callback JSON and routes it by channel. Runs the login requests for the Facebook,
 * VK and Ucube channels, and sends the account-binding request. Each login coroutine posts a form,
 * splits the comma-separated reply, stores the account id in udid and the binding token in
 * AccountControl, then either opens the binding prompt or shows a tip. Confirming that prompt
 * starts getBdinginfo, which links udid to AccountControl.udid, so a login must finish before it.
 * One persistent instance is kept, and GetInstance returns it.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class RussCallbackMessage : MonoBehaviour
{
    /// <summary>
    /// Added to AccountControl.BdingChannel when a binding succeeds. Nothing in this class changes
    /// it from the Facebook default.
    /// </summary>
    public ChannelType CurBangdingChannel = ChannelType.Android_FaceBook;
	/// <summary>
	/// The first instance to start keeps itself and survives scene loads, and any later copy
	/// destroys its own GameObject. GetInstance returns null until some instance's Start has run.
	/// </summary>
	void Start  ()
    {
        if (instance != null)
        {                                                                   
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
       
        }
	}

    static RussCallbackMessage instance;
    public static RussCallbackMessage GetInstance()
    {
        return instance;
    }

    //回调赋值
    public uint udid ;

    /// <summary>
    /// RussBdingTip.OnClose resets this to false. This class never sets it.
    /// </summary>
    public static bool IsBangDing = false;

    /// <summary>
    /// 返回码
    /// </summary>
    public void OnGameSdkCallback(string jsonstr)
    {
        // Routing depends only on RussChannel. Each handler receives the raw string and parses it
        // again itself.
        JsonData jsondata = JsonMapper.ToObject(jsonstr);
        int russChannel = (int)jsondata["RussChannel"];
        string callbackType = (string)jsondata["callbackType"];
        int code = (int)jsondata["code"];
        JsonData data = jsondata["data"];
        // A channel value outside the four listed cases matches no case, and the message is
        // dropped.
        switch ((RussChannel)russChannel)
        {
            case RussChannel.FB:
                FaceBookCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case RussChannel.VK:
                VkCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case RussChannel.Ucube:
                UcubeCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case RussChannel.GooglePlay:
                // Google Play messages go to the instance returned by
                // RussPayCallMessage.GetInstance, unlike the static handlers above.
                RussPayCallMessage.GetInstance().OnGameSdkCallback(jsonstr);
                break;
        }
    }

    
    /// <summary>
    /// The userId argument is posted under the field name accessToken, along with the three client
    /// version parts and logicid. The loading indicator starts here, and the last line of the
    /// coroutine ends it.
    /// </summary>
    public IEnumerator LoginFaceBook(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // The channel sent is fixed to the Facebook value, and AccountControl.Channel is only
        // logged on the next line.
        loginForm.AddField("customChannel", ((int)ChannelType.Android_FaceBook).ToString());
        Debug.Log("customChannel : " + AccountControl.Channel);
        // A WWW built with a form sends a POST, and yielding it resumes the coroutine once the
        // reply or an error has arrived.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        int IsBangding = 0;
        // Any non-empty error string counts as a network failure. The reply is not parsed and tip
        // 20054 is shown.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            // The reply is comma-separated: field 0 is the status, 1 the account id, 2 a host
            // (read for new users only), 6 the binding token and 7 the bound flag. A seven-field
            // reply, for example, sets the token but leaves IsBangding at 0, so the binding prompt
            // opens.
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            Debug.Log(" Status :" + status);
            switch (status)
            {
                // Status is compared as a string, so the AccountControl codes are string
                // constants. uint.Parse throws on a missing or non-numeric id, which ends the
                // coroutine before the closing EndLoading.
                case AccountControl.Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    logic = "http://" + strList[2];
                    if (strList.Length > 6)
                    {
                        AccountControl.GetInstance().BangdingToken = strList[6];
                    }
                    if(strList.Length > 7)
                    {
                        // TryParse leaves IsBangding at 0 when field 7 is not an integer, so such
                        // a reply is treated as unbound.
                        int.TryParse(strList[7], out IsBangding);
                    }
                    // 0 means the account is not yet bound, so the binding prompt opens. Any other
                    // value shows tip 2004.
                    if (IsBangding == 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2004);
                    }
                    break;
                // Existing accounts take the same path, except that the host field is not read.
                case AccountControl.Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    if (strList.Length > 6)
                    {
                        AccountControl.GetInstance().BangdingToken = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        int.TryParse(strList[7], out IsBangding);
                    }
                    if (IsBangding == 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2004);
                    }
                    break;
                // Each failure status shows its own tip and ends loading at once, and the final
                // EndLoading repeats that call.
                case AccountControl.Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Ser_Ex:
                    // Unlike the other failures, this one goes through ShowVersionErrorTip with
                    // configured text 2537.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);//强制的   
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
            }
        }
        // Success cases and statuses that match no case end loading only here.
        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
    }

    /// <summary>
    /// Same request and reply handling as LoginFaceBook, but it posts to LoginInterfaceVK with the
    /// VK channel value. The three login coroutines parse the reply layout identically, so a change
    /// to that layout has to be made in each.
    /// </summary>
    public IEnumerator LoginVK(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // Fixed to the VK channel value, independent of AccountControl.Channel.
        loginForm.AddField("customChannel", ((int)ChannelType.Android_VK).ToString());
        Debug.Log("customChannel : " + AccountControl.Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceVK, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        int IsBangding = 0;
        Debug.Log("Login : " + loginWWW.text);
        // A non-empty error skips parsing and shows tip 20054, as in the Facebook login.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            Debug.Log(" Status :" + status);
            switch (status)
            {
                case AccountControl.Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    logic = "http://" + strList[2];
                    if (strList.Length > 6)
                    {
                        AccountControl.GetInstance().BangdingToken = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        // A missing or non-integer flag leaves 0 here too, so the prompt opens.
                        int.TryParse(strList[7], out IsBangding);
                    }
                    if (IsBangding == 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2004);
                    }
                    break;
                case AccountControl.Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    if (strList.Length > 6)
                    {
                        AccountControl.GetInstance().BangdingToken = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        int.TryParse(strList[7], out IsBangding);
                    }
                    if (IsBangding == 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2004);
                    }
                    break;
                case AccountControl.Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);//强制的   
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                case AccountControl.Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
            }
        }
        // Ends loading for success and unmatched statuses. The failure cases have already ended
        // it.
        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);

    }



    /// <summary>
    /// Follows LoginFaceBook with the Ucube endpoint and channel, and also reports progress through
    /// ApplySendSystemPoint. It sends 16 at start, 17 on a network error, 20 after either success
    /// status, 18 on most failure statuses and 19 on a check error. Unbound accounts get an extra
    /// player lookup before binding is offered.
    /// </summary>
    public IEnumerator LoginUcube(string userId, int logicid)
    {
        // Each point is sent by its own coroutine on GameManager, so this login does not wait for
        // it to finish.
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(16,"CHYO_LOGIN_START"));
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((int)ChannelType.Android_Ucube).ToString());
        Debug.Log("customChannel : " + AccountControl.Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceUcube, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        int IsBangding = 0;
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(20054);
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(17,"CHYO_LOGIN_ERROR"));
        }
        else
        {
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            Debug.Log("Status :" + status);
            switch (status)
            {
                case AccountControl.Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    logic = "http://" + strList[2];
                    if (strList.Length > 6)
                    {
                        AccountControl.GetInstance().BangdingToken = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        int.TryParse(strList[7], out IsBangding);
                    }
                    // For an unbound account, a second request asks for the account's players
                    // before deciding whether to offer binding.
                    if (IsBangding == 0)
                    {
                        Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                        // A plain GET with account_id set to the id parsed just above.
                        WWW playersWWW = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                        yield return playersWWW;
                        Debug.Log("text: " + playersWWW.text);
                        List<int> playerIds = new List<int>();
                        if (!string.IsNullOrEmpty(playersWWW.text))
                        {
                            // The reply is a semicolon-separated list of integer ids, so "3;5"
                            // gives [3, 5], and an empty reply leaves the list empty. Every piece
                            // goes through int.Parse, which throws on anything that is not an
                            // integer.
                            string[] pieces = playersWWW.text.Split(';');
                            for (int i = 0; i < pieces.Length; i++)
                            {
                                playerIds.Add(int.Parse(pieces[i]));
                            }
                        }
                        // Binding is offered only when the account has no players; otherwise tip
                        // 2006 is shown. A failed lookup shows its tip and offers nothing.
                        if (playersWWW.error != null && !playersWWW.error.Equals(string.Empty))
                        {
                            TipManager.GetInstance().ShowTip(22);
                        }
                        else if (playerIds.Count <= 0)
                        {
                            TipManager.GetInstance().ShowRussBdingTips();
                        }
                        else
                        {
                            TipManager.GetInstance().ShowTip(2006);
                        }
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2004);
                    }
                    // Sent after the binding decision whatever its outcome, including when the
                    // player lookup failed.
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(20,"CHYO_LOGIN_SUCCESS"));
                    break;
                case AccountControl.Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    if (strList.Length > 6)
                    {
                        AccountControl.GetInstance().BangdingToken = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        int.TryParse(strList[7], out IsBangding);
                    }
                    // The same player check as for new users above.
                    if (IsBangding == 0)
                    {
                        Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                        WWW playersWWW = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                        yield return playersWWW;
                        Debug.Log("text: " + playersWWW.text);
                        List<int> playerIds = new List<int>();
                        if (!string.IsNullOrEmpty(playersWWW.text))
                        {
                            string[] pieces = playersWWW.text.Split(';');
                            for (int i = 0; i < pieces.Length; i++)
                            {
                                playerIds.Add(int.Parse(pieces[i]));
                            }
                        }
                        if (playersWWW.error != null && !playersWWW.error.Equals(string.Empty))
                        {
                            TipManager.GetInstance().ShowTip(22);
                        }
                        else if (playerIds.Count <= 0)
                        {
                            TipManager.GetInstance().ShowRussBdingTips();
                        }
                        else
                        {
                            TipManager.GetInstance().ShowTip(2006);
                        }
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2004);
                    }
                    // Both success statuses send point 20.
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(20, "CHYO_LOGIN_SUCCESS"));
                    break;
                case AccountControl.Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    // Point 18 is shared by all failure statuses except the check error and
                    // Server_WeiHu.
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(18,"CHYO_LOGIN_FAILED"));
                    break;
                case AccountControl.Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(18,"CHYO_LOGIN_FAILED"));
                    break;
                case AccountControl.Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(18,"CHYO_LOGIN_FAILED"));
                    break;
                case AccountControl.Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(18,"CHYO_LOGIN_FAILED"));
                    break;
                case AccountControl.Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);//强制的   
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(18,"CHYO_LOGIN_FAILED"));
                    break;
                case AccountControl.Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(19,"CHYO_LOGIN_CHECK_FAILED"));
                    // A check error also logs the Ucube SDK out after sending point 19.
                    UcubeSdk.LoginOut();
                    break;
                case AccountControl.Server_WeiHu:
                    // No system point is sent for this status.
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
            }
        }
        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
    }

    /// <summary>
    /// Links the account from the last SDK login (udid, which stays 0 until a login reply sets it)
    /// to AccountControl.udid, using the token that login stored. RussBdingTip.SureTo starts it on
    /// GameManager.
    /// </summary>
    public IEnumerator getBdinginfo()
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);
        WWWForm form = new WWWForm();
        string bindingUrl = Config.LoginServerURL + "binding/account";
        // All values go in the query string of a GET. Concatenating the bool writes "False" for
        // is_delete.
        WWW checkWWW = new WWW(bindingUrl + "?binding_account="+ udid + "&target_account="+AccountControl.udid+"&token="+
            AccountControl.GetInstance().BangdingToken+ "&is_delete=" + false);
        yield return checkWWW;
        // A network error shows its tip; loading still ends and the panel refreshes below.
        if (checkWWW.error != null && !checkWWW.error.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {

            // Only field 0 of the comma-separated reply is used.
            string[] strlist = checkWWW.text.Split(',');
            string status = string.Empty;
            status = strlist[0];
            Debug.Log("bding  status ="+ status);
            switch (status)
            {
                // "0" records CurBangdingChannel by its integer value and shows tip 7101. "1" to
                // "4" show float text, and any other status shows nothing.
                case "0":
                    AccountControl.GetInstance().BdingChannel.Add((int)CurBangdingChannel);
                    TipManager.GetInstance().ShowTip(7101);
                    break;
                case "1":
                    TipManager.GetInstance().ShowFloatTip("bingding id is null");
                    break;
                case "2":
                    TipManager.GetInstance().ShowFloatTip("Error info");
                    break;
                case "3":
                    TipManager.GetInstance().ShowFloatTip("token  Error");
                    break;
                case "4":
                    TipManager.GetInstance().ShowFloatTip("target is null");
                    break;
            }
        }
        // Both the error branch and the reply branch reach these two lines, so loading ends and
        // the current panel redraws either way.
        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

}
