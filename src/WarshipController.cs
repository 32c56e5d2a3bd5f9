using System.Collections.Generic;

/// <summary>
/// Makes warships, registered with the player under HandlerType.WARSHIP.
/// </summary>
public class WarshipController : IHandler
{
    public HandlerType GetHanderType()
    {
        return HandlerType.WARSHIP;
    }

    public void Init(Player player)
    {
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
