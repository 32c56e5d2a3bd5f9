/// <summary>
/// The player's military rank record: the feat the player has earned.
/// </summary>
public class MilitaryRankData
{
    public int selfExploit;
}
