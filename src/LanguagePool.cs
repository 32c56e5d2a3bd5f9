/*
 * Reads the language rows from XML into one static list, cleared first so that rereading replaces
 * the rows rather than adding to them.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The languages the settings offer, from Data/language.
/// </summary>
public class LanguagePool : IDatabase
{
    static List<LanguageData> languageList = new List<LanguageData>();

    public override IEnumerator Read()
    {
        languageList.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new LanguageData(), "Data/language"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            languageList.Add((LanguageData)obj);
        }
    }

    public override IEnumerator ReRead()
    {
        yield break;
    }

    public static List<LanguageData> GetLanguageList()
    {
        // The same list object is returned each time, so callers see the rows of a later Read.
        return languageList;
    }
}
