/// <summary>
/// The player's activities; the settings' notice button shows the login server's announcement.
/// </summary>
public class ActivityController : IHandler
{
    public HandlerType GetHandlerType()
    {
        return HandlerType.ACTIVITY;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }

    public void ApplyActivityList()
    {
        GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().GetAnnounce());
    }
}
