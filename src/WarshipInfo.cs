/// <summary>
/// A warship template of Data/warship: the captain it comes with (an officer id, 0 for none) and
/// its default units (unit ids, ';' between).
/// </summary>
public class WarshipInfo
{
    public ushort id;
    public string name = string.Empty;
    public ushort officer;
    public string units = string.Empty;
}
