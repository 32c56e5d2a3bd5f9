using System.Collections.Generic;

/// <summary>
/// The player's sailors: the list the server sends when the player enters, the ones checked for
/// dismissal, the one selected, and the sort state the lists sort by.
/// </summary>
public class SailorController : IHandler
{
    public SailorSortState sailorSortState = SailorSortState.SCHOOL;

    public SailorData currentSelectSailor;

    /// <summary>
    /// What dismissing the sailor asked about last would give.
    /// </summary>
    public List<RewardData> removeRewardList = new List<RewardData>();

    private List<SailorData> sailorList = new List<SailorData>();

    private List<SailorData> checkedSailorList = new List<SailorData>();

    private bool isInitFinish;

    public HandlerType GetHandlerType()
    {
        return HandlerType.Sailor;
    }

    public void Init(Player player)
    {
        sailorList.Clear();
        checkedSailorList.Clear();
        isInitFinish = false;
        SailorAction.GetInstance().ApplySailorList();
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public List<SailorData> GetAllSailorsList()
    {
        return sailorList;
    }

    public List<SailorData> GetCheckedSailorDataList()
    {
        return checkedSailorList;
    }

    public void AddCheckedSailorData(SailorData data)
    {
        checkedSailorList.Add(data);
    }

    public void AddNewSailor(SailorData data)
    {
        sailorList.Add(data);
    }

    /// <summary>
    /// The sailors of the type that serve the post, with those that serve every post.
    /// </summary>
    public List<SailorData> GetFitSailorList(SailorType sailorType, SailorPostType sailorPostType)
    {
        List<SailorData> list = new List<SailorData>();
        foreach (SailorData data in sailorList)
        {
            if (data.sailorInfo.hugeTypeId == (byte)sailorType && (data.sailorInfo.postType == 0 || data.sailorInfo.postType == (byte)sailorPostType))
            {
                list.Add(data);
            }
        }
        return list;
    }

    public void ApplyDismissalSailor()
    {
        SailorAction.GetInstance().ApplyDismissalSailor(checkedSailorList);
    }

    public void ApplyRemoveSailorReward(SailorData data)
    {
        removeRewardList.Clear();
        SailorAction.GetInstance().ApplyRemoveSailorReward(data);
    }

    public void OnApplySailorList(List<SailorData> list)
    {
        sailorList = list;
        isInitFinish = true;
    }

    /// <summary>
    /// Takes out the sailors dismissed, adds the currencies they gave and shows the rewards.
    /// </summary>
    public void OnApplyDismissalSailor(List<int> idList, List<RewardData> rewardList)
    {
        sailorList.RemoveAll(data => idList.Contains(data.id));
        checkedSailorList.RemoveAll(data => idList.Contains(data.id));
        CurrencyController currencyController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        foreach (RewardData reward in rewardList)
        {
            if (reward.rewardType == 1)
            {
                Currency.CURRENCY_TYPE type = (Currency.CURRENCY_TYPE)reward.rewardId;
                currencyController.SetCurrencyAmount(type, currencyController.GetCurrencyAmount(type) + reward.rewardCount);
            }
        }
        TipManager.GetInstance().ShowAddItem(rewardList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyRemoveSailorReward(int id, List<RewardData> rewardList)
    {
        if (currentSelectSailor != null && currentSelectSailor.id == id)
        {
            removeRewardList = rewardList;
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }
}
