/// <summary>
/// The player's guild, registered with the player under HandlerType.Guild.
/// </summary>
public class GuildController : IHandler
{
    public GuildInfo MyGuild = new GuildInfo();

    public HandlerType GetHandlerType()
    {
        return HandlerType.Guild;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }
}
