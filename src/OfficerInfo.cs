/// <summary>
/// One kind of captain.
/// </summary>
public class OfficerInfo
{
    public int id;
    public string name;
    public byte quality;
}
