/*
 * Loads two tables through XmlHelper in turn. Rows of Data/tip go into a static id table that
 * GetTipInfo reads. Rows of Data/configString are read with the same row type and stored as
 * id-to-description pairs in Config.ConfigString.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tip texts from Data/tip, keyed by id; the configured strings of Config come from Data/configString.
/// </summary>
public class TipPool : IDatabase
{
    static Dictionary<int, TipInfo> infoTable = new Dictionary<int, TipInfo>();

    public override IEnumerator Read()
    {
        infoTable.Clear();
        // Waiting on the nested coroutine means alList holds this table's rows when the loop runs;
        // a missing table leaves it empty, so nothing is added.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new TipInfo(), "Data/tip"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            TipInfo info = (TipInfo)obj;
            infoTable.Add(info.id, info);
        }

        Config.ConfigString.Clear();
        // This second read replaces alList, so the tip loop above has to finish first.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new TipInfo(), "Data/configString"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            TipInfo info = (TipInfo)obj;
            Config.ConfigString.Add(info.id, info.description);
        }
    }

    public override IEnumerator ReRead()
    {
        return Read();
    }

    public static TipInfo GetTipInfo(int id)
    {
        TipInfo info;
        infoTable.TryGetValue(id, out info);
        return info;
    }
}
