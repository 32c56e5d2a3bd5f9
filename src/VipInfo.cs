/// <summary>
/// One VIP level: the diamonds recharged since the level before that it takes, the speed-up time it
/// gets free, the share of the speed-up price it pays, in percent, and its privileges.
/// </summary>
public class VipInfo
{
    public byte level;
    public int needMoney;
    public int freeTime;
    public int miaoCd;
    public string description = string.Empty;
}
