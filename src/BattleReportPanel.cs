using System.Collections.Generic;

/// <summary>
/// The report shown when a battle ends; what it brought is in the battle controller.
/// </summary>
public class BattleReportPanel : BasePanel
{
    public UILabel rewardLabel;

    /// <summary>
    /// Shows the exp, the currencies and the goods the battle brought, each by name and count.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        BattleController battle = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        List<string> rewards = new List<string>();
        rewards.Add(Config.ConfigString[1009] + " x" + battle.ExpNum);
        foreach (Currency currency in battle.Reward_Currency)
        {
            rewards.Add(currency.ChineseName + " x" + currency.restAmount);
        }
        foreach (KeyValuePair<ushort, int> goods in battle.firstRewardGoods)
        {
            rewards.Add(BackpackPool.GetBackpackInfo(goods.Key).name + " x" + goods.Value);
        }
        foreach (KeyValuePair<short, int> goods in battle.Goods)
        {
            rewards.Add(BackpackPool.GetBackpackInfo(goods.Key).name + " x" + goods.Value);
        }
        rewardLabel.text = string.Join(", ", rewards.ToArray());
    }
}
