/// <summary>
/// The player's handlers, one of each type.
/// </summary>
public enum HandlerType
{
    CURRENCY,
    ChongZhi,
    VIP,
    CHAT,
    Friend,
    Guild,
    GUANKA,
    BATTLE,
    WARSHIP,
    Officer,
    Sailor,
    School,
    ShipHouse,
    BUILDING,
    Backpack,
    MILITARY_RANK,
    GUIDE,
    ACTIVITY,
    GmOnline,
}
