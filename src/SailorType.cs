/// <summary>
/// The two kinds of sailor, by the hugeTypeId of the sailor table.
/// </summary>
public enum SailorType
{
    GUNNER = 1,
    SEAMAN = 2,
}
