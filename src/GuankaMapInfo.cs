/// <summary>
/// One stage of the stage table, with the player's state of it.
/// </summary>
public class GuankaMapInfo
{
    public int id;
    public int level;
    public string describe;
    public int challengeMaxNum;
    public int winPractice;
    public GuankaState State;
    public int StarNums;
    public int challengeNum;
    public int reSetCount;
    public int reSetNeedDim;

    public int GetLevel()
    {
        return level;
    }
}
