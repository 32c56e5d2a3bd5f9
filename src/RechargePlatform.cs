/// <summary>
/// The store a recharge item is sold in.
/// </summary>
public enum RechargePlatform
{
    GooglePlay,
}
