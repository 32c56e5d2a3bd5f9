/// <summary>
/// The posts of a ship's cabins, by the postType of the sailor table.
/// </summary>
public enum SailorPostType
{
    MAIN_GUN = 1,
    SUB_GUN = 2,
    HELM = 3,
    ENGINE = 4,
}
