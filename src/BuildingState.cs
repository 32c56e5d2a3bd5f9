/// <summary>
/// Whether a building can be used yet.
/// </summary>
public enum BuildingState
{
    CLOSED,
    OPEN,
}
