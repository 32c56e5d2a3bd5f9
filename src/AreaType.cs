/// <summary>
/// The region a channel serves; texts, logins and payments differ by it.
/// </summary>
public enum AreaType
{
    China,
    Formosa,
    Korea,
    America,
    Germany,
    Russian,
    Indonesia,
}
