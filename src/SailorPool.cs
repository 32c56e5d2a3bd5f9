/*
 * Loads the sailor table from Data/sailor into a static dictionary keyed by id and serves rows by
 * id; SailorData.sailorInfo reads through GetSailorInfo.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The sailor table from Data/sailor.
/// </summary>
public class SailorPool : IDatabase
{
    static Dictionary<int, SailorInfo> infoTable = new Dictionary<int, SailorInfo>();

    public override IEnumerator Read()
    {
        // Clearing first lets Read run again, since Dictionary.Add throws on a repeated id.
        infoTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new SailorInfo(), "Data/sailor"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            SailorInfo info = (SailorInfo)obj;
            infoTable.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static SailorInfo GetSailorInfo(int id)
    {
        SailorInfo info;
        // An unknown id leaves info null, so callers get null instead of an exception.
        infoTable.TryGetValue(id, out info);
        return info;
    }
}
