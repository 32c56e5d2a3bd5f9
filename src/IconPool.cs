/*
 * Reads the icon rows from XML into one static list shared by all instances, emptying it first so
 * that a second Read does not duplicate rows.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player icons from Data/playerIcon.
/// </summary>
public class IconPool : IDatabase
{
    static List<IconData> iconList = new List<IconData>();

    public override IEnumerator Read()
    {
        iconList.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new IconData(), "Data/playerIcon"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            iconList.Add((IconData)obj);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static List<IconData> GetIconList()
    {
        // The live list is returned, not a copy.
        return iconList;
    }
}
