/// <summary>
/// A building of the player's base; it stays closed until the player reaches its open level.
/// </summary>
public class Construction
{
    public int id;
    public byte openLevel;

    public BuildingState GetBuildingState()
    {
        if (GameManager.GetInstance().GetPlayer().level < openLevel)
        {
            return BuildingState.CLOSED;
        }
        return BuildingState.OPEN;
    }
}
