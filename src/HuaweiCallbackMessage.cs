/*
 * Keeps one object alive across scene loads that takes JSON callbacks from the native game SDK.
 * Each message is parsed into callbackType, code and data, and then sent to a handler for that
 * type. The handlers write the login state into HuaweiConfig and refresh the current panel through
 * PanelManager. Logging happens only while HuaweiConfig.isDebug is true.
 */
using UnityEngine;

using System.Collections.Generic;
public class HuaweiCallbackMessage : MonoBehaviour
{

	private static HuaweiCallbackMessage instance;

    private static Dictionary<string,int> s_methodNameMap ;

    void Start()
    {
        // Any later copy destroys itself, so callbacks reach only the first instance.
        if (instance != null)
        {
            Destroy(gameObject);
        } else {
            // Now the only HuaweiCallbackMessage object is the instance created 
            // here.
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

	/// <summary>
	/// Receives the callback message of the Huawei game SDK; the message is a json string.
	/// </summary>
	/// <param name="jsonstr"> the result of json data , its formart like {"callbackType":"Login","code" : 0 , "data":...}</param>
    public void OnHuaweiGameSdkCallback(string jsonstr)
    {
		log("OnHuaweiGameSdkCallback - OnHuaweiGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData json = JsonMapper.ToObject(jsonstr);
        // A callbackType not named below is ignored after parsing.
        string type = (string)json["callbackType"];
		int code = (int)json["code"];
        JsonData data = json["data"];
        switch (type)
        {
            case "InitSDK":
                OnInitResult (code , data);
				break;
            case "Login":
                OnLoginResult (code , data);
				break;
            case "Logout":
                OnLogout (code , data);
				break;
            case "Pay":
                OnPayCallback (code , data);
				break;
			case "ExitSDK":
				// ExitSDK is the only type whose data is cast to a string rather than passed as
				// JSON.
				OnExitSDK (code , (string)data);
				break;
        }
    }

    private void OnInitResult(int code ,JsonData msg) {
        log(string.Format("HuaweiCallbackMessage - OnInitResult: code={0}, msg={1}",
				                  code, msg));

		// Success here is code 1; on failure the start panel is shown again.
		if (code == HuaweiStatusCode.INIT_SUCCESS) {
            log ("init succeeded");
						HuaweiConfig.inited = true;
		} else {
			log (string.Format("Failed initing Huawei game sdk, code={0}, msg={1}",
					                  code, msg));
            
            PanelManager.GetInstance ().ShowPanel (Config.StartPanel, false,false); 
        }
    }

	private void OnLoginResult(int code ,JsonData data) {
        log(string.Format("HuaweiCallbackMessage - OnLoginResult: code={0}, msg={1}",
				                  code, data));

		// Success here is code 1; the panel is refreshed on both success and failure so it
		// reflects the login state.
		if (code == HuaweiStatusCode.LOGIN_SUCESS) {
			//成功
			HuaweiConfig.token = (string)data ["accesstoken"];
			HuaweiConfig.username = (string)data ["username"];
			log ("Login Sucess || Username : "+HuaweiConfig.username);
			HuaweiConfig.logined = true;
			PanelManager.GetInstance().RefrushCurrentPanel();
		} else {
			log (string.Format("Failed login, code={0}, msg={1}", code, data));
			PanelManager.GetInstance().RefrushCurrentPanel ();
		}
    }

	private void OnLogout(int code ,JsonData msg) {
        log(string.Format("UCCallbackMessage - OnLogout: code={0}, msg={1}",
				                  code, msg));
        // Login state is cleared before ReLogin starts, so the panels see a logged-out account;
        // the coroutine runs on GameManager, not on this object.
        HuaweiConfig.logined = false;
        HuaweiConfig.username = string.Empty;
        HuaweiConfig.token = string.Empty;
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance ().ReLogin());

        PanelManager.GetInstance().RefrushCurrentPanel ();
    }

	private void OnPayCallback(int code ,JsonData state) {
		log(string.Format("HuaweiCallbackMessage - OnPayCallback: code={0}",code));
		// Cleared whatever the result is; pay success is code 0, while init and login use 1.
		GameManager.IsChongZhi = false;
		if (code == HuaweiStatusCode.PAY_SUCESS) {
			log (string.Format("HuaweiCallbackMessage - Result Sucess state={0}", state));
		} else {
			TipManager.GetInstance().ShowTip(41025);
		}
    }

	private void OnExitSDK(int code,string msg) {
        log(string.Format("UCCallbackMessage - OnExitSDK: code={0}, msg={1}",
				                  code, msg));
		// Only -702 reaches AccountControl.OnExit; every other code does nothing.
		if (code == -702) {
			//账号登出回调-退出账户回调
			AccountControl.GetInstance ().OnExit ();
		} else {
			//退出游戏回调
		}
	}

	private void log(string msg) {
		if (HuaweiConfig.isDebug) {
			print (msg);
		}
    }

}
