/*
 * Login screen: fills the name and password inputs from the last saved pair, tracks the chosen
 * server through a popup of server names, and on the login button checks both inputs before
 * starting the channel's login coroutine on AccountControl. The selected server is shared through
 * AccountControl.currentServerId: OnSelectionChange sets it, and OnLoginClick and Refresh read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginPanel : BasePanel {

    public GameObject loginTween;
	public UIInput loginName;
	public UIInput loginPassword;
	public GameObject selectCommunity;
	public GameObject loginMessage;	
	public GameObject registerMessage;	
	public UISprite sptLogo;

    public GameObject titleObj0;

    public UILabel label_Server;

    public UITexture titleSprite;

	private int serId;
	/// <summary>
	/// Holds the serList object that existed when this panel was created; if AccountControl later
	/// assigns a new list, this field still refers to the old one.
	/// </summary>
	public List<ServerInfo> accCtl = AccountControl.GetInstance().serList;

	void Start(){
		// Start and Show both read the single last-login pair saved at registration; Show repeats
		// the read so a reopened panel picks up newer values.
		loginName.value = PlayerPrefs.GetString ("loginName" ,string.Empty);
		loginPassword.value = PlayerPrefs.GetString ("loginPassword",string.Empty);
	}

    public override IEnumerator Show() {
        NGUITools.SetActive(loginTween, true);
        PlayerTitle.GetInstance().HidePlayerTitle();
        loginName.value = PlayerPrefs.GetString("loginName");
        loginPassword.value = PlayerPrefs.GetString("loginPassword");
        yield break;
    }

	//Hit on selecting community Updata
	//点击选择社区按钮更新
	public void OnSelectionChange(){
		// Matches the popup's text against server names; a match saves the id to the "logicid"
		// preference and makes it current. If two servers share a name, the last one wins; no
		// match leaves the current id unchanged.
		for (int i = 0; i < accCtl.Count; i++) {
			if (selectCommunity.GetComponent<UIPopupList> ().value == accCtl [i].Logicname) {
                PlayerPrefs.SetInt("logicid", accCtl[i].Logicid);
				serId = accCtl [i].Logicid;
				AccountControl.GetInstance().currentServerId = serId;
			}
		}
	}

	//Return to server status
	//返回服务器状态
	public string GetStatusStringName(int status){
		// Maps a server state to a marker name; any state other than Hot, New and Recommend gives
		// null.
		switch ( status ) {
			case (int)ServerState.Hot: return "LoginSerHot";
			case (int)ServerState.New: return "LoginSerNew";
			case (int)ServerState.Recommend: return "LoginSerrecommend";
			default: break;
		}
		return null;
	}
	
	//Click Login button
	//点击登录按钮
	public void OnLoginClick(){
        serId = AccountControl.GetInstance().currentServerId;
		// The name is checked before the password, so only one tip shows at a time.
		if (loginName.value == null || loginName.value.Equals(string.Empty)) {
			TipManager.GetInstance().ShowTip(50009);
		}else if(loginPassword.value == null || loginPassword.value.Equals(string.Empty)){					
			TipManager.GetInstance().ShowTip(50010);
		}else {
            // The Android_Sj channel logs in through LoginSJ and all others through Login. The
            // loading music starts as soon as the coroutine starts, before any reply.
            if (AccountControl.Channel == ChannelType.Android_Sj) {
                StartCoroutine(AccountControl.GetInstance().LoginSJ(loginName.value, loginPassword.value, serId, false));
            } else {
                StartCoroutine(AccountControl.GetInstance().Login(loginName.value, loginPassword.value, serId, false));
            }
            AudioController.PlayMusic("LoadingBG");
		}
	}
	
	//Clicked on the registration button
	//点击了注册按钮
	public void OnRegClick(){
		Debug.Log("OnRegClick");
        PanelManager.GetInstance().ShowPanel(Config.RegisterPanel);
	}

    public override void Refresh() {
        base.Refresh();
        for (int i = 0; i < AccountControl.GetInstance().serList.Count; i++) {
            ServerInfo server = AccountControl.GetInstance().serList[i];
            // Shows the current server's name; if its id is not in the list, the label keeps its
            // previous text.
            if (AccountControl.GetInstance().currentServerId == server.Logicid) {
                label_Server.text = server.Logicname;
            }
        }
        titleObj0.SetActive(true);
        
        // Unity's object test is false for an unassigned or destroyed texture, so MakePixelPerfect
        // runs only on a live one.
        if (titleSprite)
        {
            titleSprite.MakePixelPerfect();
        }

    }

	public void OnRegister(){
		NGUITools.SetActive (loginMessage, false);		
		NGUITools.SetActive (registerMessage, true);
	}

    public void Server() {
        PanelManager.GetInstance().ShowPanel(Config.ServersPanel);
    }
}
