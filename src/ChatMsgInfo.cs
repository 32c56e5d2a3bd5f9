/// <summary>
/// One chat message.
/// </summary>
public class ChatMsgInfo
{
    public ChatPool.e_ChannelStyle style;
    public int playid;
    public string playername = string.Empty;
    public string chatstr = string.Empty;
    public byte iconId;
    public byte VipLevel;
    public byte playTeam;
    public bool toMe;
    // A server broadcast: the tip template, and the losing player beside the winner above
    public int TemplateId;
    public int Other_PlayerID;
    public string Other_Player_Name = string.Empty;
}
