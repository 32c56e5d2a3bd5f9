using UnityEngine;

/// <summary>
/// The bar at the top of the game's screens with the player's messages.
/// </summary>
public class PlayerTitle : MonoBehaviour
{
    private static PlayerTitle instance;

    public UILabel labMessage;

    public UILabel labMessage2;

    public ChatMaopao chatMaopao;

    public static PlayerTitle GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The bubble shows the last chat message; it skips one it has had already.
    /// </summary>
    void Update()
    {
        ChatMsgInfo last = ChatPool.lastChatMsgInfo;
        chatMaopao.AddMSG(last != null ? last.playername + ": " + last.chatstr : null);
    }

    public void ShowPlayerTitle(bool show)
    {
        NGUITools.SetActive(gameObject, show);
    }

    public void HidePlayerTitle()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
