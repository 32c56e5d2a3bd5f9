using System.Collections.Generic;

/// <summary>
/// The player's sailors.
/// </summary>
public class SailorController : IHandler
{
    private List<SailorData> sailorList = new List<SailorData>();

    public HandlerType GetHanderType()
    {
        return HandlerType.Sailor;
    }

    public void Init(Player player)
    {
        sailorList.Clear();
    }

    public bool IsEnd()
    {
        return true;
    }

    public void AddNewSailor(SailorData data)
    {
        sailorList.Add(data);
    }
}
