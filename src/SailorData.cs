/// <summary>
/// One of the player's sailors, of the sailor table's kind infoId.
/// </summary>
public class SailorData
{
    public int id;
    public int infoId;
    public int currentLv = 1;

    public SailorInfo sailorInfo
    {
        get { return SailorPool.GetSailorInfo(infoId); }
    }
}
