using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The recharge items from Data/recharge of the channel's store and of the local payments, keyed by
/// recharge type.
/// </summary>
public class RechargePool : IDatabase
{
    static Dictionary<int, ChongZhiInfo> infoTable = new Dictionary<int, ChongZhiInfo>();

    public override IEnumerator Read()
    {
        infoTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new ChongZhiInfo(), "Data/recharge"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            ChongZhiInfo info = (ChongZhiInfo)obj;
            if (info.platform == GetStorePlatform() || info.platform >= RechargePlatform.ATM)
            {
                infoTable.Add(info.rechargeType, info);
            }
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static ChongZhiInfo GetChongZhiInfo(int rechargeType)
    {
        ChongZhiInfo info;
        infoTable.TryGetValue(rechargeType, out info);
        return info;
    }

    /// <summary>
    /// The shown items of the platform, in ChongZhiInfo's order.
    /// </summary>
    public static List<ChongZhiInfo> GetChongZhiInfoList(RechargePlatform platform)
    {
        List<ChongZhiInfo> list = new List<ChongZhiInfo>();
        foreach (ChongZhiInfo info in infoTable.Values)
        {
            if (info.platform == platform && info.isDisplay == 1)
            {
                list.Add(info);
            }
        }
        list.Sort();
        return list;
    }

    /// <summary>
    /// The store of the channel: Google Play for MilaNor, DraviTra's, the Russian one, else the
    /// Chinese channels' price list.
    /// </summary>
    public static RechargePlatform GetStorePlatform()
    {
        switch (AccountControl.Channel)
        {
            case ChannelType.Android_Sj:
            case ChannelType.Android_SjFB:
                return RechargePlatform.GooglePlay;
            case ChannelType.Android_DraviTra:
            case ChannelType.Android_DraviTraFB:
                return RechargePlatform.DraviTra;
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            return RechargePlatform.Russian;
        }
        return RechargePlatform.China;
    }
}
