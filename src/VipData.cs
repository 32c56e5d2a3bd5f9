using System.Collections.Generic;

/// <summary>
/// A VIP level's gift: its price in diamonds, its rewards, and whether the player bought it.
/// </summary>
public class VipData
{
    public byte vipLv;
    public int giftPrice;
    public bool IsBought;
    private List<RewardData> rewardDataList = new List<RewardData>();

    /// <summary>
    /// The gift of a level is for sale from that VIP level on.
    /// </summary>
    public bool IsCanBuyGift
    {
        get { return vipLv <= GameManager.GetInstance().GetPlayer().vipLevel; }
    }

    public List<RewardData> GetRewardDataList()
    {
        return rewardDataList;
    }
}
