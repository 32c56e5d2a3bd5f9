/*
 * Receives SDK callbacks as JSON strings, reads callbackType, code and data, and dispatches each
 * to one handler per type. Handlers update BDGameSdk.IsInitFinish, BDConfig.logined and
 * GameManager.IsChongZhi, refresh or reopen panels, and on logout start the relogin coroutine.
 * Codes are compared against BDStatusCode, where 0 is success and failures are negative. Start
 * keeps one instance alive across scene loads.
 */
using UnityEngine ;

public class BDCallbackMessage : MonoBehaviour
{
	private static BDCallbackMessage instance;
	
	void  Start ()
	{
		// Later duplicates destroy their own GameObject, leaving the first instance as the only
		// receiver.
		if(instance != null) {
			Destroy(gameObject) ;
		} else {
			instance = this ;
			DontDestroyOnLoad(gameObject) ;
		}
	}


	public void  OnGameSdkCallback (string  jsonstr)
	{
		log("BDCallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr) ;
		JsonData jsonObj = JsonMapper.ToObject(jsonstr) ;
		string callbackType = (string)jsonObj["callbackType"] ;
		int code = (int)jsonObj["code"] ;
		JsonData data = jsonObj["data"] ;
		// Every handled case except Pay casts data to a string, so those payloads must carry a
		// JSON string in data; Pay receives the raw JsonData. Unknown types and Relogin do
		// nothing.
		switch (callbackType)
		{
		case "InitSDK":
			OnInitResult(code,(string)data) ;
			break ;
		case "Login":
			OnLoginResult(code, (string)data) ;
			break ;
		case "Logout":
			OnLogout(code, (string)data) ;	
			break ;
		case "FloatMenu":
			OnFloatMenu(code, (string)data) ;	
			break ;
		case "UserCenter":
			OnUserCenter(code, (string)data) ;	
			break ;
		case "EnterUI":
			OnEnterUI(code, (string)data) ;	
			break ;
		case "Pay":
			OnPayCallback(code, data) ;	
			break ;
		case "UPointCharge":
			OnUPointCharge(code, (string)data) ;	
			break ;
		case "ExitSDK":
			OnExitSDK(code, (string)data) ;	
			break ;
		case "Relogin":
			break ;
		}
	}


	/**
	 * 初始化的回调
	 */
	private void  OnInitResult (int code, string  msg)
	{
		log(string.Format("BDCallbackMessage - OnInitResult: code={0}, msg={1}", code, msg)) ;
		if(code == BDStatusCode.BD_SUCCESS) {
			log("init succeeded");
			// IsInitFinish follows the latest init result: true on 0, and false otherwise, when
			// the start panel is also shown again.
			BDGameSdk.IsInitFinish = true;			
		} else {
			log(string.Format("Failed initing UC game sdk, code={0}, msg={1}", code, msg)) ;
			BDGameSdk.IsInitFinish = false;
			PanelManager.GetInstance ().ShowPanel (Config.StartPanel, false, false);;
		}
	}
	/**
	 * 登录的回调
	 */
	private void OnLoginResult(int code, string msg)
	{
		log(string.Format("BDCallbackMessage - OnLoginResult: code={0}, msg={1}", code, msg)) ;
		// SendMessage passes a log line to a setMessage method on components of this same
		// GameObject.
		SendMessage("setMessage", string.Format("UCCallbackMessage - OnLoginResult: code={0}, msg={1}", code, msg));
		if(code == BDStatusCode.BD_SUCCESS) {
			// On success the uid is read back synchronously and logged, and the floating view is
			// shown before the panel refresh; a failure only logs.
			string sid = BDGameSdk.getSid();
			log("login succeeded: sid=" + sid);
			BDConfig.logined = true;
			BDGameSdk.showFloatView();
			PanelManager.GetInstance().RefrushCurrentPanel();
		} else {
			log(string.Format("Failed login, code={0}, msg={1}", code, msg)) ;
		}
	}
	/**
	 * 退出账号的回调
	 */
	private void OnLogout (int code, string msg)
	{
		log(string.Format("BDCallbackMessage - OnLogout: code={0}, msg={1}", code, msg)) ;
		// Code 0 marks the player as logged out and starts a relogin. BD_LOGIN_FAIL (-21) starts a
		// relogin only while GameManager has a player, and it leaves logined unchanged.
		if(code == BDStatusCode.BD_SUCCESS) {
			BDConfig.logined = false;
			GameManager.GetInstance ().StartCoroutine (AccountControl.GetInstance ().ReLogin ()); //用于重新登录
			PanelManager.GetInstance().RefrushCurrentPanel();
		} else if (code == BDStatusCode.BD_LOGIN_FAIL) {
			if(GameManager.GetInstance().GetPlayer() != null)
				{
				GameManager.GetInstance ().StartCoroutine (AccountControl.GetInstance ().ReLogin ()); //用于重新登录
				PanelManager.GetInstance().RefrushCurrentPanel();
			}
		} else {
			log(string.Format("unknown error: code={0}, msg={1}", code, msg)) ;
		}
	}
	/**
	 * 用户点击悬浮菜单的回调
	 */
	private void OnFloatMenu (int code, string msg) {
		log(string.Format("UCCallbackMessage - OnFloatMenu: code={0}, msg={1}", code, msg)) ;
	}

	/**
	 * 游戏拉起<充值>界面后的回调
	 */

	private void OnPayCallback (int code, JsonData jsonOrder)
	{
		log(string.Format("CallbackMessage - OnPayCallback: code={0}", code)) ;
		// Success does nothing on the client. Cancel (-30) and submitted order (-32) clear
		// IsChongZhi silently. Any other code, such as -31 for a failed payment, also shows tip
		// 41025.
		if(BDStatusCode.BD_SUCCESS == code) {
			//道具发放是CP自身逻辑，需要CP 服务器端验签成功后在发放
		} else if(code == BDStatusCode.BD_PAY_CANCEL || code == BDStatusCode.BD_PAY_SUBMIT_ORDER){							
            GameManager.IsChongZhi = false;
		} else {
            TipManager.GetInstance().ShowTip(41025, null, null, null, null);
            GameManager.IsChongZhi = false;
		}
	}

	/**
	 * 登录长时间未响应后的自动重登录回调，可选实现
	 */
	private void OnRelogin (int code, string msg)
	{
		// Opens the login screen again and ignores code and msg.
		BDGameSdk.login();
	}
	/**
	 * 用户点击个人中心列表的回调
	 */
	private void OnUserCenter (int code, string msg) {
		log(string.Format("UCCallbackMessage - OnUserCenter: code={0}, msg={1}", code, msg)) ;
	}
	
	/**
	 * 游戏币充值功能
	 */
	private void OnUPointCharge (int code, string msg) {
		log(string.Format("UCCallbackMessage - OnUPointCharge: code={0}, msg={1}", code, msg)) ;
	}
	
	/**
	 * 游戏SDK画面进入/关闭的回调，用于监控游戏sdk功能界面是否已进入前台，并挂起游戏画面
	 */
	private void OnEnterUI (int code, string msg) {
		log(string.Format("UCCallbackMessage - OnEnterUI: code={0}, msg={1}", code, msg)) ;
	}
	
	/**
	 * 游戏注销/退出回调
	 */
	private void OnExitSDK (int code, string msg) {
		log(string.Format("UCCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg)) ;
	}
	
	private void log (string msg) {
		print (msg);
	}
}
