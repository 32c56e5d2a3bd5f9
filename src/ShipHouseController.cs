using System.Collections;

/// <summary>
/// The ship house: the ship chosen there, whose cabins the sailors are assigned to.
/// </summary>
public class ShipHouseController : IHandler
{
    public AbsWarship curSelectShip;

    public HandlerType GetHanderType()
    {
        return HandlerType.ShipHouse;
    }

    public void Init(Player player)
    {
        curSelectShip = null;
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// Opens the sailors' panel, where new sailors are recruited.
    /// </summary>
    public IEnumerator ShowRecruitSailor()
    {
        yield return PanelManager.GetInstance().ShowPanelCoroutine(Config.ManageSailorsGroup);
    }
}
