/*
 * Loads the building rows through XmlHelper into a static dictionary keyed by id, so
 * GetConstruction works once Read has finished. ReRead does nothing, so GameManager.ReloadPool
 * leaves this table as first read.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The buildings from Data/building.
/// </summary>
public class ConstructionPool : IDatabase
{
    static Dictionary<int, Construction> buildingTable = new Dictionary<int, Construction>();

    public override IEnumerator Read()
    {
        buildingTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new AbsMineConstruction(), "Data/building"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            Construction construction = (Construction)obj;
            // Add throws on a repeated id, so each row's id must be unique.
            buildingTable.Add(construction.id, construction);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static Construction GetConstruction(int id)
    {
        Construction construction;
        // An unknown id gives null.
        buildingTable.TryGetValue(id, out construction);
        return construction;
    }
}
