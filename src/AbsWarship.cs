using System.Collections.Generic;

/// <summary>
/// A warship of a fleet: its template, owner (null for a robot's), captain and units, its place in
/// the team, and the captains' spells on it.
/// </summary>
public class AbsWarship
{
    public WarshipInfo warshipInfo;

    public Player owner;

    public Officer captain;

    public int posInTeam;

    public bool isFlagShip;

    public List<Officer> spellBuffs = new List<Officer>();

    private UnitCollection unitCollection;

    public AbsWarship(WarshipInfo info, Player tOwner)
    {
        warshipInfo = info;
        owner = tOwner;
        unitCollection = new UnitCollection(this);
    }

    public UnitCollection GetUnitCollection()
    {
        return unitCollection;
    }

    public void SetCaptain(Officer officer)
    {
        captain = officer;
    }

    public void SetFlagShip(bool flagShip)
    {
        isFlagShip = flagShip;
    }
}
