/// <summary>
/// One reward: its type, the id of what it gives, and how many.
/// </summary>
public class RewardData
{
    public byte rewardType;
    public int rewardId;
    public int rewardCount;
    public Officer officer;
    public SailorData sailor;

    /// <summary>
    /// What the reward gives: a Currency for type 1 (the id is the currency type), the item's
    /// BackpackInfo for type 2, the OfficerInfo for type 5, the SailorInfo for type 6.
    /// </summary>
    public object GetRewardInfo()
    {
        switch (rewardType)
        {
            case 1:
                Currency currency = new Currency();
                currency.type = (Currency.CURRENCY_TYPE)rewardId;
                currency.restAmount = rewardCount;
                return currency;
            case 2:
                return BackpackPool.GetBackpackInfo(rewardId);
            case 5:
                return OfficerPool.GetOfficerInfo(rewardId);
            case 6:
                return SailorPool.GetSailorInfo(rewardId);
        }
        return null;
    }

    /// <summary>
    /// The captain this reward brought.
    /// </summary>
    public void SetOfficer(Officer newOfficer)
    {
        officer = newOfficer;
    }

    /// <summary>
    /// The sailor this reward brought.
    /// </summary>
    public void SetSailor(SailorData newSailor)
    {
        sailor = newSailor;
    }
}
