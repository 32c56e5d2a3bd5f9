using System.Collections.Generic;

/// <summary>
/// The player's items, by item id.
/// </summary>
public class BackpackController : IHandler
{
    private Dictionary<int, BackpackData> dataDic = new Dictionary<int, BackpackData>();

    public HandlerType GetHandlerType()
    {
        return HandlerType.Backpack;
    }

    public void Init(Player player)
    {
        dataDic.Clear();
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// The player's items of this id, or null when there are none.
    /// </summary>
    public BackpackData GetData(int id)
    {
        BackpackData data;
        dataDic.TryGetValue(id, out data);
        return data;
    }
}
