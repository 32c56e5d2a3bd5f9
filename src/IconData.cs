/// <summary>
/// One of the icons a player can choose.
/// </summary>
public class IconData
{
    public int id;
}
