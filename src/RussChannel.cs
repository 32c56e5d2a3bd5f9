/// <summary>
/// The Russian SDK a callback to RussCallbackMessage comes from: its "RussChannel" field.
/// </summary>
public enum RussChannel
{
    FB = 1,
    VK = 2,
    Ucube = 3,
    GooglePlay = 4,
}
