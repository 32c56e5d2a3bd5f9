/*
 * Parses the SDK's JSON callback, which has callbackType, code and data, and routes login and
 * logout; other callback types are ignored.
 */
using UnityEngine;

/// <summary>
/// Ucube's answers on the Russian channels, handed on by RussCallbackMessage. A login signs the
/// player in, or, made from the game, binds the Ucube account to the one in the game.
/// </summary>
public class UcubeCallbackMessage
{
    public static void OnGameSdkCallback(string jsonstr)
    {
        log("UcubeCallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData json = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)json["callbackType"];
        int code = (int)json["code"];
        JsonData data = json["data"];
        switch (callbackType)
        {
            case RussConfig.Login:
                // On login, data must be a string: the user id, or the message when code is not 0.
                OnLoginResult(code, (string)data);
                break;
            case RussConfig.Logout:
                OnLogout();
                break;
        }
    }

    private static void OnLoginResult(int code, string userId)
    {
        if (code != 0)
        {
            log(string.Format("Failed login, code={0}, msg={1}", code, userId));
        }
        else if (GameManager.GetInstance().GetPlayer() != null)
        {
            // A player already in the game means this login binds the account: the channel is set
            // before the bind coroutine starts on the current server.
            RussCallbackMessage.GetInstance().CurBangdingChannel = ChannelType.Android_Ucube;
            GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().LoginUcube(userId, AccountControl.GetInstance().currentServerId));
        }
        else
        {
            // With no player, only the stored id and the flag change here; nothing is sent.
            RussConfig.CurUserId = userId;
            AccountControl.GetInstance().IsLoginSdk = true;
        }
        // Runs after every outcome, failure included.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private static void OnLogout()
    {
        // Clears the stored id and the flag before ReLogin starts, then refreshes the panel.
        RussConfig.CurUserId = string.Empty;
        AccountControl.GetInstance().IsLoginSdk = false;
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    static void log(string msg)
    {
        Debug.Log(msg);
    }
}
