/// <summary>
/// The chat messages received, by channel.
/// </summary>
public class ChatPool
{
    public static ChatMsgInfo lastChatMsgInfo;

    public static void Clear()
    {
        lastChatMsgInfo = null;
    }
}
