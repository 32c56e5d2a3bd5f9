/// <summary>
/// Loading ids the pay callbacks close.
/// </summary>
public class EndLoadingType
{
    public const int End = 0;
    public const int CustomContent = 20;
}
