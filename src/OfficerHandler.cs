/// <summary>
/// The player's captains, registered with the player under HandlerType.Officer.
/// </summary>
public class OfficerHandler : IHandler
{
    public HandlerType GetHanderType()
    {
        return HandlerType.Officer;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// The captain a warship template comes with; null if it comes with none.
    /// </summary>
    public Officer NewOfficerByInfo(WarshipInfo info)
    {
        if (info.officer == 0)
        {
            return null;
        }
        Officer officer = new Officer();
        officer.infoId = info.officer;
        return officer;
    }
}
