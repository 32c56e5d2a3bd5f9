/// <summary>
/// A warship template of Data/warship: the captain it comes with (an officer id, 0 for none), its
/// default units (unit ids, ';' between), and its gunners' and seamen's posts with how many are open.
/// </summary>
public class WarshipInfo
{
    public ushort id;
    public string name = string.Empty;
    public ushort officer;
    public string units = string.Empty;
    public int gunnerPostNum;
    public int gunnerOpenNum;
    public int seamanPostNum;
    public int seamanOpenNum;
}
