/// <summary>
/// A sailor's quality, by the quality of the sailor table.
/// </summary>
public enum SailorQualityType : byte
{
    D = 1,
    C = 2,
    B = 3,
}
