/// <summary>
/// The results of a sweep; its runs are in the campaign controller.
/// </summary>
public class MopUpResultPanel : BasePanel
{
}
