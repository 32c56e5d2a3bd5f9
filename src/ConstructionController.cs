/// <summary>
/// The buildings of the player's base.
/// </summary>
public class ConstructionController : IHandler
{
    public HandlerType GetHandlerType()
    {
        return HandlerType.BUILDING;
    }

    public void Init(Player player)
    {
    }

    public bool IsEnd()
    {
        return true;
    }

    public Construction GetBuilding(int id)
    {
        return ConstructionPool.GetConstruction(id);
    }
}
