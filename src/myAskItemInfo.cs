/// <summary>
/// One question the player asked the GM, with the GM's reply once there is one.
/// </summary>
public class myAskItemInfo
{
    public int askid;
    public byte status;
    public int askNums;
    public byte askSort;
    public byte askType;
    public string askTitle;
    public string myAskQuestionsDescInfo;
    public string GmReplyDesc;
}
