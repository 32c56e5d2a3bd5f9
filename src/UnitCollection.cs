using System;
using System.Collections.Generic;

/// <summary>
/// The units a warship carries, by unit id.
/// </summary>
public class UnitCollection
{
    public List<ushort> units = new List<ushort>();

    private AbsWarship warship;

    public UnitCollection(AbsWarship tWarship)
    {
        warship = tWarship;
    }

    /// <summary>
    /// Gives the ship the units its template comes with.
    /// </summary>
    public void InitDefaultUnit()
    {
        units.Clear();
        foreach (string id in warship.warshipInfo.units.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            units.Add(ushort.Parse(id));
        }
    }
}
