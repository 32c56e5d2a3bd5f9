/// <summary>
/// The state of a scene or a stage, as the server sends it.
/// </summary>
public enum GuankaState
{
    CLOSE,
    OPEN,
    PASS,
}
