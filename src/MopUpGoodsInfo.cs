/// <summary>
/// Goods one sweep run brought: the item id and how many.
/// </summary>
public class MopUpGoodsInfo
{
    public int goodId;
    public int goodCount;
}
