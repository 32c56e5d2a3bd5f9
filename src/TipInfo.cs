/// <summary>
/// One text of the tip table.
/// </summary>
public class TipInfo
{
    public int id;
    public string description;
}
