/*
 * Receives SDK callbacks as JSON strings in OnGameSdkCallback and routes each one by its
 * callbackType to a handler. The handlers update the static AnZhiConfig state and refresh panels.
 * Start keeps one persistent instance across scene loads. Codes are compared against
 * AnZhiStatusCode, where login success is 0 but init success is 1.
 */
using UnityEngine ;

public class AnZhiCallbackController : MonoBehaviour
{
	private static AnZhiCallbackController instance;
	
	void Start ()
	{
		// A second copy, for example from reloading the scene that holds it, destroys itself so
		// only the first instance handles callbacks.
		if(instance != null) {
			Destroy(gameObject) ;
		} else {
			instance = this ;
			DontDestroyOnLoad(gameObject) ;
		}
	}

	public void OnGameSdkCallback (string jsonstr)
	{
		log("AnZhiCallbackController - OnGameSdkCallback message: jsonstr=" + jsonstr) ;
		// The payload must carry callbackType as a string and code as an int; a missing or
		// differently typed field throws at the cast. An unknown callbackType falls through the
		// switch and is ignored.
		JsonData jsonObj = JsonMapper.ToObject(jsonstr) ;
		string callbackType = (string)jsonObj["callbackType"] ;
		int code = (int)jsonObj["code"] ;
		JsonData data = jsonObj["data"] ;
		switch (callbackType)
		{
			case "InitSDK":
				OnInitResult(code, data) ;
				break ;
			case "Login": 
				OnLoginResult(code, data) ;
				break ;
			case "Logout":
				OnLogout(code, data) ;	
				break ;
			case "Pay":
				OnPayCallback(code, data) ;
				break ;
			case "ExitSDK":
				// ExitSDK is the only case whose data is cast to a string first, so its data field
				// must be a JSON string.
				OnExitSDK(code, (string)data) ;	
				break ;
		}
	}
	/**
	 * 初始化的回调
	 */
	private void OnInitResult (int code, JsonData  msg)
	{
		log(string.Format("AnZhiCallbackController - OnInitResult: code={0}, msg={1}", code, msg)) ;
		if(code == AnZhiStatusCode.INIT_SUCCESS) {
			log("init succeeded");
			// Only success sets inited; a failure leaves it unchanged and shows the start panel
			// again.
			AnZhiConfig.inited = true;
		} else {
			log(string.Format("Failed initing Mzw game sdk, code={0}, msg={1}", code, msg)) ;
			PanelManager.GetInstance ().ShowPanel (Config.StartPanel, false, false);;
		}
	}

	/**
	 * 登录的回调
	 */
	private void OnLoginResult (int code, JsonData data)
	{
		log(string.Format("AnZhiCallbackController - OnLoginResult: code={0}, msg={1}", code, data)) ;
		if(code == AnZhiStatusCode.LOGIN_SUCESS) {
			// On success the data field itself is taken as the token string; the current panel is
			// refreshed on both outcomes.
			AnZhiConfig.token = (string)data;
			AnZhiConfig.logined = true;
			PanelManager.GetInstance ().RefrushCurrentPanel();
		} else {
			log(string.Format("Failed login, code={0}, msg={1}", code, data)) ;
			PanelManager.GetInstance ().RefrushCurrentPanel();
		}
	}

	/**
	 * 登出的回调
	 */
	private void OnLogout (int code, JsonData msg)
	{
		log(string.Format("AnZhiCallbackController - OnLogout: code={0}, msg={1}", code, msg)) ;
		
			// Runs whatever the code is: it clears the token and starts the ReLogin coroutine on
			// GameManager's instance.
			AnZhiConfig.token = string.Empty;
			GameManager.GetInstance ().StartCoroutine (AccountControl.GetInstance ().ReLogin ());
			PanelManager.GetInstance().RefrushCurrentPanel();
	
	}
	/**
	 * 游戏拉起<充值>界面后的回调
	 */
	private void OnPayCallback (int code, JsonData state)
	{
		log(string.Format("AnZhiCallbackController - OnPayCallback: code={0}", code)) ;
		// Only the literal code 1 counts as success, and it only logs; any other code clears
		// GameManager.IsChongZhi.
		if(code == 1) {
			log(string.Format("AnZhiCallbackController - Result Sucess state={0}", state));
		} else {
			GameManager.IsChongZhi = false;
		}
	}

	/**
	 * 退出sdk的回调
	 */
	private void OnExitSDK (int code, string msg)
	{
		log(string.Format("AnZhiCallbackController - OnExitSDK: code={0}, msg={1}", code, msg)) ;
		// KEY_OUT_GAME is 0, so a zero code triggers the account exit.
		if(code == AnZhiStatusCode.KEY_OUT_GAME){
			AccountControl.GetInstance().OnExit();
		}
	}



	private void log (string msg)
	{
		// Output is suppressed unless AnZhiConfig.isDebug is set, and it defaults to false.
		if (AnZhiConfig.isDebug)
		print (msg);
	}
}
