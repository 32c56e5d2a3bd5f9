using System.Collections.Generic;

/// <summary>
/// The player's captains.
/// </summary>
public class OfficerHandler : IHandler
{
    private List<Officer> officerList = new List<Officer>();

    public HandlerType GetHanderType()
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
}
