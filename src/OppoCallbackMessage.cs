/*
 * Receives JSON callbacks from the Java SDK and dispatches them by callbackType. A successful
 * login calls OppoGameSdk.getUserInfo. Its "GetUserInfo" callback hands ssoid and token to
 * OppoGameSdk.OnGetUserInfo, which sets OppoConfig.logined. Start keeps one instance across scene
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class OppoCallbackMessage : MonoBehaviour
{
  private static Dictionary<string, int> s_methodNameMap;
  private static OppoCallbackMessage instance;

  private void Start()
  {
    if (OppoCallbackMessage.instance != null)
    {
      Object.Destroy(this.gameObject);
    }
    else
    {
      OppoCallbackMessage.instance = this;
      Object.DontDestroyOnLoad(this.gameObject);
    }
  }

  public void OnOppoGameSdkCallback(string jsonstr)
  {
    JsonData jsonData = JsonMapper.ToObject(jsonstr);
    string callbackType = (string) jsonData["callbackType"];
    int code = (int) jsonData["code"];
    this.log("OnOppoGameSdkCallback message: callbackType=" + callbackType + ", code=" + code);
    switch (callbackType)
    {
      case "Login":
        // Handlers get the whole message, so fields such as ssoid and token are read from its top
        // level.
        this.OnLoginResult(code, jsonData);
        break;
      case "GetUserInfo":
        this.OnGetUserInfo(code, jsonData);
        break;
      case "UserLoginOut":
        this.OnUserLoginOut();
        break;
      case "ForceUpgradeCancel":
        this.OnForceUpgradeCancel();
        break;
      case "Pay":
        this.OnPayCallback(code, jsonData);
        break;
    }
  }

  private void log(string msg)
  {
    print(msg);
  }

  private void OnLoginResult(int code, JsonData json)
  {
    if (code == OppoApiParams.SUCESS)
    {
      OppoGameSdk.getUserInfo();
    }
    else
    {
      // Codes other than SUCESS and FAILED are ignored.
      if (code != OppoApiParams.FAILED)
        return;
      TipManager.GetInstance().ShowTip(65023);
    }
  }

  public void OnUserLoginOut()
  {
    // Empty credentials set OppoConfig.logined to false and refresh the panel before the relogin
    // or second refresh below.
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
    this.log(string.Format("OppoCallbackMessage - OnGetUserInfo: code={0}", code));
    if (code == OppoApiParams.SUCESS)
    {
      string ssoid = (string) json["ssoid"];
      string token = (string) json["token"];
      OppoGameSdk.OnGetUserInfo(ssoid, token);
    }
    else
    {
      this.log(string.Format("Failed GetUserInfo, code={0}", code));
      string content = (string) json["content"];
    }
  }

  private void OnPayCallback(int code, JsonData jsonOrder)
  {
    this.log(string.Format("OppoCallbackMessage - OnPayCallback: code={0}", (object) code));
    // Only code 1 skips the failure tip and the recharge flag reset below.
    if (code == 1)
      return;
    TipManager.GetInstance().ShowTip(41025);
    GameManager.IsChongZhi = false;
  }
}
