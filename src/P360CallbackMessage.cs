/*
 * Receives JSON callbacks from the Java SDK, dispatches them by callbackType and updates
 * P360Config.logined, GameManager.IsChongZhi and the current panel. Pay results map codes to a
 * float tip and a reset of the recharge flag, with two codes also forcing a relogin.
 * Switch-account results are acted on only while P360StatusCode.IsSwitchAccount is set. Start
 * keeps one instance across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class P360CallbackMessage : MonoBehaviour
{
  private static Dictionary<string, int> s_methodNameMap;
  private static P360CallbackMessage instance;

  private void Start()
  {
    if (P360CallbackMessage.instance != null)
    {
      Object.Destroy(this.gameObject);
    }
    else
    {
      P360CallbackMessage.instance = this;
      Object.DontDestroyOnLoad(this.gameObject);
    }
  }

  public void OnP360GameSdkCallback(string jsonstr)
  {
    this.log("OnP360GameSdkCallback - OnP360GameSdkCallback message: jsonstr=" + jsonstr);
    JsonData jsonData = JsonMapper.ToObject(jsonstr);
    string callbackType = (string) jsonData["callbackType"];
    int code = (int) jsonData["code"];
    switch (callbackType)
    {
      case "Login":
        this.OnLoginResult(code);
        break;
      case "Pay":
        this.OnPayCallback(code, jsonData);
        break;
      case "SwitchAccount":
        this.OnSwitchAccount(code, jsonData);
        break;
      case "ExitSDK":
        this.OnExitSDK(code);
        break;
    }
  }

  private void log(string msg)
  {
    print(msg);
  }

  private void OnLoginResult(int code)
  {
    // LoginSuccess marks the session logged in. LoginFail only refreshes and leaves logined as it
    // was. Any other code is just logged.
    if (code == P360StatusCode.LoginSuccess)
    {
      P360Config.logined = true;
      PanelManager.GetInstance().RefrushCurrentPanel();
      this.log("login success");
    }
    else if (code == P360StatusCode.LoginFail)
    {
      this.log("login UI exit, back to game UI");
      PanelManager.GetInstance().RefrushCurrentPanel();
    }
    else
      this.log(string.Format("Failed login, code={0}", code));
  }

  private void OnPayCallback(int code, JsonData jsonOrder)
  {
    this.log(string.Format("360CallbackMessage - OnPayCallback: code={0}", (object) code));
    // msg is read before any branch, so each pay callback is expected to carry it, even with code
    // 0.
    string message = (string) jsonOrder["msg"];
    // Code 0 changes no state here.
    if (code == 0)
      return;
    if (code == -1)
    {
      TipManager.GetInstance().ShowFloatTip(message);
      GameManager.IsChongZhi = false;
    }
    else if (code == 1)
    {
      TipManager.GetInstance().ShowFloatTip(message);
      GameManager.IsChongZhi = false;
    }
    else if (code == -2)
    {
      // Code -2 only clears the recharge flag, with no tip.
      GameManager.IsChongZhi = false;
    }
    else
    {
      // These two codes also mark the session logged out, start AccountControl.ReLogin and refresh
      // the panel besides the tip; any other unlisted code gets only the tip and the flag reset.
      if (code == 4009911)
      {
        TipManager.GetInstance().ShowFloatTip(message);
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        P360Config.logined = false;
        GameManager.IsChongZhi = false;
        PanelManager.GetInstance().RefrushCurrentPanel();
        return;
      }
      if (code == 4010201)
      {
        TipManager.GetInstance().ShowFloatTip(message);
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        P360Config.logined = false;
        GameManager.IsChongZhi = false;
        PanelManager.GetInstance().RefrushCurrentPanel();
        return;
      }
      TipManager.GetInstance().ShowFloatTip(message);
      GameManager.IsChongZhi = false;
    }
  }

  private void OnSwitchAccount(int code, JsonData jsonOrder)
  {
    this.log(string.Format("360CallbackMessage - OnSwitchAccount: code={0}", code));
    // Ignored unless a switch was requested through P360StatusCode.IsSwitchAccount. The flag is
    // reset at the end, so each request handles one callback.
    if (!P360StatusCode.IsSwitchAccount)
      return;
    // Both outcomes start a relogin and refresh; they differ in the logined value and the log
    // line.
    if (code == P360StatusCode.LoginSuccess)
    {
      GameManager.IsChongZhi = false;
      P360Config.logined = true;
      GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
      PanelManager.GetInstance().RefrushCurrentPanel();
    }
    else if (code == P360StatusCode.LoginFail)
    {
      this.log("login UI exit, back to game UI");
      GameManager.IsChongZhi = false;
      P360Config.logined = false;
      GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
      PanelManager.GetInstance().RefrushCurrentPanel();
    }
    else
      this.log(string.Format("Failed login, code={0}", code));
    P360StatusCode.IsSwitchAccount = false;
  }

  private void OnExitSDK(int code)
  {
    this.log(string.Format("360CallbackMessage - OnExitSDK: code={0}", code));
    // Any code other than QuitGameCanel leads to AccountControl.OnExit.
    if (code != P360StatusCode.QuitGameCanel)
      AccountControl.GetInstance().OnExit();
  }
}
