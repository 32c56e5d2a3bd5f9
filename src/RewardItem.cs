/// <summary>
/// A reward of a VIP gift in the recharge panel's list, shown as GoodsOrCurrencyItem shows one.
/// </summary>
public class RewardItem : GoodsOrCurrencyItem
{
}
