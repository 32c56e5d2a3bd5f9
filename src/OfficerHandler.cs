using System.Collections.Generic;

/// <summary>
/// The player's captains, registered with the player under HandlerType.Officer.
/// </summary>
public class OfficerHandler : IHandler
{
    private List<Officer> officerList = new List<Officer>();

    public HandlerType GetHandlerType()
    {
        return HandlerType.Officer;
    }

    public void Init(Player player)
    {
        officerList.Clear();
    }

    public bool IsEnd()
    {
        return true;
    }

    public Officer GetOfficer(int id)
    {
        return officerList.Find(officer => officer.id == id);
    }

    /// <summary>
    /// A new captain of the officer table's kind infoId joins the player.
    /// </summary>
    public Officer NewOfficer(int id, ushort infoId)
    {
        Officer officer = new Officer();
        officer.id = id;
        officer.officerInfo = OfficerPool.GetOfficerInfo(infoId);
        officerList.Add(officer);
        return officer;
    }

    /// <summary>
    /// The captain a warship template comes with; null if it comes with none.
    /// </summary>
    public Officer NewOfficerByInfo(WarshipInfo info)
    {
        if (info.officer == 0)
        {
            return null;
        }
        Officer officer = new Officer();
        officer.infoId = info.officer;
        return officer;
    }
}
