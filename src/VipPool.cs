/*
 * Loads the VIP levels into a static table by level and answers lookups on it: one level, the
 * highest level, and the running diamond total.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The VIP levels from Data/vip.
/// </summary>
public class VipPool : IDatabase
{
    static Dictionary<int, VipInfo> vipTable = new Dictionary<int, VipInfo>();

    public override IEnumerator Read()
    {
        vipTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new VipInfo(), "Data/vip"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            VipInfo info = (VipInfo)obj;
            // A repeated level throws here.
            vipTable.Add(info.level, info);
        }
    }

    public override IEnumerator ReRead()
    {
        // Leaves the table as it was first read.
        yield break;
    }

    public static VipInfo GetVipInfoByLevel(int level)
    {
        VipInfo info;
        vipTable.TryGetValue(level, out info);
        return info;
    }

    public static int GetMaxVipLevel()
    {
        // Starts at 0, so an empty table gives 0.
        int max = 0;
        foreach (int level in vipTable.Keys)
        {
            if (level > max)
            {
                max = level;
            }
        }
        return max;
    }

    /// <summary>
    /// The diamonds to recharge in all to reach the level.
    /// </summary>
    public static int GetSumDimToVip(int level)
    {
        // Adds the needMoney of every level up to and including level; with 100, 200 and 500 for
        // levels 1 to 3, level 2 gives 300.
        int sum = 0;
        foreach (VipInfo info in vipTable.Values)
        {
            if (info.level <= level)
            {
                sum += info.needMoney;
            }
        }
        return sum;
    }
}
