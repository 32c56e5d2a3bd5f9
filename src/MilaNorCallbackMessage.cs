/*
 * Receives login, logout, init and picture-share results from the native SDK as JSON strings and
 * turns them into game state and UI changes. OnGameSdkCallback parses callbackType, code and data,
 * then dispatches to one private handler per type, and unknown types are ignored. The handlers
 * work through shared singletons: AccountControl's IsLoginSdk flag, PanelManager's refresh,
 * LoadingControl and TipManager. The MonoBehaviour part only keeps one live GameObject across
 * scene loads, and the static callback methods never use that instance.
 */
using UnityEngine;

public class MilaNorCallbackMessage : MonoBehaviour
{
    private static MilaNorCallbackMessage instance;

    void Start()
    {
        // The first Start keeps its object and marks it DontDestroyOnLoad; any later copy destroys
        // its own GameObject, so only one survives scene changes.
        if (instance != null)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            GameObject.DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// 回调方法
    /// </summary>
    /// <param name="jsonstr"></param>
    public static void OnGameSdkCallback(string jsonstr)
    {
        log("FBCallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData json = JsonMapper.ToObject(jsonstr);

        // The explicit LitJson casts need callbackType to be a string and code an int; a missing
        // key or a wrong type throws before any handler runs.
        string callbackType = (string)json["callbackType"];

        int code = (int)json["code"];
        JsonData data = json["data"];

        switch (callbackType)
        {
            case "Login":
                // Login is the only type whose data is cast to string, so its payload must be a
                // JSON string rather than an object.
                OnLoginResult(code, (string)data);
                break;
            case "InitSDK":
                OnInitResult();
                break;
            case "Logout":
                OnLogout(code, data);
                break;
            case "SharePicture":
                OnSharePicture(code, data);
            break;

            default:
                break;
        }
    }

    /// <summary>
    /// 初始化成功
    /// </summary>
    private static void OnInitResult()
    {
        log("FaceBook init success");
    }

	/// <summary>
	/// Login回调函数
	/// </summary>
	/// <param name="code"></param>
	/// <param name="msg"></param>
	private static void OnLoginResult(int code, string msg)
	{
		log(string.Format("MilaNorCallbackMessage - OnLoginResult: code={0}, msg={1}", code, msg));
		
		// Code 0 means success here; any other value is only logged and leaves IsLoginSdk
		// unchanged.
		if(code == 0)
		{
			string accessToken = MilaNorFaceBookSdk.getAccessToken();
			log("login succeeded");
			
			AccountControl.GetInstance().IsLoginSdk = true;
            PanelManager.GetInstance().RefrushCurrentPanel();
		}
		else
		{
			log(string.Format("Failed login, code={0}, msg={1}", code, msg));
		}

        PanelManager.GetInstance().RefrushCurrentPanel();
	}

    /// <summary>
    /// 退出回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="msg"></param>
    private static void OnLogout(int code, JsonData msg)
    {
        log(string.Format("OnLogout: code={0}, msg={1}", code, msg));

        // The flag is cleared whatever code the logout reports.
        AccountControl.GetInstance().IsLoginSdk = false;
        // The handlers are static, so the re-login coroutine is hosted on GameManager's
        // MonoBehaviour.
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="msg"></param>
    private static void OnSharePicture(int code, JsonData msg)
    {
        // Closes the loading screen that ShareManager opened before the share, on success and on
        // failure alike; the tip id shown depends only on whether code is 0.
        LoadingControl.GetInstance().EndLoading(EndLoadingType.End);
        if (code == 0)
        {
            log("FB Share Picture Sucess");
            TipManager.GetInstance().ShowTip(1645);
        }
        else
        {
            TipManager.GetInstance().ShowTip(1646);
            log("FB Share Picture Fail");
        }
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="msg"></param>
    static void log(string msg)
    {
        Debug.Log(msg);
    }
}
