/// <summary>
/// The team (country) a player belongs to.
/// </summary>
public enum SchoolType : byte
{
    None,
}
