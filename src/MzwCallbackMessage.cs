/*
 * Receives JSON callback strings from the Java SDK and dispatches them by callbackType to handlers
 * that update MzwConfig's shared flags, refresh the current panel or exit. Start keeps the first
 * instance alive across scene loads and destroys any later copy, so one receiver handles
 * callbacks. Logging prints only when MzwConfig.isDebug is true.
 */
using System.Collections.Generic;
using UnityEngine;

public class MzwCallbackMessage : MonoBehaviour
{
  private static Dictionary<string, int> s_methodNameMap;
  private static MzwCallbackMessage instance;

  private void Start()
  {
    if (MzwCallbackMessage.instance != null)
    {
      Object.Destroy(this.gameObject);
    }
    else
    {
      MzwCallbackMessage.instance = this;
      Object.DontDestroyOnLoad(this.gameObject);
    }
  }

  public void OnMzwGameSdkCallback(string jsonstr)
  {
    this.log("MzwCallbackMessage - OnMzwGameSdkCallback message: jsonstr=" + jsonstr);
    JsonData json = JsonMapper.ToObject(jsonstr);
    string callbackType = (string) json["callbackType"];
    int code = (int) json["code"];
    // Each handler decides how to read data: Login treats it as the token string, ExitSDK casts it
    // to a string, the others only log it.
    JsonData msg = json["data"];
    switch (callbackType)
    {
      case "InitSDK":
        this.OnInitResult(code, msg);
        break;
      case "Login":
        this.OnLoginResult(code, msg);
        break;
      case "Logout":
        this.OnLogout(code, msg);
        break;
      case "Pay":
        this.OnPayCallback(code, msg);
        break;
      case "ExitSDK":
        this.OnExitSDK(code, (string) msg);
        break;
    }
  }

  private void OnInitResult(int code, JsonData msg)
  {
    this.log(string.Format("MzwCallbackMessage - OnInitResult: code={0}, msg={1}", code, msg));
    // INIT_SUCCESS is 1; any other code leaves inited unchanged and shows Config.StartPanel.
    if (code == MzwStatusCode.INIT_SUCCESS)
    {
      this.log("init succeeded");
      MzwConfig.inited = true;
    }
    else
    {
      this.log(string.Format("Failed initing Mzw game sdk, code={0}, msg={1}", code, msg));
      PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
    }
  }

  private void OnLoginResult(int code, JsonData data)
  {
    this.log(string.Format("MzwCallbackMessage - OnLoginResult: code={0}, msg={1}", code, data));
    if (code == MzwStatusCode.LOGIN_SUCESS)
    {
      // On success data is taken as a plain string token; on failure token becomes null rather
      // than empty.
      MzwConfig.token = (string) data;
      MzwConfig.logined = true;
      PanelManager.GetInstance().RefrushCurrentPanel();
    }
    else
    {
      this.log(string.Format("Failed login, code={0}, msg={1}", code, data));
      MzwConfig.token = null;
      MzwConfig.logined = false;
      PanelManager.GetInstance().RefrushCurrentPanel();
    }
  }

  private void OnLogout(int code, JsonData msg)
  {
    this.log(string.Format("UCCallbackMessage - OnLogout: code={0}, msg={1}", code, msg));
  }

  private void OnPayCallback(int code, JsonData state)
  {
    this.log(string.Format("MzwCallbackMessage - OnPayCallback: code={0}", (object) code));
    // Cleared for every pay code, so a new recharge can start whether or not this one succeeded;
    // code 0 only adds a log line.
    GameManager.IsChongZhi = false;
    if (code == 0)
    {
      this.log(string.Format("MzwCallbackMessage - Result Sucess state={0}", (object) state));
    }
  }

  private void OnExitSDK(int code, string msg)
  {
    this.log(string.Format("UCCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg));
    // Only -702 leads to AccountControl.OnExit; other exit codes are just logged.
    if (code == -702)
    {
      AccountControl.GetInstance().OnExit();
    }
  }

  private void log(string msg)
  {
    if (!MzwConfig.isDebug)
      return;
    MonoBehaviour.print(msg);
  }
}
