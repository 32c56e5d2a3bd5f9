/// <summary>
/// The report shown when a battle ends; what it brought is in the battle controller.
/// </summary>
public class BattleReportPanel : BasePanel
{
}
