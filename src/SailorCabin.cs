using System.Collections.Generic;

/// <summary>
/// The gunners' or seamen's cabin of a ship: its posts, the first ones open, and the player's
/// sailors of that kind serving on the ship.
/// </summary>
public class SailorCabin
{
    private AbsWarship warship;
    private SailorType sailorType;
    private List<bool> positionStateList = new List<bool>();

    public SailorCabin(AbsWarship warship, SailorType sailorType, int postNum, int openNum)
    {
        this.warship = warship;
        this.sailorType = sailorType;
        for (int i = 0; i < postNum; i++)
        {
            positionStateList.Add(i < openNum);
        }
    }

    public List<SailorData> GetSailorList()
    {
        SailorController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        return controller.GetAllSailorsList().FindAll(data => data.shipId == warship.id && data.sailorInfo.hugeTypeId == (byte)sailorType);
    }

    /// <summary>
    /// Whether each post is open.
    /// </summary>
    public List<bool> GetPositionStateList()
    {
        return positionStateList;
    }
}
