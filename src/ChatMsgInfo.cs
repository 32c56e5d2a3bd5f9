/// <summary>
/// One chat message.
/// </summary>
public class ChatMsgInfo
{
}
