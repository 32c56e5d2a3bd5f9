using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The recharge items from Data/recharge, keyed by recharge type.
/// </summary>
public class RechargePool : IDatabase
{
    static Dictionary<int, ChongZhiInfo> infoTable = new Dictionary<int, ChongZhiInfo>();

    public override IEnumerator Read()
    {
        infoTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new ChongZhiInfo(), "Data/recharge"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            ChongZhiInfo info = (ChongZhiInfo)obj;
            infoTable.Add(info.rechargeType, info);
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
}
