/*
 * Each coroutine runs one login round trip against the login server for a separate sign-in route:
 * it opens the LOGINING loading step, posts a form with the caller's credential fields, the
 * client's three version numbers, the channel and the logic id, and waits for the reply. A
 * transport error ends loading and shows tip 20054. Otherwise the logic id is saved to
 * PlayerPrefs, the reply is split on commas, and its first field picks the outcome. On the two
 * success statuses the reply gives the user id, the game server address and the value passed to
 * PlayerAction.InitPlayer, and the coroutine waits on ConnectServer before initialising the
 * player. Every other status ends loading, most after a tip, and all routes write the class fields
 * udid, mess, uri and account as they go.
 */
using System.Collections;
using UnityEngine;
using GameClientNet;

public partial class AccountControl : MonoBehaviour {

	/// <summary>
	/// Coroutine that logs in with a token; it must be driven by StartCoroutine so each yield
	/// suspends it across frames. It posts to LoginServerURL plus LoginInterfaceYouLong, and its
	/// results are only side effects: the fields it sets, the loading state and the tips it shows.
	/// </summary>
	public IEnumerator LoginYouLong(string token, int logicid)
	{
		// Every path out of this coroutine except a successful connect closes this step again with
		// EndLoading.
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		
		WWWForm loginForm = new WWWForm();
		
		loginForm.AddField("token", token);
		// GetClientVersion is called once per field, and its three parts go up as separate fields
		// v1, v2 and v3.
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		// Channel is cast to short and sent as that number's decimal text, so the server receives
		// a numeric value, while the log line below prints Channel itself.
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
		
		// Copies this component's object name into account.name before the request, so it is set
		// whatever the outcome.
		account.name = this.name;
	    Debug.Log("customChannel : " + Channel);
		// The URL is the plain concatenation of the server base and the route path; passing a form
		// makes WWW send a POST.
		WWW loginWWW =  new WWW(Config.LoginServerURL + Config.LoginInterfaceYouLong, loginForm);
		Debug.Log(loginWWW.url);
		// Yielding the WWW resumes the coroutine only after the request has finished, so text and
		// error read below are final.
		yield return loginWWW;
		
		Debug.Log("Login : " + loginWWW.text);
		
		// Only a non-null, non-empty error counts as a transport failure; any reply body without
		// one, even an unexpected one, goes on to status parsing.
		if(loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
		    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
		    TipManager.GetInstance().ShowTip(20054);
			yield break;
		}
		else
		{
		    // The logic id is stored as soon as any reply arrives, before its status is read, so
		    // it is kept even when the login is refused; Save writes it out at once.
		    PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // Reply layout, traced through the cases below: for a success status S, the reply
            // S,1001,host:8000,abc,1 splits into five parts, giving udid 1001, server text
            // host:8000, mess abc and isGM 1.
            string[] strList = loginWWW.text.Split(',');
		    string status = string.Empty, logic = string.Empty;
            // Split always returns at least one element, even for an empty body, so strList[0]
            // exists in every case.
            status = strList[0];
			// Status text is matched by exact, case-sensitive string equality; a value with stray
			// whitespace, such as a trailing newline, matches no case and reaches default.
			switch(status)
			{
				// The success cases read strList[1] to strList[3] without a length check, so the
				// reply needs at least four fields; a shorter reply or a non-numeric id throws out
				// of the coroutine before any EndLoading call.
				case Regist_Succeed_New_User:
			        udid = uint.Parse(strList[1]);
					// The udid field and account.id receive the same value, and udid is passed on
					// to InitPlayer below.
					account.id = udid;
		       		logic = "http://" + strList[2];
                    mess = strList[3];
                    // The fifth field is optional: with exactly four fields account.isGM keeps its
                    // earlier value, and text outside 0 to 255 makes byte.Parse throw.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }


			        
			        Debug.Log("Regist_Succeed_New_User");
			        // uri is a class field, so the last server address stays readable after the
			        // coroutine ends.
			        uri = new System.Uri(logic);
			        // Waits for the whole nested ConnectServer coroutine, passing host, the port
			        // narrowed to ushort and 200; without this nested yield the Connected test
			        // below would run before the attempt finished.
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        // The outcome is read from NetManager's Connected flag afterwards, not from
			        // any value returned by ConnectServer.
			        if(NetManager.GetInstance().Connected)
			        {
			            // On this path loading is not ended here, so the LOGINING step stays open
			            // after the coroutine returns.
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            // A failed connect shows the same tip 20054 as a failed HTTP request, and
			            // CloseNet runs after loading ends and the tip is shown.
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        // Both the connected and the failed branch stop here, so nothing after the
			        // switch runs for a success status.
			        yield break;
                    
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
			        uri = new System.Uri(logic);
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        if(NetManager.GetInstance().Connected)
			        {
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        yield break;
                    
			    // Account_Not_Exist and Password_Not_Correct show the same tip 21, so the two
			    // cannot be told apart from the tip alone.
			    case Account_Not_Exist:
			        Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    // Refusal statuses log or show their tip, end loading and stop; none of them
			    // change udid, account or the network state.
			    case Account_Locked:
			        Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
			        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    case Password_Not_Correct:
			        Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
                // Statuses 6, 7 and 9 each only show their tip and end loading.
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Ser_Ex:
                    // Ser_Ex passes entry 2537 of Config.ConfigString to ShowVersionErrorTip
                    // instead of showing a numeric tip id.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                // Server_WeiHu ends with break rather than yield break; the switch is the last
                // statement of the method, so both leave the coroutine the same way.
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                // Any status not listed, including an empty or unknown body, only ends loading and
                // shows no tip.
                default:
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
			}
		}
	}
	
	/// <summary>
	/// Same flow as LoginYouLong, posted to LoginInterfaceKuaiYong, except that a success reply
	/// with a fifth field also stores a sixth into KuaiYongConfig.uid.
	/// </summary>
	public IEnumerator LoginKuaiYong(string token, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		
		WWWForm loginForm = new WWWForm();
		
		loginForm.AddField("token", token);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
		
		account.name = this.name;
	    Debug.Log("customChannel : " + Channel);
		// Only the route path differs from LoginYouLong; the form fields are identical.
		WWW loginWWW =  new WWW(Config.LoginServerURL + Config.LoginInterfaceKuaiYong, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		
		Debug.Log("Login : " + loginWWW.text);
		
		if(loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
		    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
		    TipManager.GetInstance().ShowTip(20054);
			yield break;
		}
		else
		{
		    // As in every route here, logicid is saved before the status is known.
		    PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
		    string status = string.Empty, logic = string.Empty;
            status = strList[0];
			switch(status)
			{
				case Regist_Succeed_New_User:
			        udid = uint.Parse(strList[1]);
					account.id = udid;
		       		logic = "http://" + strList[2];
                    mess = strList[3];
				    // When more than four fields arrive, both strList[4] and strList[5] are read,
				    // so a reply with exactly five fields throws IndexOutOfRangeException here.
				    if (strList.Length > 4)
				    {
				        account.isGM = byte.Parse(strList[4]);
                        // KuaiYongConfig.uid is held outside AccountControl and keeps this value
                        // after the coroutine ends.
                        KuaiYongConfig.uid = strList[5];
				    }


			        
			        Debug.Log("Regist_Succeed_New_User");
			        uri = new System.Uri(logic);
			        // Same nested wait as in LoginYouLong; the connected check after it reads
			        // NetManager state.
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        if(NetManager.GetInstance().Connected)
			        {
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        yield break;
                    
				case Login_Succeed_Exist_Actor:
			        udid = uint.Parse(strList[1]);
					account.id = udid;
		       		logic = "http://" + strList[2];
					mess = strList[3];
				    if (strList.Length > 4)
				    {
				        // Same six-field rule as in the new-user case above applies when more than
				        // four fields are present.
				        account.isGM = byte.Parse(strList[4]);
				        KuaiYongConfig.uid = strList[5];
				    }


			        
			        Debug.Log("Login_Succeed_Exist_Actor");
			        uri = new System.Uri(logic);
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        if(NetManager.GetInstance().Connected)
			        {
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        yield break;
                    
			    // From here on the refusal handling, tips included, matches LoginYouLong case for
			    // case.
			    case Account_Not_Exist:
			        Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    case Account_Locked:
			        Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
			        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    case Password_Not_Correct:
			        Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Ser_Ex:
                    // Shows the same config text through ShowVersionErrorTip as the other routes.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                // Unknown statuses only close the loading step.
                default:
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
			}
		}
	}
	
	
	/// <summary>
	/// Same flow as LoginYouLong, but the credential is a uid plus a state value instead of a
	/// token, posted to LoginInterfaceM4399.
	/// </summary>
	public IEnumerator LoginM4399(string uid, string state, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		
		WWWForm loginForm = new WWWForm();



        // state and uid are posted exactly as passed in, with no check for empty values before the
        // request.
        loginForm.AddField("state", state);
        loginForm.AddField("uid", uid);

		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
		
		account.name = this.name;
	    Debug.Log("customChannel : " + Channel);
		// Only the route path and the two credential fields differ from the other routes.
		WWW loginWWW =  new WWW(Config.LoginServerURL + Config.LoginInterfaceM4399, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		
		Debug.Log("Login : " + loginWWW.text);
		
		if(loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
		    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
		    TipManager.GetInstance().ShowTip(20054);
			yield break;
		}
		else
		{
		    // The logic id is remembered before parsing, so it is saved even when the login is
		    // then refused.
		    PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
		    string status = string.Empty, logic = string.Empty;
            status = strList[0];
			switch(status)
			{
				case Regist_Succeed_New_User:
			        udid = uint.Parse(strList[1]);
					account.id = udid;
		       		logic = "http://" + strList[2];
                    mess = strList[3];
                    // Here the fifth field sets only account.isGM; this route writes nothing to
                    // KuaiYongConfig.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }


			        
			        Debug.Log("Regist_Succeed_New_User");
			        uri = new System.Uri(logic);
			        // The reply's host and port are used as given; connection success is judged
			        // only by Connected afterwards.
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        if(NetManager.GetInstance().Connected)
			        {
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        yield break;
                    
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
			        uri = new System.Uri(logic);
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        if(NetManager.GetInstance().Connected)
			        {
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        yield break;
                    
			    // Same refusal mapping as the other routes, with tip 21 shared by this case and
			    // Password_Not_Correct.
			    case Account_Not_Exist:
			        Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    case Account_Locked:
			        Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
			        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    case Password_Not_Correct:
			        Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                // Ends loading after the tip, like every non-success status.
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
    /// Same flow as LoginYouLong against LoginInterfaceKugou, sending the token plus the username
    /// parameter under the field name openId.
    /// </summary>
    public IEnumerator LoginKugou(string token, string username, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);

        WWWForm loginForm = new WWWForm();

        loginForm.AddField("token", token);
        // The username parameter is posted under the name openId, not username.
        loginForm.AddField("openId", username);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        account.name = this.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceKugou, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        // This error branch has no yield break; the else part is skipped, so the method still ends
        // right after the tip.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // Reply parsing and status handling from here on match LoginYouLong.
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty, logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // A missing fifth field leaves account.isGM at its earlier value.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }



                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);
                    // The coroutine resumes only after ConnectServer has run to completion.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                    if (NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        // This failure path closes loading, shows tip 20054 and then closes the
                        // network.
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    yield break;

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
                    uri = new System.Uri(logic);
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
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
                    yield break;

                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    // Tip 21 is shared by this status and Password_Not_Correct.
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                // As in the other routes, the break here leaves the method, since nothing follows
                // the switch.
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
    /// Sends only openId as the credential, posted to LoginInterfaceTencent; otherwise it matches
    /// LoginKugou, including the error branch that ends by reaching the method's end.
    /// </summary>
    public IEnumerator LoginTencent(string openId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);

        WWWForm loginForm = new WWWForm();

        // openId is the only credential field for this route; no token is sent.
        loginForm.AddField("openId", openId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);

        account.name = this.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceTencent, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);

        // A transport error falls out of the if-else and ends the method after tip 20054.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            // The logic id is saved for every reply that arrived without a transport error.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty, logic = string.Empty;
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
                    uri = new System.Uri(logic);
                    // The port from Uri fits a ushort, and an address with no port connects on 80.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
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
                    yield break;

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
                    uri = new System.Uri(logic);
                    // Same nested wait and connected check as the new-user case.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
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
                    yield break;

                // Refusal cases below follow the same tip mapping as in LoginYouLong.
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Ser_Ex:
                    // Uses the same config text entry as the other routes.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                // Any other status text only ends loading.
                default:
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
            }
        }
    }

	
	/// <summary>
	/// Same flow as LoginYouLong with sid as the credential, posted to LoginInterfaceUC; unlike
	/// every other route it ignores the Channel field and always reports ChannelType.Android_UC.
	/// </summary>
	public IEnumerator LoginUCTest(string sid, int logicid)
    {
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		
		WWWForm loginForm = new WWWForm();
		
		loginForm.AddField("sid", sid);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		// The channel is fixed here, so the server receives Android_UC's numeric value whatever
		// Channel holds.
		loginForm.AddField("customChannel", ((short)ChannelType.Android_UC).ToString());
		loginForm.AddField("logicid", logicid);
		
		account.name = this.name;
	    // The log line also prints the fixed channel rather than Channel.
	    Debug.Log("customChannel : " + ChannelType.Android_UC);
		WWW loginWWW =  new WWW(Config.LoginServerURL + Config.LoginInterfaceUC, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		
		Debug.Log("Login : " + loginWWW.text);
		
		if(loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
		    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
		    TipManager.GetInstance().ShowTip(20054);
			yield break;
		}
		else
		{
		    // As in the other routes, the logic id is persisted before the reply status is
		    // checked.
		    PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
		    string status = string.Empty, logic = string.Empty;
            status = strList[0];
			switch(status)
			{
				case Regist_Succeed_New_User:
			        udid = uint.Parse(strList[1]);
					account.id = udid;
		       		logic = "http://" + strList[2];
                    mess = strList[3];
				    // Only account.isGM is read from the fifth field; nothing beyond it is used on
				    // this route.
				    if (strList.Length > 4)
				    {
				        account.isGM = byte.Parse(strList[4]);
				    }


			        
			        Debug.Log("Regist_Succeed_New_User");
			        uri = new System.Uri(logic);
			        // The connection attempt must complete before NetManager's Connected flag is
			        // checked below.
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        if(NetManager.GetInstance().Connected)
			        {
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        yield break;
                    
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
			        uri = new System.Uri(logic);
			        yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
			        // Same connect-then-check order as the new-user case; a failed connect closes
			        // the network after the tip.
			        if(NetManager.GetInstance().Connected)
			        {
			            PlayerAction.GetInstance().InitPlayer(udid,mess);
			        }
			        else
			        {
			            Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                        TipManager.GetInstance().ShowTip(20054);
			            NetManager.GetInstance().CloseNet();
			        }
			        yield break;
                    
			    // Tip 21 again covers both this status and a wrong password.
			    case Account_Not_Exist:
			        Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    case Account_Locked:
			        Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
			        LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
			    case Password_Not_Correct:
			        Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			        yield break;
                case Data_Ex:
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Ser_Ex:
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    yield break;
                // Server_WeiHu shows its tip and ends loading; the break then leaves the method.
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
                // Any unlisted status ends loading without a tip.
                default:
                    LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
                    break;
			}
		}
	}
}
