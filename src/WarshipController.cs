using System.Collections.Generic;

/// <summary>
/// Makes warships and keeps the player's own, registered with the player under HandlerType.WARSHIP.
/// </summary>
public class WarshipController : IHandler
{
    private Player player;

    private List<AbsWarship> warshipList = new List<AbsWarship>();

    public HandlerType GetHandlerType()
    {
        return HandlerType.WARSHIP;
    }

    public void Init(Player player)
    {
        this.player = player;
        warshipList.Clear();
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// A warship of the template, for its owner (null for a robot) and with its captain, if any.
    /// </summary>
    public AbsWarship NewWarShip(ushort templateId, Player owner, Officer captain)
    {
        AbsWarship warship = new AbsWarship(WarshipPool.GetInfo(templateId), owner);
        warship.SetCaptain(captain);
        return warship;
    }

    /// <summary>
    /// One of the player's own ships, with its gunners' and seamen's cabins as its template gives them.
    /// </summary>
    public void AddWarship(int id, ushort templateId, bool isFlagShip)
    {
        AbsWarship warship = NewWarShip(templateId, player, null);
        warship.id = id;
        warship.gunnerCabin = new SailorCabin(warship, SailorType.GUNNER, warship.warshipInfo.gunnerPostNum, warship.warshipInfo.gunnerOpenNum);
        warship.seamanCabin = new SailorCabin(warship, SailorType.SEAMAN, warship.warshipInfo.seamanPostNum, warship.warshipInfo.seamanOpenNum);
        warship.SetFlagShip(isFlagShip);
        warshipList.Add(warship);
    }

    public AbsWarship GetFlagShip()
    {
        return warshipList.Find(warship => warship.isFlagShip);
    }

    /// <summary>
    /// Puts on each target ship the spells of the casters' captains; missing ships are skipped.
    /// </summary>
    public static void RefreshSpellBuff(List<AbsWarship> casters, List<AbsWarship> targets)
    {
        foreach (AbsWarship target in targets)
        {
            if (target == null)
            {
                continue;
            }
            target.spellBuffs.Clear();
            foreach (AbsWarship caster in casters)
            {
                if (caster != null && caster.captain != null)
                {
                    target.spellBuffs.Add(caster.captain);
                }
            }
        }
    }
}
