/// <summary>
/// One kind of item of the item table.
/// </summary>
public class BackpackInfo
{
    public int id;
    public string name;
    public string icon;
    public string description;
}
