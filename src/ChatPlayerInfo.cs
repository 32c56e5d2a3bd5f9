/// <summary>
/// Another player's details, as the chat's view request shows them.
/// </summary>
public class ChatPlayerInfo
{
    public int playid;
    public string playername = string.Empty;
    public byte playerLevel;
    public byte iconId;
    public int fightPower;
    public string alliance = string.Empty;
    public byte VipLevel;
}
