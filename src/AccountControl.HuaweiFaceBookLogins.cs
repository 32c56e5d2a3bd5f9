/*
 * Sign-in coroutines for five login routes, run as coroutines because each yields on its request.
 * Each one posts a form to a login-server interface and waits for the reply. The form carries a
 * token, the three client-version parts, logicid and the numeric channel. The coroutine then
 * branches on the first comma-separated field of the reply. On the two success statuses it stores
 * the account id, game-server address, message and optional GM byte in shared fields (udid,
 * account, mess, uri), connects to that server and calls PlayerAction InitPlayer; LoginCyreVo
 * instead awaits LoginLoginServer or only refreshes the panel. Other statuses end the LOGINING
 * step, most with a tip.
 */
using System;
using System.Collections;
using GameClientNet;
using UnityEngine;

public partial class AccountControl : MonoBehaviour
{
	/// <summary>
	/// Coroutine for the Huawei route, which sends the token as accessToken. A success reply is
	/// read as id, server address, message and an optional GM byte. On the Android_360 channel,
	/// fields 5-7 are also passed to P360GameSdk.
	/// </summary>
	public IEnumerator LoginHuawei(string token, int logicid)
	{
		// Every failure branch below ends the LOGINING step started here. On a successful
		// connection this method leaves it running and never ends it.
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("accessToken", token);
		// The client version goes out as three separate fields, and GetClientVersion is called
		// once for each part.
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		// Channel is cast to short so that its numeric value is sent. The log line below prints
		// the enum name instead.
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
		// account.name takes the name of the GameObject this component is attached to.
		account.name = base.name;
		Debug.Log("customChannel : " + Channel);
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceHuawei, loginForm);
		Debug.Log(loginWWW.url);
		// Yielding the WWW suspends the coroutine until the request finishes, so text and error
		// are filled in below.
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);
		// Only a non-null, non-empty error counts as a transport failure. It shows tip 20054, the
		// same tip shown when the game-server connection fails later.
		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
			TipManager.GetInstance().ShowTip(20054);
		}
		else
		{
			// logicid is saved as soon as any reply arrives, before the status is checked. A
			// rejected login therefore still updates the remembered value.
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			// Split always returns at least one element, so reading field 0 cannot go out of
			// range. A status that matches no case falls to default.
			string[] strList = loginWWW.text.Split(',');
			string status = string.Empty;
			string logic = string.Empty;
			status = strList[0];
			switch (status)
			{
			// A status that matches no case ends the loading step without showing any tip.
			default:
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Server_WeiHu:
				TipManager.GetInstance().ShowTip(50020);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			// Password_Not_Correct and Account_Not_Exist both show tip 21.
			case Password_Not_Correct:
				Debug.Log("Password_Not_Correct");
				TipManager.GetInstance().ShowTip(21);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Regist_Succeed_New_User:
				// Both success statuses need at least four fields: id, server address and message.
				// Only fields 4 and above are length-checked, so a shorter reply or a non-numeric
				// id makes the index read or uint.Parse throw.
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				// Field 4, when present, is the GM flag and must parse as a byte in the range
				// 0-255.
				if (strList.Length > 4)
				{
					account.isGM = byte.Parse(strList[4]);
				}
				// Only the Android_360 channel reads fields 5-7. Each missing field stays an empty
				// string, so setQihooUserInfo is called on that channel even for a four-field
				// reply.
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
				Debug.Log("Regist_Succeed_New_User");
				// uri is a class field, so the parsed server address stays available after this
				// coroutine ends.
				uri = new Uri(logic);
				// The coroutine waits for ConnectServer to finish before it checks
				// NetManager.Connected. The port is narrowed to ushort, which holds every valid
				// port number.
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				if (NetManager.GetInstance().Connected)
				{
					// On success the player is set up with the id and message from the reply, and
					// the LOGINING step is not ended here.
					PlayerAction.GetInstance().InitPlayer(udid, mess);
				}
				else
				{
					// The failure path ends loading, shows tip 20054 and closes the net manager's
					// connection.
					Debug.Log("Create connection failed.");
					LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
					TipManager.GetInstance().ShowTip(20054);
					NetManager.GetInstance().CloseNet();
				}
				break;
			// Apart from its log text, this branch repeats the new-user branch above step for
			// step.
			case Login_Succeed_Exist_Actor:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				if (strList.Length > 4)
				{
					account.isGM = byte.Parse(strList[4]);
				}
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
				break;
			case Account_Not_Exist:
				Debug.Log("Account_Not_Exist");
				TipManager.GetInstance().ShowTip(21);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			// Each remaining status ends loading and shows its own tip.
			case Account_Locked:
				Debug.Log("Account_Locked");
				TipManager.GetInstance().ShowTip(20078);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Data_Ex:
				TipManager.GetInstance().ShowTip(20074);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Ser_Ex:
				// Ser_Ex shows a version-error tip built from a configured string, not a numbered
				// tip.
				TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Account_Check_Error:
				TipManager.GetInstance().ShowTip(20082);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			}
		}
	}

	/// <summary>
	/// Coroutine that signs in through the CyreVo SDK. The stored code is sent, and a reply may
	/// replace it for the next call. When loginLogicServer is false, the reply is applied and uri
	/// is stored, but no game connection is made.
	/// </summary>
	public IEnumerator LoginCyreVo(string uid, string token, int logicid, string mac, string clienttype, bool loginLogicServer)
	{
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("token", token);
		loginForm.AddField("un", uid);
		loginForm.AddField("clienttype", clienttype);
		loginForm.AddField("mac", mac);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("logicid", logicid);
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		// code and user_id come from shared state, not from parameters. The uid parameter is sent
		// separately as un.
		loginForm.AddField("code", code);
		loginForm.AddField("user_id", CyreVoSDK.GetInstance().GetUID());
		account.name = base.name;
		Debug.Log("customChannel : " + Channel);
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceCyreVo, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);
		// Unlike the other routes, this one also logs the error text before showing tip 20054.
		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			Debug.Log("loginWWW.error : " + loginWWW.error);
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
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
			// userName starts empty, so a reply without field 5 leaves the SDK user name
			// unchanged.
			string userName = string.Empty;
			switch (status)
			{
			default:
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Server_WeiHu:
				TipManager.GetInstance().ShowTip(50020);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Password_Not_Correct:
				Debug.Log("Password_Not_Correct");
				TipManager.GetInstance().ShowTip(21);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Regist_Succeed_New_User:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				if (strList.Length > 4)
				{
					account.isGM = byte.Parse(strList[4]);
				}
				if (strList.Length > 5)
				{
					userName = strList[5];
				}
				if (strList.Length > 6)
				{
					code = strList[6];
				}
				// Field 7, when present, goes to CyreVoSDK.SetUserId even if it is empty. Only the
				// user name is guarded by IsNullOrEmpty.
				if (strList.Length > 7)
				{
					string cyreVoId = strList[7];
					CyreVoSDK.GetInstance().SetUserId(cyreVoId);
				}
				if (!string.IsNullOrEmpty(userName))
				{
					CyreVoSDK.GetInstance().SetUserName(userName);
				}
				Debug.Log("Regist_Succeed_New_User");
				// Uri parses the address before the branch, so a malformed address throws even
				// when loginLogicServer is false.
				uri = new Uri(logic);
				if (loginLogicServer)
				{
					// With loginLogicServer true, this coroutine waits for LoginLoginServer
					// instead of calling ConnectServer itself. It does not end the loading step in
					// that case.
					yield return StartCoroutine(LoginLoginServer());
				}
				else
				{
					// With loginLogicServer false, the current panel is refreshed and loading ends
					// here, with the account fields already set.
					PanelManager.GetInstance().RefrushCurrentPanel();
					LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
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
				// userName is reset here although it is still empty from its declaration. Apart
				// from this and the log text, the two success branches match.
				userName = string.Empty;
				if (strList.Length > 5)
				{
					userName = strList[5];
				}
				if (strList.Length > 6)
				{
					code = strList[6];
				}
				if (strList.Length > 7)
				{
					string cyreVoId = strList[7];
					CyreVoSDK.GetInstance().SetUserId(cyreVoId);
				}
				if (!string.IsNullOrEmpty(userName))
				{
					CyreVoSDK.GetInstance().SetUserName(userName);
				}
				Debug.Log("Login_Succeed_Exist_Actor");
				uri = new Uri(logic);
				if (loginLogicServer)
				{
					yield return StartCoroutine(LoginLoginServer());
				}
				else
				{
					PanelManager.GetInstance().RefrushCurrentPanel();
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
				// Status 9 also logs out of the CyreVo SDK, which only this method does.
				CyreVoSDK.GetInstance().Logout();
				break;
			}
		}
	}

	/// <summary>
	/// Coroutine that sends the Facebook id as accessToken. A new account (status 0) may also
	/// report DraviTra binding data.
	/// </summary>
	public IEnumerator LoginDraviTraFaceBook(string userId, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		WWWForm loginForm = new WWWForm();
		// The Facebook user id is sent as accessToken. Unlike LoginFaceBook, no device or platform
		// fields are added.
		loginForm.AddField("accessToken", userId);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("logicid", logicid);
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		account.name = base.name;
		Debug.Log("customChannel : " + Channel);
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);
		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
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
			default:
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Server_WeiHu:
				TipManager.GetInstance().ShowTip(50020);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Password_Not_Correct:
				Debug.Log("Password_Not_Correct");
				TipManager.GetInstance().ShowTip(21);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Regist_Succeed_New_User:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				if (strList.Length > 4)
				{
					account.isGM = byte.Parse(strList[4]);
				}
				// Field 5 is skipped, and binding data is read only when there are at least seven
				// fields. If field 6 equals "0", isBdingDraviTraFB is cleared; any other text sets
				// it. For "0,7,h:1,m,0,x,1,t", the flag becomes true and muguafbtoken becomes "t".
				if (strList.Length > 6)
				{
					if (strList[6].Equals("0"))
					{
						isBdingDraviTraFB = false;
					}
					else
					{
						isBdingDraviTraFB = true;
					}
					// A missing or empty field 7 only logs a message, and muguafbtoken keeps its
					// previous value.
					if (strList.Length > 7 && !string.IsNullOrEmpty(strList[7]))
					{
						muguafbtoken = strList[7];
					}
					else
					{
						Debug.Log("DraviTraFBtoken is null ");
					}
				}
				Debug.Log("Regist_Succeed_New_User");
				uri = new Uri(logic);
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				// As in LoginHuawei, success hands off to InitPlayer without ending loading.
				// Failure ends loading, shows 20054 and closes the net manager.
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
			// Status 1 does not read fields 5-7, so isBdingDraviTraFB and muguafbtoken keep
			// whatever they held before.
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
			}
		}
	}

	/// <summary>
	/// Coroutine that posts to the same Facebook interface as LoginDraviTraFaceBook, but reads only
	/// fields 0-4. In the America area it also stores the DraviTra login type.
	/// </summary>
	public IEnumerator LoginMGFaceBook(string userId, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("accessToken", userId);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("logicid", logicid);
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		account.name = base.name;
		Debug.Log("customChannel : " + Channel);
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("loginwww + ******>>>" + loginWWW.url + "<<<<<<<<<<<<" + loginWWW.text);
		Debug.Log("Login : " + loginWWW.text);
		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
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
			// The status is logged before the switch, unlike in LoginDraviTraFaceBook.
			Debug.Log(" DraviTra  Status :" + status);
			switch (status)
			{
			default:
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Server_WeiHu:
				TipManager.GetInstance().ShowTip(50020);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Password_Not_Correct:
				Debug.Log("Password_Not_Correct");
				TipManager.GetInstance().ShowTip(21);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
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
				// The America check runs after the connection attempt, whatever its outcome, so
				// the login type is stored even when the connection failed. The value is stored as
				// its byte value.
				if (GetInstance().GetAreaType() == AreaType.America)
				{
					PlayerPrefs.SetInt("DraviTraLoginType", (byte)DraviTraCallbackController.loginType);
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
				// This is the same America step as in the new-user branch, again run after the
				// connection attempt whether or not it succeeded.
				if (GetInstance().GetAreaType() == AreaType.America)
				{
					PlayerPrefs.SetInt("DraviTraLoginType", (byte)DraviTraCallbackController.loginType);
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
			}
		}
	}

	/// <summary>
	/// Coroutine for the general Facebook route. Like LoginDraviTraFaceBook it posts to
	/// LoginInterfaceFB, but it also sends the device id and platform id. It hands the whole reply
	/// to GetBangdingInfo instead of reading binding fields itself. In the Russian area it also
	/// records the channel as LastLoginType.
	/// </summary>
	public IEnumerator LoginFaceBook(string userId, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(LOADING_STEP.LOGINING);
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("accessToken", userId);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("logicid", logicid);
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		// GameManager.GetDeviceID fills the idfa field, and GetPlatformId is sent as text in
		// platform.
		loginForm.AddField("idfa", GameManager.GetDeviceID());
		loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
		account.name = base.name;
		Debug.Log("customChannel : " + Channel);
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);
		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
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
			// The status is logged before the switch, as in LoginMGFaceBook.
			Debug.Log(" DraviTra  Status :" + status);
			switch (status)
			{
			default:
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Server_WeiHu:
				TipManager.GetInstance().ShowTip(50020);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Password_Not_Correct:
				Debug.Log("Password_Not_Correct");
				TipManager.GetInstance().ShowTip(21);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Regist_Succeed_New_User:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				if (strList.Length > 4)
				{
					account.isGM = byte.Parse(strList[4]);
				}
				// GetBangdingInfo receives the whole field array, so it does its own length checks
				// on fields past 4.
				GetBangdingInfo(strList);
				Debug.Log("Regist_Succeed_New_User");
				uri = new Uri(logic);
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
				// Like the America step in LoginMGFaceBook, this runs after the connection attempt
				// regardless of its outcome. The channel's int value is stored.
				if (GetInstance().GetAreaType() == AreaType.Russian)
				{
					PlayerPrefs.SetInt("LastLoginType", (int)Channel);
				}
				break;
			case Login_Succeed_Exist_Actor:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				// Only the existing-actor branch calls UniCloud.trackRegistration, passing the
				// account id from field 1 and the Facebook user id. The call runs before the GM
				// flag is read.
				if (GetAreaType() == AreaType.Russian)
				{
					UniCloud.trackRegistration(account.id.ToString(), FaceBookSdk.GetUserId());
				}
				if (strList.Length > 4)
				{
					account.isGM = byte.Parse(strList[4]);
				}
				GetBangdingInfo(strList);
				Debug.Log("Login_Succeed_Exist_Actor");
				uri = new Uri(logic);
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
				if (GetInstance().GetAreaType() == AreaType.Russian)
				{
					PlayerPrefs.SetInt("LastLoginType", (int)Channel);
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
			case Data_Ex:
				TipManager.GetInstance().ShowTip(20074);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			case Ser_Ex:
				TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			// Here status 9 only shows 20082 and ends loading. Unlike LoginCyreVo, no SDK logout
			// follows.
			case Account_Check_Error:
				TipManager.GetInstance().ShowTip(20082);
				LoadingControl.GetInstance().EndLoading(LOADING_STEP.LOGINING);
				break;
			}
		}
	}
}
