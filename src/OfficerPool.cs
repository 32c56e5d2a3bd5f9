/*
 * Loads the captain table through XmlHelper into a static dictionary keyed by id, which
 * GetOfficerInfo reads; ReRead leaves the table as it is.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The captain table from Data/officer.
/// </summary>
public class OfficerPool : IDatabase
{
    static Dictionary<int, OfficerInfo> infoTable = new Dictionary<int, OfficerInfo>();

    public override IEnumerator Read()
    {
        // Clearing first lets Read run again without rows from an earlier load.
        infoTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new OfficerInfo(), "Data/officer"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            OfficerInfo info = (OfficerInfo)obj;
            // Dictionary.Add throws on a repeated id, so the table needs unique ids.
            infoTable.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static OfficerInfo GetOfficerInfo(int id)
    {
        OfficerInfo info;
        // An unknown id leaves info null, and null is returned.
        infoTable.TryGetValue(id, out info);
        return info;
    }
}
