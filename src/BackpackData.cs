/// <summary>
/// Items of one kind that the player holds.
/// </summary>
public class BackpackData
{
    public int id;
    public int num;

    public BackpackInfo GetInfo()
    {
        return BackpackPool.GetBackpackInfo(id);
    }
}
