using System.Collections;

/// <summary>
/// The ship house: the ship chosen there, whose cabins the sailors are assigned to.
/// </summary>
public class ShipHouseController : IHandler
{
    private AbsWarship selectShip;

    /// <summary>
    /// The ship chosen, the player's flag ship while none was chosen.
    /// </summary>
    public AbsWarship curSelectShip
    {
        get
        {
            if (selectShip == null)
            {
                WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
                return warshipController.GetFlagShip();
            }
            return selectShip;
        }
        set
        {
            selectShip = value;
        }
    }

    public HandlerType GetHandlerType()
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
