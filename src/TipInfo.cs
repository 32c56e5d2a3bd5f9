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
}
