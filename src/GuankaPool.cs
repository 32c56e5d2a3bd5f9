/*
 * Loads two XML tables into dictionaries keyed by id and answers lookups from them. Read fills the
 * stage table first, then the scene reward table, turning each scene's three reward strings into
 * reward lists as it goes. Lookups return null for an id that was not read. The single instance is
 * made on first use.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The campaign stage table from Data/guanka and the scene table with the box rewards from
/// Data/guankaScene. The stages keep the player's state, so reading anew clears it.
/// </summary>
public class GuankaPool : IDatabase
{
    private static GuankaPool instance;

    private Dictionary<int, GuankaMapInfo> guankaTable = new Dictionary<int, GuankaMapInfo>();

    private Dictionary<int, SceneRewardInfo> rewardTable = new Dictionary<int, SceneRewardInfo>();

    public static GuankaPool GetInstance()
    {
        if (instance == null)
        {
            instance = new GuankaPool();
        }
        return instance;
    }

    public override IEnumerator Read()
    {
        // Each table is cleared just before its own read, and its entries are taken from
        // XmlHelper's alList as soon as that read finishes.
        guankaTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new GuankaMapInfo(), "Data/guanka"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            GuankaMapInfo info = (GuankaMapInfo)obj;
            // Dictionary.Add throws on a repeated id, so ids in each table must be unique.
            guankaTable.Add(info.id, info);
        }
        rewardTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new SceneRewardInfo(), "Data/guankaScene"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            SceneRewardInfo info = (SceneRewardInfo)obj;
            info.firstReward = GetRewardList(info.first);
            info.secondReward = GetRewardList(info.second);
            info.thirdReward = GetRewardList(info.third);
            rewardTable.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public GuankaMapInfo GetGuankaInfo(int id)
    {
        GuankaMapInfo info;
        // TryGetValue leaves info null when the id is absent, so callers get null rather than an
        // exception.
        guankaTable.TryGetValue(id, out info);
        return info;
    }

    public SceneRewardInfo GetRewardInfo(int sceneId)
    {
        SceneRewardInfo info;
        rewardTable.TryGetValue(sceneId, out info);
        return info;
    }

    /// <summary>
    /// The ids of the scene table's scenes, in its order.
    /// </summary>
    public List<int> GetSceneIdList()
    {
        // A new list is built on each call, so changing it does not touch the table.
        return new List<int>(rewardTable.Keys);
    }

    private static List<RewardData> GetRewardList(string rewards)
    {
        List<RewardData> list = new List<RewardData>();
        // The string is split into parts by '$', each "type:id:count": "1:1001:5$2:0:100" gives
        // type 1 id 1001 count 5 and type 2 id 0 count 100. A part without three numbers makes the
        // parse throw.
        foreach (string part in rewards.Split('$'))
        {
            string[] values = part.Split(':');
            RewardData reward = new RewardData();
            reward.rewardType = byte.Parse(values[0]);
            reward.rewardId = int.Parse(values[1]);
            reward.rewardCount = int.Parse(values[2]);
            list.Add(reward);
        }
        return list;
    }
}
