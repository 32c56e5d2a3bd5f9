/// <summary>
/// One of the player's captains, or a captain a warship template comes with.
/// </summary>
public class Officer
{
    public int id;
    public ushort infoId;
    public OfficerInfo officerInfo;
    public byte level = 1;
    public int currentExp;
    public bool isUpgraded;
    public byte lastLevel;
    public int lastExp;

    /// <summary>
    /// Keeps the level and exp from before a change.
    /// </summary>
    public void SetLastLVandExp(byte lv, int exp)
    {
        lastLevel = lv;
        lastExp = exp;
    }
}
