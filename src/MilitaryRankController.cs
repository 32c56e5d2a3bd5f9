/// <summary>
/// The player's military rank; its data is null until the rank has been received.
/// </summary>
public class MilitaryRankController : IHandler
{
    public MilitaryRankData militaryRankData;

    public HandlerType GetHandlerType()
    {
        return HandlerType.MILITARY_RANK;
    }

    public void Init(Player player)
    {
        militaryRankData = null;
    }

    public bool IsEnd()
    {
        return true;
    }
}
