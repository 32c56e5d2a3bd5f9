using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The words chat may not show, from Data/shieldedWord (one word a row, in description).
/// </summary>
public class ShieldedWordPool : IDatabase
{
    static List<string> words = new List<string>();

    public override IEnumerator Read()
    {
        words.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFieldName(new TipInfo(), "Data/shieldedWord"));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            words.Add(((TipInfo)obj).description);
        }
    }

    public override IEnumerator ReRead()
    {
        return Read();
    }

    /// <summary>
    /// Returns the text with each shielded word, in any case, replaced by as many stars.
    /// </summary>
    public static string CheckStr(string message)
    {
        foreach (string word in words)
        {
            message = Regex.Replace(message, Regex.Escape(word), new string('*', word.Length), RegexOptions.IgnoreCase);
        }
        return message;
    }
}
