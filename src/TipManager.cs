using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows tips on the screen: a label on the game manager's object, and a log line.
/// </summary>
public class TipManager : MonoBehaviour
{
    private static TipManager instance;

    public UILabel tipLabel;

    public List<string> RollList = new List<string>();

    private List<Currency> currencyList = new List<Currency>();

    public static TipManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        GameObject tip = new GameObject("Tip");
        tip.transform.parent = transform;
        tipLabel = tip.AddComponent<UILabel>();
    }

    /// <summary>
    /// Shows the text of the tip table for id.
    /// </summary>
    public void ShowTip(int id, params object[] args)
    {
        TipInfo info = TipPool.GetTipInfo(id);
        Show(id, info != null ? info.description : string.Empty);
    }

    public void ShowFloatTip(string text)
    {
        Show(0, text);
    }

    public void ShowVersionErrorTip(string text)
    {
        Show(0, text);
    }

    /// <summary>
    /// The server can't be reached, and the game can't go on without it.
    /// </summary>
    public void ShowNoReconnectionTip(uint accountId, string mess)
    {
        ShowTip(22);
    }

    /// <summary>
    /// The connection was lost; logging in again reconnects.
    /// </summary>
    public void ShowReconnectionTip()
    {
        ShowTip(22);
    }

    /// <summary>
    /// Asks whether to bind the account just signed in to the one in the game.
    /// </summary>
    public void ShowRussBdingTips()
    {
        RussCallbackMessage.IsBangDing = true;
        GameObject tip = Object.Instantiate(ResManager.LoadExist(Config.RussBdingTip)) as GameObject;
        tip.transform.parent = transform;
    }

    /// <summary>
    /// A report of the guild war, as the server wrote it.
    /// </summary>
    public void ShowGuildWarFightReportTip(ServerTips tips)
    {
        Show(0, tips.GetTip());
    }

    public List<Currency> GetCurrencyList()
    {
        return currencyList;
    }

    public void ShowRechargeTip()
    {
        ShowTip(50023);
    }

    /// <summary>
    /// Offers diamonds for the missing currencies; the list is kept as the prompt's subject.
    /// </summary>
    public void ShowCurrencyToDimTip(List<Currency> list, GameObject callBackObj, string callBackFunctionName)
    {
        currencyList = list;
        List<string> lack = new List<string>();
        foreach (Currency currency in list)
        {
            lack.Add(currency.ChineseName + " x" + currency.restAmount);
        }
        CurrencyController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        Show(50024, string.Format(TipPool.GetTipInfo(50024).description, string.Join(", ", lack.ToArray()), controller.GetCoveredDiamondByMulti(list)));
    }

    public void ShowItemToDiamondTip(int itemId, int diamondNum, GameObject callBackObj, string callBackFunctionName)
    {
        Show(50024, string.Format(TipPool.GetTipInfo(50024).description, BackpackPool.GetBackpackInfo(itemId).name, diamondNum));
    }

    public void ShowCurrencyTip(Currency.CURRENCY_TYPE type)
    {
        Currency currency = new Currency();
        currency.type = type;
        Show(50027, string.Format(TipPool.GetTipInfo(50027).description, currency.ChineseName));
    }

    public void ShowAllGoodsDetailTip(BackpackInfo info)
    {
        Show(0, info.name + ": " + info.description);
    }

    /// <summary>
    /// Shows what the rewards gave, each by name and count; no rewards show nothing.
    /// </summary>
    public void ShowAddItem(List<RewardData> list)
    {
        if (list.Count == 0)
        {
            return;
        }
        List<string> items = new List<string>();
        foreach (RewardData reward in list)
        {
            items.Add(GetRewardName(reward) + " x" + reward.rewardCount);
        }
        Show(16201, string.Format(TipPool.GetTipInfo(16201).description, string.Join(", ", items.ToArray())));
    }

    /// <summary>
    /// Shows the captain or sailor caught.
    /// </summary>
    public void ShowCatchCapOrSailor(RewardData reward)
    {
        Show(16221, string.Format(TipPool.GetTipInfo(16221).description, GetRewardName(reward)));
    }

    private static string GetRewardName(RewardData reward)
    {
        object info = reward.GetRewardInfo();
        if (info is Currency)
        {
            return ((Currency)info).ChineseName;
        }
        if (info is BackpackInfo)
        {
            return ((BackpackInfo)info).name;
        }
        if (info is OfficerInfo)
        {
            return ((OfficerInfo)info).name;
        }
        if (info is SailorInfo)
        {
            return ((SailorInfo)info).name;
        }
        return string.Empty;
    }

    /// <summary>
    /// The VK friends to invite are asked for; the tip says so until VK shows them.
    /// </summary>
    public void ShowVkFriend()
    {
        ShowTip(1647);
    }

    private void Show(int id, string text)
    {
        tipLabel.text = text;
        Debug.Log("Tip " + id + ": " + text);
    }
}
