/// <summary>
/// A fighter's properties; a handler without any gives none.
/// </summary>
public class FightPropertyTable
{
}
