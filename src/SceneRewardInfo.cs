using System.Collections.Generic;

/// <summary>
/// A scene's three boxes from the scene table: each box's rewards as type:id:count parts joined
/// by '$'.
/// </summary>
public class SceneRewardInfo
{
    public int id;
    public string first;
    public string second;
    public string third;
    public List<RewardData> firstReward = new List<RewardData>();
    public List<RewardData> secondReward = new List<RewardData>();
    public List<RewardData> thirdReward = new List<RewardData>();
}
