/// <summary>
/// What a share is about: the type of its caption in the share table.
/// </summary>
public enum ShareType
{
    ArenaFight = 1,
    GetNewCaptain = 2,
    CatchShip = 3,
    NarmalGuanka = 4,
    Drinking = 5,
    HardGuanka = 6,
    GuildWar3 = 7,
    GuildWar4 = 8,
    Turntable = 9,
    MilitaryRank = 10,
}
