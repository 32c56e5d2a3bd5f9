/// <summary>
/// One text of the tip table.
/// </summary>
public class TipInfo
{
    public int id;
    public string description;

    private string template;

    /// <summary>
    /// Fills the wildcards {0}, {1}, ... of the table's text with the parameters, in order.
    /// </summary>
    public void ReplaceWildcard(string[] parameter)
    {
        if (template == null)
        {
            template = description;
        }
        description = template;
        for (int i = 0; i < parameter.Length; i++)
        {
            description = description.Replace("{" + i + "}", parameter[i]);
        }
    }

    /// <summary>
    /// The text with its wildcards {1}, {2}, ... replaced by the values in order.
    /// </summary>
    public static string ReplaceWildcard(string text, params string[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            text = text.Replace("{" + (i + 1) + "}", values[i]);
        }
        return text;
    }
}
