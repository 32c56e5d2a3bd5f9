/// <summary>
/// What a battle is fought for.
/// </summary>
public enum BattleMode
{
    playerPK,
}
