/// <summary>
/// A guild; id 0 is no guild.
/// </summary>
public class GuildInfo
{
    public uint id;
}
