/// <summary>
/// The store a Google Play build is released in.
/// </summary>
public enum StoreType
{
    GOOGLE_PLAY,
}
