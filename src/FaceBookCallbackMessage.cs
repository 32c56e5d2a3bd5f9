/*
 * Parses each SDK callback as JSON with callbackType, code and data, then acts by type. A
 * successful login either starts a binding through RussCallbackMessage or records the user id, and
 * a logout clears the state and starts a relogin. Code 0 means success for both login and picture
 * sharing.
 */
using UnityEngine;

/// <summary>
/// Facebook's answers on the Russian channels, handed on by RussCallbackMessage. A login signs the
/// player in, or binds the account when the settings asked for it (GameManager.isBDingFB).
/// </summary>
public class FaceBookCallbackMessage
{
    public static void OnGameSdkCallback(string jsonstr)
    {
        log("FaceBookCallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData json = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)json["callbackType"];
        // These casts expect each field to be present with the matching JSON type; data is read as
        // a string only for a login.
        int code = (int)json["code"];
        JsonData data = json["data"];
        switch (callbackType)
        {
            case RussConfig.InitSDK:
                log("FaceBook init success");
                break;
            case RussConfig.Login:
                OnLoginResult(code, (string)data);
                break;
            case RussConfig.Logout:
                OnLogout();
                break;
            case RussConfig.SharePicture:
                LoadingControl.GetInstance().EndLoading(EndLoadingType.End);
                // Loading is closed first; success and failure then show different tips.
                TipManager.GetInstance().ShowTip(code == 0 ? 1645 : 1646);
                break;
        }
    }

    private static void OnLoginResult(int code, string userId)
    {
        if (code != 0)
        {
            // On failure, data holds the message, which is logged in place of a user id. No login
            // state changes, but the panel is still refreshed below.
            log(string.Format("Failed login, code={0}, msg={1}", code, userId));
        }
        else if (GameManager.GetInstance().isBDingFB)
        {
            // Cleared before the bind starts, so the next successful login is an ordinary one
            // again.
            GameManager.GetInstance().isBDingFB = false;
            RussCallbackMessage.GetInstance().CurBangdingChannel = ChannelType.Android_FaceBook;
            // The class is not a MonoBehaviour, so the coroutine runs on GameManager.
            GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().LoginFaceBook(userId, AccountControl.GetInstance().currentServerId));
        }
        else
        {
            RussConfig.CurUserId = userId;
            AccountControl.GetInstance().IsLoginSdk = true;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private static void OnLogout()
    {
        RussConfig.CurUserId = string.Empty;
        AccountControl.GetInstance().IsLoginSdk = false;
        // The user id and SDK flag are cleared before the relogin coroutine is started on
        // GameManager.
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    static void log(string msg)
    {
        Debug.Log(msg);
    }
}
