/// <summary>
/// A ship of the player's: its id, and its gunners' and seamen's cabins.
/// </summary>
public class AbsWarship
{
    public int id;

    public SailorCabin gunnerCabin;

    public SailorCabin seamanCabin;
}
