/// <summary>
/// A part of the player's state with its own requests; the player creates one of each type.
/// </summary>
public interface IHandler
{
    HandlerType GetHandlerType();

    void Init(Player player);

    bool IsEnd();
}
