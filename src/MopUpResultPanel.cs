using System.Collections.Generic;

/// <summary>
/// The results of a sweep; its runs are in the campaign controller.
/// </summary>
public class MopUpResultPanel : BasePanel
{
    public UILabel resultLabel;

    /// <summary>
    /// Shows a line for each run: its number, then the exp, the currencies and the goods it brought.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
        List<string> lines = new List<string>();
        foreach (MopUpFight fight in guankaController.MopUpFightList)
        {
            List<string> rewards = new List<string>();
            rewards.Add(Config.ConfigString[1009] + " x" + fight.exp);
            foreach (Currency currency in fight.currencyList)
            {
                rewards.Add(currency.ChineseName + " x" + currency.restAmount);
            }
            foreach (MopUpGoodsInfo goods in fight.GetMopUpGoodsInfoList())
            {
                rewards.Add(BackpackPool.GetBackpackInfo(goods.goodId).name + " x" + goods.goodCount);
            }
            lines.Add(fight.fightNum + ": " + string.Join(", ", rewards.ToArray()));
        }
        resultLabel.text = string.Join("\n", lines.ToArray());
    }
}
