/*
 * Loads the item table from Data/backpack into a static map keyed by id, which GetBackpackInfo
 * answers from; Read clears it first, and ReRead leaves it as it is.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The item table from Data/backpack.
/// </summary>
public class BackpackPool : IDatabase
{
    static Dictionary<int, BackpackInfo> infoTable = new Dictionary<int, BackpackInfo>();

    public override IEnumerator Read()
    {
        infoTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new BackpackInfo(), "Data/backpack"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            BackpackInfo info = (BackpackInfo)obj;
            // Dictionary.Add throws on a repeated id, so each id may appear only once in the file.
            infoTable.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static BackpackInfo GetBackpackInfo(int id)
    {
        BackpackInfo info;
        // An id not in the table leaves info null, and null is returned.
        infoTable.TryGetValue(id, out info);
        return info;
    }
}
