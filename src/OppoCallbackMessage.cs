using System.Collections.Generic;
using UnityEngine;

public class OppoCallbackMessage : MonoBehaviour
{
  private static Dictionary<string, int> s_methodNameMap;
  private static OppoCallbackMessage instance;

  private void Start()
  {
    if ((Object) OppoCallbackMessage.instance != (Object) null)
    {
      Object.Destroy((Object) this.gameObject);
    }
    else
    {
      OppoCallbackMessage.instance = this;
      Object.DontDestroyOnLoad((Object) this.gameObject);
    }
  }

  /// <summary>
  /// Handlers read their fields from this top-level object, not from a "data" key.
  /// </summary>
  public void OnOppoGameSdkCallback(string jsonstr)
  {
    JsonData jsonData = JsonMapper.ToObject(jsonstr);
    string str = (string) jsonData["callbackType"];
    int num = (int) jsonData["code"];
    this.log("OnOppoGameSdkCallback message: callbackType=" + str + ", code=" + num);
    switch (str)
    {
      case "Login":
        this.OnLoginResult(num, jsonData);
        break;
      case "GetUserInfo":
        this.OnGetUserInfo(num, jsonData);
        break;
      case "UserLoginOut":
        this.OnUserLoginOut();
        break;
      case "ForceUpgradeCancel":
        this.OnForceUpgradeCancel();
        break;
      case "Pay":
        this.OnPayCallback(num, jsonData);
        break;
    }
  }

  private void log(string msg)
  {
    print((object) msg);
  }

  private void OnLoginResult(int code, JsonData json)
  {
    // Code 1 only requests user info; login counts once that reply carries a token. Code 0 shows a
    // tip, and other codes do nothing.
    if (code == 1)
    {
      OppoGameSdk.getUserInfo();
    }
    else
    {
      if (code != 0)
        return;
      TipManager.GetInstance().ShowTip(65023);
    }
  }

  public void OnUserLoginOut()
  {
    // Clearing the token marks the user logged out. With a player in game a relogin starts;
    // otherwise the panel only refreshes.
    OppoGameSdk.OnGetUserInfo(string.Empty, string.Empty);
    if (GameManager.GetInstance().GetPlayer() != null)
      GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
    else
      PanelManager.GetInstance().RefrushCurrentPanel();
  }

  public void OnForceUpgradeCancel()
  {
    AccountControl.GetInstance().Exit();
  }

  private void OnGetUserInfo(int code, JsonData json)
  {
    this.log(string.Format("OppoCallbackMessage - OnGetUserInfo: code={0}", (object) code));
    if (code == 1)
    {
      string ssoid = (string) json["ssoid"];
      // The "token" field becomes OppoGameSdk.token through the second argument.
      string username = (string) json["token"];
      OppoGameSdk.OnGetUserInfo(ssoid, username);
    }
    else
    {
      this.log(string.Format("Failed GetUserInfo, code={0}", (object) code));
      string str = (string) json["content"];
    }
  }

  private void OnPayCallback(int code, JsonData jsonOrder)
  {
    this.log(string.Format("OppoCallbackMessage - OnPayCallback: code={0}", (object) code));
    // Any code other than 1 counts as a failed payment and releases the charging flag.
    if (code == 1)
      return;
    TipManager.GetInstance().ShowTip(41025);
    GameManager.IsChongZhi = false;
  }
}
