/// <summary>
/// One reward: its type, the id of what it gives, and how many.
/// </summary>
public class RewardData
{
    public byte rewardType;
    public int rewardId;
    public int rewardCount;

    /// <summary>
    /// What the reward gives: a Currency for type 1 (the id is the currency type), the item's
    /// BackpackInfo for type 2.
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
        }
        return null;
    }
}
