using System.Collections.Generic;

/// <summary>
/// A warship of a fleet: its template, owner (null for a robot's), captain and units, its place in
/// the team, the captains' spells on it, and its gunners' and seamen's cabins.
/// </summary>
public class AbsWarship
{
    public int id;

    public WarshipInfo warshipInfo;

    public Player owner;

    public Officer captain;

    public int posInTeam;

    public bool isFlagShip;

    public List<Officer> spellBuffs = new List<Officer>();

    public SailorCabin gunnerCabin;

    public SailorCabin seamanCabin;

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
