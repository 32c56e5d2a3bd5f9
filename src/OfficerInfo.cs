/// <summary>
/// One kind of captain.
/// </summary>
public class OfficerInfo
{
    public string name;
}
