/*
 * Runs account login against the login server through six channel-specific coroutines, which must
 * be started with StartCoroutine to do anything. Each one starts the login loading step, posts a
 * form with the channel's credentials, the three client version parts and logicid, then waits on
 * the WWW request. Once a reply arrives, it saves logicid to PlayerPrefs and splits the reply on
 * commas. Field 0 picks the status; the two success statuses store the account id and GM flag,
 * connect to the logic server named in the reply, and hand off to PlayerAction.InitPlayer. All six
 * write the shared udid, mess, uri and account fields, so whichever login parses a reply last
 * leaves its values there.
 */
using UnityEngine;
using System.Collections;
using System;
using GameClientNet;

public partial class AccountControl : MonoBehaviour
{
    /// <summary>
    /// Posts ssoid and token to Config.LoginInterfaceOppo and then follows the shared reply
    /// handling. logicid is sent in the form and, once any reply arrives, saved under the
    /// PlayerPrefs key logicid. Calling this without StartCoroutine only builds the iterator and
    /// sends nothing.
    /// </summary>
    public IEnumerator LoginOppo( string ssoid, string token ,int logicid)
	{

        // Every failure path below ends this loading step again. The connected success path does
        // not end it in this method.
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("ssoid", ssoid);
        // GetClientVersion is called once for each field, and the three version parts are posted
        // separately as v1, v2 and v3.
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // Channel is cast to short first so the form carries the enum's numeric value as decimal
        // text. For example, a member whose value is 7 posts "7", not the member's name.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
		loginForm.AddField ("token", token);
        // account.name is set from this GameObject's name before the request, so it keeps that
        // value even if the login later fails.
        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        // The URL is a plain concatenation of the server base and the per-channel path, so any
        // separator between them must already be in one of the two strings.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceOppo, loginForm);
        Debug.Log(loginWWW.url);
        // Yielding the WWW suspends the coroutine until the request finishes, whether it succeeded
        // or failed. text and error are only meaningful after this point.
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        // A transport failure shows tip 20054 and stops before logicid is saved or the reply
        // parsed. A reply with any status, including a refusal, passes this check.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			TipManager.GetInstance().ShowTip(20054);
			yield break;
		}
        // logicid is stored as soon as any reply arrives, before its status is known, so a refused
        // login still replaces the saved value.
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();

        string[] strList = loginWWW.text.Split(',');
		string status = string.Empty;
		string logic = string.Empty;
		
		status = strList[0];
		// Field 0 is compared with the class's status constants. Only the first two cases go on to
		// contact the logic server.
		switch (status)
		{
		case Regist_Succeed_New_User:
			// The success branches need at least four fields. Indexing strList[3] on a shorter
			// reply, or parsing a non-numeric id, throws, and the coroutine ends at that point.
			udid = uint.Parse(strList[1]);
                account.id = udid;
			logic = "http://" + strList[2];
			mess = strList[3];
                // The fifth field is optional. Without it, account.isGM keeps whatever value it
                // already held.
                if(strList.Length >4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
			// Waiting on the nested coroutine means Connected below is read only after
			// ConnectServer has finished its attempt. The ushort cast loses nothing because a Uri
			// port lies between 0 and 65535.
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			// On failure, the loading is ended, the same tip 20054 as for a transport error is
			// shown, and NetManager is closed.
			if (NetManager.GetInstance().Connected)
			{                
				// udid and mess here are the values just parsed from the reply.
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
                Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
			}
			break;
		// Handled the same way as the new-user case; the two statuses differ only in their log
		// line.
		case Login_Succeed_Exist_Actor:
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
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			if (NetManager.GetInstance().Connected)
			{
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
                Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
			}
			break;
		// Account_Not_Exist and Password_Not_Correct both show tip 21, so the player sees the same
		// message for either.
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
                // Ser_Ex uses a separate tip method that takes text, passing Config.ConfigString
                // entry 2537 instead of a tip id.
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
		// A status not listed here shows no tip; it only ends the loading.
		default:
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			break;
		}
    }

    /// <summary>
    /// Same flow as LoginOppo, but posts userId and session to Config.LoginInterfaceMi. The status
    /// handling below matches LoginOppo case for case, including which tip each refusal shows.
    /// </summary>
    public IEnumerator LoginMi(string userId, string session, int logicid)
    {

        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("userId", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("session", session);
        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceMi, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        // As in LoginOppo, only a transport error stops here; logicid stays unsaved on this path.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();

        // Same comma layout as in LoginOppo: status, id, address, mess, optional GM flag.
        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;

        status = strList[0];
        switch (status)
        {
            case Regist_Succeed_New_User:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
                // Connected is checked only after this nested coroutine completes.
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
                if (NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:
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
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
                if (NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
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
            default:
                LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                break;
        }
    }

    /// <summary>
    /// The userId argument is posted under the accessToken field to Config.LoginInterfaceBD.
    /// Besides the version and channel fields, this is the only credential sent. Reply handling
    /// matches LoginOppo.
    /// </summary>
    public IEnumerator LoginBD( string userId ,int logicid )
    {

        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // Field order in the form differs from the other methods, but a WWWForm is read by field
        // name, so only names and values matter.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceBD, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        // A non-empty error means the request itself failed, so no status is available to parse.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();

        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;

        status = strList[0];
        switch (status)
        {
            case Regist_Succeed_New_User:
                // Needs at least four reply fields, as in the other success branches.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = "http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
                // The host and port come from field 2 of the reply, not from Config, so each login
                // can be sent to a different logic server.
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
                if (NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:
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
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
                if (NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    TipManager.GetInstance().ShowTip(20054);
                    NetManager.GetInstance().CloseNet();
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
            default:
                LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                break;
        }
    }

    /// <summary>
    /// Posts the token as access_token to Config.LoginInterface360. Its two success branches can
    /// also read up to three extra reply fields and pass them to P360GameSdk.setQihooUserInfo, but
    /// only when Channel is ChannelType.Android_360.
    /// </summary>
    public IEnumerator Login360( string token, int logicid)
	{

        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("access_token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = gameObject.name;

        Debug.Log("customChannel : " + Channel);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface360, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			TipManager.GetInstance().ShowTip(20054);
			yield break;
		}
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();

        string[] strList = loginWWW.text.Split(',');
		string status = string.Empty;
		string logic = string.Empty;
		
		status = strList[0];
		switch (status)
		{
		case Regist_Succeed_New_User:
			udid = uint.Parse(strList[1]);
                account.id = udid;
			logic = "http://"+strList[2];
			mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                // On any other channel the extra fields are ignored, even if the reply carries
                // them.
                if (Channel == ChannelType.Android_360)
                {
                    string p360id = string.Empty;
                    string p360Name = string.Empty;
                    string p360Nick = string.Empty;
                    // Fields 5 to 7 are each optional, and a missing one stays an empty string.
                    // For a six-field reply, p360id gets strList[5] while name and nick are passed
                    // as empty strings.
                    if (strList.Length > 5)
                    { 
                        p360id = strList[5];
                    }
                    if(strList.Length > 6)
                    {
                        p360Name = strList[6];
                    }
                    if(strList.Length > 7)
                    {
                        p360Nick = strList[7];
                    }
                    // Called before the logic server connection, so the SDK receives the user info
                    // even if that connection fails below.
                    P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new Uri(logic);
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			if (NetManager.GetInstance().Connected)
			{                
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
                Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
			}
			break;
		case Login_Succeed_Exist_Actor:
			udid = uint.Parse(strList[1]);
                account.id = udid;
			logic = "http://"+strList[2];
			mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                // The same optional-field handling as in the new-user branch above.
                if (Channel == ChannelType.Android_360)
                {
                    string p360id = string.Empty;
                    string p360Name = string.Empty;
                    string p360Nick = string.Empty;
                    if (strList.Length > 5)
                    {
                        p360id = strList[5];
                    }
                    if (strList.Length > 6)
                    {
                        p360Name = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        p360Nick = strList[7];
                    }
                    P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new Uri(logic);
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			if (NetManager.GetInstance().Connected)
			{
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
                Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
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
		default:
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			break;
		}

	}

	/// <summary>
	/// Takes its credentials (timestamp, userid, signature) from EFunState. It sends the channel
	/// number as channel rather than customChannel, and adds a device id, platform id and gameid.
	/// It reports progress through ApplySendSystemPoint: 16 at start, 17 on a transport error, 20
	/// after a success-status connection attempt, and 18 or 19 on refusals.
	/// </summary>
	public IEnumerator LoginEFun(string userId, int logicid)
	{
		// Each system point runs as its own coroutine on GameManager, so this method neither waits
		// for it nor depends on its outcome.
		GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(16, "CHYO_LOGIN_START"));


		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);

		WWWForm loginForm = new WWWForm();
		loginForm.AddField("timestamp", EFunState.timestamp);
		loginForm.AddField("userid", EFunState.userid);
		loginForm.AddField("signature", EFunState.sign);
		loginForm.AddField("logicid", logicid);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("channel", ((short)Channel).ToString());
		loginForm.AddField("idfa", GameManager.GetDeviceID());
		loginForm.AddField("platform", GameManager.GetPlatformId().ToString());

		// Only AreaType.Germany sends "delt"; every other area sends "idlt".
		if(GetInstance().GetAreaType() == AreaType.Germany)
		{
			loginForm.AddField("gameid", "delt");
		}
		else
		{
			loginForm.AddField("gameid", "idlt");
		}

		account.name = gameObject.name;

		Debug.Log("customChannel : " + Channel);

		WWW loginWWW = new WWW(Config.LoginServerURL + Config.loginInterfaceEFun, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);

		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			TipManager.GetInstance().ShowTip(20054);
			// The error point is sent after the tip, and this path then exits like the other
			// methods.
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(17, "CHYO_LOGIN_ERROR"));
			yield break;
		}
		PlayerPrefs.SetInt("logicid", logicid);
		PlayerPrefs.Save();
		// IsLoginSdk becomes true as soon as any reply arrives, before the status is checked, so
		// it is also set when the server refuses the login.
		IsLoginSdk = true;
		string[] strList = loginWWW.text.Split(',');
		string status = string.Empty;
		string logic = string.Empty;

		status = strList[0];
		switch (status)
		{
		case Regist_Succeed_New_User:
			udid = uint.Parse(strList[1]);
			account.id = udid;
			logic = "http://" + strList[2];
			mess = strList[3];
			if (strList.Length > 4)
			{
				account.isGM = byte.Parse(strList[4]);
			}
			Debug.Log("Regist_Succeed_New_User");
			uri = new Uri(logic);
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			if (NetManager.GetInstance().Connected)
			{                
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
				Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
			}
			// Point 20 is sent after the connection attempt whether or not it connected, so it
			// marks a success status from the login server rather than a live connection.
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(20, "CHYO_LOGIN_SUCCESS"));
			break;
		case Login_Succeed_Exist_Actor:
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
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			if (NetManager.GetInstance().Connected)
			{
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
				Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
			}
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(20, "CHYO_LOGIN_SUCCESS"));
			break;
		case Account_Not_Exist:
			Debug.Log("Account_Not_Exist");
			TipManager.GetInstance().ShowTip(21);
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			// Account_Not_Exist, Account_Locked, Password_Not_Correct, Data_Ex and Ser_Ex report
			// point 18. Account_Check_Error reports 19, and Server_WeiHu and unknown statuses
			// report no point.
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(18, "CHYO_LOGIN_FAILED"));
			break;
		case Account_Locked:
			Debug.Log("Account_Locked");
			TipManager.GetInstance().ShowTip(20078);
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(18, "CHYO_LOGIN_FAILED"));
			break;
		case Password_Not_Correct:
			Debug.Log("Password_Not_Correct");
			TipManager.GetInstance().ShowTip(21);
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(18, "CHYO_LOGIN_FAILED"));
			break;
		case Data_Ex:
			TipManager.GetInstance().ShowTip(20074);
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(18, "CHYO_LOGIN_FAILED"));
			break;
		case Ser_Ex:
			TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(18, "CHYO_LOGIN_FAILED"));
			break;
		case Account_Check_Error:
			TipManager.GetInstance().ShowTip(20082);
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(19, "CHYO_LOGIN_CHECK_FAILED"));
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

	/// <summary>
	/// Posts token as authtoken and openid as openId to Config.LoginInterfaceVivo. After that it
	/// follows the same reply handling as LoginOppo, with no SDK or system-point calls.
	/// </summary>
	public IEnumerator LoginVivo(string openid, string token, int logicid)
	{

		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING, false);

		WWWForm loginForm = new WWWForm();
		loginForm.AddField("authtoken", token);
		loginForm.AddField("openId", openid);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
		account.name = gameObject.name;

		Debug.Log("customChannel : " + Channel);

		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceVivo, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);

		// A transport failure ends here, before logicid is saved.
		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			TipManager.GetInstance().ShowTip(20054);
			yield break;
		}
		PlayerPrefs.SetInt("logicid", logicid);
		PlayerPrefs.Save();

		// Reply layout as in LoginOppo: status, id, address, mess, optional GM flag.
		string[] strList = loginWWW.text.Split(',');
		string status = string.Empty;
		string logic = string.Empty;

		status = strList[0];
		switch (status)
		{
		case Regist_Succeed_New_User:
			udid = uint.Parse(strList[1]);
			account.id = udid;
			logic = "http://" + strList[2];
			mess = strList[3];
			if (strList.Length > 4)
			{
				account.isGM = byte.Parse(strList[4]);
			}
			Debug.Log("Regist_Succeed_New_User");
			uri = new Uri(logic);
			// The port cast is lossless, as in the other methods, and Connected is read only once
			// this finishes.
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			if (NetManager.GetInstance().Connected)
			{                
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
				Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
			}
			break;
		case Login_Succeed_Exist_Actor:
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
			yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port));
			// Only a completed connection leads to InitPlayer; otherwise the network is closed and
			// tip 20054 is shown.
			if (NetManager.GetInstance().Connected)
			{
				PlayerAction.GetInstance().InitPlayer(udid, mess);
			}
			else
			{
				Debug.Log("Create connection failed.");
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				TipManager.GetInstance().ShowTip(20054);
				NetManager.GetInstance().CloseNet();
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
		default:
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			break;
		}
	}
}
