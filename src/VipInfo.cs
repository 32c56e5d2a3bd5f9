/// <summary>
/// One VIP level: the speed-up time it gets free and the share of the speed-up price it pays, in percent.
/// </summary>
public class VipInfo
{
    public byte level;
    public int freeTime;
    public int miaoCd;
}
