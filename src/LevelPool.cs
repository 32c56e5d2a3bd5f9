/*
 * Reads the level rows from XML into a static table keyed by level. For example, GetLevelInfo(5)
 * returns the row whose level is 5, or null if there is none.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player levels from Data/level.
/// </summary>
public class LevelPool : IDatabase
{
    static Dictionary<int, LevelInfo> levelTable = new Dictionary<int, LevelInfo>();

    public override IEnumerator Read()
    {
        levelTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new LevelInfo(), "Data/level"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            LevelInfo info = (LevelInfo)obj;
            // The byte level widens to the int key, and a repeated level makes Add throw.
            levelTable.Add(info.level, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static LevelInfo GetLevelInfo(int level)
    {
        LevelInfo info;
        levelTable.TryGetValue(level, out info);
        return info;
    }
}
