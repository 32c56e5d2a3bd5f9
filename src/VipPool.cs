using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The VIP levels from Data/vip.
/// </summary>
public class VipPool : IDatabase
{
    static Dictionary<byte, VipInfo> vipTable = new Dictionary<byte, VipInfo>();

    public override IEnumerator Read()
    {
        vipTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new VipInfo(), "Data/vip"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            VipInfo info = (VipInfo)obj;
            vipTable.Add(info.level, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static VipInfo GetVipInfoBytLevel(byte level)
    {
        VipInfo info;
        vipTable.TryGetValue(level, out info);
        return info;
    }
}
