using System;

/// <summary>
/// One of the player's sailors: its id, kind, level and the ship it serves on (0 when free).
/// Sailors sort by the sailor controller's sort state.
/// </summary>
public class SailorData : IComparable<SailorData>
{
    public int id;
    public int infoId;
    public int currentLv = 1;
    public int shipId;

    public SailorInfo sailorInfo
    {
        get
        {
            return SailorPool.GetSailorInfo(infoId);
        }
    }

    /// <summary>
    /// Better quality first, then higher level, then by kind and id; in the ship house the free
    /// sailors come before the ones in office.
    /// </summary>
    public int CompareTo(SailorData other)
    {
        SailorController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        if (controller.sailorSortState == SailorSortState.SHIP_HOUSE && (shipId == 0) != (other.shipId == 0))
        {
            return shipId == 0 ? -1 : 1;
        }
        if (sailorInfo.quality != other.sailorInfo.quality)
        {
            return other.sailorInfo.quality.CompareTo(sailorInfo.quality);
        }
        if (currentLv != other.currentLv)
        {
            return other.currentLv.CompareTo(currentLv);
        }
        if (infoId != other.infoId)
        {
            return infoId.CompareTo(other.infoId);
        }
        return id.CompareTo(other.id);
    }
}
