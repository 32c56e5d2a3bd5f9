/*
 * Loads warship templates from Data/warship into a static table by id; ReRead clears the table and
 * loads it again.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The warship templates from Data/warship, by id.
/// </summary>
public class WarshipPool : IDatabase
{
    static Dictionary<ushort, WarshipInfo> infoTable = new Dictionary<ushort, WarshipInfo>();

    public override IEnumerator Read()
    {
        infoTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new WarshipInfo(), "Data/warship"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            WarshipInfo info = (WarshipInfo)obj;
            // A repeated id throws here and stops the read.
            infoTable.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        return Read();
    }

    public static WarshipInfo GetInfo(ushort id)
    {
        WarshipInfo info;
        // An unknown id gives null, which callers can test before making a ship.
        infoTable.TryGetValue(id, out info);
        return info;
    }
}
