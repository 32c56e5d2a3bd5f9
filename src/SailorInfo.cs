/// <summary>
/// One kind of sailor.
/// </summary>
public class SailorInfo
{
    public int id;
    public string name;
    public byte quality;
    public int tinyTypeId;
}
