/// <summary>
/// The captain school: whether its tip about getting captains is still to be shown.
/// </summary>
public class SchoolHandler : IHandler
{
    public bool IsNeedShowCapTips = true;

    public HandlerType GetHandlerType()
    {
        return HandlerType.School;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }
}
