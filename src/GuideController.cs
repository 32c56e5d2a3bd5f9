/// <summary>
/// The tutorial: the guide running now, if any.
/// </summary>
public class GuideController : IHandler
{
    /// <summary>
    /// The running guide, null when none runs.
    /// </summary>
    public GuidePanel CurGuide
    {
        get { return GuidePanel.GetInstance(); }
    }

    public HandlerType GetHandlerType()
    {
        return HandlerType.GUIDE;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// Ends the running guide once the battle it led to is over.
    /// </summary>
    public void FinishCurGuideOnServer()
    {
        NGUITools.Destroy(CurGuide.gameObject);
    }
}
