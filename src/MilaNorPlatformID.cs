/// <summary>
/// How a MilaNor (Formosa) account signed in; the values are those stored as MilaNorLoginPlatformID.
/// </summary>
public enum MilaNorPlatformID
{
    MilaNor = 1,
    FB = 2,
}
