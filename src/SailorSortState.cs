/// <summary>
/// How the sailor lists sort: for the school by quality, level and kind; for the ship house the
/// free ones first.
/// </summary>
public enum SailorSortState
{
    SCHOOL,
    SHIP_HOUSE,
}
