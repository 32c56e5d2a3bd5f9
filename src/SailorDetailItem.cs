/*
 * Reads the sailor controller's selected sailor and its dismissal rewards each time Refresh is
 * called and writes them into three labels; with no sailor selected, all three are cleared.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selected sailor: its name, level and quality, and what dismissing it would give.
/// </summary>
public class SailorDetailItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLv;
    public UILabel labReward;

    public void Refresh()
    {
        SailorController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        SailorData data = controller.currentSelectSailor;
        if (data == null)
        {
            labName.text = string.Empty;
            labLv.text = string.Empty;
            labReward.text = string.Empty;
            return;
        }
        labName.text = data.sailorInfo.name;
        labLv.text = "Lv." + data.currentLv;
        // removeRewardList is emptied when rewards are asked for, so this label stays blank until
        // the server's answer arrives.
        List<string> rewards = new List<string>();
        foreach (RewardData reward in controller.removeRewardList)
        {
            // Each reward's info is cast to Currency; two rewards read as "name x5, name x2".
            rewards.Add(((Currency)reward.GetRewardInfo()).ChineseName + " x" + reward.rewardCount);
        }
        labReward.text = string.Join(", ", rewards.ToArray());
    }
}
